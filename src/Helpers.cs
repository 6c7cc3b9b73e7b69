using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Office.Interop.Word;

namespace evvotra
{
    /// <summary>
    /// Word steps and text cleaning shared by the pane's tabs.
    /// </summary>
    public static class WordHelper
    {
        /// <summary>
        /// Selects the word after the selection: skip more words are passed first. With phrase,
        /// ia.ic.aL() also parts words, as the verse lines split on it; with unpointed, words that
        /// already carry points are passed. At the end of the text the selection stays.
        /// </summary>
        public static void SelectNextWord(bool phrase, int skip, bool unpointed)
        {
            Selection s = Globals.ThisAddIn.Application.Selection;
            string t = Globals.ThisAddIn.Application.ActiveDocument.Content.Text;
            int p = s.End;
            for (int n = 0; ; n++)
            {
                while (p < t.Length && Gap(t, p, phrase) > 0) p += Gap(t, p, phrase);
                if (p >= t.Length) return;
                int start = p;
                while (p < t.Length && Gap(t, p, phrase) == 0) p++;
                string word = t.Substring(start, p - start);
                if (n >= skip && !(unpointed && NormalizeWord(word) != word)) { s.SetRange(start, p); return; }
            }
        }

        /// <summary>
        /// Selects the word before the selection, with the same arguments as SelectNextWord.
        /// </summary>
        public static void SelectPreviousWord(bool phrase, int skip, bool unpointed)
        {
            Selection s = Globals.ThisAddIn.Application.Selection;
            string t = Globals.ThisAddIn.Application.ActiveDocument.Content.Text;
            int p = s.Start;
            for (int n = 0; ; n++)
            {
                while (p > 0 && GapBefore(t, p, phrase) > 0) p -= GapBefore(t, p, phrase);
                if (p <= 0) return;
                int end = p;
                while (p > 0 && GapBefore(t, p, phrase) == 0) p--;
                string word = t.Substring(p, end - p);
                if (n >= skip && !(unpointed && NormalizeWord(word) != word)) { s.SetRange(p, end); return; }
            }
        }

        // Length of the separator that starts at p, 0 inside a word.
        static int Gap(string t, int p, bool phrase)
        {
            if (char.IsWhiteSpace(t[p])) return 1;
            return phrase && string.CompareOrdinal(t, p, ia.ic.aL(), 0, ia.ic.aL().Length) == 0 ? ia.ic.aL().Length : 0;
        }

        // Length of the separator that ends at p, 0 inside a word.
        static int GapBefore(string t, int p, bool phrase)
        {
            if (char.IsWhiteSpace(t[p - 1])) return 1;
            int n = ia.ic.aL().Length;
            return phrase && p >= n && string.CompareOrdinal(t, p - n, ia.ic.aL(), 0, n) == 0 ? n : 0;
        }

        /// <summary>
        /// Fills comboBox2 with the book lists named in the settings element aj(): attribute 0
        /// is the count and attribute 1 the names joined by aK(). The chosen list stays chosen
        /// while it is still there, else the first is.
        /// </summary>
        public static void FillBookLists(EvvotraControl c)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(EvvotraControl.nr);
            XmlNode lists = doc.GetElementsByTagName(ia.ic.aj()).Item(0);
            int count = int.Parse(lists.Attributes[0].Value);
            string[] names = lists.Attributes[1].Value.Split(new[] { ia.ic.aK() }, StringSplitOptions.None);
            string chosen = c.comboBox2.SelectedItem as string;
            c.comboBox2.Items.Clear();
            for (int i = 0; i < count; i++) c.comboBox2.Items.Add(names[Math.Min(i, names.Length - 1)]);
            if (count > 0) c.comboBox2.SelectedIndex = Math.Max(0, Array.IndexOf(names, chosen, 0, Math.Min(count, names.Length)));
        }

        /// <summary>
        /// The selected text as a word: the spaces and paragraph marks Word selects with it are
        /// dropped.
        /// </summary>
        public static string CleanWord(string text) => text.Trim();

        /// <summary>
        /// As CleanWord(), and the cantillation marks (U+0591 to U+05AF) are dropped too.
        /// </summary>
        public static string StripCantillation(string text) => new string(CleanWord(text).Where(ch => ch < '\u0591' || ch > '\u05AF').ToArray());

        /// <summary>
        /// The dictionary key of a word: the cleaned text without its points, the same set that
        /// ButtonTestWholeMac_Click strips to make keys.
        /// </summary>
        public static string NormalizeWord(string text) => new string(CleanWord(text).Where(ch => !(ch >= '\u05B0' && ch <= '\u05BC' && ch != '\u05BA') && ch != '\u05C1' && ch != '\u05C2').ToArray());
    }

    /// <summary>
    /// The verse table and the array helpers.
    /// </summary>
    public static class VerseTable
    {
        /// <summary>
        /// 23200 rows of 5 columns read from the data folder's verses.txt, one tab-separated row a
        /// line; rows the file does not hold are empty strings.
        /// </summary>
        public static string[,] Rows = Load(EvvotraControl.nq + "verses.txt");

        public static int CurrentRow;

        static string[,] Load(string path)
        {
            string[,] table = new string[23200, 5];
            string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            for (int row = 0; row < 23200; row++)
            {
                string[] cells = row < lines.Length ? lines[row].Split('\t') : new string[0];
                for (int col = 0; col < 5; col++) table[row, col] = col < cells.Length ? cells[col] : "";
            }
            return table;
        }

        public static int[] Grow(int[] array, int n)
        {
            Array.Resize(ref array, array.Length + n);
            return array;
        }

        public static string[] Grow(string[] array, int n)
        {
            Array.Resize(ref array, array.Length + n);
            return array;
        }

        /// <summary>
        /// The entries ordered by rank, the highest first; equal ranks keep their order.
        /// </summary>
        public static string[] OrderByRank(string[] entries, int[] ranks) =>
            entries.Select((entry, i) => new { entry, rank = ranks[i] }).OrderByDescending(x => x.rank).Select(x => x.entry).ToArray();
    }
}
