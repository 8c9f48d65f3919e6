using System.Collections;

namespace RenveRel.KeepWorkin.DataTypes
{
	public class ScheduleSettings
	{
		private int nMinsPerDay;
		private int nBreakMins;
		private bool bModePerDay;
		private ArrayList arrDay;


		public ScheduleSettings()
		{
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
			get { return bModePerDay; }
			set { bModePerDay = value; }
		}

		public int DayLength
		{
			get { return nMinsPerDay; }
			set { nMinsPerDay = value; }
		}

		public int Interval
		{
			get { return nBreakMins; }
			set { nBreakMins = value; }
		}
		#endregion
	} // end of class
}// end of namespace
