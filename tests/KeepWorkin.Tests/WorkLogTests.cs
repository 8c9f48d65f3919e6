/*
 * Checks WorkLog's monthly XML log, its totals and its text log, and AppConfig's settings file.
 * Each test is set on 10 March 2026 and runs against the default project loaded in the
 * constructor. Entries go in through SaveMonthlyXml and come back as raw XML or through ListMonths
 * and ReadRecords.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace RenveRel.KeepWorkin.Tests
{
    public class WorkLogTests : ProgramFolder
    {
        private static readonly DateTime Day = new DateTime(2026, 3, 10);

        public WorkLogTests()
        {
            AppState.LoadProjects();
        }

        [Fact]
        public void EntriesAreKeptInDayAndTimeOrder()
        {
            // Entries saved out of order come back sorted by day and then time. An entry at a time
            // already present goes after it. The vacation entry lands on the 3rd at 0800.
            WorkLog.SaveMonthlyXml(Day, Day.AddHours(17), 0, 1, "stop");
            WorkLog.SaveMonthlyXml(Day, Day.AddHours(9), 0, 0, "start");
            WorkLog.SaveMonthlyXml(Day.AddDays(-7), Day.AddHours(8), 0, 2, "vacation");
            WorkLog.SaveMonthlyXml(Day, Day.AddHours(17), 0, 0, "same time");

            string[] order = Load(MonthLog(Day)).SelectNodes("/kwk/it").Cast<XmlElement>()
                .Select(item => item.GetAttribute("dt") + " " + item.GetAttribute("tm") + " " + item.GetAttribute("cm")).ToArray();
            Assert.Equal(new[] { "03 0800 vacation", "10 0900 start", "10 1700 stop", "10 1700 same time" }, order);
        }

        [Fact]
        public void MonthTotalCountsAVacationDayOnlyWhenTheProjectSaysSo()
        {
            // At 480 minutes a day, 9:00 to 17:30 gives 8h 30m. Counting the vacation day as a
            // full 480-minute day raises the month to 16h 30m.
            AppState.Projects.GetAt(0).MinutesPerDay = 480;
            WorkLog.SaveMonthlyXml(Day, Day.AddHours(9), 0, 0, "");
            WorkLog.SaveMonthlyXml(Day, Day.AddHours(17.5), 0, 1, "done");
            WorkLog.SaveMonthlyXml(Day.AddDays(1), Day, 0, 2, "");

            AppState.Projects.GetAt(0).IsVacationAsWork = true;
            // The month's items are its label, its total and its log file path.
            Assert.Equal(new[] { "March 2026", "16h 30m", MonthLog(Day) }, (string[])WorkLog.ListMonths()[0]);

            AppState.Projects.GetAt(0).IsVacationAsWork = false;
            Assert.Equal("8h 30m", ((string[])WorkLog.ListMonths()[0])[1]);
        }

        [Fact]
        public void AStopWithNoStartBeforeItOnThatDayCountsNothing()
        {
            // A stop with no earlier start that day gives no record. Neither does a start that is
            // never stopped, nor a stop the day after a start.
            WorkLog.SaveMonthlyXml(Day, Day.AddHours(17), 0, 1, "");
            WorkLog.SaveMonthlyXml(Day.AddDays(1), Day.AddHours(22), 0, 0, "");
            WorkLog.SaveMonthlyXml(Day.AddDays(2), Day.AddHours(6), 0, 1, "");

            Assert.Empty(WorkLog.ReadRecords(MonthLog(Day)));
        }

        [Fact]
        public void AppendLogEntryWritesTheOldTextLogBesideTheProgram()
        {
            // Each entry is written as date|HH-mm|event|comment, with a | inside the comment
            // changed to ¦. For event 2 the time is written as 00-00 and the empty comment is
            // dropped.
            Assert.True(WorkLog.AppendLogEntry(Day, Day.AddHours(9.5), 0, "a|b"));
            Assert.True(WorkLog.AppendLogEntry(Day, Day.AddHours(9.5), 2, ""));

            Assert.Equal(new[] { "2026-03-10|09-30|0|a¦b", "2026-03-10|00-00|2" }, File.ReadAllLines(InFolder("wdb202603.txt")));
        }

        [Fact]
        public void AppConfigSettingsShowASettingOnceItIsSaved()
        {
            // Settings reads KeepWorkin.config in the program folder. After SaveSetting, reading
            // again gives the new value.
            File.WriteAllText(InFolder("KeepWorkin.config"), "<configuration><appSettings><add key=\"hours\" value=\"480\"/></appSettings></configuration>");
            Assert.Equal("480", AppConfig.Settings["hours"]);

            AppConfig.SaveSetting("hours", "450");

            Assert.Equal("450", AppConfig.Settings["hours"]);
        }
    }
}
