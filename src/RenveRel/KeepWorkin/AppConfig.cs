/*
 * Keeps application settings as key/value pairs read from the appSettings "add" elements of
 * KeepWorkin.config in the executable's folder. Settings loads the file on first access and caches
 * the collection. SaveSetting rewrites one value in the file and clears the cache, so the next
 * Settings read reloads it. Both methods throw ApplicationException when the file is absent.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Xml;

namespace RenveRel.KeepWorkin
{
	/// <summary>
	/// Reads and writes the application settings file.
	/// </summary>
	public static class AppConfig
	{
		#region fields
		private static NameValueCollection nvcSettings;
		private static string sConfigFile = "KeepWorkin.config";
		#endregion

		#region properties
		public static NameValueCollection Settings
		{
			get
			{
				if(nvcSettings == null)
				{
					LoadSettings();
				}
				return nvcSettings;
			}
		}
		#endregion

		// read all settings from the settings file
		public static void LoadSettings()
		{
			string strDir = Path.GetDirectoryName(
				System.Reflection.Assembly.GetExecutingAssembly().Location);
			string strPath = Path.Combine(strDir, sConfigFile);
			XmlDocument xDoc;
			XmlNodeList xList;

			if(!File.Exists(strPath))
			{
				throw new ApplicationException(string.Format("{0} does not exist!", sConfigFile));
			}

			xDoc = new XmlDocument();
			// With no resolver, external DTDs or entities referenced by the file are not fetched.
			xDoc.XmlResolver = null;
			xDoc.Load(strPath);
			xList = xDoc.SelectNodes("/configuration/appSettings/add");
			nvcSettings = new NameValueCollection();

			foreach(XmlNode x in xList)
			{
				// An element missing either attribute makes this throw. A repeated key adds a
				// second value, which NameValueCollection returns comma-joined under that key.
				nvcSettings.Add(x.Attributes["key"].Value, x.Attributes["value"].Value);
			}
		} // end of method

		// write one setting back to the settings file
		public static void SaveSetting(string key, string value)
		{
			string strDir = Path.GetDirectoryName(
				System.Reflection.Assembly.GetExecutingAssembly().Location);
			string strPath = Path.Combine(strDir, sConfigFile);
			XmlDocument xDoc;

			if(!File.Exists(strPath))
			{
				throw new ApplicationException(string.Format("{0} does not exist!", sConfigFile));
			}

			xDoc = new XmlDocument();
			xDoc.XmlResolver = null;
			xDoc.Load(strPath);

			// Only the first element with a matching key is changed. An unknown key leaves the
			// content as is, though the file is still saved.
			foreach(XmlNode x in xDoc.SelectNodes("/configuration/appSettings/add"))
			{
				if(x.Attributes["key"].Value == key)
				{
					x.Attributes["value"].Value = value;
					break;
				}
			}

			xDoc.Save(strPath);
			nvcSettings = null;
		} // end of method
	} // end of class
} // end of namespace
