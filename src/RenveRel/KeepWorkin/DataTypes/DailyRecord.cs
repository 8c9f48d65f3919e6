using System;
using System.Collections;

namespace RenveRel.KeepWorkin.DataTypes
{
	/// <summary>
	/// Work data of a single day.
	/// </summary>
	public class DailyRecord
	{
		#region members
		private DateTime dtWorkDate;
		private int nMinsPerDay;
		private int nBreakMins;
		private string sFromat;
		private bool bModePerDay;
		private ArrayList arrTimerLogDetail;
		#endregion

		#region constructor
		public DailyRecord()
		{
			arrTimerLogDetail = new ArrayList();
		}
		#endregion

		#region properties
		public bool IsComplete
		{
			get { return bModePerDay; }
			set { bModePerDay = value; }
		}

		public string Note
		{
			get { return sFromat; }
			set { sFromat = value; }
		}

		public DateTime Date
		{
			get { return dtWorkDate; }
			set { dtWorkDate = value; }
		}

		public int WorkMinutes
		{
			get { return nMinsPerDay; }
			set { nMinsPerDay = value; }
		}

		public int ExtraMinutes
		{
			get { return nBreakMins; }
			set { nBreakMins = value; }
		}

		public ArrayList Periods
		{
			get { return arrTimerLogDetail; }
			set { arrTimerLogDetail = value; }
		}
		#endregion
	} // end of class
} // end of namespace
