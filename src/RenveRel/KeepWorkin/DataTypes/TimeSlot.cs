using System;

namespace RenveRel.KeepWorkin.DataTypes
{
	/// <summary>
	/// A single time period of a day.
	/// </summary>
	public class TimeSlot
	{
		/// <summary>
		/// Nothing here requires End to be after Start, so End minus Start can be negative.
		/// </summary>
		private DateTime dtFromTime;
		private DateTime dtToTime;
		private string sTitle;
	    private string sComment;

		public DateTime Start
		{
			get{ return dtFromTime; }
			set{ dtFromTime = value; }
		}

		public DateTime End
		{
			get{ return dtToTime; }
			set{ dtToTime = value; }
		}

		/// <summary>
		/// Description is backed by sComment, and Title by sTitle.
		/// </summary>
		public string Description
		{
			get{ return sComment; }
			set{ sComment = value; }
		}

		public string Title
		{
			get{ return sTitle; }
			set{ sTitle = value; }
		}
	} // end of class
} // end of namespace
