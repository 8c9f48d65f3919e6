/*
 * Lets the user add projects, remove them or open their settings, all on a working copy,
 * AppState.PendingProjects, which is filled from AppState.Projects when the form opens. Each menu
 * action changes the pending list and then rebuilds the list box from it with LoadProjects, so a
 * list box index is always the same as a pending-list index. Done replaces Projects with the
 * pending copy, saves it and releases the copy. Cancel releases only the copy.
 */
using System;
using System.Windows.Forms;

using RenveRel.KeepWorkin.DataTypes;

namespace RenveRel.KeepWorkin
{
	public class ProjectsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuDone;
		private System.Windows.Forms.MenuItem menuSubMenu;
		private System.Windows.Forms.MenuItem menuAdd;
		private System.Windows.Forms.MenuItem menuSettings;
		private System.Windows.Forms.MenuItem menuRemove;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.ListBox listBoxProjects;
		
		// the Pro projects are edited in AppState.PendingProjects until Done
		public ProjectsForm()
		{
			InitializeComponent();
			
			AppState.CopyProjects( AppState.Projects, ref AppState.PendingProjects );
			LoadProjects();
		}
		
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuDone = new System.Windows.Forms.MenuItem();
			this.menuSubMenu = new System.Windows.Forms.MenuItem();
			this.menuAdd = new System.Windows.Forms.MenuItem();
			this.menuSettings = new System.Windows.Forms.MenuItem();
			this.menuRemove = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.listBoxProjects = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add( this.menuDone );
			this.mainMenu.MenuItems.Add( this.menuSubMenu );
			// 
			// menuDone
			// 
			this.menuDone.Text = "Done";
			this.menuDone.Click += new System.EventHandler( this.menuDone_Click );
			// 
			// menuSubMenu
			// 
			this.menuSubMenu.MenuItems.Add( this.menuAdd );
			this.menuSubMenu.MenuItems.Add( this.menuSettings );
			this.menuSubMenu.MenuItems.Add( this.menuRemove );
			this.menuSubMenu.MenuItems.Add( this.menuCancel );
			this.menuSubMenu.Text = "Menu";
			// 
			// menuAdd
			// 
			this.menuAdd.Text = "Add";
			this.menuAdd.Click += new System.EventHandler( this.menuAdd_Click );
			// 
			// menuSettings
			// 
			this.menuSettings.Text = "Settings";
			this.menuSettings.Click += new System.EventHandler( this.menuSettings_Click );
			// 
			// menuRemove
			// 
			this.menuRemove.Text = "Remove";
			this.menuRemove.Click += new System.EventHandler( this.menuRemove_Click );
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler( this.menuCancel_Click );
			// 
			// labelName
			// 
			this.labelName.BackColor = System.Drawing.SystemColors.Info;
			this.labelName.Location = new System.Drawing.Point( 4, 2 );
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size( 67, 23 );
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.textBoxName.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxName.Location = new System.Drawing.Point( 77, 2 );
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size( 96, 23 );
			this.textBoxName.TabIndex = 1;
			// 
			// listBoxProjects
			// 
			this.listBoxProjects.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listBoxProjects.BackColor = System.Drawing.SystemColors.Info;
			this.listBoxProjects.Location = new System.Drawing.Point( 4, 30 );
			this.listBoxProjects.Name = "listBoxProjects";
			this.listBoxProjects.Size = new System.Drawing.Size( 169, 147 );
			this.listBoxProjects.TabIndex = 2;
			// 
			// ProjectsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size( 176, 180 );
			this.Controls.Add( this.listBoxProjects );
			this.Controls.Add( this.textBoxName );
			this.Controls.Add( this.labelName );
			this.Menu = this.mainMenu;
			this.Name = "ProjectsForm";
			this.Text = "Projects";
			this.ResumeLayout( false );
		}
		
		// list the pending projects by name
		private void LoadProjects()
		{
			listBoxProjects.Items.Clear();
			for( int i = 0; i < AppState.PendingProjects.Count; i++ )
			{
				listBoxProjects.Items.Add( AppState.PendingProjects.GetAt( i ).Name );
			}
			
			// An empty pending list leaves nothing selected, so SelectedIndex stays -1 and
			// Settings and Remove return at once.
			if( listBoxProjects.Items.Count <= 0 ) return;
			listBoxProjects.SelectedIndex = 0;
		}
		
		// a new project with the typed name and the first 4-digit id that no project has
		private void menuAdd_Click( object sender, EventArgs e )
		{
			if( textBoxName.Text == "" ) return;
			
			// Ids are this counter written as four digits. With 0000 and 0001 taken, the loop
			// stops at 2 and the project gets 0002. The lowest free id is always used, so a gap
			// left by a removed project is filled again.
			int nId = 0;
			while( AppState.PendingProjects.IndexOfId( nId.ToString( "0000" ) ) >= 0 ) nId++;
			
			ProjectEntry kwProject = new ProjectEntry();
			kwProject.Name = textBoxName.Text;
			kwProject.Id = nId.ToString( "0000" );
			AppState.PendingProjects.Add( kwProject );
			
			textBoxName.Text = "";
			LoadProjects();
			// The new project was appended last, so the last row is the one just added.
			listBoxProjects.SelectedIndex = listBoxProjects.Items.Count - 1;
		}
		
		// OptionsForm edits the pending project at ProjectIndex
		private void menuSettings_Click( object sender, EventArgs e )
		{
			if( listBoxProjects.SelectedIndex < 0 ) return;
			
			// OptionsForm reads ProjectIndex to find the pending project to edit. LoadProjects
			// selects the first row, so the row at ProjectIndex is selected again after the dialog
			// closes.
			AppState.ProjectIndex = listBoxProjects.SelectedIndex;
			Form fOptions = new OptionsForm();
			fOptions.ShowDialog();
			fOptions.Dispose();
			LoadProjects();
			listBoxProjects.SelectedIndex = AppState.ProjectIndex;
		}
		
		private void menuRemove_Click( object sender, EventArgs e )
		{
			if( listBoxProjects.SelectedIndex < 0 ) return;
			
			AppState.PendingProjects.RemoveAt( listBoxProjects.SelectedIndex );
			LoadProjects();
		}
		
		private void menuDone_Click( object sender, EventArgs e )
		{
			// Projects is released before the pending copy is copied into it and saved. The copy
			// is released only after that, so PendingProjects is null until the form opens again.
			AppState.ReleaseProjects( ref AppState.Projects );
			AppState.CopyProjects( AppState.PendingProjects, ref AppState.Projects );
			AppState.SaveProjects( AppState.Projects );
			AppState.ReleaseProjects( ref AppState.PendingProjects );
			this.DialogResult = DialogResult.OK;
		}
		
		private void menuCancel_Click( object sender, EventArgs e )
		{
			// Only the working copy is dropped, so Projects is left as it was before the form
			// opened.
			AppState.ReleaseProjects( ref AppState.PendingProjects );
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
