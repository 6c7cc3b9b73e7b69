// Stand-in for the Office and VSTO types the add-in uses. Word is the host and is not available
// here; Word's own types (in Word.cs) hold the document as text in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1 }
}

namespace Microsoft.Office.Tools
{
    public class CustomTaskPane
    {
        internal CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            Title = title;
        }

        public UserControl Control { get; }
        public string Title { get; }
        public bool Visible { get; set; }
        public int Width { get; set; }
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();
        public int Count => panes.Count;

        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title);
            panes.Add(pane);
            return pane;
        }

        public IEnumerator<CustomTaskPane> GetEnumerator() => panes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Microsoft.Office.Tools.Word
{
    public abstract class AddInBase
    {
        public Microsoft.Office.Interop.Word.Application Application { get; private set; }
        public Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes { get; } = new Microsoft.Office.Tools.CustomTaskPaneCollection();
        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected abstract void InternalStartup();

        // What the Word host does when it loads the add-in.
        public void Load(Microsoft.Office.Interop.Word.Application application)
        {
            Application = application;
            InternalStartup();
            Startup?.Invoke(this, EventArgs.Empty);
        }

        public void Unload() => Shutdown?.Invoke(this, EventArgs.Empty);
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    // The add-in only imports this namespace; this class just makes it exist.
    public class RibbonBase { }
}

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int number) { }
    }
}
