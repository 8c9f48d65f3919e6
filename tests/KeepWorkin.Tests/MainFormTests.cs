/*
 * Each test constructs MainForm, whose constructor does the start-up work, and then reads its
 * private controls and the files it wrote through ProgramFolder's helpers. Handlers are called
 * directly instead of through clicks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace RenveRel.KeepWorkin.Tests
{
    public class MainFormTests : ProgramFolder
    {
        [Fact]
        public void StartCreatesTheDefaultProjectAndShowsATip()
        {
            MainForm form = new MainForm();

            // With no projects file present, construction alone writes one holding the default
            // project.
            XmlDocument projects = Load(InFolder(AppState.ProjectFileName));
            Assert.Equal("default", projects.SelectSingleNode("/projects/project/name").InnerText);
            Assert.Equal("0000", projects.SelectSingleNode("/projects/project/id").InnerText);
            // With no entries today, the event box starts at index 0. After an open start it moves
            // to 1, as a later test checks.
            Assert.Equal(0, Field<ComboBox>(form, "comboBoxEvent").SelectedIndex);
            string comments = Field<TextBox>(form, "textBoxComments").Text;
            Assert.StartsWith("Leave your comments here...\r\n\r\n", comments);
            // One line of Tips.txt is appended after the placeholder and a blank line, with its |
            // turned into " [" and a closing "]" added, so a|b shows as a [b].
            Assert.Contains(File.ReadAllLines(InFolder("Tips.txt")), line => comments.EndsWith(line.Replace("|", " [") + "]"));
        }

        [Fact]
        public void StartWithAnEmptyTipsFileShowsTheTipsMessageInsteadOfATip()
        {
            string tips = File.ReadAllText(InFolder("Tips.txt"));
            // An empty Tips.txt gives the same message as a missing file. The finally block writes
            // the text back because Reset leaves Tips.txt alone.
            File.WriteAllText(InFolder("Tips.txt"), "");
            try
            {
                MainForm form = new MainForm();
                Assert.Equal("Leave your comments here...\r\n\r\nTips data base (Tips.txt) was not found!", Field<TextBox>(form, "textBoxComments").Text);
            }
            finally
            {
                File.WriteAllText(InFolder("Tips.txt"), tips);
            }
        }

        [Fact]
        public void StartKeepsAProjectFileItCannotReadAndUsesTheDefaultProject()
        {
            string unreadable = "<projects><project><name>Site</name></project></projects>";
            // This project has no id element. Start must leave the file byte for byte as it was
            // and still use a default project in memory.
            File.WriteAllText(InFolder(AppState.ProjectFileName), unreadable);

            MainForm form = new MainForm();

            Assert.Equal(unreadable, File.ReadAllText(InFolder(AppState.ProjectFileName)));
            Assert.Equal("default", AppState.Projects.GetAt(0).Name);
        }

        [Fact]
        public void ApplyWritesTheEntryWithTheProjectIdAndWithoutThePlaceholder()
        {
            MainForm form = new MainForm();
            DateTime time = Field<DateTimePicker>(form, "dtpTime").Value;

            // Apply adds an it element to this month's file in the data folder. dt is the
            // two-digit day, tm is the picker time as HHmm, pj is the default project's id and ev
            // is the event index. cm is empty because the placeholder text is not stored.
            Handle(form, "menuApply_Click");

            XmlElement item = (XmlElement)Load(MonthLog(DateTime.Today)).SelectSingleNode("/kwk/it");
            Assert.Equal(DateTime.Today.ToString("dd"), item.GetAttribute("dt"));
            Assert.Equal(time.ToString("HHmm"), item.GetAttribute("tm"));
            Assert.Equal("0000", item.GetAttribute("pj"));
            Assert.Equal("0", item.GetAttribute("ev"));
            Assert.Equal("", item.GetAttribute("cm"));
        }

        [Fact]
        public void AProKeyThatTheDeviceRefusesLeavesTheFreeEdition()
        {
            // Here ValidateKey refuses the key in pro.key, so UseLegacyFiles stays false and the
            // title has no Pro mark.
            File.WriteAllText(InFolder("pro.key"), "ABC123\r\n");

            MainForm form = new MainForm();

            Assert.False(AppState.UseLegacyFiles);
            Assert.Equal("Keep Workin'", form.Text);
        }

        [Fact]
        public void StartAfterStartToWorkOffersStopAndShowsTodaysTime()
        {
            AppState.LoadProjects();
            // Both entries fall at midnight. An entry saved at a time already present goes after
            // it, so the start follows the stop, work is open, and MainForm offers index 1 with
            // the start time.
            WorkLog.SaveMonthlyXml(DateTime.Today, DateTime.Today, 0, 1, "");
            WorkLog.SaveMonthlyXml(DateTime.Today, DateTime.Today, 0, 0, "");

            MainForm form = new MainForm();

            Assert.Equal(1, Field<ComboBox>(form, "comboBoxEvent").SelectedIndex);
            string comments = Field<TextBox>(form, "textBoxComments").Text;
            Assert.Contains("Started at: " + DateTime.Today.ToShortTimeString() + "\r\nCurrent time: ", comments);
            Assert.Contains("Today worked: ", comments);
        }

        [Fact]
        public void VacationAndSickLeaveTakeTheWholeDay()
        {
            MainForm form = new MainForm();
            ComboBox events = Field<ComboBox>(form, "comboBoxEvent");
            DateTimePicker time = Field<DateTimePicker>(form, "dtpTime");

            // Index 3 disables the time picker and shows 'whole day' through its custom format.
            // Going back to index 1 enables the picker again.
            events.SelectedIndex = 3;
            Assert.False(time.Enabled);
            Assert.Equal("'whole day'", time.CustomFormat);

            events.SelectedIndex = 1;
            Assert.True(time.Enabled);
        }

        [Fact]
        public void CommentsPlaceholderIsClearedOnFocusAndBackWhenLeftEmpty()
        {
            MainForm form = new MainForm();
            TextBox comments = Field<TextBox>(form, "textBoxComments");

            // Focus clears the placeholder, and leaving the box empty puts it back.
            Handle(form, "textBoxComments_GotFocus");
            Assert.Equal("", comments.Text);

            Handle(form, "textBoxComments_LostFocus");
            Assert.Equal("Leave your comments here...", comments.Text);
        }
    }
}
