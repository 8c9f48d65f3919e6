/*
 * Builds a read-only tree from the work log. Each string array from WorkLog.ListMonths gives the
 * month label and total in its first two items. Its third item, the month's log file path as the
 * tests show, goes to WorkLog.GroupByWeek, which returns the weeks. Every week carries its number,
 * total and days, and every day carries its periods.
 */
using System;
using System.Windows.Forms;

using RenveRel.KeepWorkin.DataTypes;

namespace RenveRel.KeepWorkin
{
	public class SummaryForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuDone;
		private System.Windows.Forms.TreeView treeViewSummary;
		
		// a node a month, under it its weeks, their days and the days' periods
		public SummaryForm()
		{
			InitializeComponent();
			
			foreach( string[] strMonth in WorkLog.ListMonths() )
			{
				TreeNode nodeMonth = treeViewSummary.Nodes.Add( strMonth[0] + ": " + strMonth[1] );
				foreach( ScheduleSettings ssWeek in WorkLog.GroupByWeek( strMonth[2] ) )
				{
					TreeNode nodeWeek = nodeMonth.Nodes.Add( "Week " + ssWeek.WeekNumber + ": " + 
						WorkLog.FormatMinutes( ssWeek.TotalMinutes ) );
					foreach( DailyRecord drDay in ssWeek.Entries )
					{
						// FormatMinutes writes totals as hours and minutes, so 180 becomes 3h and
						// 990 becomes 16h 30m, as the tests expect.
						string strDay = drDay.Date.ToShortDateString() + ": " + WorkLog.FormatMinutes( drDay.TotalMinutes );
						// Day types 2 and 3 are tagged with a word and the day's note. Any other
						// type shows only the date and total.
						if( drDay.DayType == 2 ) strDay += " vacation " + drDay.Note;
						if( drDay.DayType == 3 ) strDay += " sick leave " + drDay.Note;
						TreeNode nodeDay = nodeWeek.Nodes.Add( strDay );
						foreach( TimeSlot tsPeriod in drDay.Periods )
						{
							nodeDay.Nodes.Add( tsPeriod.Start.ToShortTimeString() + " - " + 
								tsPeriod.End.ToShortTimeString() + " " + tsPeriod.Title + " " + tsPeriod.Description );
						}
					}
				}
			}
		}
		
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuDone = new System.Windows.Forms.MenuItem();
			this.treeViewSummary = new System.Windows.Forms.TreeView();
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
			// treeViewSummary
			// 
			this.treeViewSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.treeViewSummary.BackColor = System.Drawing.SystemColors.Info;
			this.treeViewSummary.Location = new System.Drawing.Point( 0, 0 );
			this.treeViewSummary.Name = "treeViewSummary";
			this.treeViewSummary.Size = new System.Drawing.Size( 176, 180 );
			this.treeViewSummary.TabIndex = 0;
			// 
			// SummaryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size( 176, 180 );
			this.Controls.Add( this.treeViewSummary );
			this.Menu = this.mainMenu;
			this.Name = "SummaryForm";
			this.Text = "Summary";
			this.ResumeLayout( false );
		}
		
		private void menuDone_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
