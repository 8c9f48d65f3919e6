/*
 * Edits per-project settings in a dialog, working on a copy of the project list held in
 * AppState.EditedProjects. The constructor copies PendingProjects (legacy files mode) or Projects
 * into that copy and lists the project names. Selecting a project loads its values into the
 * controls. Each control's change handler then writes straight back to the selected entry of the
 * copy. Done replaces the source list with the copy, saving it outside legacy mode, and Cancel
 * discards the copy.
 */
namespace RenveRel.KeepWorkin
{
    public class OptionsForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Label labelHours2;
        private System.Windows.Forms.TextBox textBoxHours;
        private System.Windows.Forms.Label labelHours1;
        private System.Windows.Forms.CheckBox checkBoxSick;
        private System.Windows.Forms.CheckBox checkBoxVacation;
        private System.Windows.Forms.Label labelProject;
        private System.Windows.Forms.ComboBox comboBoxProject;
        private System.Windows.Forms.ComboBox comboBoxBreakType;
        private System.Windows.Forms.Label labelBreakType;
        private System.Windows.Forms.Label labelBreak2;
        private System.Windows.Forms.TextBox textBoxBreak;
        private System.Windows.Forms.Label labelBreak1;
        private System.Windows.Forms.Label labelProjectId;
        private System.Windows.Forms.TextBox textBoxProjectId;
        private System.Windows.Forms.Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.labelHours2 = new System.Windows.Forms.Label();
            this.textBoxHours = new System.Windows.Forms.TextBox();
            this.labelHours1 = new System.Windows.Forms.Label();
            this.checkBoxSick = new System.Windows.Forms.CheckBox();
            this.checkBoxVacation = new System.Windows.Forms.CheckBox();
            this.labelProject = new System.Windows.Forms.Label();
            this.comboBoxProject = new System.Windows.Forms.ComboBox();
            this.comboBoxBreakType = new System.Windows.Forms.ComboBox();
            this.labelBreakType = new System.Windows.Forms.Label();
            this.labelBreak2 = new System.Windows.Forms.Label();
            this.textBoxBreak = new System.Windows.Forms.TextBox();
            this.labelBreak1 = new System.Windows.Forms.Label();
            this.labelProjectId = new System.Windows.Forms.Label();
            this.textBoxProjectId = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Done";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Cancel";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // labelHours2
            // 
            this.labelHours2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHours2.BackColor = System.Drawing.SystemColors.Info;
            this.labelHours2.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.labelHours2.Location = new System.Drawing.Point(143, 54);
            this.labelHours2.Name = "labelHours2";
            this.labelHours2.Size = new System.Drawing.Size(30, 22);
            this.labelHours2.Text = "mins";
            // 
            // textBoxHours
            // 
            this.textBoxHours.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHours.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxHours.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxHours.Location = new System.Drawing.Point(112, 54);
            this.textBoxHours.MaxLength = 4;
            this.textBoxHours.Name = "textBoxHours";
            this.textBoxHours.Size = new System.Drawing.Size(28, 22);
            this.textBoxHours.TabIndex = 2;
            this.textBoxHours.WordWrap = false;
            this.textBoxHours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.textBoxHours.TextChanged += new System.EventHandler(this.textBoxHours_TextChanged);
            // 
            // labelHours1
            // 
            this.labelHours1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHours1.BackColor = System.Drawing.SystemColors.Info;
            this.labelHours1.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.labelHours1.Location = new System.Drawing.Point(3, 54);
            this.labelHours1.Name = "labelHours1";
            this.labelHours1.Size = new System.Drawing.Size(106, 22);
            this.labelHours1.Text = "Daily work duration:";
            // 
            // checkBoxSick
            // 
            this.checkBoxSick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxSick.BackColor = System.Drawing.SystemColors.Info;
            this.checkBoxSick.Location = new System.Drawing.Point(3, 79);
            this.checkBoxSick.Name = "checkBoxSick";
            this.checkBoxSick.Size = new System.Drawing.Size(170, 22);
            this.checkBoxSick.TabIndex = 3;
            this.checkBoxSick.Text = "Assume sick leave as worked";
            this.checkBoxSick.CheckStateChanged += new System.EventHandler(this.checkBoxSick_CheckStateChanged);
            // 
            // checkBoxVacation
            // 
            this.checkBoxVacation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxVacation.BackColor = System.Drawing.SystemColors.Info;
            this.checkBoxVacation.Location = new System.Drawing.Point(3, 104);
            this.checkBoxVacation.Name = "checkBoxVacation";
            this.checkBoxVacation.Size = new System.Drawing.Size(170, 22);
            this.checkBoxVacation.TabIndex = 4;
            this.checkBoxVacation.Text = "Assume vacation as worked";
            this.checkBoxVacation.CheckStateChanged += new System.EventHandler(this.checkBoxVacation_CheckStateChanged);
            // 
            // labelProject
            // 
            this.labelProject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProject.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.labelProject.Location = new System.Drawing.Point(3, 1);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(49, 22);
            this.labelProject.Text = "Project:";
            // 
            // comboBoxProject
            // 
            this.comboBoxProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxProject.Location = new System.Drawing.Point(56, 1);
            this.comboBoxProject.Name = "comboBoxProject";
            this.comboBoxProject.Size = new System.Drawing.Size(117, 22);
            this.comboBoxProject.TabIndex = 0;
            this.comboBoxProject.SelectedIndexChanged += new System.EventHandler(this.comboBoxProject_SelectedIndexChanged);
            // 
            // comboBoxBreakType
            // 
            this.comboBoxBreakType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxBreakType.BackColor = System.Drawing.SystemColors.Info;
            this.comboBoxBreakType.Items.Add("no break");
            this.comboBoxBreakType.Items.Add("predefined");
            this.comboBoxBreakType.Location = new System.Drawing.Point(69, 130);
            this.comboBoxBreakType.Name = "comboBoxBreakType";
            this.comboBoxBreakType.Size = new System.Drawing.Size(104, 22);
            this.comboBoxBreakType.TabIndex = 5;
            this.comboBoxBreakType.SelectedIndexChanged += new System.EventHandler(this.comboBoxBreakType_SelectedIndexChanged);
            // 
            // labelBreakType
            // 
            this.labelBreakType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBreakType.BackColor = System.Drawing.SystemColors.Info;
            this.labelBreakType.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.labelBreakType.Location = new System.Drawing.Point(3, 130);
            this.labelBreakType.Name = "labelBreakType";
            this.labelBreakType.Size = new System.Drawing.Size(62, 22);
            this.labelBreakType.Text = "Break type:";
            // 
            // labelBreak2
            // 
            this.labelBreak2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBreak2.BackColor = System.Drawing.SystemColors.Info;
            this.labelBreak2.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.labelBreak2.Location = new System.Drawing.Point(143, 155);
            this.labelBreak2.Name = "labelBreak2";
            this.labelBreak2.Size = new System.Drawing.Size(30, 22);
            this.labelBreak2.Text = "mins";
            // 
            // textBoxBreak
            // 
            this.textBoxBreak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBreak.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxBreak.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxBreak.Location = new System.Drawing.Point(112, 155);
            this.textBoxBreak.MaxLength = 4;
            this.textBoxBreak.Name = "textBoxBreak";
            this.textBoxBreak.Size = new System.Drawing.Size(28, 22);
            this.textBoxBreak.TabIndex = 6;
            this.textBoxBreak.WordWrap = false;
            this.textBoxBreak.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.textBoxBreak.TextChanged += new System.EventHandler(this.textBoxBreak_TextChanged);
            // 
            // labelBreak1
            // 
            this.labelBreak1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBreak1.BackColor = System.Drawing.SystemColors.Info;
            this.labelBreak1.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.labelBreak1.Location = new System.Drawing.Point(3, 155);
            this.labelBreak1.Name = "labelBreak1";
            this.labelBreak1.Size = new System.Drawing.Size(106, 22);
            this.labelBreak1.Text = "Daily break duration:";
            // 
            // labelProjectId
            // 
            this.labelProjectId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProjectId.BackColor = System.Drawing.SystemColors.Info;
            this.labelProjectId.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.labelProjectId.Location = new System.Drawing.Point(3, 29);
            this.labelProjectId.Name = "labelProjectId";
            this.labelProjectId.Size = new System.Drawing.Size(62, 22);
            this.labelProjectId.Text = "Project ID:";
            // 
            // textBoxProjectId
            // 
            this.textBoxProjectId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProjectId.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxProjectId.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxProjectId.Location = new System.Drawing.Point(69, 29);
            this.textBoxProjectId.MaxLength = 4;
            this.textBoxProjectId.Name = "textBoxProjectId";
            this.textBoxProjectId.Size = new System.Drawing.Size(104, 22);
            this.textBoxProjectId.TabIndex = 1;
            this.textBoxProjectId.WordWrap = false;
            this.textBoxProjectId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.textBoxProjectId.TextChanged += new System.EventHandler(this.textBoxProjectId_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(170, 1);
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxProjectId);
            this.Controls.Add(this.labelProjectId);
            this.Controls.Add(this.labelBreak2);
            this.Controls.Add(this.textBoxBreak);
            this.Controls.Add(this.labelBreak1);
            this.Controls.Add(this.comboBoxBreakType);
            this.Controls.Add(this.labelBreakType);
            this.Controls.Add(this.comboBoxProject);
            this.Controls.Add(this.labelProject);
            this.Controls.Add(this.labelHours2);
            this.Controls.Add(this.textBoxHours);
            this.Controls.Add(this.labelHours1);
            this.Controls.Add(this.checkBoxSick);
            this.Controls.Add(this.checkBoxVacation);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "OptionsForm";
            this.Text = "Options";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// If building the controls or loading projects throws, an error box is shown and the form
        /// is disposed, but the layout step below still runs.
        /// </summary>
        public OptionsForm()
        {
            try
            {
                InitializeComponent();
                InitializeProjects();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Error occurred while loading options", "Options Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                base.Dispose();
            }
            // In landscape outside legacy mode, the project row, separator panel and ID row are
            // removed, and every remaining control moves up. At designer coordinates
            // labelHours1.Top is 54 and labelProject.Top is 1, so the shift is 54 - 1 - 3 = 50 and
            // the hours row lands at Top 4.
            if ((this.Size.Width > this.Size.Height) && !AppState.UseLegacyFiles)
            {
                int verticalShift = this.labelHours1.Top - this.labelProject.Top - 3;
                this.Controls.Remove(this.labelProject);
                this.Controls.Remove(this.comboBoxProject);
                this.Controls.Remove(this.panel1);
                this.Controls.Remove(this.labelProjectId);
                this.Controls.Remove(this.textBoxProjectId);
                foreach (System.Windows.Forms.Control control in this.Controls)
                {
                    control.Top -= verticalShift;
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Fills EditedProjects from the source list that matches the file mode. An empty list
        /// returns early, leaving the combo box empty and the numeric input modes unset. Setting
        /// SelectedIndex at the end fires comboBoxProject_SelectedIndexChanged, which loads the
        /// chosen project into the other controls.
        /// </summary>
        private void InitializeProjects()
        {
            if (AppState.UseLegacyFiles)
            {
                AppState.CopyProjects(AppState.PendingProjects, ref AppState.EditedProjects);
            }
            else
            {
                AppState.CopyProjects(AppState.Projects, ref AppState.EditedProjects);
            }
            if (AppState.EditedProjects.Count == 0)
            {
                return;
            }
            for (int i = 0; i < AppState.EditedProjects.Count; ++i)
            {
                this.comboBoxProject.Items.Add(AppState.EditedProjects.GetAt(i).Name);
            }
            // Asks the Windows CE input method for numeric entry on the three text boxes. This
            // works alongside textBox_KeyPress, which still filters the keys.
            Microsoft.WindowsCE.Forms.InputModeEditor.SetInputMode(this.textBoxProjectId, Microsoft.WindowsCE.Forms.InputMode.Numeric);
            Microsoft.WindowsCE.Forms.InputModeEditor.SetInputMode(this.textBoxHours, Microsoft.WindowsCE.Forms.InputMode.Numeric);
            Microsoft.WindowsCE.Forms.InputModeEditor.SetInputMode(this.textBoxBreak, Microsoft.WindowsCE.Forms.InputMode.Numeric);
            if (AppState.UseLegacyFiles)
            {
                this.comboBoxProject.SelectedIndex = AppState.ProjectIndex;
            }
            else
            {
                // Outside legacy mode the project cannot be switched or renamed, so only the first
                // project's settings are edited here.
                this.comboBoxProject.Enabled = false;
                this.textBoxProjectId.Enabled = false;
                this.comboBoxProject.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Cancel only releases the working copy, so Projects and PendingProjects keep their prior
        /// contents.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            AppState.ReleaseProjects(ref AppState.EditedProjects);
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// The old source list is released before the copy replaces it. Only the non-legacy branch
        /// persists through SaveProjects; legacy mode just updates PendingProjects. The working
        /// copy is released in both cases.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            if (AppState.UseLegacyFiles)
            {
                AppState.ReleaseProjects(ref AppState.PendingProjects);
                AppState.CopyProjects(AppState.EditedProjects, ref AppState.PendingProjects);
            }
            else
            {
                AppState.ReleaseProjects(ref AppState.Projects);
                AppState.CopyProjects(AppState.EditedProjects, ref AppState.Projects);
                AppState.SaveProjects(AppState.Projects);
            }
            AppState.ReleaseProjects(ref AppState.EditedProjects);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Each assignment here fires that control's own change handler, which writes the same
        /// value back to the selected project. The break type is set last, which runs
        /// comboBoxBreakType_SelectedIndexChanged to enable or disable the break fields.
        /// </summary>
        void comboBoxProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.textBoxProjectId.Text = AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).Id;
            this.textBoxHours.Text = AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).MinutesPerDay.ToString();
            if (AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).IsSickAsWork)
            {
                this.checkBoxSick.Checked = true;
            }
            else
            {
                this.checkBoxSick.Checked = false;
            }
            if (AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).IsVacationAsWork)
            {
                this.checkBoxVacation.Checked = true;
            }
            else
            {
                this.checkBoxVacation.Checked = false;
            }
            this.textBoxBreak.Text = AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).BreakMinutes.ToString();
            this.comboBoxBreakType.SelectedIndex = AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).BreakType;
        }

        /// <summary>
        /// Index 1 is "predefined" and enables the break-minutes box. Index 0, "no break", disables
        /// it but still shows the stored minutes. Either way the choice is then stored on the
        /// project, as long as one is selected.
        /// </summary>
        void comboBoxBreakType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxBreakType.SelectedIndex == 1)
            {
                this.labelBreak1.Enabled = true;
                this.labelBreak2.Enabled = true;
                this.textBoxBreak.Enabled = true;
                this.textBoxBreak.Text = AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).BreakMinutes.ToString();
            }
            else
            {
                this.labelBreak1.Enabled = false;
                this.labelBreak2.Enabled = false;
                this.textBoxBreak.Enabled = false;
                this.textBoxBreak.Text = AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).BreakMinutes.ToString();
            }
            if (0 <= this.comboBoxProject.SelectedIndex)
            {
                AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).BreakType = this.comboBoxBreakType.SelectedIndex;
            }
        }

        void checkBoxSick_CheckStateChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when no project is selected, for example when the list is empty,
            // so there is no entry to update.
            if (0 > this.comboBoxProject.SelectedIndex)
            {
                return;
            }
            AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).IsSickAsWork = this.checkBoxSick.Checked;
        }

        void checkBoxVacation_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (0 > this.comboBoxProject.SelectedIndex)
            {
                return;
            }
            AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).IsVacationAsWork = this.checkBoxVacation.Checked;
        }

        void textBoxProjectId_TextChanged(object sender, System.EventArgs e)
        {
            // The ID is stored only once it reaches four characters, the MaxLength limit. Shorter
            // text stays in the box without changing the project.
            if (4 == this.textBoxProjectId.Text.Length)
            {
                AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).Id = this.textBoxProjectId.Text;
            }
        }

        /// <summary>
        /// Convert.ToInt16 throws on empty or non-numeric text, and the handler then returns,
        /// keeping the stored value. Parsed values outside 0 to 1440, the minutes in a day, are
        /// ignored. For example, "480" is stored but "1500" is not. MaxLength 4 keeps input at most
        /// 9999, within Int16 range.
        /// </summary>
        void textBoxHours_TextChanged(object sender, System.EventArgs e)
        {
            int newValue;
            try
            {
                newValue = System.Convert.ToInt16(this.textBoxHours.Text);
            }
            catch
            {
                return;
            }
            if (0 <= newValue && newValue <= 1440)
            {
                AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).MinutesPerDay = newValue;
            }
        }

        /// <summary>
        /// Uses the same parse and 0 to 1440 range rules as the daily duration, applied to
        /// BreakMinutes.
        /// </summary>
        void textBoxBreak_TextChanged(object sender, System.EventArgs e)
        {
            int newValue;
            try
            {
                newValue = System.Convert.ToInt16(this.textBoxBreak.Text);
            }
            catch
            {
                return;
            }
            if (0 <= newValue && newValue <= 1440)
            {
                AppState.EditedProjects.GetAt(this.comboBoxProject.SelectedIndex).BreakMinutes = newValue;
            }
        }

        /// <summary>
        /// Shared by the three numeric text boxes. Only digits and backspace pass; any other key is
        /// marked handled, so the box does not insert it.
        /// </summary>
        void textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                case '\b':
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

    }

}
