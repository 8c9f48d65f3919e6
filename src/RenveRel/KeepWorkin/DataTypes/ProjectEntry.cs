namespace RenveRel.KeepWorkin.DataTypes
{
	/// <summary>
	/// Settings of a single project.
	/// </summary>
	public class ProjectEntry
	{
		/// <summary>
		/// A new field must also be added to CopyProjects, SaveProjects and LoadProjects, or it is
		/// lost on copy or save.
		/// </summary>
		public string   Id;
		public string   Name;
		public int      MinutesPerDay;
		public bool     IsSickAsWork;
		public bool     IsVacationAsWork;
		public int      BreakType;
		public int      BreakMinutes;
	} // end of class
} // end of namespace
