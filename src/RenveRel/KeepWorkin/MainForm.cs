/*
 * Records one work event at a time. The user picks a time, date, project and event, adds comments,
 * and Apply passes them to WorkLog.SaveMonthlyXml. The constructor branches on AppState.TipLines.
 * When it is null, CheckPro sets AppState.UseLegacyFiles, SetupForm fills the controls and
 * ModifyCaption reshapes the menu and layout from that flag; otherwise SetupPhotoForm cuts the
 * menu down to Done and Cancel. SetupForm converts old plain-text data with CheckOldPath before it
 * loads projects and preselects the next event. In continuous mode SetupForm runs again after each
 * save.
 */
using System.Windows.Forms;

using System;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;

using RenveRel.KeepWorkin.DataTypes;

namespace RenveRel.KeepWorkin
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.DateTimePicker dtpDate;
		private System.Windows.Forms.MenuItem menuApply;
		private System.Windows.Forms.MenuItem menuSubMenu;
		private System.Windows.Forms.DateTimePicker dtpTime;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.ComboBox comboBoxEvent;
		private System.Windows.Forms.Label labelEvent;
		private System.Windows.Forms.Label labelProject;
		private System.Windows.Forms.MenuItem menuQuit;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuShowSummary;
		private System.Windows.Forms.MenuItem menuSubHelp;
		private System.Windows.Forms.MenuItem menuSeparator;
		private System.Windows.Forms.TextBox textBoxComments;
		private System.Windows.Forms.ComboBox comboBoxProject;
		private System.Windows.Forms.MenuItem menuProjectSettings;
		private System.Windows.Forms.MenuItem menuContents;
		private System.Windows.Forms.MenuItem menuInput;
		private System.Windows.Forms.MenuItem menuSingleEntry;
		private System.Windows.Forms.MenuItem menuContinuous;
		private System.Windows.Forms.MenuItem menuHelpLicense;
		private System.Windows.Forms.MenuItem menuRegister;
		
		/// <summary>
		/// Placeholder comment text. GotFocus clears it, and Apply treats any text starting with it
		/// as empty, so the tips or times appended after it are never saved.
		/// </summary>
		string strDefaultComments = "Leave your comments here...";
		
		public MainForm()
		{
			InitializeComponent();
			
			// A null TipLines selects the standalone mode; menuQuit_Click uses the same test to
			// choose between exiting and returning Cancel.
			if( AppState.TipLines == null )
			{
				AppState.UseLegacyFiles = CheckPro();
				SetupForm();
				ModifyCaption();
			}
			else SetupPhotoForm();
			
			// landscape layout for Pro
			if( this.Size.Width > this.Size.Height && AppState.UseLegacyFiles )
			{
				// Aligns both pickers with the label and value columns below them.
				dtpTime.Width = labelProject.Width;
				dtpTime.Left = labelProject.Left;
				dtpDate.Width = comboBoxEvent.Width;
				dtpDate.Left = comboBoxEvent.Left;
			}
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager( typeof( MainForm ) );
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuApply = new System.Windows.Forms.MenuItem();
			this.menuSubMenu = new System.Windows.Forms.MenuItem();
			this.menuShowSummary = new System.Windows.Forms.MenuItem();
			this.menuProjectSettings = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuInput = new System.Windows.Forms.MenuItem();
			this.menuSingleEntry = new System.Windows.Forms.MenuItem();
			this.menuContinuous = new System.Windows.Forms.MenuItem();
			this.menuSubHelp = new System.Windows.Forms.MenuItem();
			this.menuRegister = new System.Windows.Forms.MenuItem();
			this.menuContents = new System.Windows.Forms.MenuItem();
			this.menuHelpLicense = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuSeparator = new System.Windows.Forms.MenuItem();
			this.menuQuit = new System.Windows.Forms.MenuItem();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.dtpTime = new System.Windows.Forms.DateTimePicker();
			this.comboBoxEvent = new System.Windows.Forms.ComboBox();
			this.labelEvent = new System.Windows.Forms.Label();
			this.labelProject = new System.Windows.Forms.Label();
			this.textBoxComments = new System.Windows.Forms.TextBox();
			this.comboBoxProject = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add( this.menuApply );
			this.mainMenu.MenuItems.Add( this.menuSubMenu );
			// 
			// menuApply
			// 
			this.menuApply.Text = "Apply";
			this.menuApply.Click += new System.EventHandler( this.menuApply_Click );
			// 
			// menuSubMenu
			// 
			this.menuSubMenu.MenuItems.Add( this.menuShowSummary );
			this.menuSubMenu.MenuItems.Add( this.menuProjectSettings );
			this.menuSubMenu.MenuItems.Add( this.menuOptions );
			this.menuSubMenu.MenuItems.Add( this.menuInput );
			this.menuSubMenu.MenuItems.Add( this.menuSubHelp );
			this.menuSubMenu.MenuItems.Add( this.menuSeparator );
			this.menuSubMenu.MenuItems.Add( this.menuQuit );
			this.menuSubMenu.Text = "Menu";
			// 
			// menuShowSummary
			// 
			this.menuShowSummary.Text = "Summary";
			this.menuShowSummary.Click += new System.EventHandler( this.menuSummary_Click );
			// 
			// menuProjectSettings
			// 
			this.menuProjectSettings.Text = "Projects";
			this.menuProjectSettings.Click += new System.EventHandler( this.menuProjectSettings_Click );
			// 
			// menuOptions
			// 
			this.menuOptions.Text = "Options";
			this.menuOptions.Click += new System.EventHandler( this.menuOptions_Click );
			// 
			// menuInput
			// 
			this.menuInput.MenuItems.Add( this.menuSingleEntry );
			this.menuInput.MenuItems.Add( this.menuContinuous );
			this.menuInput.Text = "Input";
			// 
			// menuSingleEntry
			// 
			this.menuSingleEntry.Checked = true;
			this.menuSingleEntry.Text = "Single";
			this.menuSingleEntry.Click += new System.EventHandler( this.menuSingleEntry_Click );
			// 
			// menuContinuous
			// 
			this.menuContinuous.Text = "Continuous";
			this.menuContinuous.Click += new System.EventHandler( this.menuContinuous_Click );
			// 
			// menuSubHelp
			// 
			this.menuSubHelp.MenuItems.Add( this.menuRegister );
			this.menuSubHelp.MenuItems.Add( this.menuContents );
			this.menuSubHelp.MenuItems.Add( this.menuHelpLicense );
			this.menuSubHelp.MenuItems.Add( this.menuAbout );
			this.menuSubHelp.Text = "Help";
			// 
			// menuRegister
			// 
			this.menuRegister.Text = "Register!";
			this.menuRegister.Click += new System.EventHandler( this.menuRegister_Click );
			// 
			// menuContents
			// 
			this.menuContents.Text = "Contents";
			this.menuContents.Click += new System.EventHandler( this.menuContent_Click );
			// 
			// menuHelpLicense
			// 
			this.menuHelpLicense.Text = "License";
			this.menuHelpLicense.Click += new System.EventHandler( this.menuHelpLicense_Click );
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler( this.menuAbout_Click );
			// 
			// menuSeparator
			// 
			this.menuSeparator.Text = "-";
			// 
			// menuQuit
			// 
			this.menuQuit.Text = "Quit";
			this.menuQuit.Click += new System.EventHandler( this.menuQuit_Click );
			// 
			// dtpDate
			// 
			this.dtpDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.dtpDate.CustomFormat = "dd.MM.yyyy";
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDate.Location = new System.Drawing.Point( 77, 2 );
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size( 96, 23 );
			this.dtpDate.TabIndex = 2;
			this.dtpDate.Value = new System.DateTime( 2006, 3, 2, 0, 0, 0, 0 );
			// 
			// dtpTime
			// 
			this.dtpTime.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.dtpTime.CustomFormat = "HH:mm";
			this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTime.Location = new System.Drawing.Point( 4, 2 );
			this.dtpTime.Name = "dtpTime";
			this.dtpTime.Size = new System.Drawing.Size( 67, 23 );
			this.dtpTime.TabIndex = 1;
			// 
			// comboBoxEvent
			// 
			this.comboBoxEvent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxEvent.BackColor = System.Drawing.SystemColors.Info;
			this.comboBoxEvent.Items.Add( "Start to work" );
			this.comboBoxEvent.Items.Add( "Stop to work" );
			this.comboBoxEvent.Items.Add( "Vacation" );
			this.comboBoxEvent.Items.Add( "Sick leave" );
			this.comboBoxEvent.Location = new System.Drawing.Point( 77, 58 );
			this.comboBoxEvent.Name = "comboBoxEvent";
			this.comboBoxEvent.Size = new System.Drawing.Size( 96, 23 );
			this.comboBoxEvent.TabIndex = 4;
			this.comboBoxEvent.SelectedIndexChanged += new System.EventHandler( this.comboBoxEvent_SelectedIndexChanged );
			// 
			// labelEvent
			// 
			this.labelEvent.BackColor = System.Drawing.SystemColors.Info;
			this.labelEvent.Location = new System.Drawing.Point( 4, 58 );
			this.labelEvent.Name = "labelEvent";
			this.labelEvent.Size = new System.Drawing.Size( 67, 23 );
			this.labelEvent.Text = "Event:";
			// 
			// labelProject
			// 
			this.labelProject.BackColor = System.Drawing.SystemColors.Info;
			this.labelProject.Location = new System.Drawing.Point( 4, 30 );
			this.labelProject.Name = "labelProject";
			this.labelProject.Size = new System.Drawing.Size( 67, 23 );
			this.labelProject.Text = "Project:";
			// 
			// textBoxComments
			// 
			this.textBoxComments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxComments.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxComments.Location = new System.Drawing.Point( 4, 86 );
			this.textBoxComments.Multiline = true;
			this.textBoxComments.Name = "textBoxComments";
			this.textBoxComments.Size = new System.Drawing.Size( 169, 93 );
			this.textBoxComments.TabIndex = 5;
			this.textBoxComments.LostFocus += new System.EventHandler( this.textBoxComments_LostFocus );
			this.textBoxComments.GotFocus += new System.EventHandler( this.textBoxComments_GotFocus );
			// 
			// comboBoxProject
			// 
			this.comboBoxProject.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxProject.BackColor = System.Drawing.SystemColors.Info;
			this.comboBoxProject.Location = new System.Drawing.Point( 77, 30 );
			this.comboBoxProject.Name = "comboBoxProject";
			this.comboBoxProject.Size = new System.Drawing.Size( 96, 23 );
			this.comboBoxProject.TabIndex = 3;
			this.comboBoxProject.SelectedIndexChanged += new System.EventHandler( this.comboBoxProject_SelectedIndexChanged );
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size( 176, 180 );
			this.Controls.Add( this.comboBoxProject );
			this.Controls.Add( this.textBoxComments );
			this.Controls.Add( this.labelProject );
			this.Controls.Add( this.labelEvent );
			this.Controls.Add( this.comboBoxEvent );
			this.Controls.Add( this.dtpTime );
			this.Controls.Add( this.dtpDate );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Keep Workin'";
			this.ResumeLayout( false );
		}
		
		// dispose the form
		protected override void Dispose( bool disposing )
		{
			if( disposing ) if( components != null ) components.Dispose();
			base.Dispose( disposing );
		}
		
		// checks for registration file and Pro key
		private bool CheckPro()
		{
			// The key file sits in the application directory; only its first line is read.
			string strPath = Path.Combine( AppState.AppDirectory, "pro.key" );
			if( !File.Exists( strPath ) ) return false;
			try
			{
				string strKey = "";
				using( StreamReader srProKey = File.OpenText( strPath ) )
				{
					strKey = srProKey.ReadLine();
					srProKey.Close();
				}
				// The key must be exactly 6 characters and pass DeviceIdentity.ValidateKey. An
				// empty file makes ReadLine return null, so the Length check throws and the catch
				// turns that into false.
				if( strKey.Length == 6 && DeviceIdentity.ValidateKey( strKey ) ) return true;
			}
			catch {}
			return false;
		}
		
		private void ModifyCaption()
		{
			// With UseLegacyFiles set, the caption gets a suffix and the Register and Options
			// items are removed.
			if( AppState.UseLegacyFiles )
			{
				this.Text = AppState.AppTitle + " Pro";
				// remove 'Register' subitem for Pro
				menuSubHelp.MenuItems.Remove( menuRegister );
				// remove options
				menuSubMenu.MenuItems.Remove( menuOptions );
			}
			else
			{
				// In the other mode the project row is reused for the time. The caption becomes
				// "Time:", dtpTime moves into the combo's slot and a new "Date:" label takes
				// dtpTime's old place. ModifyCaption runs after SetupForm, so the removed combo
				// keeps whatever LoadProjects selected, and Apply still passes its SelectedIndex.
				menuSubMenu.MenuItems.Remove( menuProjectSettings );
				
				// use the date-picker as a label
				Label labelDate = new Label();
				this.Controls.Add( labelDate );
				labelDate.Size = labelProject.Size;
				labelDate.Location = dtpTime.Location;
				labelDate.BackColor =  labelProject.BackColor;
				
				labelDate.Text = "Date:";
				
				labelProject.Text = "Time:";
				
				dtpTime.Size = comboBoxProject.Size;
				dtpTime.Location = comboBoxProject.Location;
				this.Controls.Remove( comboBoxProject );
				// Takes over the tab index the removed combo had, so the tab order stays date,
				// time, event.
				dtpTime.TabIndex = 3;
			}
		}
		
		private void SetupPhotoForm()
		{
			// SetupForm is not called in this mode, so pickers, projects and comments keep their
			// designer values. menuQuit_Click then sets DialogResult to Cancel instead of exiting.
			mainMenu.MenuItems.Clear();
			mainMenu.MenuItems.Add( menuApply );
			mainMenu.MenuItems.Add( menuQuit );
			menuApply.Text = "Done";
			menuQuit.Text = "Cancel";
		}
		
		// setup the form at start
		private void SetupForm()
		{
			// Runs first so that converted files already exist when projects and the day's record
			// are read.
			CheckOldPath();

			try
			{
				// Load failures are swallowed, and LoadProjects then lists whatever
				// AppState.Projects holds.
				AppState.LoadProjects();
			}
			catch {}
			
			LoadProjects();
			
			// Culture patterns replace the fixed formats set in InitializeComponent.
			dtpDate.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			dtpTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
			dtpDate.Value = DateTime.Today;
			dtpTime.Value = DateTime.Now;
			dtpTime.Focus();
			
			// Runs after dtpDate is set to today, so the last record is looked up for today.
			CheckToday();
			
			// Summary is enabled only when the data folder exists.
			if( Directory.Exists( Path.Combine( AppState.AppDirectory, AppState.DataFolderName ) ) )
				menuShowSummary.Enabled = true;
			else menuShowSummary.Enabled = false;
		}
		
		private void LoadProjects()
		{
			// Reload the projects
			comboBoxProject.Items.Clear();
			for( int i = 0; i < AppState.Projects.Count; i++ )
			{
				comboBoxProject.Items.Add( AppState.Projects.GetAt( i ).Name );
			}

			// With no projects SelectedIndex stays -1, and Apply passes that value on.
			if( comboBoxProject.Items.Count <= 0 ) return;
			// Setting the index fires comboBoxProject_SelectedIndexChanged, which resets the event
			// to item 0. CheckToday runs later in SetupForm, so its choice wins.
			comboBoxProject.SelectedIndex = 0;
		}
		
		private void textBoxComments_GotFocus( object sender, EventArgs e )
		{
			// StartsWith also catches the placeholder with a tip or times appended, and clears all
			// of it at once.
			if( textBoxComments.Text.StartsWith( strDefaultComments ) )
				textBoxComments.Text = "";
		}
		
		private void textBoxComments_LostFocus( object sender, EventArgs e )
		{
			if( textBoxComments.Text == "" ) textBoxComments.Text = strDefaultComments;
		}
		
		private void CheckToday()
		{
			// A null result means no record for the date, so the first event is offered together
			// with a tip. Otherwise element 2 holds the event code that picks the case.
			string[] strToday = WorkLog.ReadLastRecord( dtpDate.Value );
			if( strToday == null )
			{
				comboBoxEvent.SelectedIndex = 0;
				textBoxComments.Text = strDefaultComments + "\r\n\r\n" + 
					AppState.GetRandomTip();
				return;
			}
			
			switch( strToday[2] )
			{
				// start
				case "0":
					comboBoxEvent.SelectedIndex = 1;
					// Builds the day's record with the current picker time. If Periods[0] spans
					// 09:00 to 12:30, the text shows those two times and TotalMinutes formatted by
					// WorkLog.FormatMinutes.
					DataTypes.DailyRecord wdToday = WorkLog.CreateRecord( strToday, dtpTime.Value );
					DataTypes.TimeSlot wsCurrent = (DataTypes.TimeSlot)wdToday.Periods[0];
					
					textBoxComments.Text = strDefaultComments + "\r\n\r\n" +
						"Started at: " + wsCurrent.Start.ToShortTimeString() + "\r\n" +
						"Current time: " + wsCurrent.End.ToShortTimeString() + "\r\n" +
						"Today worked: " + WorkLog.FormatMinutes( wdToday.TotalMinutes );
					break;
				// stop
				case "2":
					// Code "2" selects event item 2 and moves focus to the event box; any other
					// code, "1" included, falls back to item 0.
					comboBoxEvent.SelectedIndex = 2;
					textBoxComments.Text = strDefaultComments + "\r\n\r\n" + 
						AppState.GetRandomTip();
						comboBoxEvent.Focus();
					break;
				default:
					comboBoxEvent.SelectedIndex = 0;
					textBoxComments.Text = strDefaultComments + "\r\n\r\n" + 
						AppState.GetRandomTip();
					break;
			}
		}
		
		private void menuAbout_Click( object sender, EventArgs e )
		{
			Form formAbout = new AboutForm();
			// ShowDialog blocks until the dialog closes; Show then brings this form back.
			formAbout.ShowDialog();
			this.Show();
		}
		private void menuContent_Click(object sender, System.EventArgs e)
		{
			string strPath = Path.Combine( AppState.AppDirectory, AppState.HelpFileName );
			if( File.Exists( strPath ) )
			{
				Process proc = new Process();
				// Opens the file by its path, leaving the choice of viewer to the shell.
				proc.StartInfo = new ProcessStartInfo( strPath, null );
				proc.Start();				
				return;
			}
			
			MessageBox.Show( string.Format( "The file '{0}' cannot be found in the application directory.", 
				AppState.HelpFileName), 
				"File not found", 
				MessageBoxButtons.OK,
				MessageBoxIcon.Error,
				MessageBoxDefaultButton.Button1 );
		}
		
		private void comboBoxEvent_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Items 0 and 1 need a clock time. Items 2 and 3 cover a whole day, so the picker is
			// disabled and the quoted custom format shows literal text, while Apply still passes
			// dtpTime.Value.
			switch( comboBoxEvent.SelectedIndex )
			{
				// work or stop to work
				case 0:
				case 1:
					dtpTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
					dtpTime.Enabled = true;
					break;
				// the sick leave or vacation => clear time
				default:
					dtpTime.CustomFormat = "'whole day'";
					dtpTime.Enabled = false;
					break;
			}
		}
		
		private void menuProjectSettings_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			ProjectsForm fsSettings = new ProjectsForm();
			fsSettings.ShowDialog();
			// The combo is reloaded only when the dialog returns OK.
			if( fsSettings.DialogResult == DialogResult.OK ) LoadProjects();
			this.Show();
		}
		
		private void comboBoxProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any project change resets the event to the first item.
			if( comboBoxEvent.Items.Count > 0 ) comboBoxEvent.SelectedIndex = 0;
		}
		private void menuSummary_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			Form formSummary = new SummaryForm();			
			formSummary.ShowDialog();
			this.Show();
		}
		
		private void menuRegister_Click(object sender, EventArgs e)
		{
			Form fReg = new RegisterForm();
			fReg.ShowDialog();
			if( fReg.DialogResult == DialogResult.OK )
			{
				MessageBox.Show( 
					"Thank you for registration! The application will be terminated now. " 
					+ "Please launch it again in the Pro mode!", 
					"Registration", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information, 
					MessageBoxDefaultButton.Button1 );
				
				// Reuses the quit handler, which in standalone mode exits the application.
				menuQuit_Click( null, null );
			}
			this.Show();
		}
		
		private void menuSingleEntry_Click(object sender, EventArgs e)
		{
			// Repeated clicks on the checked item do nothing. IsSingleInput decides in Apply
			// whether the application exits or the form resets, and the Apply text shows which.
			if( menuSingleEntry.Checked ) return;
			AppState.IsSingleInput = true;
			menuContinuous.Checked = false;
			menuSingleEntry.Checked = true;
			menuApply.Text = "Apply";
		}
		private void menuContinuous_Click(object sender, EventArgs e)
		{
			if( menuContinuous.Checked ) return;
			AppState.IsSingleInput = false;
			menuSingleEntry.Checked = false;
			menuContinuous.Checked = true;
			menuApply.Text = "Save";
		}
		private void menuOptions_Click(object sender, System.EventArgs e)
		{
			Form fOptions = new OptionsForm();
			// The dialog is shown only if OptionsForm has a menu.
			if( fOptions.Menu != null )
			{
				fOptions.ShowDialog();
			}
			this.Show();
		}
		
		private void menuHelpLicense_Click(object sender, EventArgs e)
		{
			// open the text file
			string strPath = Path.Combine( AppState.AppDirectory, AppState.LicenseFileName );
			if( !File.Exists( strPath ) )
			{
				MessageBox.Show( string.Format( "The file '{0}' cannot be found in the application directory.", 
					AppState.LicenseFileName ), 
					"File not found", 
					MessageBoxButtons.OK,
					MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1 );
				
				return;
			}
			
			Process proc = new Process();
			proc.StartInfo = new ProcessStartInfo( strPath, null );
			proc.Start();
			
		}
		
		private void menuApply_Click(object sender, EventArgs e)
		{
			// replace default comments with blank
			string strComments = textBoxComments.Text;
			// Comments that still begin with the placeholder are saved as an empty string.
			if( strComments.StartsWith( strDefaultComments ) ) strComments = "";
			
			// save the data
			WorkLog.SaveMonthlyXml( dtpDate.Value, dtpTime.Value, comboBoxProject.SelectedIndex, 
				comboBoxEvent.SelectedIndex, 
				strComments );
			
			// single input -> quit the application
			if( AppState.IsSingleInput )
			{
				// In single mode the application exits right after the save.
				Application.Exit();
				return;
			}
			
			// In continuous mode a confirmation is shown and SetupForm runs again. That repeats
			// the old-file check and project reload, resets the pickers to now and re-evaluates
			// the day's last record.
			MessageBox.Show( "New entry has been successfully added!", 
				"Entry Added", 
				MessageBoxButtons.OK,
				MessageBoxIcon.Information,
				MessageBoxDefaultButton.Button1 );
			
			// open the form again
			SetupForm();
		}
		private void menuQuit_Click(object sender, System.EventArgs e)
		{
			if( AppState.TipLines == null )
			{
				// quit the application
				Application.Exit();
			}
			else
			{
				// return to the taking photo dialog
				this.DialogResult = DialogResult.Cancel;
			}
		}
		
		/// <summary>
		/// Converts old text logs in the application directory into monthly XML files in the data
		/// folder. Each source file is moved into an "Old" subfolder after it is converted, and a
		/// stray config file is moved there too.
		/// </summary>
		private void CheckOldPath()
		{
			// checks for the presence of the old data (plain text files)
			// force the old files conversion to the new format
			
			try
			{	
				// grab the file names from the application directory
				string[] pathList = Directory.GetFiles( AppState.AppDirectory );
				// Sorting makes files be converted in name order.
				Array.Sort( pathList );
				int fileDB = 0;
				for( int j = 0; j < pathList.Length; j++ )
				{
					string strName = Path.GetFileName( pathList[j] );
					// A candidate is named "wdb" plus six characters plus ".txt", 13 in all, or is
					// the config file. Other entries are blanked to "", so the conversion loop
					// skips them.
					if( ( strName.StartsWith( "wdb" ) && strName.EndsWith( ".txt" ) && strName.Length == 13 )
						|| strName == "KeepWorkin.config" ) fileDB++;
					else pathList[j] = "";
				}
				// if no files - just stop evaluation 
				if( fileDB == 0 ) return;
				
				// The "Old" folder is created before the prompt, so it exists even if the user
				// cancels. Cancel leaves the files in place, so the prompt appears again at the
				// next start.
				string savePath = Path.Combine( AppState.AppDirectory, "Old" );
				if( !Directory.Exists( savePath ) ) 
				{
					Directory.CreateDirectory( savePath );
				}
				
				if( MessageBox.Show( "Keep Workin' detected data, created by its older versions. "+
					"Files will be converted into the new format."
					, "Data Conversion", MessageBoxButtons.OKCancel, MessageBoxIcon.Information,
					MessageBoxDefaultButton.Button1 ) == DialogResult.OK )
				{
					for( int fileIndex = 0; fileIndex < pathList.Length; fileIndex++ )
					{					
						if( pathList[fileIndex] == "" ) continue;
						
						// move "KeepWorkin.config" for old data storing
						if( pathList[fileIndex].EndsWith( "KeepWorkin.config" ) )	
						{
							File.Move( pathList[fileIndex], 
								Path.Combine( savePath, "KeepWorkin.config" ) );
							continue;
						}
						
						XmlDocument XmlMonth = new XmlDocument();
						XmlMonth.XmlResolver = null;
						string strFile = Path.GetFileName( pathList[fileIndex] );
						// Characters 3–8 of the name form the month key. "wdb123456.txt" gives
						// "123456", and the target file is that key plus "." plus
						// ProjectExtension.
						string strMonth = strFile.Substring(3, 4) + strFile.Substring(7, 2);
						string tmp = Path.Combine( AppState.AppDirectory, 
							AppState.DataFolderName );
						if( !Directory.Exists( tmp ) ) Directory.CreateDirectory( tmp );
						tmp = Path.Combine( tmp, strMonth + "." +  AppState.ProjectExtension );
						
						// An existing month file is loaded and appended to, so several sources can
						// merge into one month.
						if( File.Exists( tmp ) )
						{
							XmlMonth.Load( tmp );
						}
						else
						{
							XmlDeclaration xDeclMonth = 
								XmlMonth.CreateXmlDeclaration( "1.0", "utf-8", null );
							XmlElement xRootMonth = XmlMonth.CreateElement
								( AppState.ProjectExtension );
							xRootMonth.SetAttribute( "month", strMonth );
							XmlMonth.InsertBefore( xDeclMonth, XmlMonth.DocumentElement );
							XmlMonth.AppendChild( xRootMonth );
						}
						
						using( StreamReader openFile = File.OpenText( pathList[fileIndex] ) )
						{				
							string tmpLine;
							while( ( tmpLine = openFile.ReadLine() ) != null )
							{
								// Each line splits on '|'. For "a-b-07|09-30|0|x", dt becomes "07"
								// (the third date part), tm becomes "0930", ev becomes "0" and cm
								// becomes "x". Every item gets project "0000", and cm is "" when
								// there is no fourth field.
								string[] strLine = tmpLine.Split( '|');
								string[] datePart = strLine[0].Split( '-' );
								string[] timePart = strLine[1].Split( '-' );
								
								XmlElement xEltMonth = XmlMonth.CreateElement( "it" );
								xEltMonth.SetAttribute( "dt", datePart[2] );
								xEltMonth.SetAttribute( "tm", timePart[0] + timePart[1] );
								xEltMonth.SetAttribute( "pj", "0000" );
								xEltMonth.SetAttribute( "ev", strLine[2] );
								if( strLine.Length > 3 ) xEltMonth.SetAttribute
									( "cm", strLine[3] );
								else xEltMonth.SetAttribute( "cm", "" );
								XmlMonth.DocumentElement.AppendChild( xEltMonth );
							}
						}
						// The XML is saved before its source is moved. An exception stops the
						// loop, leaves files already converted in "Old" and reports through the
						// catch.
						XmlMonth.Save( tmp );
						File.Move( pathList[fileIndex], 
							Path.Combine( savePath, strFile ) );
					}
					
					MessageBox.Show( "All data were successfully converted! "+
						"Enjoy the new version!", 
						"Conversion Completed", 
						MessageBoxButtons.OK,
						MessageBoxIcon.Information,
						MessageBoxDefaultButton.Button1 );
				}
			}
			catch( Exception excErr )
			{
				// Any failure during scanning, conversion or moving ends in this single message.
				MessageBox.Show( "Conversion error occured. Move old database files (sdb*.txt) " +
					"from the application directory to another place. \nError: " + excErr.Message );
			}
		}
	}
}
