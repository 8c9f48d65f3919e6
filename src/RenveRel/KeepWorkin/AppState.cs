/*
 * Holds the program's shared static state: project lists, tip lines, a busy flag and file names
 * resolved against the executable's folder. LoadProjects fills Projects once from Project.xml, or
 * from Projects.xml when UseLegacyFiles is set. SaveProjects writes a list back in the same
 * element order that LoadProjects reads by position. CopyProjects makes a field-by-field copy into
 * an empty reference, and ReleaseProjects drops a caller's reference. GetRandomTip reads a random
 * line of Tips.txt and works apart from the rest.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;

namespace RenveRel.KeepWorkin
{
	using RenveRel.KeepWorkin.DataTypes;

	internal class AppState
	{
		#region fields
		internal static DataTypes.ProjectList Projects;
		internal static DataTypes.ProjectList PendingProjects;
		internal static DataTypes.ProjectList EditedProjects;
		internal static string[] TipLines;
		internal static int ProjectIndex;
		internal static bool IsBusy;
		internal static string LastMessage;
		#endregion

		#region statics
		internal static string AppTitle = "Keep Workin'";
		internal static string Version = "2.0";
		/// <summary>
		/// Chooses which project file LoadProjects and SaveProjects use and, in LoadProjects,
		/// whether every project is kept or only the first.
		/// </summary>
		internal static bool UseLegacyFiles = false;
		private static string sTipFile = "Tips.txt";
		private static string sSeparator = "|";
		internal static string HelpFileName = "Help.html";
		internal static string ProjectFileName = "Project.xml";
		internal static string ProjectsFileName = "Projects.xml";
		internal static string LicenseFileName = "License.html";
		internal static string DataFolderName = "Data";
		internal static string ExportFolderName = "Export";
		internal static string ProjectExtension = "kwk";
		/// <summary>
		/// Resolved once, when the class is first used, from the location of the executing
		/// assembly.
		/// </summary>
		internal static string AppDirectory = Path.GetDirectoryName(
			System.Reflection.Assembly.GetExecutingAssembly().Location);
		internal static bool IsSingleInput = true;
		#endregion

		#region delegates, events and misc
		public static string GetRandomTip()
		{
			int i = 0;
			string strLine = "";
			Random randNum = new Random();
			int intLine = 0, intRandom;
			string strPath;
			string strError;
			string[] sTip;

			strPath = Path.Combine(AppDirectory, sTipFile);
			strError = string.Format("Tips data base ({0}) was not found!", sTipFile);

			if(!File.Exists(strPath))
				return strError;
			try
			{		
				// read tips data base
				using(StreamReader sr = File.OpenText(strPath))
				{
					//count number of lines in the data base
					while((strLine = sr.ReadLine()) != null)
					{
						intLine = intLine + 1;
					}
				}
				
				if(intLine == 0)
					return strError;

				//generate random number
				intRandom = randNum.Next(1, intLine + 1);

				//Open and read text file
				using (StreamReader sr = File.OpenText(strPath)) 
				{
					for(i = 0; i < intRandom; ++i) 
					{
						strLine = sr.ReadLine();
					}
				} 

				// The line is split at "|"; for a line "abc|def" the result is "abc [def]", with
				// the second part shown in brackets.
				sTip = strLine.Split(sSeparator.ToCharArray());
				return (sTip[0] + " [" + sTip[1] + "]");
			}
			catch(FileNotFoundException)
			{
				return strError;
			}
		} // end of method

		// fill up project list
		public static void LoadProjects()
		{
			string strPath = string.Empty;
			XmlDocument xDoc;
			XmlNodeList xList;
			XmlElement xItem;
			DataTypes.ProjectEntry kwProject;

			// Loads only once; Projects must be set to null before a later call can reload.
			if(Projects != null) return;
			

			Projects = new ProjectList();

			if(!UseLegacyFiles)
			{
				strPath = Path.Combine(AppState.AppDirectory, ProjectFileName);
			}
			else
			{
				strPath = Path.Combine(AppState.AppDirectory, ProjectsFileName);
			}
            
			if(File.Exists(strPath))
			{
				// Any error ends reading. Projects added before the error stay in the list, and
				// the empty catch hides the cause.
				try
				{
                    xDoc = new XmlDocument();
					xDoc.XmlResolver = null;
					xDoc.Load(strPath);
					// Reads the children of the first "projects" element; a file without one
					// throws here, which the empty catch turns into an empty list.
					xList = xDoc.GetElementsByTagName("projects");
					xList = xList[0].ChildNodes;

					foreach (XmlNode x in xList)
					{
						xItem = (XmlElement) x;
						kwProject = new ProjectEntry();
						// Fields are read by position, so child order must match what SaveProjects
						// writes: name, id, minsperday, sickaswork, vacataswork, breaktype,
						// breakmins. Convert.ToInt16 throws on text that is not a number within
						// the Int16 range.
						kwProject.Name = xItem.ChildNodes[0].InnerText;
						kwProject.Id = xItem.ChildNodes[1].InnerText;
						kwProject.MinutesPerDay = Convert.ToInt16(xItem.ChildNodes[2].InnerText);
						// Any text other than "0" counts as true.
						if(xItem.ChildNodes[3].InnerText == "0")
						{
							kwProject.IsSickAsWork = false;
						}
						else
						{
							kwProject.IsSickAsWork = true;
						}
						if(xItem.ChildNodes[4].InnerText == "0")
						{
							kwProject.IsVacationAsWork = false;
						}
						else
						{
							kwProject.IsVacationAsWork = true;
						}
						kwProject.BreakType = Convert.ToInt16(xItem.ChildNodes[5].InnerText);
						kwProject.BreakMinutes = Convert.ToInt16(xItem.ChildNodes[6].InnerText);

						// In the default mode only the first project in the file is kept; the
						// legacy file keeps all of them.
						if(UseLegacyFiles || Projects.Count < 1)
						{
							Projects.Add(kwProject);
						}
					}
				}
				catch
				{
				}
			}

			// if nothing is there use the default project, and save it unless a file it could not read is there
			if(Projects.Count == 0)
			{
				ProjectEntry def = new ProjectEntry();
				def.Name = "default";
				def.Id = "0000";
				Projects.Add(def);
				// The default is written only when no file exists, so an unreadable file is not
				// overwritten.
				if(!File.Exists(strPath))
				{
					SaveProjects(Projects);
				}
			}

		} // end of method

		// save all projects
		public static void SaveProjects(DataTypes.ProjectList theProjects)
		{
			const string strNodeName = "project";
			string strPath = string.Empty;
			XmlDocument xDoc = null;
			XmlDeclaration xDec;
			XmlElement xRoot, xAddress, xName, xId, xMinsPerDay, xSickAsWork, 
				xVacAsWork, xBreakType, xBreakMins;
			XmlText xTxtInnards;
			int nCount;

			if(theProjects == null)
			{
				return;
			}

			if(!UseLegacyFiles)
			{
				strPath = Path.Combine(AppState.AppDirectory, ProjectFileName);
			}
			else
			{
				strPath = Path.Combine(AppState.AppDirectory, ProjectsFileName);
			}

			// An empty list deletes an existing file. With no file present, it goes on and writes
			// a "projects" root with no children.
			if(theProjects.Count == 0 && File.Exists(strPath))
			{
				File.Delete(strPath);

				return;
			}
            
			// Step 1 - Make the document
			xDoc = new XmlDocument();
			
			// Step 2a - Make and insert xml declaration
			xDec = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
			
			// Step 2b - Make the doc root and insert it
			xRoot = xDoc.CreateElement("projects");
			// DocumentElement is still null here, so the declaration is appended as the first
			// node, ahead of the root appended next.
			xDoc.InsertBefore(xDec, xDoc.DocumentElement);

			xDoc.AppendChild(xRoot);

			for(nCount = 0; nCount < theProjects.Count; nCount++)
			{
				// Step 3a - Make elements and text
				xAddress = xDoc.CreateElement(strNodeName);
				xRoot.AppendChild(xAddress);

				xName = xDoc.CreateElement("name");
				xTxtInnards = xDoc.CreateTextNode(theProjects.GetAt(nCount).Name);
				xAddress.AppendChild(xName);
				xName.AppendChild(xTxtInnards);

				xId = xDoc.CreateElement("id");
				xTxtInnards = xDoc.CreateTextNode(theProjects.GetAt(nCount).Id);
				xAddress.AppendChild(xId);
				xId.AppendChild(xTxtInnards);

				xMinsPerDay = xDoc.CreateElement("minsperday");
				xTxtInnards = xDoc.CreateTextNode(
					theProjects.GetAt(nCount).MinutesPerDay.ToString());
				xAddress.AppendChild(xMinsPerDay);
				xMinsPerDay.AppendChild(xTxtInnards);

				xSickAsWork = xDoc.CreateElement("sickaswork");
				// Booleans are written as "1" or "0", the form LoadProjects compares against "0".
				if(theProjects.GetAt(nCount).IsSickAsWork)
				{
					xTxtInnards = xDoc.CreateTextNode("1");
				}
				else
				{
					xTxtInnards = xDoc.CreateTextNode("0");
				}
				xAddress.AppendChild(xSickAsWork);
				xSickAsWork.AppendChild(xTxtInnards);

				xVacAsWork = xDoc.CreateElement("vacataswork");
				if(theProjects.GetAt(nCount).IsVacationAsWork)
				{
					xTxtInnards = xDoc.CreateTextNode("1");
				}
				else
				{
					xTxtInnards = xDoc.CreateTextNode("0");
				}
				xAddress.AppendChild(xVacAsWork);
				xVacAsWork.AppendChild(xTxtInnards);

				xBreakType = xDoc.CreateElement("breaktype");
				xTxtInnards = xDoc.CreateTextNode(
					theProjects.GetAt(nCount).BreakType.ToString());
				xAddress.AppendChild(xBreakType);
				xBreakType.AppendChild(xTxtInnards);

				xBreakMins = xDoc.CreateElement("breakmins");
				xTxtInnards = xDoc.CreateTextNode(
					theProjects.GetAt(nCount).BreakMinutes.ToString());
				xAddress.AppendChild(xBreakMins);
				xBreakMins.AppendChild(xTxtInnards);
			}
			
			// Step 4 - Save!
			xDoc.Save(strPath);

		} // end of method

		// copy ProjectList contents into a new list
		public static void CopyProjects(DataTypes.ProjectList hProject, ref DataTypes.ProjectList hTarget)
		{
			int nCount;

			// Does nothing when the target already holds a list; the caller must pass a null
			// reference to get a copy.
			if(hTarget != null)
			{
				return;
			}

			// Each entry is rebuilt as a new ProjectEntry, so later edits to the copy do not touch
			// the source entries.
			hTarget = new ProjectList();

			for(nCount = 0; nCount < hProject.Count; nCount++)
			{
				DataTypes.ProjectEntry kwTemp = new ProjectEntry();
				
				hTarget.Add(kwTemp);

				hTarget.GetAt(nCount).Id = hProject.GetAt(nCount).Id;
                hTarget.GetAt(nCount).Name = hProject.GetAt(nCount).Name;
				hTarget.GetAt(nCount).MinutesPerDay = hProject.GetAt(nCount).MinutesPerDay;
				hTarget.GetAt(nCount).IsSickAsWork = hProject.GetAt(nCount).IsSickAsWork;
				hTarget.GetAt(nCount).IsVacationAsWork = hProject.GetAt(nCount).IsVacationAsWork;
				hTarget.GetAt(nCount).BreakType = hProject.GetAt(nCount).BreakType;
				hTarget.GetAt(nCount).BreakMinutes = hProject.GetAt(nCount).BreakMinutes;
			}
		} // end of method

		// dispose ProjectList object
		public static void ReleaseProjects(ref DataTypes.ProjectList hProjects)
		{
			if(hProjects == null) return;

			// Only the caller's reference is cleared; other references to the same list keep it.
			hProjects = null;
		} // end of method
		#endregion
	} // end of class
}// end of namespace
