/*
 * Drives the forms without showing them, through ProgramFolder's reflection helpers, and checks
 * the files and AppState they leave behind. Each test runs in the folder that ProgramFolder
 * empties. The constructor loads projects, so AppState.Projects holds the one default project. The
 * Pro tests set UseLegacyFiles and go through ProjectsForm's pending copy. The last test runs a
 * real ShowDialog and closes the nested OptionsForm from an Idle handler.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace RenveRel.KeepWorkin.Tests
{
    public class FormsTests : ProgramFolder
    {
        public FormsTests()
        {
            AppState.LoadProjects();
        }

        [Fact]
        public void SummaryHoldsTheMonthWithItsWeeksDaysAndPeriods()
        {
            DateTime day = new DateTime(2026, 3, 10);
            // The fourth argument 0 starts work and 1 stops it, so the 10th gets 9:00 to 12:00,
            // which is 3h. The 17th gets 8:00 to 9:00, which is 1h, even though its times are
            // built on the 10th, so only the time of day of that argument counts.
            WorkLog.SaveMonthlyXml(day, day.AddHours(9), 0, 0, "in");
            WorkLog.SaveMonthlyXml(day, day.AddHours(12), 0, 1, "out");
            WorkLog.SaveMonthlyXml(day.AddDays(7), day.AddHours(8), 0, 0, "");
            WorkLog.SaveMonthlyXml(day.AddDays(7), day.AddHours(9), 0, 1, "");

            TreeNode month = Field<TreeView>(new SummaryForm(), "treeViewSummary").Nodes[0];

            Assert.Equal("March 2026: 4h", month.Text);
            Assert.Equal("Week 11: 3h", month.Nodes[0].Text);
            Assert.Equal("Week 12: 1h", month.Nodes[1].Text);
            Assert.Equal(day.ToShortDateString() + ": 3h", month.Nodes[0].Nodes[0].Text);
            // A period's text joins the comments of its start and stop entries, here in and out.
            Assert.Equal(day.AddHours(9).ToShortTimeString() + " - " + day.AddHours(12).ToShortTimeString() + " in out",
                month.Nodes[0].Nodes[0].Nodes[0].Text);
        }

        [Fact]
        public void OptionsDoneSavesDigitsUpTo1440()
        {
            // The first form saves 450 minutes with sick-as-work checked into the project file.
            OptionsForm form = new OptionsForm();
            Field<TextBox>(form, "textBoxHours").Text = "450";
            Field<CheckBox>(form, "checkBoxSick").CheckState = CheckState.Checked;
            Handle(form, "menuItem1_Click");

            form = new OptionsForm();
            // 1441 is past the 1440 minutes of a day, so the file still has to read 450 after this
            // second Done.
            Field<TextBox>(form, "textBoxHours").Text = "1441";
            // The KeyPress filter marks a letter as handled, so it never reaches the text box.
            KeyPressEventArgs letter = new KeyPressEventArgs('x');
            Handle(form, "textBox_KeyPress", letter);
            Handle(form, "menuItem1_Click");

            Assert.True(letter.Handled);
            XmlNode project = Load(InFolder(AppState.ProjectFileName)).SelectSingleNode("/projects/project");
            Assert.Equal("450", project["minsperday"].InnerText);
            Assert.Equal("1", project["sickaswork"].InnerText);
            Assert.Equal("0", project["vacataswork"].InnerText);
        }

        [Fact]
        public void ProAddAndDoneSaveTheProjectsForTheNextStart()
        {
            // Projects is reloaded in Pro mode, so the default project 0000 sits at index 0 and
            // the added Site gets 0001 at index 1.
            AppState.UseLegacyFiles = true;
            AppState.Projects = null;
            AppState.LoadProjects();
            ProjectsForm form = new ProjectsForm();

            Field<TextBox>(form, "textBoxName").Text = "Site";
            Handle(form, "menuAdd_Click");
            Handle(form, "menuDone_Click");

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Null(AppState.PendingProjects);
            // Clearing Projects and loading again reads back what Done saved, as the next start
            // would.
            AppState.Projects = null;
            AppState.LoadProjects();
            Assert.Equal(2, AppState.Projects.Count);
            Assert.Equal("Site", AppState.Projects.GetAt(1).Name);
            Assert.Equal("0001", AppState.Projects.GetAt(1).Id);
        }

        [Fact]
        public void ProRemoveDropsTheSelectedProjectAndAnEmptyNameAddsNothing()
        {
            AppState.UseLegacyFiles = true;
            ProjectsForm form = new ProjectsForm();
            ListBox list = Field<ListBox>(form, "listBoxProjects");

            // With the name box still empty, Add puts nothing in, and only the default row stays.
            Handle(form, "menuAdd_Click");
            Assert.Equal(1, list.Items.Count);

            Field<TextBox>(form, "textBoxName").Text = "Site";
            Handle(form, "menuAdd_Click");
            // Row 0 is the default project, so removing it leaves only Site for Done to save.
            list.SelectedIndex = 0;
            Handle(form, "menuRemove_Click");
            Handle(form, "menuDone_Click");

            AppState.Projects = null;
            AppState.LoadProjects();
            Assert.Equal(1, AppState.Projects.Count);
            Assert.Equal("Site", AppState.Projects.GetAt(0).Name);
        }

        [Fact]
        public void ProOptionsShowTheChosenProjectAndPutTheEditedOneBackIntoThePendingList()
        {
            AppState.UseLegacyFiles = true;
            ProjectsForm projects = new ProjectsForm();
            Field<TextBox>(projects, "textBoxName").Text = "Site";
            Handle(projects, "menuAdd_Click");
            // Giving the default project a 30-minute break shows that choosing row 0 in
            // OptionsForm's combo box loads that project's values.
            AppState.PendingProjects.GetAt(0).BreakMinutes = 30;
            // ProjectIndex 1 points OptionsForm at Site.
            AppState.ProjectIndex = 1;

            OptionsForm options = new OptionsForm();
            Field<TextBox>(options, "textBoxHours").Text = "300";
            Field<ComboBox>(options, "comboBoxProject").SelectedIndex = 0;
            Assert.Equal("30", Field<TextBox>(options, "textBoxBreak").Text);
            Handle(options, "menuItem1_Click");

            // OptionsForm's Done writes only into the pending list. Site gets 300, the default
            // project keeps 0, and Projects still holds one project because only ProjectsForm's
            // Done commits.
            Assert.Equal("Site", AppState.PendingProjects.GetAt(1).Name);
            Assert.Equal(300, AppState.PendingProjects.GetAt(1).MinutesPerDay);
            Assert.Equal(0, AppState.PendingProjects.GetAt(0).MinutesPerDay);
            Assert.Equal(1, AppState.Projects.Count);
        }

        [Fact]
        public void ProSettingsReleasesTheOptionsFormWhenItIsDone()
        {
            AppState.UseLegacyFiles = true;
            ProjectsForm projects = new ProjectsForm();
            Form options = null;
            EventHandler done = (sender, e) =>
            {
                // Runs when ShowDialog's modal loop goes idle, finds the dialog by its Name and
                // presses its Done. The null check keeps it from acting a second time.
                if (options != null) return;
                options = Application.OpenForms["OptionsForm"];
                if (options != null) Handle(options, "menuItem1_Click");
            };
            Application.DoEvents(); // takes the quit that an earlier Apply left, or ShowDialog ends at once
            Application.Idle += done;

            // Blocks inside ShowDialog until the Idle handler closes the dialog. The handler then
            // disposes the dialog before returning.
            Handle(projects, "menuSettings_Click");
            Application.Idle -= done;

            Assert.True(options.IsDisposed);
        }
    }
}
