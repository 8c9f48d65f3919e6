/*
 * Keeps a work log per month as an XML file named year plus two-digit month in the data folder,
 * and turns that log into per-day, per-week and per-month totals. SaveMonthlyXml inserts each
 * event in day-and-time order. ReadLines turns the events back into pipe-separated lines, and
 * ReadRecords pairs an event 0 with a later event 1 on the same day into a timed period. Events 2
 * and 3 become whole-day records. BuildDailyRecords merges these by day, and GroupByWeek and
 * ListMonths total them. ReadRecords refreshes the shared static workday settings before parsing,
 * because those settings decide how whole-day records are counted.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using RenveRel.KeepWorkin.DataTypes;

namespace RenveRel.KeepWorkin
{
    /// <summary>
    /// Provides methods to manage log files.
    /// </summary>
    public static class WorkLog
    {
        /// <summary>
        /// Gets the last entry of the log of the specific month.
        /// </summary>
        /// <param name="date">Date that correspond to the supposed log.</param>
        /// <returns>An string array containing the fields of the last line of the log,
        /// or null if the log doesn't exist.
        /// </returns>
        public static string[] ReadLastRecord(DateTime date)
        {
            string[] result = null;
            // The file name is the year followed by ToTwoDigits(month), so month 3 gives the year
            // then "03", then a dot and the project extension.
            string filePath = Path.Combine(Path.Combine(AppState.AppDirectory, AppState.DataFolderName), date.Year + ToTwoDigits(date.Month) + "." + AppState.ProjectExtension);

            try
            {
                // ReadLines throws an IOException when the file cannot be opened, which the catch
                // below turns into a null result. Fields come back as date, time, event and, if
                // present, comment.
                string[] lines = ReadLines(filePath);
                result = lines[lines.Length - 1].Split('|');
            }
            catch (IOException)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Save an event an it timestamp.
        /// </summary>
        /// <param name="date">Timestamp.</param>
        /// <param name="time">The time of the stamp.</param>
        /// <param name="projectIndex">Index of the project.</param>
        /// <param name="eventType">Event</param>
        /// <param name="comment">Comment</param>
        public static void SaveMonthlyXml(DateTime date, DateTime time, int projectIndex, int eventType, string comment)
        {
            string month = date.Year + ToTwoDigits(date.Month);
            string filePath = System.IO.Path.Combine(AppState.AppDirectory, AppState.DataFolderName);

            XmlDocument doc = new XmlDocument();
            // Whitespace is dropped on load, so the root's ChildNodes holds only the "it" elements
            // that the ordering loop below compares.
            doc.PreserveWhitespace = false;

            // The data folder is created on first use so that the Save at the end can write the
            // file.
            if (!System.IO.Directory.Exists(filePath))
            {
                System.IO.Directory.CreateDirectory(filePath);
            }
            filePath = System.IO.Path.Combine(filePath, month + "." + AppState.ProjectExtension);

            if (System.IO.File.Exists(filePath))
            {
                doc.Load(filePath);
            }
            else
            {
                // A new month file gets a UTF-8 declaration and a root element named after the
                // project extension. The root carries the month as six digits, which ReadLines
                // later splits into year and month.
                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                XmlElement root = doc.CreateElement(AppState.ProjectExtension);
                root.SetAttribute("month", month);
                // DocumentElement is still null here, so the declaration is placed at the end of
                // the empty document, ahead of the root appended next.
                doc.InsertBefore(declaration, doc.DocumentElement);
                doc.AppendChild(root);
            }

            XmlElement item = doc.CreateElement("it");
            // Day and time are stored zero-padded ("07" and "0915"), because ReadLines cuts the
            // time at fixed positions 0–2 and 2–4.
            item.SetAttribute("dt", ToTwoDigits(date.Day));
            item.SetAttribute("tm", ToTwoDigits(time.Hour) + ToTwoDigits(time.Minute));
            item.SetAttribute("pj", AppState.Projects.GetAt(projectIndex).Id);
            item.SetAttribute("ev", eventType.ToString());
            item.SetAttribute("cm", comment);
            bool inserted = false;

            // Children are kept sorted by day, then by time. The new item goes before the first
            // node with a later day, or with the same day and a later time. For existing nodes
            // 05/0900 and 05/1200, a new 05/1030 lands before 1200. If the item has the same day
            // and time as a node, it goes directly after that first matching node.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (Convert.ToInt16(item.Attributes["dt"].Value) < Convert.ToInt16(node.Attributes["dt"].Value))
                {
                    doc.DocumentElement.InsertBefore(item, node);
                    inserted = true;
                    break;
                }
                if (Convert.ToInt16(item.Attributes["dt"].Value) == Convert.ToInt16(node.Attributes["dt"].Value)
                    && Convert.ToInt16(item.Attributes["tm"].Value) < Convert.ToInt16(node.Attributes["tm"].Value))
                {
                    doc.DocumentElement.InsertBefore(item, node);
                    inserted = true;
                    break;
                }
                if (Convert.ToInt16(item.Attributes["dt"].Value) == Convert.ToInt16(node.Attributes["dt"].Value)
                    && Convert.ToInt16(item.Attributes["tm"].Value) == Convert.ToInt16(node.Attributes["tm"].Value))
                {
                    doc.DocumentElement.InsertAfter(item, node);
                    inserted = true;
                    break;
                }
            }

            // When no later node exists, including in an empty month, the item becomes the last
            // child.
            if (inserted == false)
            {
                doc.DocumentElement.AppendChild(item);
            }

            // The whole document is written back over the month file.
            doc.Save(filePath);

        }
        
        /// <summary>
        /// Appends an entry to the monthly log.
        /// </summary>
        /// <param name="date">Timestamp.</param>
        /// <param name="time">The time of the stamp.</param>
        /// <param name="entryType">Type of the entry.</param>
        /// <param name="comment">Comment</param>
        /// <returns>True if the entry was written.</returns>
        public static bool AppendLogEntry(DateTime date, DateTime time, int entryType, string comment)
        {
            bool result = false;
            string typeText = entryType.ToString();
            string filePath = "";
            string timeText = "";

            if (comment != "")
            {
                // Pipes become '¦' and line breaks become '¬', so a comment stays one field on one
                // line. The separator is only added when a comment exists, so a line without one
                // has three fields.
                comment = comment.Replace('|', '¦');
                comment = comment.Replace("\r\n", "¬");
                comment = comment.Replace('\n', '¬');

                comment = Separator + comment;
            }

            // Event types 2 and 3 record a whole day, so they carry the placeholder time 00-00
            // instead of the clock time.
            if (entryType == 2 || entryType == 3)
            {
                timeText = "00-00";
            }
            else
            {
                timeText = ToTwoDigits(time.Hour) + DateSeparator + ToTwoDigits(time.Minute);
            }

            // This plain-text log is written to the app directory as "wdb" plus year and month
            // plus ".txt". It is separate from the XML files in the data folder that ReadLines
            // reads.
            filePath = Path.Combine(AppState.AppDirectory, "wdb" + date.Year + ToTwoDigits(date.Month) + ".txt");

            // For example, day 7 at 09:05 with type 0 and comment "x" gives the year, then
            // "-03-07|09-05|0|x".
            string line = date.Year + DateSeparator + ToTwoDigits(date.Month) + DateSeparator + ToTwoDigits(date.Day) + Separator + timeText + Separator + typeText + comment;

            try
            {
                using (StreamWriter writer = File.AppendText(filePath))
                {
                    writer.WriteLine(line);
                }
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Pads values below 10 with one leading zero (7 gives "07"), and leaves larger values
        /// unchanged (12 gives "12").
        /// </summary>
        internal static string ToTwoDigits(int value)
        {
            return value < 10 ? "0" + value : value.ToString();
        }

        /// <summary>
        /// Get the log's list.
        /// </summary>
        /// <returns>An ArrayList with all the monthly logs available.</returns>
        public static ArrayList ListMonths()
        {
            ArrayList months = new ArrayList();

            string[] files = System.IO.Directory.GetFiles(Path.Combine(AppState.AppDirectory, AppState.DataFolderName));
            // File names start with year and month digits, so sorting puts the months in
            // chronological order.
            System.Array.Sort(files);
            string fileName = null;

            foreach (string file in files)
            {
                fileName = System.IO.Path.GetFileName(file);

                if (!fileName.EndsWith("." + AppState.ProjectExtension))
                    continue;

                // Only names exactly 10 characters long are kept, because the Substring calls
                // below read the year from characters 0–3 and the month from characters 4–5.
                if (fileName.Length != 10)
                    continue;

                ArrayList records = ReadRecords(file);

                int totalMinutes = 0;

                foreach (DailyRecord record in records)
                {
                    totalMinutes += record.TotalMinutes;
                }

                // Each entry is a three-string array: the month name and year (such as "March" and
                // the year), the formatted total such as "12h 30m", and the full file path.
                string[] month = { GetMonthName(fileName.Substring(4, 2)) + " " + fileName.Substring(0, 4), FormatMinutes(totalMinutes), file };
                months.Add(month);

            }

            return months;
        }

        public static ArrayList GroupByWeek(string filePath)
        {
            ArrayList resultArr = new ArrayList();
            ArrayList daysArr;

            int currentWeekInYear = -1; //Because current weekInYear could be 0.
            int weekInYear;

            ScheduleSettings week = null;

            int firstCalendarDay = 0;
            int adjustWeekDay = 0;

            // Days come back sorted by day of month, which the week grouping below relies on.
            daysArr = BuildDailyRecords(filePath);

            if (daysArr.Count == 0)
                return resultArr;

            DailyRecord firstDay = daysArr[0] as DailyRecord;

            // Week numbers count from 1 January of the first record's year. Because the divide
            // below advances on Mondays, the two constants set where the week boundary falls.
            DateTime firstInYear = DateTime.Parse(firstDay.Date.Year.ToString() + "-01-01");
            switch (firstInYear.DayOfWeek)
            {
                // With these constants a new week always starts on a Monday. If 1 January is
                // Monday to Thursday, its week is 1. If it is Friday to Sunday, its week is 0. For
                // a Sunday start, day 1 gives (1+5)/7 = 0 and day 2, a Monday, gives 7/7 = 1.
                case DayOfWeek.Sunday:
                    firstCalendarDay = 5;
                    adjustWeekDay = 0;
                    break;
                case DayOfWeek.Monday:
                    firstCalendarDay = 6;
                    adjustWeekDay = 0;
                    break;
                case DayOfWeek.Tuesday:
                    firstCalendarDay = 0;
                    adjustWeekDay = 1;
                    break;
                case DayOfWeek.Wednesday:
                    firstCalendarDay = 1;
                    adjustWeekDay = 1;
                    break;
                case DayOfWeek.Thursday:
                    firstCalendarDay = 2;
                    adjustWeekDay = 1;
                    break;
                case DayOfWeek.Friday:
                    firstCalendarDay = 3;
                    adjustWeekDay = 0;
                    break;
                case DayOfWeek.Saturday:
                    firstCalendarDay = 4;
                    adjustWeekDay = 0;
                    break;
            }

            foreach (DailyRecord ts in daysArr)
            {
                // For a Monday 1 January (offset 6, adjust 0), day 7 gives 13/7 = 1 and day 8
                // gives 14/7 = 2.
                weekInYear = (ts.Date.DayOfYear + firstCalendarDay) / 7 + adjustWeekDay;

                // A change of week number opens a new group. Since days are sorted, equal numbers
                // always arrive next to each other.
                if (currentWeekInYear != weekInYear)
                {
                    week = new ScheduleSettings();
                    week.WeekNumber = weekInYear;
                    week.Entries.Add(ts);
                    week.TotalMinutes += ts.TotalMinutes;
                }
                else
                {
                    // The same week's group is taken from the end of the list, extended, then
                    // removed and re-added below, so it keeps its last position.
                    week = (ScheduleSettings)resultArr[resultArr.Count - 1];
                    week.Entries.Add(ts);
                    week.TotalMinutes += ts.TotalMinutes;

                    resultArr.RemoveAt(resultArr.Count - 1);
                }

                currentWeekInYear = weekInYear;
                resultArr.Add(week);
            }

            return resultArr;
        }

        /// <summary>
        /// Maps a two-digit month string to its English name. Any other string gives an empty name.
        /// </summary>
        private static string GetMonthName(string month)
        {
            string name = "";

            switch (month)
            {
                case "01":
                    name = "January";
                    break;
                case "02":
                    name = "February";
                    break;
                case "03":
                    name = "March";
                    break;
                case "04":
                    name = "April";
                    break;
                case "05":
                    name = "May";
                    break;
                case "06":
                    name = "June";
                    break;
                case "07":
                    name = "July";
                    break;
                case "08":
                    name = "August";
                    break;
                case "09":
                    name = "September";
                    break;
                case "10":
                    name = "October";
                    break;
                case "11":
                    name = "November";
                    break;
                case "12":
                    name = "December";
                    break;
            }

            return name;
        }

        /// <summary>
        /// Formats a count of minutes as hours and minutes. For example, 150 gives "2h 30m", 120
        /// gives "2h" and 45 gives "45m".
        /// </summary>
        public static string FormatMinutes(int minutes)
        {
            string result;

            if (minutes >= 60)
            {
                int hours = minutes / 60;
                int restMinutes = minutes - hours * 60;

                if (restMinutes == 0)
                    result = hours.ToString() + "h";
                else
                    result = hours.ToString() + "h " + restMinutes.ToString() + "m";
            }
            else
            {
                result = minutes.ToString() + "m";
            }

            return result;
        }

        public static ArrayList BuildDailyRecords(string filePath)
        {
            ArrayList returnArr = new ArrayList();
            // Slots are indexed by day of month, 1 to 31, and slot 0 stays unused. Reading the
            // slots in order yields days in ascending order whatever the record order was.
            DailyRecord[] array = new DailyRecord[32];
            ArrayList records = ReadRecords(filePath);
            foreach (DailyRecord record in records)
            {
                if (array[record.Date.Day] == null)
                    array[record.Date.Day] = record;
                else
                {
                    // A further timed period on the same day is merged into the stored record: its
                    // first period is added, its minutes are summed and the day is marked type 1.
                    // A whole-day record of type 2 or 3 replaces whatever was stored for that day.
                    if (record.DayType == 0)
                    {
                        array[record.Date.Day].Periods.Add(record.Periods[0]);
                        array[record.Date.Day].DayType = 1;
                        array[record.Date.Day].TotalMinutes += record.TotalMinutes;
                    }
                    else
                        array[record.Date.Day] = record;
                }
            }
            foreach (DailyRecord day in array)
            {
                if (day != null)
                    returnArr.Add(day);
            }

            return returnArr;
        }

        public static ArrayList ReadRecords(string filePath)
        {
            ArrayList linesArr = new ArrayList();
            ArrayList recordsArr = new ArrayList();

            // Reloads the workday length and the vacation and sick flags before any whole-day
            // record is counted.
            Define_FlexibleHours();

            try
            {
                linesArr.AddRange(ReadLines(filePath));
            }
            catch
            {
                // If the file cannot be read, a message is shown and the method continues with no
                // lines, returning an empty list.
                MessageBox.Show(String.Format("Failed to read {0}.", Path.GetFileName(filePath)));
            }

            string previousLine = "";
            string[] previousParts;
            string[] currentParts;

            foreach (string currentLine in linesArr)
            {
                // While previousLine is still empty, its only part is "", which never equals a
                // date. The && therefore stops before previousParts[2] is read.
                previousParts = previousLine.Split('|');
                currentParts = currentLine.Split('|');

                // A line with event 1 closes the last kept line when that line is an event 0 on
                // the same date. Together they form one timed period.
                if (currentParts[0] == previousParts[0] && previousParts[2] == "0" && currentParts[2] == "1")
                {
                    string[] timeIn = previousParts[1].Split('-');
                    int t1hh = Convert.ToInt32(timeIn[0]);
                    int t1mm = Convert.ToInt32(timeIn[1]);
                    string[] timeOut = currentParts[1].Split('-');
                    int t2hh = Convert.ToInt32(timeOut[0]);
                    int t2mm = Convert.ToInt32(timeOut[1]);

                    // For example, in at 09-15 and out at 17-45 gives (17-9)*60 + (45-15) = 510
                    // minutes.
                    int totalMinutes = (t2hh - t1hh) * 60 + (t2mm - t1mm);

                    DailyRecord record = new DailyRecord();
                    record.Date = DateTime.Parse(currentParts[0]);
                    record.TotalMinutes = totalMinutes;
                    record.DayType = 0;

                    TimeSlot period = new TimeSlot();
                    // Only a time is parsed, so Start and End take the current date. The comment
                    // on the in-line becomes the Title and the comment on the out-line becomes the
                    // Description.
                    period.Start = DateTime.Parse(timeIn[0] + ":" + timeIn[1]);
                    period.End = DateTime.Parse(timeOut[0] + ":" + timeOut[1]);

                    if (previousParts.Length > 3)
                        period.Title = previousParts[3];

                    if (currentParts.Length > 3)
                        period.Description = currentParts[3];

                    record.Periods.Add(period);
                    recordsArr.Add(record);
                }
                else if (currentParts[2] == "2")
                {
                    DailyRecord record = new DailyRecord();
                    record.Date = DateTime.Parse(currentParts[0]);

                    //Approximate the workday length.
                    if (vacationAsWork)
                        record.TotalMinutes = workdayLength;
                    else
                        record.TotalMinutes = 0;

                    record.DayType = 2;

                    if (currentParts.Length > 3)
                        record.Note = currentParts[3];

                    recordsArr.Add(record);
                }
                else if (currentParts[2] == "3")
                {
                    DailyRecord record = new DailyRecord();
                    record.Date = DateTime.Parse(currentParts[0]);

                    //Approximate the workday length.
                    if (sickAsWork)
                        record.TotalMinutes = workdayLength;
                    else
                        record.TotalMinutes = 0;

                    record.DayType = 3;

                    if (currentParts.Length > 3)
                        record.Note = currentParts[3];

                    recordsArr.Add(record);
                }
                else
                {
                    // previousLine changes only here. A line that closes a period, or a whole-day
                    // line, leaves the earlier line as the one compared against next.
                    previousLine = currentLine;
                }
            }

            return recordsArr;
        }

        /// <summary>
        /// Builds an open period from a log line whose time field is "HH-mm" up to nowTime. The
        /// period's start takes the current date, and no record date is set.
        /// </summary>
        public static DailyRecord CreateRecord(String[] lastRecord, DateTime nowTime)
        {

            DailyRecord resultTs = new DailyRecord();
            TimeSlot ev = new TimeSlot();

            ev.Start = DateTime.Parse(lastRecord[1].Replace('-', ':'));
            ev.End = nowTime;

            resultTs.Periods.Add(ev);

            TimeSpan res = ev.End.Subtract(ev.Start);

            // Fractional minutes are truncated, so 09:15 to 11:00:40 gives 105.
            resultTs.TotalMinutes = (int)res.TotalMinutes;

            return resultTs;
        }

        // reads a .kwk log as lines of the older text log: yyyy-MM-dd|HH-mm|event|comment
        private static string[] ReadLines(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch any external resource named in the file.
            doc.XmlResolver = null;
            doc.Load(filePath);
            string month = doc.DocumentElement.GetAttribute("month");
            XmlNodeList items = doc.DocumentElement.SelectNodes("it");
            string[] lines = new string[items.Count];

            for (int i = 0; i < items.Count; i++)
            {
                XmlElement item = (XmlElement)items[i];
                string time = item.GetAttribute("tm");

                // For a month attribute of year plus "03", with dt "07", tm "0915", ev "0" and cm
                // "x", the line is the year, then "-03-07|09-15|0|x". Pipes in the comment are
                // replaced so the split in ReadRecords yields at most four fields.
                lines[i] = month.Substring(0, 4) + DateSeparator + month.Substring(4, 2) + DateSeparator + item.GetAttribute("dt")
                    + Separator + time.Substring(0, 2) + DateSeparator + time.Substring(2, 2)
                    + Separator + item.GetAttribute("ev") + Separator + item.GetAttribute("cm").Replace('|', '¦');
            }

            return lines;
        }

        private static void Define_FlexibleHours()
        {
            try
            {
                // Workday settings come from the project at index 0. If reading them fails, the
                // settings fall back to zero minutes with both flags off.
                ProjectEntry project = AppState.Projects.GetAt(0);

                workdayLength = project.MinutesPerDay;
                sickAsWork = project.IsSickAsWork;
                vacationAsWork = project.IsVacationAsWork;
            }
            catch
            {
                workdayLength = 0;
                sickAsWork = false;
                vacationAsWork = false;
            }
        }

        /// <summary>
        /// ReadLines and AppendLogEntry build lines with these separators, but ReadRecords splits
        /// on the literal '|' and '-', so the two must stay the same.
        /// </summary>
        private static string Separator = "|";
        private static string DateSeparator = "-";
        /// <summary>
        /// These fields are set by Define_FlexibleHours and read only while ReadRecords builds
        /// vacation and sick records.
        /// </summary>
        private static int workdayLength = 0;
        private static bool sickAsWork = false;
        private static bool vacationAsWork = false;
    }
}
