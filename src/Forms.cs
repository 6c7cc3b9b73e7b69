using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace evvotra
{
    /// <summary>
    /// Counts the words charged for text the pane writes into the document.
    /// </summary>
    public class CostForm : Form
    {
        internal static int words;

        public static void FnAddWCost() => words++;
    }

    /// <summary>
    /// Shows the first attribute values (or the text) of the named settings elements in a box
    /// each, and saves what was typed back into the settings file.
    /// </summary>
    public class SettingsForm : Form
    {
        protected SettingsForm(params string[] elements)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(EvvotraControl.nr);
            List<KeyValuePair<XmlNode, TextBox>> rows = new List<KeyValuePair<XmlNode, TextBox>>();
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
            foreach (string name in elements)
            {
                XmlNode element = doc.GetElementsByTagName(name).Item(0);
                if (element == null) continue;
                List<XmlNode> values = new List<XmlNode>();
                foreach (XmlAttribute attribute in element.Attributes) values.Add(attribute);
                if (values.Count == 0) values.Add(element);
                foreach (XmlNode value in values)
                {
                    TextBox box = new TextBox { Name = name + (value == element ? "" : "." + value.Name), Text = value.InnerText, Width = 200 };
                    panel.Controls.Add(new Label { Text = box.Name, AutoSize = true });
                    panel.Controls.Add(box);
                    rows.Add(new KeyValuePair<XmlNode, TextBox>(value, box));
                }
            }
            Button save = new Button { Text = DialogResult.OK.ToString() };
            save.Click += (sender, e) =>
            {
                foreach (KeyValuePair<XmlNode, TextBox> row in rows) row.Key.InnerText = row.Value.Text;
                doc.Save(EvvotraControl.nr);
                Close();
            };
            panel.Controls.Add(save);
            Controls.Add(panel);
            Text = GetType().Name;
            Height = 600;
        }
    }

    /// <summary>
    /// General settings of the words tab: the look-up steps and the replace mode.
    /// </summary>
    public class SetingAForm : SettingsForm
    {
        public SetingAForm() : base(ia.ic.DS(), ia.ic.Ds(), Strings.SettingTag()) { }
    }

    /// <summary>
    /// Settings of the pointing-candidates tab.
    /// </summary>
    public class HerfDotSettings : SettingsForm
    {
        public HerfDotSettings() : base(ia.ic.bt(), ia.ic.bU(), ia.ic.bu(), ia.ic.bV(), ia.ic.bv(), ia.ic.bW()) { }
    }

    /// <summary>
    /// Settings of the pointing rules of the rule tab.
    /// </summary>
    public class DotSettings : SettingsForm
    {
        public DotSettings() : base(ia.ic.ay(), ia.ic.aZ(), ia.ic.az(), ia.ic.BA(), ia.ic.Ba(), ia.ic.BB()) { }
    }

    /// <summary>
    /// Settings of the verses tab.
    /// </summary>
    public class PsukimSettingsForm : SettingsForm
    {
        public PsukimSettingsForm() : base(ia.ic.cv(), ia.ic.cW(), ia.ic.cw(), ia.ic.cX(), ia.ic.cV(), ia.ic.Di(), ia.ic.DJ(), ia.ic.aC()) { }
    }

    /// <summary>
    /// Edits the suggestion that the words tab saved in the settings file just before: the
    /// changed text replaces that suggestion under its word in the dictionary. The suggestion is
    /// matched in the form the lookup lists it, ia.ic.e() with the text inserted in front.
    /// </summary>
    public class ChangeDictionaryForm : Form
    {
        public ChangeDictionaryForm()
        {
            XmlDocument settings = new XmlDocument();
            settings.XmlResolver = null;
            settings.Load(EvvotraControl.nr);
            XmlNode suggestion = settings.GetElementsByTagName(Strings.SuggestionTag()).Item(0);
            string word = WordHelper.CleanWord(suggestion.Attributes[Strings.WordAttribute()].Value).Replace(ia.ic.aO(), ia.ic.e());
            string old = suggestion.InnerText;
            TextBox box = new TextBox { Text = old, Width = 250, Top = 30, Left = 10 };
            Button save = new Button { Text = DialogResult.OK.ToString(), Top = 60, Left = 10 };
            save.Click += (sender, e) =>
            {
                XmlDocument dictionary = new XmlDocument();
                dictionary.XmlResolver = null;
                dictionary.Load(EvvotraControl.ns);
                foreach (XmlNode entry in dictionary.GetElementsByTagName(ia.ic.G()))
                    if (entry.Attributes[0].Value == word)
                        foreach (XmlNode form in entry.ChildNodes)
                            if (form.Name == ia.ic.F() && ia.ic.e().Insert(0, form.InnerText) == old) form.InnerText = box.Text;
                dictionary.Save(EvvotraControl.ns);
                Close();
            };
            Controls.Add(new Label { Text = word, Top = 5, Left = 10, AutoSize = true });
            Controls.Add(box);
            Controls.Add(save);
            Text = GetType().Name;
        }
    }

    /// <summary>
    /// Adds a chosen book file as the next word list: it is copied to FilePath(count + 1), and
    /// the settings element aj() gets the raised count and the book's name.
    /// </summary>
    public class ImportBook
    {
        public ImportBook(EvvotraControl control)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() != DialogResult.OK) return;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(EvvotraControl.nr);
            XmlNode lists = doc.GetElementsByTagName(ia.ic.aj()).Item(0);
            int count = int.Parse(lists.Attributes[0].Value) + 1;
            File.Copy(dialog.FileName, control.FilePath(count.ToString()), true);
            string name = Path.GetFileNameWithoutExtension(dialog.FileName);
            lists.Attributes[0].Value = count.ToString();
            lists.Attributes[1].Value = count == 1 ? name : lists.Attributes[1].Value + ia.ic.aK() + name;
            doc.Save(EvvotraControl.nr);
            WordHelper.FillBookLists(control);
        }
    }

    /// <summary>
    /// Skips acronyms: selects the next word that has neither of the acronym marks
    /// C.V.dblprime() and C.V.prime().
    /// </summary>
    public class AcrSkip
    {
        public AcrSkip()
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            int start;
            do
            {
                start = selection.Start;
                WordHelper.SelectNextWord(false, 0, false);
            }
            while (selection.Start != start && (selection.Text.Contains(C.V.dblprime()) || selection.Text.Contains(C.V.prime())));
        }
    }
}
