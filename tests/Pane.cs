/*
 * Drives the add-in end to end in tests. Each Pane copies the shipped data files into a fresh
 * temporary folder, may rewrite text in them, points EVVOTRA_DATA at that folder, and opens the
 * given text as a document before loading the add-in, so startup reads its data from there. The
 * pane's control is then hosted in a visible form. Tests act through helpers that reach the
 * control's members by name via reflection, click buttons, raise key events, hold Ctrl through
 * xdotool and answer modal dialogs from a timer. Each action pumps messages with
 * Application.DoEvents so handlers run before results are checked. Tests run one at a time because
 * EVVOTRA_DATA and Application.OpenForms are shared across the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using evvotra;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evvotra.Tests
{
    /// <summary>
    /// A document opened in the Word stand-in with the add-in started on it, as the example does,
    /// over a fresh copy of the data files; the pane is shown in a form so its controls act.
    /// </summary>
    public sealed class Pane : IDisposable
    {
        public readonly string Data;
        public readonly Word.Application Word = new Word.Application();
        public readonly Word.Document Doc;
        public readonly ThisAddIn AddIn = new ThisAddIn();
        public readonly EvvotraControl C;
        readonly Form form = new Form();

        /// <param name="edits">Replacements in the copied data files, as file, old text, new text.</param>
        public Pane(string text, params string[] edits)
        {
            // A new GUID per pane keeps data folders apart, so one test's edits and written files
            // never reach another's.
            Data = Path.Combine(Path.GetTempPath(), "evvotra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Data);
            string shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Pane).Assembly.CodeBase).LocalPath), "data");
            foreach (string file in Directory.GetFiles(shipped)) System.IO.File.Copy(file, Path.Combine(Data, Path.GetFileName(file)));
            // Edits come in triples of file, old text and new text, so ("a.txt", "x", "y") gives a
            // single pass with i = 0; Assert.Contains fails the test when the old text is not in
            // the file.
            for (int i = 0; i < edits.Length; i += 3)
            {
                string path = Path.Combine(Data, edits[i]);
                string old = System.IO.File.ReadAllText(path);
                Assert.Contains(edits[i + 1], old);
                System.IO.File.WriteAllText(path, old.Replace(edits[i + 1], edits[i + 2]));
            }
            // This must be set before AddIn.Load, because startup's DataFolder reads it; since
            // every shipped file is already there, DataFolder copies nothing over the edited ones.
            Environment.SetEnvironmentVariable("EVVOTRA_DATA", Data);
            System.IO.File.WriteAllText(Path.Combine(Data, "doc.txt"), text);
            Doc = Word.Documents.Open(Path.Combine(Data, "doc.txt"));
            AddIn.Load(Word);
            // Startup adds one pane to this add-in's collection, so First is that pane's control.
            C = (EvvotraControl)AddIn.CustomTaskPanes.First().Control;
            form.Controls.Add(C);
            form.Show();
            Application.DoEvents();
        }

        public string Text => Doc.Content.Text;

        public string Selected => Word.Selection.Text;

        public void Select(string word, int nth = 0)
        {
            int at = -1;
            // nth is zero-based and each search starts one past the previous match; Select("a", 1)
            // on "a b a" finds 0, then 4, and selects 4 to 5.
            for (int i = 0; i <= nth; i++) at = Text.IndexOf(word, at + 1, StringComparison.Ordinal);
            Word.Selection.SetRange(at, at + word.Length);
        }

        public T F<T>(string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = typeof(EvvotraControl).GetField(name, all);
            // A field of that name is tried first, of any visibility; the property lookup runs
            // only when no field matches.
            return (T)(field != null ? field.GetValue(C) : typeof(EvvotraControl).GetProperty(name, all).GetValue(C));
        }

        public string T(string name) => F<Control>(name).Text;

        public string[] Items(string list) => F<ListBox>(list).Items.Cast<object>().Select(o => o.ToString()).ToArray();

        public void Tab(int index)
        {
            C.TabControl1.SelectedIndex = index;
            Application.DoEvents();
        }

        public void Click(string button)
        {
            Button b = F<Button>(button);
            // CanSelect is false for a hidden or disabled button, and PerformClick would then
            // raise nothing, so the test fails here instead.
            Assert.True(b.CanSelect, button + " cannot be clicked");
            b.PerformClick();
            Application.DoEvents();
        }

        /// <summary>Raises a key event on a control, as a key press on it would.</summary>
        public void Key(string control, Keys key, string kind = "OnKeyDown")
        {
            // kind names a protected Control method such as OnKeyDown or OnKeyUp, which is why it
            // is called through reflection.
            MethodInfo raise = typeof(Control).GetMethod(kind, BindingFlags.Instance | BindingFlags.NonPublic);
            raise.Invoke(F<Control>(control), new object[] { new KeyEventArgs(key) });
            Application.DoEvents();
        }

        /// <summary>Runs the action while Ctrl is held down on the pane's window.</summary>
        public void WithCtrl(Action action)
        {
            // The pointer is moved onto the form before Ctrl goes down, and the key is released in
            // finally so a failing action leaves no key held for later tests.
            System.Drawing.Point at = form.PointToScreen(new System.Drawing.Point(20, 20));
            X("mousemove " + at.X + " " + at.Y);
            X("keydown Control_L");
            try { action(); }
            finally { X("keyup Control_L"); }
        }

        static void X(string args)
        {
            using (System.Diagnostics.Process x = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                x.WaitForExit();
            // Pumping messages ten times with 10 ms pauses lets the input that xdotool produced be
            // handled before the caller goes on.
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        public string File(string name) => System.IO.File.ReadAllText(Path.Combine(Data, name));

        public void WriteFile(string name, string text) => System.IO.File.WriteAllText(Path.Combine(Data, name), text);

        /// <summary>Answers the next modal dialog with the result, after running fill on it.</summary>
        public static void Answer(DialogResult result, Action<Form> fill = null)
        {
            // A WinForms timer ticks only while a message loop runs, such as the one a modal
            // dialog runs, so this is called before the action that opens the dialog; it disposes
            // itself on the first tick that finds a modal form, answering just one dialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null) return;
                timer.Dispose();
                // With fill, the callback decides how the dialog closes; otherwise setting
                // DialogResult closes the modal form with that result.
                if (fill != null) fill(dialog); else dialog.DialogResult = result;
            };
            timer.Start();
        }

        /// <summary>Answers a file dialog with the path: typed as the file name, then opened.</summary>
        public static void Pick(Form dialog, string path)
        {
            Control[] all = Descendants(dialog).ToArray();
            all.OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            // The button is matched by its text with the mnemonic ampersand removed.
            all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control c) =>
            c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

        /// <summary>Types a value into the box of a settings form and saves it.</summary>
        public static void Save(Form form, params string[] boxes)
        {
            // The form's first control must hold the named text boxes and exactly one button;
            // Single throws when a name matches no box or several.
            Control panel = form.Controls[0];
            for (int i = 0; i < boxes.Length; i += 2)
                panel.Controls.OfType<TextBox>().Single(b => b.Name == boxes[i]).Text = boxes[i + 1];
            panel.Controls.OfType<Button>().Single().PerformClick();
        }

        /// <summary>The settings form of the given type that the pane opened.</summary>
        public static Form Opened(string type) => Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == type);

        public void Dispose()
        {
            // ToList copies the forms first, because closing them changes OpenForms during the
            // loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) f.Close();
            form.Close();
            form.Dispose();
            AddIn.Unload();
            // An IOException on delete is ignored, so a file still held open does not fail the
            // test.
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
