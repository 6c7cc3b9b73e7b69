// Does Word's part for the add-in: opens a text file in the Word stand-in, starts ThisAddIn,
// shows the document text beside the task pane, and writes the text back when the window closes.
using System;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Word.Application word = new Word.Application();
        Word.Document doc = word.Documents.Open(Path.GetFullPath(args[0]));
        evvotra.ThisAddIn addIn = new evvotra.ThisAddIn();
        addIn.Load(word);

        Form window = new Form { Text = doc.FullName, Width = 1000, Height = 760 };
        TextBox text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, RightToLeft = RightToLeft.Yes };
        window.Controls.Add(text);
        foreach (Microsoft.Office.Tools.CustomTaskPane pane in addIn.CustomTaskPanes)
        {
            pane.Control.Dock = DockStyle.Right;
            pane.Control.Width = Math.Max(pane.Width, 330);
            pane.Control.Visible = pane.Visible;
            window.Controls.Add(pane.Control);
        }

        // The text box shows Word's text with '\r' as line breaks; its selection and Word's are
        // kept the same both ways.
        int Box(int position) => position + doc.Content.Text.Substring(0, position).Split('\r').Length - 1;
        int Doc(int position) => position - text.Text.Substring(0, position).Split('\r').Length + 1;
        string shown = null;
        int start = -1, end = -1;
        Timer sync = new Timer { Interval = 200 };
        sync.Tick += (s, e) =>
        {
            if (shown != doc.Content.Text || start != word.Selection.Start || end != word.Selection.End)
            {
                shown = doc.Content.Text;
                start = word.Selection.Start;
                end = word.Selection.End;
                text.Text = shown.Replace("\r", "\r\n");
                text.Select(Box(start), Box(end) - Box(start));
            }
        };
        void Pick(object s, EventArgs e)
        {
            start = Doc(text.SelectionStart);
            end = Doc(text.SelectionStart + text.SelectionLength);
            word.Selection.SetRange(start, end);
        }
        text.MouseUp += Pick;
        text.KeyUp += Pick;
        sync.Start();

        window.FormClosed += (s, e) =>
        {
            addIn.Unload();
            doc.Save();
        };
        Application.Run(window);
    }
}
