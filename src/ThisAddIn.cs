using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

[assembly: InternalsVisibleTo("Evvotra.Tests")]

namespace evvotra
{
    /// <summary>
    /// The add-in class Word loads. At startup it sets up the data folder and shows the pane.
    /// </summary>
    [StartupObject(0)]
    public partial class ThisAddIn : Microsoft.Office.Tools.Word.AddInBase
    {
        protected override void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Globals.ThisAddIn = this;
            EvvotraControl.nq = DataFolder();
            EvvotraControl control = new EvvotraControl();
            CustomTaskPane pane = CustomTaskPanes.Add(control, "evvotra");
            pane.Width = control.Width;
            pane.Visible = true;
        }

        /// <summary>
        /// The folder named by EVVOTRA_DATA, else evvotra under the roaming application data.
        /// Data files shipped beside the add-in are copied there when it lacks them.
        /// </summary>
        static string DataFolder()
        {
            string folder = Environment.GetEnvironmentVariable("EVVOTRA_DATA")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "evvotra");
            Directory.CreateDirectory(folder);
            string shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ThisAddIn).Assembly.CodeBase).LocalPath), "data");
            foreach (string file in Directory.GetFiles(shipped))
            {
                string target = Path.Combine(folder, Path.GetFileName(file));
                if (!File.Exists(target)) File.Copy(file, target);
            }
            return folder + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>
    /// The running add-in, as the code reaches it.
    /// </summary>
    internal static class Globals
    {
        internal static ThisAddIn ThisAddIn;
    }
}
