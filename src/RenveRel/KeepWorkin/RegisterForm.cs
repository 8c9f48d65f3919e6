/*
 * Asks for a registration key and closes with OK once the key is written to pro.key in the program
 * folder. A rejected key shows a warning and keeps the dialog open. Cancel closes it without
 * writing anything.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace RenveRel.KeepWorkin
{
	public class RegisterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuDone;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.Label labelKey;
		private System.Windows.Forms.TextBox textBoxKey;
		
		public RegisterForm()
		{
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuDone = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.labelKey = new System.Windows.Forms.Label();
			this.textBoxKey = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add( this.menuDone );
			this.mainMenu.MenuItems.Add( this.menuCancel );
			// 
			// menuDone
			// 
			this.menuDone.Text = "Done";
			this.menuDone.Click += new System.EventHandler( this.menuDone_Click );
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler( this.menuCancel_Click );
			// 
			// labelKey
			// 
			this.labelKey.BackColor = System.Drawing.SystemColors.Info;
			this.labelKey.Location = new System.Drawing.Point( 4, 30 );
			this.labelKey.Name = "labelKey";
			this.labelKey.Size = new System.Drawing.Size( 67, 23 );
			this.labelKey.Text = "Key:";
			// 
			// textBoxKey
			// 
			this.textBoxKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.textBoxKey.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxKey.Location = new System.Drawing.Point( 77, 30 );
			this.textBoxKey.MaxLength = 6;
			this.textBoxKey.Name = "textBoxKey";
			this.textBoxKey.Size = new System.Drawing.Size( 96, 23 );
			this.textBoxKey.TabIndex = 1;
			// 
			// RegisterForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size( 176, 180 );
			this.Controls.Add( this.textBoxKey );
			this.Controls.Add( this.labelKey );
			this.Menu = this.mainMenu;
			this.Name = "RegisterForm";
			this.Text = "Register";
			this.ResumeLayout( false );
		}
		
		// a key that the device accepts is written into pro.key, where CheckPro reads it
		private void menuDone_Click( object sender, EventArgs e )
		{
			// MaxLength caps the box at 6 characters, so the length check rejects only shorter
			// keys, the empty one included.
			if( textBoxKey.Text.Length != 6 || !DeviceIdentity.ValidateKey( textBoxKey.Text ) )
			{
				MessageBox.Show( "The registration key is not valid.", 
					"Registration", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1 );
				return;
			}
			
			// File.CreateText replaces any earlier pro.key, leaving the key as its only line.
			using( StreamWriter swProKey = File.CreateText( Path.Combine( AppState.AppDirectory, "pro.key" ) ) )
			{
				swProKey.WriteLine( textBoxKey.Text );
			}
			this.DialogResult = DialogResult.OK;
		}
		
		private void menuCancel_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
