/*
 * Carries one day's work data: date, day type, total minutes, a note, a completion flag and a list
 * of periods, all as plain get/set properties with no checks.
 */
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
		private int nDayType;
		private int nTotalMins;
		private string sNote;
		private bool bComplete;
		private ArrayList arrTimerLogDetail;
		#endregion

		#region constructor
		public DailyRecord()
		{
			// Periods starts as an empty list, so it is null only if the setter is given null.
			// TotalMinutes is stored separately and not derived from it.
			arrTimerLogDetail = new ArrayList();
		}
		#endregion

		#region properties
		public bool IsComplete
		{
			get { return bComplete; }
			set { bComplete = value; }
		}

		public string Note
		{
			get { return sNote; }
			set { sNote = value; }
		}

		public DateTime Date
		{
			get { return dtWorkDate; }
			set { dtWorkDate = value; }
		}

		public int DayType
		{
			get { return nDayType; }
			set { nDayType = value; }
		}

		public int TotalMinutes
		{
			get { return nTotalMins; }
			set { nTotalMins = value; }
		}

		public ArrayList Periods
		{
			get { return arrTimerLogDetail; }
			set { arrTimerLogDetail = value; }
		}
		#endregion
	} // end of class
} // end of namespace
