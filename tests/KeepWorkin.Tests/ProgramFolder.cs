/*
 * Base class of the test classes. xUnit creates one instance per test, so both the constructor and
 * Dispose call Reset. Every test therefore starts and ends with no project, key, config or log
 * files in the program folder and with AppState's static fields at their start values. The helpers
 * build paths in AppState.AppDirectory and reach a form's private fields and handlers by
 * reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace RenveRel.KeepWorkin.Tests
{
    // Each test starts from an empty program folder and AppState as the program starts with.
    public abstract class ProgramFolder : IDisposable
    {
        protected ProgramFolder()
        {
            Reset();
        }

        public void Dispose()
        {
            Reset();
        }

        protected static string InFolder(string name)
        {
            return Path.Combine(AppState.AppDirectory, name);
        }

        protected static string MonthLog(DateTime date)
        {
            return Path.Combine(InFolder(AppState.DataFolderName), date.ToString("yyyyMM") + "." + AppState.ProjectExtension);
        }

        protected static T Field<T>(object form, string name)
        {
            // Only non-public instance fields are searched. For a wrong name GetField returns
            // null, and the GetValue call then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // runs a form's event handler as its menu item or control does
        protected static void Handle(object form, string handler, EventArgs args = null)
        {
            // A handler gets a null sender and EventArgs.Empty unless other args, such as a
            // KeyPressEventArgs, are passed.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, args ?? EventArgs.Empty });
        }

        protected static XmlDocument Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private static void Reset()
        {
            foreach (string file in new[] { AppState.ProjectFileName, AppState.ProjectsFileName, "pro.key", "KeepWorkin.config" })
                File.Delete(InFolder(file));
            // wdb*.txt matches the monthly text logs, such as wdb202603.txt.
            foreach (string file in Directory.GetFiles(AppState.AppDirectory, "wdb*.txt"))
                File.Delete(file);
            if (Directory.Exists(InFolder(AppState.DataFolderName)))
                Directory.Delete(InFolder(AppState.DataFolderName), true);
            // AppState's fields are static, so without this they would carry over from one test to
            // the next.
            AppState.Projects = null;
            AppState.PendingProjects = null;
            AppState.EditedProjects = null;
            AppState.ProjectIndex = 0;
            AppState.UseLegacyFiles = false;
            AppState.IsSingleInput = true;
        }
    }
}
