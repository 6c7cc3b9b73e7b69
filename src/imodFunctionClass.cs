namespace evvotra
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Management;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;
    using Word = Microsoft.Office.Interop.Word;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Office = Microsoft.Office.Core;
    using Microsoft.CSharp;
    public partial class imodFunctionClass
    {
        /// <summary>
        /// aInt is not read anywhere in this class.
        /// </summary>
        public static int aInt = 16845;
        /// <summary>
        /// a is static, so the count in dvekim carries over between calls and instances until
        /// something resets it.
        /// </summary>
        public static int a = 0;

        public int FirstLine()
        {
            Selection selection = Globals.ThisAddIn.Application.Selection;
            Document activeDocument = Globals.ThisAddIn.Application.ActiveDocument;
            Microsoft.Office.Interop.Word.Style startStyle = selection.Style;

            float startFontSize = selection.Font.Size;

            // numberedStyleName is built but not used anywhere below.
            string numberedStyleName = "1.1. " + startStyle.NameLocal;

            // Örn: Parag覺raf arasdan bir sat覺r yukar覺 git
            selection.MoveUp(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 1, Microsoft.Office.Interop.Word.WdMovementType.wdMove);

            // The heading is only made when the paragraph above the starting point runs past two
            // lines.
            if (selection.Range.Paragraphs.First.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticLines) > 2)
            {
                selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdWord, 1, Microsoft.Office.Interop.Word.WdMovementType.wdMove);

                selection.TypeParagraph();

                // Örn: Yan yana 1 karakter sola git
                selection.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1, Microsoft.Office.Interop.Word.WdMovementType.wdMove);

                // Örn: Yan yana 1 karakter sola git
                selection.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1, Microsoft.Office.Interop.Word.WdMovementType.wdExtend);
                // This deletes a stray "1" picked up by the two-character selection, so the list
                // style added below does not end up with a doubled number.
                if (selection.Text == "1")
                {
                    // Yandan hitap geri c覺karma
                    selection.Delete(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1);
                }

                // GetNumberedListStyle is given the style read before the cursor moved, not the
                // style at the new position.
                selection.Style = GetNumberedListStyle(startStyle);
                selection.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdWord, 1, Microsoft.Office.Interop.Word.WdMovementType.wdExtend);

                // startFontSize is the size at the starting selection, so the heading always comes out 2
                // points larger than that, whatever size it had before.
                selection.Font.Size = startFontSize + 2.0f;

                selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 2, Microsoft.Office.Interop.Word.WdMovementType.wdMove);
            }

            // This moves the caret back down past the paragraph it went up from, whether or not a
            // heading was made.
            selection.MoveDown(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 2);
            selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdWord, 2);
            return 1;
        }

        public int LastLine()
        {
            Microsoft.Office.Interop.Word.Application application = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Word.Selection selection = Globals.ThisAddIn.Application.Selection;

            // Örn: aktif pencere
            Microsoft.Office.Interop.Word.Window activeWindow = Globals.ThisAddIn.Application.ActiveWindow;

            // Örn: aktif belge
            Microsoft.Office.Interop.Word.Document activeDocument = Globals.ThisAddIn.Application.ActiveDocument;

            // Örn: geçerli bölümü işaretlediğim için bölümün toplam paragraf sayıs覺n覺 bulur
            int paragraphCount = selection.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticParagraphs);
            int newParagraphCount = 0;
            int undoneBreakCount = 0;

            // Örn: karakter varsa sola git
            if (selection.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticCharacters) > 0)
            {
                selection.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1, Type.Missing);
            }

            // These values are read once before the loop and are not used afterwards.
            float spaceBefore = selection.ParagraphFormat.SpaceBefore;
            float spaceAfter = selection.ParagraphFormat.SpaceAfter;

            // The loop runs once for each paragraph counted in the selection.
            for (int i = 0; i < paragraphCount; i++)
            {
                // Örn: ileti info  First pagraf覺 bana al
                if (selection.Range.Paragraphs.First.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticLines) > 1)
                {
                    // Örn: aktif sat覺a a覺 git bir sat覺r
                    selection.MoveDown(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 1);

                    // Örn: yan yana 1 kelime sola git
                    selection.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdWord, 1);

                    selection.HomeKey(Microsoft.Office.Interop.Word.WdUnits.wdLine);

                    // Örn: aktif geeri tuu eden karakteri ekle
                    selection.TypeParagraph();

                    selection.Range.ParagraphFormat.LeftIndent = 0.0f;
                    selection.Range.ParagraphFormat.RightIndent = 0.0f;
                    selection.Range.ParagraphFormat.FirstLineIndent = 0.0f;
                    // If the paragraph still spans more than one line after the break, the break
                    // is undone with a backspace and counted in undoneBreakCount.
                    if (selection.Range.Paragraphs.First.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticLines) > 1)
                    {
                        selection.Delete(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -1); // backspace
                        undoneBreakCount++;
                    }
                    else
                    {
                        // When the break leaves a single-line paragraph, it is centred with no
                        // space before, and the line above is spread to full width with no space
                        // after.
                        newParagraphCount++;

                        selection.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                        selection.ParagraphFormat.SpaceBefore = 00.0f;

                        selection.MoveUp(Microsoft.Office.Interop.Word.WdUnits.wdLine, 1);

                        selection.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphDistribute;
                        selection.ParagraphFormat.SpaceAfter = 00.0f;
                    }
                }

                // Örn: aktif sat覺a a覺 bir sat覺r
                selection.MoveDown(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 1);
                // Örn: aktif sat覺r覺n sonuna git
                selection.EndKey(Microsoft.Office.Interop.Word.WdUnits.wdLine);
                // Örn: karakter  sa a ilerle
                selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1);
            }
            // The return packs both counters into one number, weighting each centred new paragraph
            // by 8; for example 3 new paragraphs and 2 backspaces give 3 * 8 + 2 = 26.
            return newParagraphCount * 8 + undoneBreakCount;
        }

        public void RavText()
        {
            Microsoft.Office.Interop.Word.Application application = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Word.Selection selection = Globals.ThisAddIn.Application.Selection;

            // Örn: aktif pencere
            Microsoft.Office.Interop.Word.Window activeWindow = Globals.ThisAddIn.Application.ActiveWindow;

            // Örn: aktif belge
            Microsoft.Office.Interop.Word.Document activeDocument = Globals.ThisAddIn.Application.ActiveDocument;

            // Örn: belgedeki ememleri talep etme
            Microsoft.Office.Interop.Word.Shapes shapes = activeDocument.Shapes;

            Microsoft.Office.Core.MsoTextOrientation orientation = Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal;
            float left = 1;
            float top = 1;
            // Position and size are in points: a 100 by 100 box placed 1 point from the anchor's
            // left and top.
            float width = 100;
            float height = 100;
            shapes.AddTextbox(orientation, left, top, width, height);
        }

        public void dvekim()
        {
            // Örn: editat重rdeki seili metni al
            Microsoft.Office.Interop.Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            selection.Find.ClearFormatting();
            selection.Find.Replacement.ClearFormatting();
            // Only Find.Execute() is called, with no replace argument, so the replacement text set
            // below is never applied here.
            selection.Find.Text = "  ";
            selection.Find.Replacement.Text = " ";
            selection.Find.Forward = true;
            // wdFindStop keeps the search from wrapping to the start, which is what lets the
            // loop end.
            selection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            selection.Find.MatchWildcards = false;
            // Each successful Execute moves the selection onto the match, so the next pass
            // searches on from there until Find fails.
            while (selection.Find.Execute())
            {
                // Next(wdCharacter, 1) is the next character after the match and
                // Next(wdCharacter, -1) the one before it, so a only counts double spaces with the
                // same character on both sides.
                if (selection.Range.Next(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1)?.Text == selection.Range.Next(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -1)?.Text)
                {
                    a++;
                }
            }
        }

    }
}
