/*
 * Runs the heading and layout methods of imodFunctionClass against a Pane document whose Word
 * selection is set directly, then checks the text, font size, style, shapes and the static counter
 * a.
 */
using System.Linq;
using evvotra;
using Xunit;

namespace Evvotra.Tests
{
    /// <summary>The heading and layout functions of imodFunctionClass on the selection.</summary>
    public class ImodTests
    {
        /// <summary>
        /// Thirty numbered words, מילה1 to מילה30, joined by single spaces into one long paragraph.
        /// </summary>
        static readonly string Long = string.Join(" ", Enumerable.Range(1, 30).Select(i => "מילה" + i));

        [Fact]
        public void FirstLineMakesAHeadingOfTheLongParagraphAbove()
        {
            using (Pane p = new Pane(Long + "\rשני"))
            {
                p.Select("שני");
                Assert.Equal(1, new imodFunctionClass().FirstLine());
                // The long paragraph above the selection is split after its first word, and the
                // selection gets size 14 and style "1.1. Normal".
                Assert.StartsWith("מילה1 \rמילה2 ", p.Text);
                Assert.Equal(14, p.Word.Selection.Font.Size);
                Assert.Equal("1.1. Normal", p.Word.Selection.Style.NameLocal);
            }
        }

        [Fact]
        public void LastLineBreaksOffTheLastLineOfEachLongParagraph()
        {
            using (Pane p = new Pane(Long + "\rשני\r" + Long))
            {
                p.Word.Selection.SetRange(0, p.Text.Length);
                // Two long paragraphs give 2 * 8 as the return value, and each of them gets a line
                // starting at מילה26.
                Assert.Equal(2 * 8, new imodFunctionClass().LastLine());
                Assert.Equal(2, p.Text.Split('\r').Count(line => line.StartsWith("מילה26")));
            }
        }

        [Fact]
        public void DvekimCountsDoubleSpacesBetweenEqualCharactersAndRavTextAddsABox()
        {
            using (Pane p = new Pane("א  א ב  ג א  א"))
            {
                // a is static, so it is reset before counting. "א  א ב  ג א  א" has two double
                // spaces between equal letters (א–א twice), while ב–ג does not count, giving 2.
                imodFunctionClass.a = 0;
                p.Word.Selection.SetRange(0, 0);
                new imodFunctionClass().dvekim();
                Assert.Equal(2, imodFunctionClass.a);
                new imodFunctionClass().RavText();
                Assert.Equal(1, p.Doc.Shapes.Count);
            }
        }

        [Fact]
        public void DvekimGoesThroughALongTextOnASmallStack()
        {
            using (Pane p = new Pane(string.Concat(Enumerable.Repeat("א  א ", 4000))))
            {
                imodFunctionClass.a = 0;
                p.Word.Selection.SetRange(0, 0);
                System.Exception error = null;
                // The thread gets a 256 KB stack. dvekim must get through 4000 "א  א " pairs on
                // it, and any exception is caught and checked after Join.
                System.Threading.Thread run = new System.Threading.Thread(() =>
                {
                    try { new imodFunctionClass().dvekim(); } catch (System.Exception e) { error = e; }
                }, 256 * 1024);
                run.Start();
                run.Join();
                Assert.Null(error);
                Assert.Equal(4000, imodFunctionClass.a);
            }
        }
    }
}
