/*
 * Shows AppState's title and version on two labels of a small dialog; Done sets DialogResult to
 * OK, which closes the form when it was opened with ShowDialog.
 */
using System;
using System.Windows.Forms;

namespace RenveRel.KeepWorkin
{
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuDone;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelVersion;
		
		public AboutForm()
		{
			InitializeComponent();
			
			labelTitle.Text = AppState.AppTitle;
			labelVersion.Text = "Version " + AppState.Version;
		}
		
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuDone = new System.Windows.Forms.MenuItem();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add( this.menuDone );
			// 
			// menuDone
			// 
			this.menuDone.Text = "Done";
			this.menuDone.Click += new System.EventHandler( this.menuDone_Click );
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelTitle.BackColor = System.Drawing.SystemColors.Info;
			this.labelTitle.Font = new System.Drawing.Font( "Segoe Condensed", 12F, System.Drawing.FontStyle.Bold );
			this.labelTitle.Location = new System.Drawing.Point( 4, 30 );
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size( 169, 28 );
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelVersion
			// 
			this.labelVersion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelVersion.BackColor = System.Drawing.SystemColors.Info;
			this.labelVersion.Location = new System.Drawing.Point( 4, 62 );
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size( 169, 23 );
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// AboutForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size( 176, 180 );
			this.Controls.Add( this.labelVersion );
			this.Controls.Add( this.labelTitle );
			this.Menu = this.mainMenu;
			this.Name = "AboutForm";
			this.Text = "About";
			this.ResumeLayout( false );
		}
		
		private void menuDone_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
