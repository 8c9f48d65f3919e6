/*
 * Holds a week's schedule: week number, total minutes, an active flag and an Entries list, all as
 * plain get/set properties.
 */
using System.Collections;

namespace RenveRel.KeepWorkin.DataTypes
{
	public class ScheduleSettings
	{
		private int nWeekNumber;
		private int nTotalMins;
		private bool bActive;
		private ArrayList arrDay;


		public ScheduleSettings()
		{
			// Entries starts as an empty list rather than null.
			arrDay = new ArrayList();
		}

		#region properties
		public ArrayList Entries
		{
			get { return arrDay; }
			set { arrDay = value; }
		}

		public bool IsActive
		{
			get { return bActive; }
			set { bActive = value; }
		}

		public int WeekNumber
		{
			get { return nWeekNumber; }
			set { nWeekNumber = value; }
		}

		public int TotalMinutes
		{
			get { return nTotalMins; }
			set { nTotalMins = value; }
		}
		#endregion
	} // end of class
}// end of namespace
