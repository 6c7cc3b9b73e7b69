/*
 * Handles the control's buttons, lists and keys for editing a Word document word by word. One set
 * of handlers steps through the document with FindNextWord and LookUpSelection. The other steps
 * through it with WordHelper's word selection and LoadWordList. Most handlers read the live Word
 * selection, change its text or move it, then reload the list so the next word is shown; an
 * applied replacement also calls CostForm.FnAddWCost. Dictionary and settings edits load an XML
 * file from nr, ns or a per-letter path, change it in memory and save it back before the refresh.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Management;
using Word = Microsoft.Office.Interop.Word;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// Copies the selected word, with ShiftQuoteText replaced by DefaultText, and op's text
        /// into the first suggestion element of the XML at nr, saves it, then opens
        /// ChangeDictionaryForm modeless, so this handler returns at once.
        /// </summary>
        private void ChangeDictionaryButton_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            string word = selection.Text;
            word = word.Replace(Strings.ShiftQuoteText(), Strings.DefaultText());

            XmlDocument settings = new XmlDocument();
            settings.XmlResolver = null;
            settings.Load(nr);
            XmlNodeList suggestions = settings.GetElementsByTagName(Strings.SuggestionTag());
            // The file must already hold a suggestion element with the word attribute: Item(0) and
            // the attribute indexer both return null otherwise, and setting Value then throws.
            XmlNode suggestion = suggestions.Item(0);
            suggestion.Attributes[Strings.WordAttribute()].Value = word;
            suggestion.InnerText = op.Text;
            settings.Save(nr);

            ChangeDictionaryForm form = new ChangeDictionaryForm();
            form.Show();
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            FindNextWord(true);
            // When sm is checked both lists are cleared and the lookup runs twice, with the third
            // argument true and then false; otherwise one lookup with all three arguments true
            // runs and the lists are not cleared here.
            if (sm.Checked)
            {
                op.Items.Clear();
                ol.Items.Clear();
                LookUpSelection(true, false, true);
                LookUpSelection(true, false, false);
            }
            else
            {
                LookUpSelection(true, true, true);
            }
        }

        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only switching to the first tab starts a lookup; other tabs do nothing here.
            if (TabControl1.SelectedIndex == 0)
            {
                LookUpSelection(true, true, true);
            }
        }

        /// <summary>
        /// Both mode buttons go through ReplaceWhenSettingIs and differ only in the value the
        /// setting must hold.
        /// </summary>
        private void ReplaceInFirstMode_Click(object sender, EventArgs e)
        {
            ReplaceWhenSettingIs(Strings.FirstModeValue());
        }

        private void ReplaceInSecondMode_Click(object sender, EventArgs e)
        {
            ReplaceWhenSettingIs(Strings.SecondModeValue());
        }

        /// <summary>
        /// Streams the XML at nr forward only; every element named SettingTag whose first attribute
        /// equals expectedValue triggers one replace, advance, lookup and cost step, so with no
        /// match the document is left unchanged.
        /// </summary>
        private void ReplaceWhenSettingIs(string expectedValue)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            XmlReaderSettings readerSettings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            XmlReader reader = XmlReader.Create(nr, readerSettings);
            // MoveToContent leaves the reader on the root element and the first Read moves past
            // it, so the root itself is never tested against SettingTag.
            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == Strings.SettingTag())
                {
                    // The attribute is taken by position, not by name; an element with no
                    // attributes makes GetAttribute(0) throw ArgumentOutOfRangeException.
                    if (reader.GetAttribute(0) == expectedValue)
                    {
                        selection.Text = op.Text;
                        FindNextWord(true);
                        LookUpSelection(true, true, true);
                        CostForm.FnAddWCost();
                    }
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Replaces occurrences of pb.Tag's text with op's text in a single Word find-and-replace
        /// call.
        /// </summary>
        private void ReplaceAllButton_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            selection.Find.Text = pb.Tag.ToString();
            selection.Find.Replacement.Text = op.Text;
            selection.Find.Forward = true;
            // With wdFindStop the search does not wrap back to the start when it reaches the end
            // of the searched range.
            selection.Find.Wrap = Word.WdFindWrap.wdFindStop;
            // Nothing is replaced while op has no items.
            if (op.Items.Count > 0)
            {
                object missing = Type.Missing;
                object replace = Word.WdReplace.wdReplaceAll;
                // Execute takes fifteen positional arguments and only the eleventh, Replace, is
                // given; Type.Missing for the rest lets the text, direction, wrap and replacement
                // set on Find above apply.
                selection.Find.Execute(ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref replace, ref missing, ref missing, ref missing, ref missing);
            }
        }

        /// <summary>
        /// Does the same replace, advance, lookup and cost step as a matched mode replacement,
        /// without reading any setting.
        /// </summary>
        private void ReplaceSelection_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            selection.Text = op.Text;
            FindNextWord(true);
            LookUpSelection(true, true, true);
            CostForm.FnAddWCost();
        }

        private void InsertCustomText_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            // oz's text is written over the selection with no advance or refresh.
            selection.Text = oz.Text;
        }

        private void DeleteSuggestion_Click(object sender, EventArgs e)
        {
            // While nw is set the handler does nothing, not even ask for confirmation.
            if (nw)
            {
                return;
            }

            DialogResult answer = MessageBox.Show(Strings.DeleteConfirmText(), Strings.DeleteConfirmCaption(), MessageBoxButtons.OKCancel);
            if (answer != DialogResult.OK)
            {
                return;
            }

            XmlDocument dictionary = new XmlDocument();
            dictionary.XmlResolver = null;
            dictionary.Load(ns);
            XmlNodeList groups = dictionary.GetElementsByTagName(Strings.GroupTag());
            // The node is found purely by position: the group at oo.TabIndex, its child at
            // oq.TabIndex, and that child's child at op.SelectedIndex. With 2, 0 and 1 that is the
            // second child of the first child of the third group, in document order.
            XmlNode group = groups.Item(oo.TabIndex);
            XmlNode entry = group.ChildNodes.Item(oq.TabIndex);
            XmlNode item = entry.ChildNodes.Item(op.SelectedIndex);
            // With one suggestion left the whole entry goes rather than staying empty; with none,
            // nothing is removed but the file is still saved.
            if (op.Items.Count == 1)
            {
                group.RemoveChild(entry);
            }
            else if (op.Items.Count > 1)
            {
                entry.RemoveChild(item);
            }
            dictionary.Save(ns);

            // Both lists are emptied and then refilled by the lookup.
            op.Items.Clear();
            ol.Items.Clear();
            LookUpSelection(true, true, true);
        }

        /// <summary>
        /// Return or Space applies op's text and advances, Left calls FindNextWord(true), Right
        /// steps back a character and calls FindNextWord(false), and Ctrl+Z undoes the last
        /// document change.
        /// </summary>
        private void SuggestionList_KeyDown(object sender, KeyEventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                // With an empty suggestion list Return and Space leave the document alone.
                if (op.Items.Count > 0)
                {
                    selection.Text = op.Text;
                    FindNextWord(true);
                    LookUpSelection(true, true, true);
                    CostForm.FnAddWCost();
                }
            }
            if (e.KeyCode == Keys.Left)
            {
                FindNextWord(true);
                LookUpSelection(true, true, true);
            }
            if (e.KeyCode == Keys.Right)
            {
                object unit = Word.WdUnits.wdCharacter;
                object count = 1;
                object extend = Word.WdMovementType.wdMove;
                // The caret moves one character left and the selection collapses before
                // FindNextWord(false) runs.
                selection.MoveLeft(ref unit, ref count, ref extend);
                FindNextWord(false);
                LookUpSelection(true, true, true);
            }
            // ModifierKeys must equal Control exactly, so Ctrl+Shift+Z or Ctrl+Alt+Z is not
            // handled here.
            if (e.KeyCode == Keys.Z && Control.ModifierKeys == Keys.Control)
            {
                Word.Document document = Globals.ThisAddIn.Application.ActiveDocument;
                object missing = Type.Missing;
                ((Word._Document)document).Undo(ref missing);
                // After the undo the lookup is redone, pf shows the selection's text and op takes
                // focus again.
                LookUpSelection(true, true, true);
                pf.Text = selection.Text;
                op.Select();
            }
        }

        /// <summary>
        /// All nine option handlers behave alike: any change recomputes the lookup through
        /// RefreshLookup.
        /// </summary>
        private void OptionChanged1(object sender, EventArgs e)
        {
            RefreshLookup();
        }

        private void OptionChanged2(object sender, EventArgs e) => RefreshLookup();

        private void OptionChanged3(object sender, EventArgs e) => RefreshLookup();

        private void OptionChanged4(object sender, EventArgs e) => RefreshLookup();

        private void OptionChanged5(object sender, EventArgs e) => RefreshLookup();

        private void OptionChanged6(object sender, EventArgs e) => RefreshLookup();

        private void OptionChanged7(object sender, EventArgs e) => RefreshLookup();

        private void OptionChanged8(object sender, EventArgs e) => RefreshLookup();

        private void OptionChanged9(object sender, EventArgs e) => RefreshLookup();

        private void SaveEntryButton_Click(object sender, EventArgs e)
        {
            // The category is the selected index plus one, with two values shifted: index 6 gives
            // 7, which becomes 8, and index 7 gives 8, which becomes 9. The 8 check runs first, so
            // a 7 turned into 8 is not turned again into 9, and no index yields 7. With nothing
            // selected SelectedIndex is -1 and the category is 0.
            int category = re.SelectedIndex + 1;
            if (category == 8)
            {
                category = 9;
            }
            if (category == 7)
            {
                category = 8;
            }
            SaveEntry(pf.Text, oz.Text, category.ToString(), true);
        }

        private void IgnoreWordButton_Click(object sender, EventArgs e)
        {
            // The word in pf is saved as its own translation, with DefaultText in the category
            // position and false as the last argument, and then the lookup reruns.
            SaveEntry(pf.Text, pf.Text, Strings.DefaultText(), false);
            LookUpSelection(true, true, true);
        }

        /// <summary>
        /// Each listed letter key and its paired digit or symbol key pass the same fixed number to
        /// InsertVowelPoint; OemPipe has no pair, and any other key is ignored.
        /// </summary>
        private void CharacterKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.A:
                case Keys.Oemtilde:
                    InsertVowelPoint(192);
                    break;
                case Keys.C:
                case Keys.D1:
                    InsertVowelPoint(193);
                    break;
                case Keys.OemOpenBrackets:
                case Keys.D2:
                    InsertVowelPoint(194);
                    break;
                case Keys.R:
                case Keys.D3:
                    InsertVowelPoint(195);
                    break;
                case Keys.J:
                case Keys.D4:
                    InsertVowelPoint(196);
                    break;
                case Keys.M:
                case Keys.D5:
                    InsertVowelPoint(197);
                    break;
                case Keys.X:
                case Keys.D6:
                    InsertVowelPoint(198);
                    break;
                case Keys.P:
                case Keys.D7:
                    InsertVowelPoint(199);
                    break;
                case Keys.E:
                case Keys.D8:
                    InsertVowelPoint(200);
                    break;
                case Keys.U:
                case Keys.OemMinus:
                    InsertVowelPoint(201);
                    break;
                case Keys.OemPipe:
                    InsertVowelPoint(203);
                    break;
                case Keys.S:
                case Keys.Oemplus:
                    InsertVowelPoint(204);
                    break;
                case Keys.W:
                case Keys.D9:
                    InsertVowelPoint(209);
                    break;
                case Keys.Q:
                case Keys.D0:
                    InsertVowelPoint(210);
                    break;
            }
        }

        /// <summary>
        /// pv is switched to owner drawing on every entry; while nv is 0 the entry leaves focus
        /// alone, and once this handler has set it to 1 later entries select oo.
        /// </summary>
        private void WordListTab_Enter(object sender, EventArgs e)
        {
            pv.DrawMode = DrawMode.OwnerDrawFixed;
            if (nv != 0)
            {
                oo.Select();
            }
            nv = 1;
        }

        private void FocusWordList_Click(object sender, EventArgs e)
        {
            // qa is selected first and pv is focused before and after DrawMode is set, so focus
            // ends on pv.
            qa.Select();
            pv.Focus();
            pv.DrawMode = DrawMode.OwnerDrawFixed;
            pv.Focus();
        }

        private void PreviousWordButton_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            WordHelper.SelectPreviousWord(false, 0, false);
            // The previous-word path passes false to LoadWordList where the next-word paths pass
            // true; the row of neighbouring words is refreshed after the list.
            LoadWordList(false, 0);
            ShowSelectionContext(selection);
        }

        private void NextWordButton_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            WordHelper.SelectNextWord(false, 0, false);
            LoadWordList(true, 0);
            ShowSelectionContext(selection);
            pv.Focus();
        }

        /// <summary>
        /// The chosen item is written to the document before moving on, then counted through
        /// CostForm.FnAddWCost; Return on the list and a double-click run the same apply, advance,
        /// reload and cost steps.
        /// </summary>
        private void ApplyAndNextButton_Click(object sender, EventArgs e)
        {
            ApplySelectedItem();
            WordHelper.SelectNextWord(false, 0, false);
            LoadWordList(true, 0);
            CostForm.FnAddWCost();
            pv.Focus();
        }

        /// <summary>
        /// Adds py's normalized word with ov's text as a suggestion to the XML file for the word's
        /// first letter, then writes that text over the selection, reloads the list and hides tc.
        /// </summary>
        private void AddEntryButton_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            string word = WordHelper.NormalizeWord(py.Text);
            string translation = ov.Text;
            // A word that NormalizeWord leaves empty has nothing to be stored under.
            if (word.Length == 0) return;
            char firstLetter = word.First();

            XmlDocument dictionary = new XmlDocument();
            dictionary.XmlResolver = null;
            dictionary.Load(LetterFilePath(firstLetter.ToString()));

            XmlElement wordElement = dictionary.CreateElement(Strings.WordTag());
            wordElement.SetAttribute(Strings.WordAttribute(), word);
            XmlElement suggestion = dictionary.CreateElement(Strings.SuggestionTag());
            suggestion.InnerText = translation;
            // Replace leaving the word unchanged means it holds no ShiftQuoteText, so the
            // suggestion is typed PlainTypeValue; a word containing it is typed SecondModeValue.
            if (word == word.Replace(Strings.ShiftQuoteText(), Strings.DefaultText()))
            {
                suggestion.SetAttribute(Strings.TypeAttribute(), Strings.PlainTypeValue());
            }
            else
            {
                suggestion.SetAttribute(Strings.TypeAttribute(), Strings.SecondModeValue());
            }

            // The first group element is used only for a new word, which is inserted ahead of the
            // group's other children; the file needs such an element in that case.
            XmlNode root = dictionary.GetElementsByTagName(Strings.GroupTag()).Item(0);
            // The word is compared as a value, not written into a query, so a quote in it is only a
            // character.
            var existing = dictionary.GetElementsByTagName(Strings.WordTag()).Cast<XmlElement>().Where(element => element.GetAttribute(Strings.WordAttribute()) == word).ToList();
            // When the word already exists the suggestion is put first in the first matching
            // element and wordElement stays unused; later duplicates are left untouched.
            if (existing.Count == 0)
            {
                wordElement.AppendChild(suggestion);
                root.PrependChild(wordElement);
            }
            else
            {
                existing[0].PrependChild(suggestion);
            }
            dictionary.Save(LetterFilePath(firstLetter.ToString()));

            selection.Text = translation;
            LoadWordList(true, 0);
            tc.Visible = false;
        }

        private void WordList_KeyDown(object sender, KeyEventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;

            if (e.KeyCode == Keys.Return && pv.Items.Count > 0)
            {
                ApplySelectedItem();
                WordHelper.SelectNextWord(false, 0, false);
                LoadWordList(true, 0);
                CostForm.FnAddWCost();
                ShowSelectionContext(selection);
            }
            if (e.KeyCode == Keys.Left)
            {
                WordHelper.SelectNextWord(false, 0, false);
                LoadWordList(true, 0);
                ShowSelectionContext(selection);
            }
            if (e.KeyCode == Keys.Right)
            {
                WordHelper.SelectPreviousWord(false, 0, false);
                LoadWordList(false, 0);
                ShowSelectionContext(selection);
            }
            if (e.KeyCode == Keys.Z && Control.ModifierKeys == Keys.Control)
            {
                Word.Document document = Globals.ThisAddIn.Application.ActiveDocument;
                object missing = Type.Missing;
                ((Word._Document)document).Undo(ref missing);
                LoadWordList(true, 0);
                pv.Focus();
            }
            if (e.KeyCode == Keys.B && Control.ModifierKeys == Keys.Control)
            {
                selection.BoldRun();
            }
            if (e.KeyCode == Keys.U && Control.ModifierKeys == Keys.Control)
            {
                // Underline only toggles between single and none; any other underline style, such
                // as double, becomes single.
                if (selection.Font.Underline == Word.WdUnderline.wdUnderlineSingle)
                {
                    selection.Font.Underline = Word.WdUnderline.wdUnderlineNone;
                }
                else
                {
                    selection.Font.Underline = Word.WdUnderline.wdUnderlineSingle;
                }
            }
            if (e.KeyCode == Keys.I && Control.ModifierKeys == Keys.Control)
            {
                selection.ItalicRun();
            }

            // Each flag tests ModifierKeys for equality, so it holds only for exactly that
            // combination: with Ctrl+Shift held, shift and ctrl are both false and only ctrlShift
            // is true.
            bool shift = Control.ModifierKeys == Keys.Shift;
            bool ctrl = Control.ModifierKeys == Keys.Control;
            bool ctrlShift = Control.ModifierKeys == (Keys.Control | Keys.Shift);

            // Without Ctrl a key's mark goes after the selected text, and the Ctrl or Ctrl+Shift
            // variants below put the same mark before it. W and Space test only !ctrl, so they
            // also append with Shift, Alt or Ctrl+Shift held.
            if (e.KeyCode == Keys.OemSemicolon && shift && !ctrl)
            {
                AppendMark(selection, Strings.ShiftSemicolonText());
            }
            if (e.KeyCode == Keys.OemQuestion && !shift && !ctrl)
            {
                AppendMark(selection, Strings.SlashKeyText());
            }
            if (e.KeyCode == Keys.OemQuestion && shift && !ctrl)
            {
                AppendMark(selection, Strings.ShiftSlashText());
            }
            if (e.KeyCode == Keys.Oemtilde && !shift && !ctrl)
            {
                AppendMark(selection, Strings.TildeKeyText());
            }
            if (e.KeyCode == Keys.OemQuotes && !shift && !ctrl)
            {
                AppendMark(selection, Strings.QuoteKeyText());
            }
            if (e.KeyCode == Keys.OemQuotes && shift && !ctrl)
            {
                AppendMark(selection, Strings.ShiftQuoteText());
            }
            if (e.KeyCode == Keys.W && !ctrl)
            {
                AppendMark(selection, Strings.WKeyText());
            }
            if (e.KeyCode == Keys.D1 && shift && !ctrl)
            {
                AppendMark(selection, Strings.ShiftOneText());
            }
            if (e.KeyCode == Keys.OemMinus && !shift && !ctrl)
            {
                AppendMark(selection, Strings.MinusKeyText());
            }
            if (e.KeyCode == Keys.Space && !ctrl)
            {
                AppendMark(selection, Strings.SpaceKeyText());
            }

            if (e.KeyCode == Keys.OemSemicolon && ctrlShift)
            {
                PrependMark(selection, Strings.ShiftSemicolonText());
            }
            // Ctrl+/ works on the character just before the selection: Next with wdCharacter and
            // -1 returns that range, and its text becomes itself plus SlashKeyText. The mark thus
            // lands between that character and the selection, which is not extended. At the
            // document start there is no such character and Next returns null.
            if (e.KeyCode == Keys.OemQuestion && !shift && ctrl)
            {
                object unit = Word.WdUnits.wdCharacter;
                object count = -1;
                Word.Range previous = selection.Next(ref unit, ref count);
                previous.Text = selection.Next(ref unit, ref count).Text + Strings.SlashKeyText();
            }
            if (e.KeyCode == Keys.OemQuestion && ctrlShift)
            {
                PrependMark(selection, Strings.ShiftSlashText());
            }
            if (e.KeyCode == Keys.Oemtilde && !shift && ctrl)
            {
                PrependMark(selection, Strings.TildeKeyText());
            }
            if (e.KeyCode == Keys.OemQuotes && !shift && ctrl)
            {
                PrependMark(selection, Strings.QuoteKeyText());
            }
            if (e.KeyCode == Keys.OemQuotes && ctrlShift)
            {
                PrependMark(selection, Strings.ShiftQuoteText());
            }
            if (e.KeyCode == Keys.W && ctrl)
            {
                PrependMark(selection, Strings.WKeyText());
            }
            if (e.KeyCode == Keys.D1 && ctrlShift)
            {
                PrependMark(selection, Strings.ShiftOneText());
            }
            if (e.KeyCode == Keys.OemMinus && !shift && ctrl)
            {
                PrependMark(selection, Strings.MinusKeyText());
            }
        }

        private void WordList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ApplySelectedItem();
            WordHelper.SelectNextWord(false, 0, false);
            LoadWordList(true, 0);
            CostForm.FnAddWCost();
        }

        /// <summary>
        /// Shows the selection between up to two words on each side, joined by SpaceKeyText;
        /// string.Concat treats a missing neighbour as empty, so at the document start the text
        /// begins with two separators.
        /// </summary>
        private void ShowSelectionContext(Word.Selection selection)
        {
            string separator = Strings.SpaceKeyText();
            pu.Text = string.Concat(new string[]
            {
                NeighbourWord(selection, -2), separator,
                NeighbourWord(selection, -1), separator,
                selection.Text, separator,
                NeighbourWord(selection, 1), separator,
                NeighbourWord(selection, 2)
            });
        }

        /// <summary>
        /// Range.Next with a word unit returns the word that many words from the selection's range,
        /// with negative counts going backward.
        /// </summary>
        private static string NeighbourWord(Word.Selection selection, int offset)
        {
            object unit = Word.WdUnits.wdWord;
            object count = offset;
            // Word gives no range past the document's edges; the word is then left out.
            return selection.Range.Next(ref unit, ref count)?.Text;
        }

        /// <summary>
        /// Both mark helpers rewrite the whole selected text with the mark added, then run
        /// ExtendLeft.
        /// </summary>
        private static void AppendMark(Word.Selection selection, string mark)
        {
            selection.Text = selection.Text + mark;
            ExtendLeft(selection);
        }

        private static void PrependMark(Word.Selection selection, string mark)
        {
            selection.Text = mark + selection.Text;
            ExtendLeft(selection);
        }

        /// <summary>
        /// MoveLeft with wdExtend moves the selection's active end one character left while the
        /// other end stays, rather than collapsing the selection.
        /// </summary>
        private static void ExtendLeft(Word.Selection selection)
        {
            object unit = Word.WdUnits.wdCharacter;
            object count = 1;
            object extend = Word.WdMovementType.wdExtend;
            selection.MoveLeft(ref unit, ref count, ref extend);
        }
    }
}
