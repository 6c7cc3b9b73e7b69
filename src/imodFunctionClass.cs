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
            Selection slA = Globals.ThisAddIn.Application.Selection;
            Document docA = Globals.ThisAddIn.Application.ActiveDocument;
            Microsoft.Office.Interop.Word.Style stylA = slA.Style;

            float fntA = slA.Font.Size;

            // stA is built but not used anywhere below.
            string stA = "1.1. " + stylA.NameLocal;

            // Örn: Parag覺raf arasdan bir sat覺r yukar覺 git
            slA.MoveUp(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 1, 0);

            // The heading is only made when the paragraph above the starting point runs past two
            // lines.
            if (slA.Range.Paragraphs.First.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticLines) > 2)
            {
                slA.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdWord, 1, 0);

                slA.TypeParagraph();

                // Örn: Yan yana 1 karakter sola git
                slA.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1, 0);

                // Örn: Yan yana 1 karakter sola git
                slA.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1, 1);
                // This deletes a stray "1" picked up by the two-character selection, so the list
                // style added below does not end up with a doubled number.
                if (slA.Text == "1")
                {
                    // Yandan hitap geri c覺karma
                    slA.Delete(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1);
                }

                // GetNumberedListStyle is given the style read before the cursor moved, not the
                // style at the new position.
                slA.Style = GetNumberedListStyle(stylA);
                slA.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdWord, 1, 1);

                // fntA is the size at the starting selection, so the heading always comes out 2
                // points larger than that, whatever size it had before.
                slA.Font.Size = fntA + 2.0f;

                slA.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 2, 0);
            }

            // This moves the caret back down past the paragraph it went up from, whether or not a
            // heading was made.
            slA.MoveDown(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 2);
            slA.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdWord, 2);
            return 1;
        }

        public int LastLine()
        {
            Microsoft.Office.Interop.Word.Application appA = Globals.ThisAddIn.Application as Microsoft.Office.Interop.Word.Application;
            Microsoft.Office.Interop.Word.Selection slA = Globals.ThisAddIn.Application.Selection as Microsoft.Office.Interop.Word.Selection;

            // Örn: aktif pencere
            Microsoft.Office.Interop.Word.Window wndA = Globals.ThisAddIn.Application.ActiveWindow as Microsoft.Office.Interop.Word.Window;

            // Örn: aktif belge
            Microsoft.Office.Interop.Word.Document docA = Globals.ThisAddIn.Application.ActiveDocument as Microsoft.Office.Interop.Word.Document;

            // Örn: geçerli bölümü işaretlediğim için bölümün toplam paragraf sayıs覺n覺 bulur
            int pcN = slA.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticParagraphs);
            int newParaCounterN = 0;
            int fileCounter = 0;

            // Örn: karakter varsa sola git
            if (slA.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticCharacters) > 0)
            {
                slA.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1, Type.Missing);
            }

            // These values are read once before the loop and are not used afterwards.
            float spcbfrN = slA.ParagraphFormat.SpaceBefore;
            float spcAftrN = slA.ParagraphFormat.SpaceAfter;

            // The loop runs once for each paragraph counted in the selection.
            for (int i = 0; i < pcN; i++)
            {
                // Örn: ileti info  First pagraf覺 bana al
                if (slA.Range.Paragraphs.First.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticLines) > 1)
                {
                    // Örn: aktif sat覺a a覺 git bir sat覺r
                    slA.MoveDown(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 1);

                    // Örn: yan yana 1 kelime sola git
                    slA.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdWord, 1);

                    slA.HomeKey(Microsoft.Office.Interop.Word.WdUnits.wdLine);

                    // Örn: aktif geeri tuu eden karakteri ekle
                    slA.TypeParagraph();

                    slA.Range.ParagraphFormat.LeftIndent = 0.0f;
                    slA.Range.ParagraphFormat.RightIndent = 0.0f;
                    slA.Range.ParagraphFormat.FirstLineIndent = 0.0f;
                    // If the paragraph still spans more than one line after the break, the break
                    // is undone with a backspace and counted in fileCounter.
                    if (slA.Range.Paragraphs.First.Range.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticLines) > 1)
                    {
                        slA.Delete(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -1); // backspace
                        fileCounter++;
                    }
                    else
                    {
                        // When the break leaves a single-line paragraph, it is centred with no
                        // space before, and the line above is spread to full width with no space
                        // after.
                        newParaCounterN++;

                        slA.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                        slA.ParagraphFormat.SpaceBefore = 00.0f;

                        slA.MoveUp(Microsoft.Office.Interop.Word.WdUnits.wdLine, 1);

                        slA.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphDistribute;
                        slA.ParagraphFormat.SpaceAfter = 00.0f;
                    }
                }

                // Örn: aktif sat覺a a覺 bir sat覺r
                slA.MoveDown(Microsoft.Office.Interop.Word.WdUnits.wdParagraph, 1);
                // Örn: aktif sat覺r覺n sonuna git
                slA.EndKey(Microsoft.Office.Interop.Word.WdUnits.wdLine);
                // Örn: karakter  sa a ilerle
                slA.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1);
            }
            // The return packs both counters into one number, weighting each centred new paragraph
            // by 8; for example 3 new paragraphs and 2 backspaces give 3 * 8 + 2 = 26.
            return newParaCounterN * 8 + fileCounter;
        }

        public void RavText()
        {
            Microsoft.Office.Interop.Word.Application appA = Globals.ThisAddIn.Application as Microsoft.Office.Interop.Word.Application;
            Microsoft.Office.Interop.Word.Selection slectA = Globals.ThisAddIn.Application.Selection as Microsoft.Office.Interop.Word.Selection;

            // Örn: aktif pencere
            Microsoft.Office.Interop.Word.Window wndA = Globals.ThisAddIn.Application.ActiveWindow as Microsoft.Office.Interop.Word.Window;

            // Örn: aktif belge
            Microsoft.Office.Interop.Word.Document docA = Globals.ThisAddIn.Application.ActiveDocument as Microsoft.Office.Interop.Word.Document;

            // Örn: belgedeki ememleri talep etme
            Microsoft.Office.Interop.Word.Shapes sapesA = docA.Shapes;

            Microsoft.Office.Core.MsoTextOrientation mso = Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal;
            float njN = 1;
            float nzN = 1;
            // Position and size are in points: a 100 by 100 box placed 1 point from the anchor's
            // left and top.
            float zrnN = 100;
            float zrzN = 100;
            sapesA.AddTextbox(mso, njN, nzN, zrnN, zrzN);
        }

        public void dvekim()
        {
            // Örn: editat重rdeki seili metni al
            Microsoft.Office.Interop.Word.Selection slactA = Globals.ThisAddIn.Application.Selection as Microsoft.Office.Interop.Word.Selection;
            slactA.Find.ClearFormatting();
            slactA.Find.Replacement.ClearFormatting();
            // Only Find.Execute() is called, with no replace argument, so the replacement text set
            // below is never applied here.
            slactA.Find.Text = "  ";
            slactA.Find.Replacement.Text = " ";
            slactA.Find.Forward = true;
            // wdFindStop keeps the search from wrapping to the start, which is what lets the
            // loop end.
            slactA.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            slactA.Find.MatchWildcards = false;
            // Each successful Execute moves the selection onto the match, so the next pass
            // searches on from there until Find fails.
            while (slactA.Find.Execute())
            {
                // Next(1, 1) is the next character after the match and Next(1, -1) the one before
                // it, so a only counts double spaces with the same character on both sides.
                if (slactA.Range.Next(1, 1)?.Text == slactA.Range.Next(1, -1)?.Text)
                {
                    a++;
                }
            }
        }

    }
}
