// Stand-in for the Microsoft Word interop types. Word is the add-in's host and is not available
// here, so the document is held as text in memory, with '\r' ending each paragraph as in Word.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Interop.Word
{
    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdParagraph = 4, wdLine = 5 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdStatistic { wdStatisticWords = 0, wdStatisticLines = 1, wdStatisticCharacters = 3, wdStatisticParagraphs = 4 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1, wdFindAsk = 2 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphDistribute = 4 }

    public class Application
    {
        public Application() { Documents = new Documents(this); }
        public Documents Documents { get; }
        public Document ActiveDocument { get; internal set; }
        public Selection Selection => ActiveDocument?.Selection;
        public Window ActiveWindow { get; } = new Window();
    }

    public class Window { }

    public class Documents
    {
        private readonly Application application;
        internal Documents(Application application) { this.application = application; }

        public Document Open(string FileName)
        {
            var document = new Document(FileName);
            application.ActiveDocument = document;
            return document;
        }
    }

    public interface _Document { void Undo(ref object Times); }

    public class Document : _Document
    {
        internal string text;
        private readonly Stack<(string text, int start, int end)> undo = new Stack<(string, int, int)>();

        internal Document(string path)
        {
            FullName = Path.GetFullPath(path);
            // The file is read as plain text, and each line break becomes a paragraph mark. Word
            // instead opens the file in its own document formats and keeps the formatting.
            text = File.ReadAllText(path).Replace("\r\n", "\r").Replace('\n', '\r');
            Selection = new Selection(this);
        }

        public string FullName { get; }
        public Range Content => new Range(this, 0, text.Length);
        public Shapes Shapes { get; } = new Shapes();
        /// <summary>
        /// A new document here holds only the "Normal" style, while a Word document starts with its
        /// full set of built-in styles.
        /// </summary>
        public Styles Styles { get; } = new Styles();
        internal Selection Selection { get; }
        /// <summary>
        /// The selection and every range of this document share one ParagraphFormat, so a change
        /// made through any of them shows in all. In Word each paragraph keeps its own format.
        /// </summary>
        internal ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();

        /// <summary>
        /// Saving writes the text back as plain lines, where Word would save in the document's own
        /// format.
        /// </summary>
        public void Save() => File.WriteAllText(FullName, text.Replace("\r", Environment.NewLine));

        public void Undo(ref object Times)
        {
            int times = Args.Int(Times, 1);
            for (int i = 0; i < times && Undo(); i++) { }
        }

        public bool Undo()
        {
            if (undo.Count == 0) return false;
            var last = undo.Pop();
            text = last.text;
            Selection.Select(last.start, last.end);
            return true;
        }

        // Every change goes through here, so each one is a single undo step.
        internal void SetText(string newText)
        {
            undo.Push((text, Selection.Start, Selection.End));
            text = newText;
            Selection.Clamp();
        }

        internal void Edit(int start, int end, string value) =>
            SetText(text.Substring(0, start) + value + text.Substring(end));
    }

    public class Selection
    {
        public const int LineWidth = Layout.LineWidth;
        private readonly Document document;
        private int anchor, active;

        internal Selection(Document document)
        {
            this.document = document;
            Find = new Find(this);
            Style = document.Styles.First();
        }

        internal Document Document => document;
        public int Start => Math.Min(anchor, active);
        public int End => Math.Max(anchor, active);
        public Range Range => new Range(document, Start, End);
        public Find Find { get; }
        public Font Font { get; } = new Font();
        public ParagraphFormat ParagraphFormat => document.ParagraphFormat;
        public Style Style { get; set; }

        // Like Word, a collapsed selection reads as the character after the insertion point.
        public string Text
        {
            get
            {
                string t = document.text;
                if (Start == End) return Start < t.Length ? t[Start].ToString() : "";
                return t.Substring(Start, End - Start);
            }
            set
            {
                value = value ?? "";
                int start = Start;
                document.Edit(start, End, value);
                Select(start, start + value.Length);
            }
        }

        public void SetRange(int Start, int End) => Select(Math.Max(0, Start), Math.Max(0, End));

        internal void Select(int start, int end) { anchor = start; active = end; Clamp(); }

        internal void Clamp()
        {
            anchor = Math.Min(anchor, document.text.Length);
            active = Math.Min(active, document.text.Length);
        }

        /// <summary>
        /// These only flip a stored 0 or 1 on the selection's Font and format no text, whereas Word
        /// applies bold or italic to the run at the selection.
        /// </summary>
        public void BoldRun() => Font.Bold = Font.Bold == 0 ? 1 : 0;
        public void ItalicRun() => Font.Italic = Font.Italic == 0 ? 1 : 0;

        public Range Next(ref object Unit, ref object Count) => Range.Next(Unit, Count);

        public int MoveLeft(ref object Unit, ref object Count, ref object Extend) => MoveLeft(Unit, Count, Extend);
        public int MoveRight(ref object Unit, ref object Count, ref object Extend) => MoveRight(Unit, Count, Extend);
        public int MoveUp(ref object Unit, ref object Count, ref object Extend) => MoveUp(Unit, Count, Extend);
        public int MoveDown(ref object Unit, ref object Count, ref object Extend) => MoveDown(Unit, Count, Extend);

        public int MoveLeft(object Unit = null, object Count = null, object Extend = null) =>
            Move(Args.Int(Unit, 1), -Args.Int(Count, 1), Extend, true);
        public int MoveRight(object Unit = null, object Count = null, object Extend = null) =>
            Move(Args.Int(Unit, 1), Args.Int(Count, 1), Extend, true);
        public int MoveUp(object Unit = null, object Count = null, object Extend = null) =>
            Move(Args.Int(Unit, 5), -Args.Int(Count, 1), Extend, false);
        public int MoveDown(object Unit = null, object Count = null, object Extend = null) =>
            Move(Args.Int(Unit, 5), Args.Int(Count, 1), Extend, false);

        private int Move(int unit, int count, object extend, bool sideways)
        {
            bool extending = Args.Int(extend, 0) != 0;
            int direction = Math.Sign(count), left = Math.Abs(count), moved = 0;
            if (!extending && anchor != active)
            {
                // Without extending, a selection first collapses towards the move; sideways that
                // collapse is the first unit moved.
                anchor = active = direction < 0 ? Start : End;
                if (sideways) { moved++; left--; }
            }
            for (; left > 0; left--, moved++)
            {
                int next = Step(active, unit, direction);
                if (next == active) break;
                active = next;
            }
            if (!extending) anchor = active;
            return moved;
        }

        private int Step(int p, int unit, int direction)
        {
            string t = document.text;
            switch (unit)
            {
                case 1: return Math.Max(0, Math.Min(t.Length, p + direction));
                case 2: return direction > 0 ? Layout.NextWord(t, p) : p == 0 ? 0 : Layout.WordStart(t, p - 1);
                case 4:
                    if (direction > 0) return Math.Min(Layout.ParagraphEnd(t, p) + 1, t.Length);
                    int start = Layout.ParagraphStart(t, p);
                    return start < p ? start : Layout.ParagraphStart(t, p - 1);
                case 5: return Layout.LineStep(t, p, direction);
                // Word also moves by other units, such as sentences, but the stub throws for any
                // unit not listed here.
                default: throw new NotSupportedException("The stand-in does not move by unit " + unit + ".");
            }
        }

        public void HomeKey(object Unit = null, object Extend = null) => LineKey(Unit, Extend, true);
        public void EndKey(object Unit = null, object Extend = null) => LineKey(Unit, Extend, false);

        private void LineKey(object unit, object extend, bool home)
        {
            // Word's HomeKey and EndKey also accept units such as wdStory, but here any unit other
            // than a line throws.
            if (Args.Int(unit, 5) != 5) throw new NotSupportedException("HomeKey/EndKey only support wdLine.");
            bool extending = Args.Int(extend, 0) != 0;
            int p = extending ? active : home ? Start : End;
            var starts = Layout.LineStarts(document.text, p, out int paragraphEnd);
            int line = starts.FindLastIndex(s => s <= p);
            active = home ? starts[line] : line + 1 < starts.Count ? starts[line + 1] : paragraphEnd;
            if (!extending) anchor = active;
        }

        public void TypeParagraph()
        {
            int start = Start;
            document.Edit(start, End, "\r");
            Select(start + 1, start + 1);
        }

        public int Delete(object Unit = null, object Count = null)
        {
            // Word's Delete also accepts wdWord, but here only characters can be deleted and any
            // other unit throws.
            if (Args.Int(Unit, 1) != 1) throw new NotSupportedException("Delete only supports wdCharacter.");
            int count = Args.Int(Count, 1), start = Start, end = End;
            if (start == end)
            {
                if (count > 0) end = Math.Min(document.text.Length, start + count);
                else start = Math.Max(0, start + count);
            }
            if (start == end) return 0;
            document.Edit(start, end, "");
            Select(start, start);
            return end - start;
        }
    }

    public class Range
    {
        private readonly Document document;

        internal Range(Document document, int start, int end)
        {
            this.document = document;
            Start = start;
            End = end;
        }

        public int Start { get; }
        public int End { get; private set; }
        public ParagraphFormat ParagraphFormat => document.ParagraphFormat;

        public string Text
        {
            get => document.text.Substring(Start, End - Start);
            set
            {
                value = value ?? "";
                document.Edit(Start, End, value);
                End = Start + value.Length;
            }
        }

        public Paragraphs Paragraphs
        {
            get
            {
                string t = document.text;
                // Only the paragraph holding the range's start is returned, even when the range
                // spans several. Word's Paragraphs covers every paragraph the range touches.
                int end = Math.Min(Layout.ParagraphEnd(t, Start) + 1, t.Length);
                return new Paragraphs(new Paragraph(new Range(document, Layout.ParagraphStart(t, Start), end)));
            }
        }

        public Range Next(ref object Unit, ref object Count) => Next(Unit, Count);

        public Range Next(object Unit, object Count)
        {
            int unit = Args.Int(Unit, 1), count = Args.Int(Count, 1);
            string t = document.text;
            int start;
            if (unit == 1)
            {
                start = count > 0 ? End + count - 1 : Start + count;
                if (count == 0 || start < 0 || start >= t.Length) return Edge(count);
                return new Range(document, start, start + 1);
            }
            // Other units that Word's Next accepts, such as sentences and paragraphs, throw here.
            if (unit != 2) throw new NotSupportedException("Range.Next only supports wdCharacter and wdWord.");
            if (count > 0)
            {
                // The word the range ends in is the current one; count 1 is the word after it.
                start = Layout.NextWord(t, End > Start ? End - 1 : End);
                for (int i = 1; i < count; i++) start = Layout.NextWord(t, start);
                if (start >= t.Length) return Edge(count);
            }
            else
            {
                start = Layout.WordStart(t, Start);
                for (int i = 0; i < -count; i++)
                {
                    if (start == 0) return Edge(count);
                    start = Layout.WordStart(t, start - 1);
                }
            }
            return new Range(document, start, Layout.NextWord(t, start));
        }

        private Range Edge(int count)
        {
            int p = count > 0 ? document.text.Length : 0;
            return new Range(document, p, p);
        }

        public int ComputeStatistics(WdStatistic Statistic)
        {
            string text = Text;
            switch (Statistic)
            {
                case WdStatistic.wdStatisticWords:
                    return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Count(w => w.Any(c =>
                        char.IsLetterOrDigit(c) || CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark));
                case WdStatistic.wdStatisticCharacters:
                    return text.Count(c => !char.IsWhiteSpace(c));
                case WdStatistic.wdStatisticLines:
                case WdStatistic.wdStatisticParagraphs:
                    string t = document.text;
                    int paragraphs = 0, lines = 0, p = Start, last = End > Start ? End - 1 : Start;
                    while (true)
                    {
                        paragraphs++;
                        lines += Layout.LineStarts(t, p, out int end).Count;
                        if (end >= last || end >= t.Length) break;
                        p = end + 1;
                    }
                    return Statistic == WdStatistic.wdStatisticLines ? lines : paragraphs;
                default:
                    throw new NotSupportedException("Statistic " + Statistic + " is not supported.");
            }
        }
    }

    public class Paragraphs
    {
        internal Paragraphs(Paragraph first) { First = first; }
        public Paragraph First { get; }
    }

    public class Paragraph
    {
        internal Paragraph(Range range) { Range = range; }
        public Range Range { get; }
    }

    // Formatting is kept as state only; the stand-in has no formatting model.
    public class Font
    {
        public float Size { get; set; } = 12;
        public WdUnderline Underline { get; set; }
        public int Bold { get; set; }
        public int Italic { get; set; }
    }

    public class ParagraphFormat
    {
        public WdParagraphAlignment Alignment { get; set; }
        public float SpaceBefore { get; set; }
        public float SpaceAfter { get; set; }
        public float LeftIndent { get; set; }
        public float RightIndent { get; set; }
        public float FirstLineIndent { get; set; }
    }

    public class Style
    {
        internal Style(string name) { NameLocal = name; }
        public string NameLocal { get; }
    }

    public class Styles : IEnumerable<Style>
    {
        private readonly List<Style> styles = new List<Style> { new Style("Normal") };
        public int Count => styles.Count;

        /// <summary>
        /// Adding a name that already exists gives a second style of that name here, where Word
        /// raises an error.
        /// </summary>
        public Style Add(string Name)
        {
            var style = new Style(Name);
            styles.Add(style);
            return style;
        }

        public IEnumerator<Style> GetEnumerator() => styles.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Shape
    {
        internal Shape(float left, float top, float width, float height)
        {
            Left = left; Top = top; Width = width; Height = height;
        }

        public float Left { get; }
        public float Top { get; }
        public float Width { get; }
        public float Height { get; }
    }

    public class Shapes
    {
        private readonly List<Shape> shapes = new List<Shape>();
        public int Count => shapes.Count;

        public Shape AddTextbox(Microsoft.Office.Core.MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            var shape = new Shape(Left, Top, Width, Height);
            shapes.Add(shape);
            return shape;
        }
    }

    // Turns the loosely typed interop arguments (ints, enums, Type.Missing, null) into ints.
    internal static class Args
    {
        internal static bool IsMissing(object value) => value == null || value is Missing;

        internal static int Int(object value, int fallback) =>
            IsMissing(value) ? fallback : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }

    // Word's text units over the plain text: words, paragraphs and lines wrapped at LineWidth.
    internal static class Layout
    {
        /// <summary>
        /// Lines wrap at a fixed count of characters, breaking after the last space that fits. Word
        /// wraps by font, indents and page width, so line counts and up or down moves can differ
        /// from Word's.
        /// </summary>
        internal const int LineWidth = 60;

        private static bool IsSpace(char c) => c != '\r' && char.IsWhiteSpace(c);

        // A word is a run of non-spaces with the spaces after it; '\r' is a word of its own.
        private static bool IsWordStart(string t, int p) =>
            p <= 0 || p >= t.Length || t[p] == '\r' || t[p - 1] == '\r' || (!IsSpace(t[p]) && IsSpace(t[p - 1]));

        internal static int NextWord(string t, int p)
        {
            p++;
            while (p < t.Length && !IsWordStart(t, p)) p++;
            return Math.Min(p, t.Length);
        }

        internal static int WordStart(string t, int p)
        {
            while (p > 0 && !IsWordStart(t, p)) p--;
            return p;
        }

        internal static int ParagraphStart(string t, int p) => p <= 0 ? 0 : t.LastIndexOf('\r', p - 1) + 1;

        // The position of the paragraph's '\r', or the document's end.
        internal static int ParagraphEnd(string t, int p)
        {
            int i = t.IndexOf('\r', p);
            return i < 0 ? t.Length : i;
        }

        internal static List<int> LineStarts(string t, int p, out int paragraphEnd)
        {
            paragraphEnd = ParagraphEnd(t, p);
            int i = ParagraphStart(t, p);
            var starts = new List<int> { i };
            while (paragraphEnd - i > LineWidth)
            {
                int space = t.LastIndexOf(' ', i + LineWidth - 1, LineWidth - 1);
                i = space > i ? space + 1 : i + LineWidth;
                starts.Add(i);
            }
            return starts;
        }

        // The same column on the line above (direction -1) or below (+1), clamped to that line.
        internal static int LineStep(string t, int p, int direction)
        {
            var starts = LineStarts(t, p, out int end);
            int line = starts.FindLastIndex(s => s <= p), column = p - starts[line];
            List<int> target;
            int targetEnd, targetLine;
            if (line + direction >= 0 && line + direction < starts.Count)
            {
                target = starts; targetEnd = end; targetLine = line + direction;
            }
            else if (direction > 0 && end < t.Length)
            {
                target = LineStarts(t, end + 1, out targetEnd); targetLine = 0;
            }
            else if (direction < 0 && starts[0] > 0)
            {
                target = LineStarts(t, starts[0] - 1, out targetEnd); targetLine = target.Count - 1;
            }
            else return p;
            int max = targetLine + 1 < target.Count ? target[targetLine + 1] - 1 : targetEnd;
            return Math.Min(target[targetLine] + column, max);
        }
    }
}
