// Stand-in for Word's Find object. Word is the add-in's host and is not available here, so Find
// searches the document text held in memory, translating Word's wildcards to a .NET Regex.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public class Replacement
    {
        public string Text { get; set; } = "";
        public void ClearFormatting() { }
    }

    public class Find
    {
        private readonly Selection selection;
        internal Find(Selection selection) { this.selection = selection; }

        public string Text { get; set; } = "";
        public Replacement Replacement { get; } = new Replacement();
        public bool Forward { get; set; } = true;
        public WdFindWrap Wrap { get; set; } = WdFindWrap.wdFindStop;
        public bool MatchWildcards { get; set; }
        /// <summary>
        /// Both ClearFormatting methods have empty bodies in this stub. In Word they clear the
        /// formatting criteria set on the search and on the replacement.
        /// </summary>
        public void ClearFormatting() { }

        // Null or Type.Missing arguments mean "use the Find property". Only FindText,
        // MatchWildcards, Forward, Wrap, ReplaceWith and Replace are used.
        public bool Execute(object FindText = null, object MatchCase = null, object MatchWholeWord = null,
            object MatchWildcards = null, object MatchSoundsLike = null, object MatchAllWordForms = null,
            object Forward = null, object Wrap = null, object Format = null, object ReplaceWith = null,
            object Replace = null, object MatchKashida = null, object MatchDiacritics = null,
            object MatchAlefHamza = null, object MatchControl = null) =>
            Run(FindText, MatchWildcards, Forward, Wrap, ReplaceWith, Replace);

        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord,
            ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms,
            ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith,
            ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl) =>
            Run(FindText, MatchWildcards, Forward, Wrap, ReplaceWith, Replace);

        private bool Run(object findText, object wildcards, object forward, object wrap, object replaceWith, object replace)
        {
            string pattern = Args.IsMissing(findText) ? Text : Convert.ToString(findText);
            if (string.IsNullOrEmpty(pattern)) return false;
            bool wild = Args.IsMissing(wildcards) ? MatchWildcards : Convert.ToBoolean(wildcards);
            bool ahead = Args.IsMissing(forward) ? Forward : Convert.ToBoolean(forward);
            bool wraps = Args.Int(wrap, (int)Wrap) == (int)WdFindWrap.wdFindContinue;
            string with = Args.IsMissing(replaceWith) ? Replacement.Text : Convert.ToString(replaceWith);
            int mode = Args.Int(replace, (int)WdReplace.wdReplaceNone);

            // The pattern is always matched case-sensitively here. Word ignores case in a plain
            // search when MatchCase is false.
            var regex = new Regex(wild ? Wildcards.ToRegex(pattern) : Regex.Escape(pattern), RegexOptions.Singleline);
            Func<Match, string> replacement = m => wild ? Wildcards.Expand(with ?? "", m) : with ?? "";
            Document document = selection.Document;
            string t = document.text;

            if (mode == (int)WdReplace.wdReplaceAll)
            {
                var result = new StringBuilder();
                int copied = 0, count = 0;
                // With wdFindStop, replace-all here runs from the selection start to the end of
                // the text, even when the selection spans some text. Word limits a replace-all
                // with wdFindStop on a non-empty selection to that selection.
                foreach (Match m in regex.Matches(t, wraps ? 0 : selection.Start))
                {
                    if (m.Length == 0) continue;
                    result.Append(t, copied, m.Index - copied).Append(replacement(m));
                    copied = m.Index + m.Length;
                    count++;
                }
                if (count == 0) return false;
                document.SetText(result.Append(t, copied, t.Length - copied).ToString());
                return true;
            }

            Match found = mode == (int)WdReplace.wdReplaceOne ? FirstFrom(regex, t, selection.Start, wraps)
                : ahead ? FirstFrom(regex, t, selection.End, wraps)
                : LastBefore(regex, t, selection.Start, wraps);
            if (found == null) return false;
            if (mode == (int)WdReplace.wdReplaceOne)
            {
                string value = replacement(found);
                document.Edit(found.Index, found.Index + found.Length, value);
                selection.Select(found.Index, found.Index + value.Length);
            }
            else selection.Select(found.Index, found.Index + found.Length);
            return true;
        }

        private static Match FirstFrom(Regex regex, string t, int start, bool wraps) =>
            NonEmpty(regex.Match(t, start)) ?? (wraps ? NonEmpty(regex.Match(t)) : null);

        private static Match NonEmpty(Match m)
        {
            while (m.Success && m.Length == 0) m = m.NextMatch();
            return m.Success ? m : null;
        }

        private static Match LastBefore(Regex regex, string t, int start, bool wraps)
        {
            Match before = null, last = null;
            foreach (Match m in regex.Matches(t))
            {
                if (m.Length == 0) continue;
                last = m;
                if (m.Index + m.Length <= start) before = m;
            }
            return before ?? (wraps ? last : null);
        }
    }

    // Word's wildcard syntax as a .NET Regex.
    internal static class Wildcards
    {
        internal static string ToRegex(string pattern)
        {
            var regex = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int close = c == '[' ? pattern.IndexOf(']', i + 1) : c == '{' ? pattern.IndexOf('}', i + 1) : -1;
                if (c == '?') regex.Append('.');
                else if (c == '*') regex.Append(".*?");
                else if (c == '@') regex.Append('+');
                else if (c == '<') regex.Append(@"\b(?=\w)");
                else if (c == '>') regex.Append(@"\b(?<=\w)");
                else if (c == '(' || c == ')') regex.Append(c);
                else if (c == '\\' && i + 1 < pattern.Length) regex.Append(Regex.Escape(pattern[++i].ToString()));
                else if (c == '[' && close > i + 1) { regex.Append(Set(pattern.Substring(i + 1, close - i - 1))); i = close; }
                else if (c == '{' && close > i + 1) { regex.Append(pattern.Substring(i, close - i + 1).Replace(';', ',')); i = close; }
                else regex.Append(Regex.Escape(c.ToString()));
            }
            return regex.ToString();
        }

        // [abc], [a-z] and [!abc].
        private static string Set(string inside)
        {
            var set = new StringBuilder("[");
            if (inside.StartsWith("!") && inside.Length > 1) { set.Append('^'); inside = inside.Substring(1); }
            foreach (char c in inside) set.Append(c == '\\' || c == '^' || c == '[' || c == ']' ? "\\" + c : c.ToString());
            return set.Append(']').ToString();
        }

        // \1 to \9 are groups of the match; everything else is literal.
        internal static string Expand(string replacement, Match m)
        {
            var text = new StringBuilder();
            for (int i = 0; i < replacement.Length; i++)
            {
                char c = replacement[i];
                if (c == '\\' && i + 1 < replacement.Length && replacement[i + 1] >= '1' && replacement[i + 1] <= '9')
                    text.Append(m.Groups[replacement[++i] - '0'].Value);
                else text.Append(c);
            }
            return text.ToString();
        }
    }
}
