/*
 * Inserts translated text into the Word document at the selection, matches entered text against
 * VerseTable rows to fill several text controls and select the matching words, steps through table
 * rows one at a time, and looks up the selected word in XML data from ns or nt to fill two
 * parallel lists. WriteTranslation, ShowEnteredWord, MoveToEntry and LookUpSelection re-read their
 * settings from the XML at nr on every call, so a changed setting applies on the next call.
 * VerseTable.CurrentRow is shared: ShowEnteredWord sets it to the matched row, MoveToEntry steps
 * from there, and WriteTranslation inserts whatever rv.Text those two left. LookUpSelection calls
 * FindNextWord and then itself to walk the document word by word, and RefreshLookup updates the
 * button state before starting a fresh lookup.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// Inserts translation at the selection, with rv.Text before it, after it or not at all
        /// depending on the placement setting, after first calling CostForm.FnAddWCost once per
        /// counted word.
        /// </summary>
        private void WriteTranslation(string translation)
        {
            var selection = Globals.ThisAddIn.Application.Selection;
            var costForm = new CostForm();
            string placement;
            int wordCount;
            string withoutSpaces = translation.Replace(ia.ic.ak(), ia.ic.e());
            // wordCount is the length lost when every ia.ic.ak() is replaced by ia.ic.e(), plus
            // one. Example: a translation of length 11 that becomes length 9 gives 3 calls. The
            // count is taken before the trim at step 55, so the trim setting does not change it.
            wordCount = translation.Length - withoutSpaces.Length + 1;
            for (int word = 1; word <= wordCount; word++)
            {
                CostForm.FnAddWCost();
            }
            // Each of the four searched elements overwrites its variable, so when one appears more
            // than once the last one wins, and a missing one leaves the ia.ic.e() default.
            var settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            var reader = XmlReader.Create(nr, settings);
                placement = ia.ic.e();
            string trimSetting;
            trimSetting = ia.ic.e();
            string marker;
            marker = ia.ic.e();
            // MoveToContent stops on the root element and the first Read moves past it, so the
            // root itself is never tested against the names below.
            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Di())
                {
                    // GetAttribute(0) is the first attribute by position; an element with no
                    // attributes makes it throw ArgumentOutOfRangeException.
                    placement = reader.GetAttribute(0);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.DJ())
                {
                    trimSetting = reader.GetAttribute(0);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.aC())
                {
                    // int.Parse throws FormatException when the element's text is not a whole
                    // number, and that stops the method before anything is written to the
                    // document.
                    wordCount = int.Parse(reader.ReadElementString());
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cv())
                {
                    // The cv element's first attribute is the marker here; ShowEnteredWord reads
                    // the same element's second attribute as its fill value.
                    marker = reader.GetAttribute(0);
                }
            }
            reader.Close();

            // With the trim setting equal to ia.ic.H(), every ia.ic.ap() in the translation is
            // replaced with ia.ic.e() before insertion; any other value leaves the text as given.
            if (trimSetting == ia.ic.H()) { translation = translation.Replace(ia.ic.ap(), ia.ic.e()); }

            var range = selection.Range;
            object nextUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
            object nextCount = 1;
            // Next(wdCharacter, 1) is the character after the selection. When
            // that character is ia.ic.an() and the selection ends with the marker's last
            // character, the selection is extended over it so the insert below replaces it too.
            // Last() throws on an empty string, so both the selection text and the marker after
            // its Replace must be non-empty.
            if (range.Next(ref nextUnit, ref nextCount)?.Text == ia.ic.an() && selection.Text.Last().ToString() == marker.Replace(ia.ic.an(), ia.ic.e()).Last().ToString())
            {
                object skipUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                object skipCount = 1;
                object skipExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                selection.MoveRight(ref skipUnit, ref skipCount, ref skipExtend);
            }

            // Three placements: ia.ic.ac() writes rv.Text, ia.ic.ak(), then the translation;
            // ia.ic.H() writes the translation alone; any other value, including the ia.ic.e()
            // left when no Di element was read, writes the translation first and rv.Text last. The
            // one-character wdMove after the insert runs in the first and last branches only.
            if (placement == ia.ic.ac())
            {
                selection.Text = rv.Text + ia.ic.ak() + translation;
                object afterUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                object afterCount = 1;
                object afterExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove; 
                selection.MoveRight(ref afterUnit, ref afterCount, ref afterExtend);
            }
            else if (placement == ia.ic.H())
            {
                selection.Text = translation;
            }
            else
            {
                selection.Text = translation + ia.ic.ak() + rv.Text;
                object endUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                object endCount = 1;
                object endExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                selection.MoveRight(ref endUnit, ref endCount, ref endExtend);
            }

            // nz, ob and oc are set to ia.ic.e() after every insert, whichever placement branch
            // ran.
            nz = ia.ic.e();
            ob = ia.ic.e();
            oc = ia.ic.e();
        }
        /// <summary>
        /// Finds each VerseTable row whose first column contains od, taken from ry, and for it
        /// fills rv, rm, rx, rn and rs and selects oh words in the document. The number of
        /// separators before od in the first column picks the span that starts after the
        /// same-numbered separator in the source line (column 3) and the target line (column 2).
        /// Rows are scanned from 0 and the method returns once of rows have matched; otherwise
        /// every matching row is handled and the last one's values remain.
        /// </summary>
        private void ShowEnteredWord()
        {
            var selection = Globals.ThisAddIn.Application.Selection;
            var settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            // cv's second attribute fills DF() placeholders, cw's first attribute gates the Dg()
            // and DH() replacements on rv, and cV's first attribute decides whether the source or
            // the target fills rx and rs.
            var reader = XmlReader.Create(nr, settings);
            string fillValue; fillValue = ia.ic.e();
            string sourceFirst; sourceFirst = ia.ic.e();
            string quoteMarks; quoteMarks = ia.ic.e();
            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cv())
                {
                    // GetAttribute(1) needs at least two attributes on cv, or it throws
                    // ArgumentOutOfRangeException.
                    fillValue = reader.GetAttribute(1);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cw())
                {
                    quoteMarks = reader.GetAttribute(0);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cV())
                {
                    sourceFirst = reader.GetAttribute(0);
                }
            }
            reader.Close();

            // rx is set before matching, so it keeps ia.ic.e() when no row contains od.
            rx.Text = ia.ic.e();
            // od is read once for the whole scan; an empty ry.Text is contained in every row, so
            // every row then matches until of is reached.
            od = ry.Text;

            int endInSource, endInTarget;
            char[] sourceChars;
            string sourceLine; sourceLine = ia.ic.e();
            string spacedTarget; spacedTarget = ia.ic.e();
            string targetLine; targetLine = ia.ic.e();
            char[] entryChars;
            int wordPosition, precedingSpaces, startInSource, startInTarget;
            int matchCount = 0;

            // Rows is two-dimensional, so the row count is its first dimension.
            for (int row = 0; row < VerseTable.Rows.GetLength(0); row++) //             PROCESO DE PALABRAS INTRODUCIDAS
            {
                // All five indices restart for each row, so a row never continues from the
                // previous row's positions.
                precedingSpaces = 0;
                startInTarget = 0;
                startInSource = 0;
                endInSource = 0;
                endInTarget = 0;
                if (VerseTable.Rows[row, 0].Contains(od)) //                           - PALABRA INTRODUCIDA
                {
                    // CurrentRow records the matched row; MoveToEntry steps forward or back from
                    // it.
                    VerseTable.CurrentRow = row;
                    og = ia.ic.e();
                    og = og.Insert(0, VerseTable.Rows[row, 0]);
                    rv.Text = VerseTable.Rows[row, 1];
                    // With the setting at ia.ic.H(), rv has every Dg() replaced with e(), every
                    // DH() with aP(), and aq() and aQ() added at its two ends. MoveToEntry instead
                    // replaces DH() with Dh(), adds no end marks, and does this when its setting
                    // is anything but ac().
                    if (quoteMarks == ia.ic.H())
                    {
                        rv.Text = rv.Text.Replace(ia.ic.Dg(), ia.ic.e());
                        rv.Text = rv.Text.Replace(ia.ic.DH(), ia.ic.aP());
                        rv.Text = rv.Text.Insert(0, ia.ic.aq());
                        rv.Text = rv.Text.Insert(rv.Text.Length, ia.ic.aQ());
                    }
                    rm.Text = VerseTable.Rows[row, 2];
                    targetLine = rm.Text;
                    // Separators are counted in spacedTarget, where every aL() becomes ak(), but
                    // the spans are cut from targetLine; the indices line up only while aL() and
                    // ak() have the same length.
                    spacedTarget = rm.Text.Replace(ia.ic.aL(), ia.ic.ak());
                    sourceLine = ia.ic.e();
                    sourceLine = sourceLine.Insert(0, VerseTable.Rows[row, 3]);
                    // DF() placeholders take the cv fill value before any index is computed, so
                    // every source index refers to the filled text.
                    sourceLine = sourceLine.Replace(ia.ic.DF(), fillValue);
                    sourceChars = sourceLine.ToArray();
                    // precedingSpaces counts the ak() characters in og from index 0 up to and
                    // including the first character of od. Example: two separators before od give
                    // 2, so the span starts after the second separator of each line.
                    wordPosition = og.IndexOf(od);
                    entryChars = og.ToArray();
                    for (int index = 0; index <= wordPosition; index++)
                    {
                        if (entryChars[index].ToString() == ia.ic.ak()) { precedingSpaces++; }
                    }
                    if (precedingSpaces == 0)
                    {
                        startInSource = 0;
                        startInTarget = 0;
                    }
                    else
                    {
                        // Each pass finds the next separator after the previous one. Example:
                        // separators at 4 and 9 with precedingSpaces 2 give IndexOf from 1
                        // returning 4, then from 5 returning 9, so startInSource is 9 and the word
                        // begins at 10. The first search starts at index 1, so a separator at
                        // index 0 is not counted.
                        for (int step = 1; step <= precedingSpaces; step++)
                        {
                            startInSource = sourceLine.IndexOf(ia.ic.ak(), startInSource + 1);
                            startInTarget = spacedTarget.IndexOf(ia.ic.ak(), startInTarget + 1);
                        }
                    }
                    // The end is the oh-th separator past the start. IndexOf gives -1 when the
                    // line runs out first; it stays -1, and the branches below take that as a span
                    // reaching the end of the line.
                    endInSource = startInSource + 1;
                    endInTarget = startInTarget + 1;
                    for (int step = 1; step <= oh; step++)
                    {
                        if (endInSource >= 0) endInSource = sourceLine.IndexOf(ia.ic.ak(), endInSource + 1);
                        if (endInTarget >= 0) endInTarget = spacedTarget.IndexOf(ia.ic.ak(), endInTarget + 1);
                    }
                    // A start of 0 means the word opens the line, and -1 makes every later start +
                    // 1 land on index 0. Only the source index is tested, and the target start
                    // becomes -1 along with it.
                    if (startInSource == 0)
                    {
                        startInSource = -1;
                        startInTarget = -1;
                    }
                    // With sourceFirst at ia.ic.H(), rx and rs come from the source line and rn
                    // from the target; otherwise the roles swap and rs is built from the target
                    // line.
                    if (sourceFirst == ia.ic.H())
                    {
                        if (endInSource == -1)
                        {
                            // Substring(start + 1, Length - start - 1) is the rest of the line
                            // from the word's first character. Example: length 20 and start 9 give
                            // the 10 characters from index 10.
                            rx.Text = sourceLine.Substring(startInSource + 1, sourceLine.Length - startInSource - 1);
                            rn.Text = targetLine.Substring(startInTarget + 1, targetLine.Length - startInTarget - 1);
                            // aO() goes in before the word and again at sourceLine.Length + 1,
                            // which is the end of the grown string only while aO() is one
                            // character long; ap() is then appended.
                            rs.Text = sourceLine.Insert(startInSource + 1, ia.ic.aO());
                            rs.Text = rs.Text.Insert(sourceLine.Length + 1, ia.ic.aO());
                            rs.Text = rs.Text + ia.ic.ap();
                        }
                        else
                        {
                            // rx stops before the separator at the end index, while rn's length of
                            // end minus start includes it. A target line that has run out gives rn
                            // the rest of it.
                            rx.Text = sourceLine.Substring(startInSource + 1, endInSource - startInSource - 1);
                            rn.Text = endInTarget == -1 ? targetLine.Substring(startInTarget + 1) : targetLine.Substring(startInTarget + 1, endInTarget - startInTarget);
                            rs.Text = sourceLine.Insert(startInSource + 1, ia.ic.aO());
                            // The second insert index accounts for the first one. Example: start
                            // 9, end 15 and a one-character aO(): the first mark goes in at 10,
                            // the separator moves from 15 to 16, and the second mark at 16 lands
                            // just before it, wrapping source characters 10 to 14.
                            rs.Text = rs.Text.Insert(endInSource + 1, ia.ic.aO());
                            rs.Text = rs.Text + ia.ic.ap();
                        }
                    }
                    else
                    {
                        // Only endInSource picks the case here; when the source has run out, the
                        // target span also runs to the end of its line, even if the target had a
                        // further separator.
                        if (endInSource == -1)
                        {
                            rn.Text = sourceLine.Substring(startInSource + 1, sourceLine.Length - startInSource - 1);
                            rx.Text = targetLine.Substring(startInTarget + 1, targetLine.Length - startInTarget - 1);
                            rs.Text = targetLine.Insert(startInTarget + 1, ia.ic.aO());
                            rs.Text = rs.Text.Insert(targetLine.Length + 1, ia.ic.aO());
                            rs.Text = rs.Text + ia.ic.ap();
                        }
                        else
                        {
                            // Here rn keeps the separator at endInSource, since its length is end
                            // minus start, while rx stops before endInTarget.
                            rn.Text = sourceLine.Substring(startInSource + 1, endInSource - startInSource);
                            rx.Text = endInTarget == -1 ? targetLine.Substring(startInTarget + 1) : targetLine.Substring(startInTarget + 1, endInTarget - startInTarget - 1);
                            rs.Text = targetLine.Insert(startInTarget + 1, ia.ic.aO());
                            // When the target has run out, the second mark goes at
                            // targetLine.Length + 1, the end of the grown string for a
                            // one-character aO().
                            rs.Text = rs.Text.Insert((endInTarget == -1 ? targetLine.Length : endInTarget) + 1, ia.ic.aO());
                            rs.Text = rs.Text + ia.ic.ap();
                        }
                    }

                    rm.Text = targetLine;

                    object collapseUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                    object collapseCount = 1;
                    object collapseExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                    // These steps leave the selection, step back oh words, then select oh words
                    // forward.
                    selection.MoveRight(ref collapseUnit, ref collapseCount, ref collapseExtend);
                    object leftUnit = Microsoft.Office.Interop.Word.WdUnits.wdWord;
                    object leftCount = oh;
                    object leftExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                    selection.MoveLeft(ref leftUnit, ref leftCount, ref leftExtend);
                    object rightUnit = Microsoft.Office.Interop.Word.WdUnits.wdWord;
                    object rightCount = oh;
                    object rightExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                    selection.MoveRight(ref rightUnit, ref rightCount, ref rightExtend);

                    // When the oh-word selection ends with ak(), it is shrunk by one character,
                    // and by one more if the new last character is an(). Last() throws
                    // InvalidOperationException when the selection text is empty.
                    if (selection.Text.Last().ToString() == ia.ic.ak())
                    {
                        object trimUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                        object trimCount = 1;
                        object trimExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                        selection.MoveLeft(ref trimUnit, ref trimCount, ref trimExtend);
                        if (selection.Text.Last().ToString() == ia.ic.an())
                        {
                            object markUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                            object markCount = 1;
                            object markExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                            selection.MoveLeft(ref markUnit, ref markCount, ref markExtend);
                        }
                    }

                    matchCount += 1;
                    // The count includes the current row, so of equal to 1 stops after the first
                    // matching row; a value of 0 or below never equals the positive count, and
                    // every row is scanned.
                    if (matchCount == of) { return; }
                }
            }
        }
        /// <summary>
        /// Steps VerseTable.CurrentRow one row forward or back and shows that row: rs gets the
        /// source or target column plus ap(), and rv gets column 1 between the cW element's two
        /// attributes. rx, rn and the document selection are left as they are.
        /// </summary>
        private void MoveToEntry(bool forward)
        {
            var selection = Globals.ThisAddIn.Application.Selection;
            var settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            // cW needs at least two attributes, or GetAttribute(1) throws; as elsewhere, the last
            // matching element of each name wins.
            var reader = XmlReader.Create(nr, settings);
            string quoteMarks; quoteMarks = ia.ic.e();
            string sourceFirst; sourceFirst = ia.ic.e();
            string prefix; prefix = ia.ic.e();
            string suffix; suffix = ia.ic.e();
            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cW())
                {
                    prefix = reader.GetAttribute(0);
                    suffix = reader.GetAttribute(1);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cw())
                {
                    quoteMarks = reader.GetAttribute(0);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cV())
                {
                    sourceFirst = reader.GetAttribute(0);
                }
            }
            reader.Close();
            // There is no row after the last one or before row 0, so CurrentRow stays where it is.
            if (forward ? VerseTable.CurrentRow + 1 >= VerseTable.Rows.GetLength(0) : VerseTable.CurrentRow < 1) return;

            var entryReader = XmlReader.Create(ny, settings);
            entryReader.MoveToContent();
            entryReader.Close();

            int index = 0;
            // CurrentRow changes before the row is read.
            if (forward) { index = VerseTable.CurrentRow + 1; VerseTable.CurrentRow++; } else { index = VerseTable.CurrentRow - 1; VerseTable.CurrentRow--; }
            // sourceFirst at ia.ic.H() shows column 3, as ShowEnteredWord does for rs; any other
            // value shows column 2.
            if (sourceFirst == ia.ic.H()) { rs.Text = VerseTable.Rows[index, 3] + ia.ic.ap(); } else { rs.Text = VerseTable.Rows[index, 2] + ia.ic.ap(); }
            // ia.ic.ac() keeps column 1 as stored; any other value, including the ia.ic.e()
            // default when cw is missing, replaces Dg() with e() and DH() with Dh(). Example: a
            // forward step from row 2 shows row 3 and leaves CurrentRow at 3.
            if (quoteMarks == ia.ic.ac()) { rv.Text = prefix + VerseTable.Rows[index, 1] + suffix; } else { rv.Text = prefix + VerseTable.Rows[index, 1].Replace(ia.ic.Dg(), ia.ic.e()).Replace(ia.ic.DH(), ia.ic.Dh()) + suffix; }
        }
        /// <summary>
        /// Looks the selected word up in the XML from ns, or from nt when original is false, and
        /// fills op with renderings and ol with a label at the same index. When nothing is found it
        /// retries through LookUpAfterPrefix with a prefix set chosen by sk, then sets oq and om,
        /// selects op's first item, and may move on to the next word by itself. An entry whose Bw
        /// attribute is ia.ic.H() is skipped by jumping to the next word instead.
        /// </summary>
        private void LookUpSelection(bool forward = true, bool clear = true, bool original = true)
        {
            var selection = Globals.ThisAddIn.Application.Selection;
            var settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            XmlReader reader;
            if (original) { reader = XmlReader.Create(ns, settings); } else { reader = XmlReader.Create(nt, settings); }

            reader.MoveToContent();
            // CleanWord's result must be non-empty, or First() throws InvalidOperationException.
            // firstChar is taken before aO() is removed, so it is the cleaned text's own first
            // character.
            string searchText = WordHelper.CleanWord(selection.Text);
            char firstChar = searchText.First();
            searchText = searchText.Replace(ia.ic.aO(), ia.ic.e());
            // pb.Tag keeps the search text exactly as it is compared below.
            pb.Tag = searchText;
            // With clear false, new results are added after the items already in op and ol.
            if (clear)
            {
                op.Items.Clear(); //                                              LIMPIAR COSAS
                ol.Items.Clear();
            }
            // letterIndex counts the f elements read before the matching one, and wordIndex counts
            // G elements read after entering it; both are copied into TabIndex values when a match
            // is found.
            int letterIndex = 0;
            int wordIndex = 0;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.f())
                {
                    if (reader.GetAttribute(0) == firstChar.ToString())
                    {
                        // This inner loop ends only at the end of the document, so G elements
                        // under later f elements are compared against searchText too.
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                            {
                                if (reader.GetAttribute(0) == searchText)
                                {
                                    if (reader.GetAttribute(ia.ic.Bw()) == ia.ic.H())
                                    {
                                        // The reader is closed before recursing, and the return
                                        // after the recursive call skips the list updates below
                                        // for this word.
                                        reader.Close();
                                        // The one-character wdMove MoveLeft leaves a caret for the
                                        // backward search, the starting point FindNextWord's
                                        // failure path works from.
                                        if (!forward)
                                        {
                                            object backUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                                            object backCount = 1;
                                            object backExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                                            selection.MoveLeft(ref backUnit, ref backCount, ref backExtend);
                                        }
                                        // clear and original are reset to true for the next word,
                                        // whatever was passed in. Without a next word it ends here.
                                        if (FindNextWord(forward)) LookUpSelection(forward, true, true);
                                        return;
                                    }
                                    else
                                    {
                                        oo.TabIndex = letterIndex;
                                        oq.TabIndex = wordIndex;
                                        // F elements are read until the next node named G, either
                                        // this G's end tag or the next G start tag; every
                                        // rendering in between is offered.
                                        while (reader.Read())
                                        {
                                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                            {
                                                string rendering;
                                                rendering = ia.ic.e();
                                                string category; category = reader.GetAttribute(0);
                                                // The Dj attribute is used only for the original
                                                // lookup with sk checked and more than one
                                                // attribute; otherwise the element text is read, and
                                                // ReadElementString leaves the reader past the F
                                                // element, where the G check at the loop's end sees
                                                // the next node.
                                                if (sk.Checked && reader.AttributeCount > 1 &&
                                                    original)
                                                {
                                                    rendering = reader.GetAttribute(ia.ic.Dj());
                                                }
                                                else
                                                {
                                                    rendering = ia.ic.e().Insert(0, reader.ReadElementString());
                                                }
                                                // In the non-original lookup every F adds one entry
                                                // labelled DK() before the category test, and the
                                                // test below can add the same rendering again under
                                                // its category label.
                                                if (!original) { op.Items.Add(rendering); ol.Items.Add(ia.ic.DK()); }
                                                // Only the first matching category is tried, and its
                                                // checkbox must be checked; a category that is
                                                // unchecked or not listed adds nothing, and pj gates
                                                // both k() and L(). op and ol are always added to
                                                // together, so an index in one names the same entry
                                                // in the other.
                                                if (category == ia.ic.H() && pg.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.u());
                                                }
                                                else if (category == ia.ic.h() && ph.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.t());
                                                }
                                                else if (category == ia.ic.I() && pi.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.s());
                                                }
                                                else if (category == ia.ic.i() && pk.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.r());
                                                }
                                                else if (category == ia.ic.J() && pl.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.Dk());
                                                }
                                                else if (category == ia.ic.j() && pm.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.p());
                                                }
                                                else if (category == ia.ic.k() && pj.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.DL());
                                                }
                                                else if (category == ia.ic.L() && pj.Checked)
                                                {
                                                    op.Items.Add(rendering);
                                                    ol.Items.Add(ia.ic.m());
                                                }
                                            }
                                            if (reader.Name == ia.ic.G()) { break; }
                                        }
                                    }
                                }
                                wordIndex++;
                            }
                        }
                    }
                    letterIndex++;
                }
            }
            reader.Close();

            // nw is set true only when the direct lookup found nothing for a non-empty selection,
            // before the prefix retries run.
            nw = false;
            if (op.Items.Count == 0 && selection.Text != ia.ic.e())
            {
                nw = true;
                // sk picks the prefix set: 17 calls when checked, 15 otherwise, each made in order
                // with the same original flag whatever the earlier calls did.
                if (sk.Checked)
                {
                    LookUpAfterPrefix(ia.ic.cu(), original);
                    LookUpAfterPrefix(ia.ic.cK(), original);
                    LookUpAfterPrefix(ia.ic.Dl(), original);
                    LookUpAfterPrefix(ia.ic.cM(), original);
                    LookUpAfterPrefix(ia.ic.DM(), original);
                    LookUpAfterPrefix(ia.ic.Dm(), original);
                    LookUpAfterPrefix(ia.ic.DN(), original);
                    LookUpAfterPrefix(ia.ic.Dn(), original);
                    LookUpAfterPrefix(ia.ic.DO(), original);
                    LookUpAfterPrefix(ia.ic.cQ(), original);
                    LookUpAfterPrefix(ia.ic.Do(), original);
                    LookUpAfterPrefix(ia.ic.DP(), original);
                    LookUpAfterPrefix(ia.ic.cR(), original);
                    LookUpAfterPrefix(ia.ic.Dp(), original);
                    LookUpAfterPrefix(ia.ic.cT(), original);
                    LookUpAfterPrefix(ia.ic.DQ(), original);
                    LookUpAfterPrefix(ia.ic.Dq(), original);
                }
                else
                {
                    LookUpAfterPrefix(ia.ic.av(), original);
                    LookUpAfterPrefix(ia.ic.ck(), original);
                    LookUpAfterPrefix(ia.ic.cl(), original);
                    LookUpAfterPrefix(ia.ic.aW(), original);
                    LookUpAfterPrefix(ia.ic.DR(), original);
                    LookUpAfterPrefix(ia.ic.aw(), original);
                    LookUpAfterPrefix(ia.ic.Dr(), original);
                    LookUpAfterPrefix(ia.ic.cO(), original);
                    LookUpAfterPrefix(ia.ic.By(), original);
                    LookUpAfterPrefix(ia.ic.Cs(), original);
                    LookUpAfterPrefix(ia.ic.Bx(), original);
                    LookUpAfterPrefix(ia.ic.cr(), original);
                    LookUpAfterPrefix(ia.ic.bB(), original);
                    LookUpAfterPrefix(ia.ic.ct(), original);
                    LookUpAfterPrefix(ia.ic.bb(), original);
                }
            }

            // oq and om are enabled only while op has at least one item, counting anything the
            // prefix retries added.
            if (op.Items.Count == 0)
            {
                oq.Enabled = false;
                om.Enabled = false;
            }
            else
            {
                oq.Enabled = true;
                om.Enabled = true;
            }
            // op takes focus, and its first item is selected when the list is not empty.
            op.Select();
            if (op.Items.Count > 0) { op.SetSelected(0, true); }

            // DS and Ds are read fresh from nr; each flag turns on only when its element's first
            // attribute is ia.ic.H().
            reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            bool skipWhenEmpty = false;
            bool acceptSingle = false;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.DS()) { if (reader.GetAttribute(0) == ia.ic.H()) { skipWhenEmpty = true; } }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Ds()) { if (reader.GetAttribute(0) == ia.ic.H()) { acceptSingle = true; } }
            }
            reader.Close();

            // Both settings are re-read on every call, and each auto-advance recurses one level
            // per word. The Count on the next line is read again after this call returns, so both
            // lines can run in one call. The advance stops where no next word is found.
            if (skipWhenEmpty && op.Items.Count == 0) { if (FindNextWord(true)) LookUpSelection(true, true, true); }
            // With exactly one result, op's only item is written over the selection before moving
            // on, so the document text changes without a choice being made in the list.
            if (acceptSingle && op.Items.Count == 1) { selection.Text = op.Items[0].ToString(); if (FindNextWord(true)) LookUpSelection(true, true, true); }


        }
        /// <summary>
        /// Searches from the selection for the next DT() wildcard match, forward or back, and
        /// selects it; a match whose following characters or preceding words fall in the excluded
        /// sets below is passed over by searching again. On success it writes a five-word context
        /// into pd and the match into pf and returns true; on failure it restores the starting
        /// selection and returns false.
        /// </summary>
        private bool FindNextWord(bool forward)
        {
            var selection = Globals.ThisAddIn.Application.Selection;
            // start and end hold the selection from before any move, for restoring when the search
            // fails.
            int start = selection.Start, end = selection.End;
            selection.Find.ClearFormatting();
            selection.Find.Text = ia.ic.DT();
            selection.Find.Forward = forward;
            // With wdFindAsk, Word may show a prompt asking whether to search the rest of the
            // document.
            selection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindAsk;
            selection.Find.MatchWildcards = true;

            object startUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
            object startCount = 1;
            object startExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
            selection.MoveRight(ref startUnit, ref startCount, ref startExtend);

            // Type.Missing for every argument makes Execute use the Find properties set above.
            // When nothing more is found, the selection goes back to the word the search started
            // from and the result is false; from a caret, as the backward callers leave it, that
            // is the word after the caret.
            object findText; findText = System.Type.Missing;
            object matchCase; matchCase = System.Type.Missing;
            object matchWholeWord; matchWholeWord = System.Type.Missing;
            object matchWildcards; matchWildcards = System.Type.Missing;
            object matchSoundsLike; matchSoundsLike = System.Type.Missing;
            object matchAllWordForms; matchAllWordForms = System.Type.Missing;
            object searchForward; searchForward = System.Type.Missing;
            object wrap; wrap = System.Type.Missing;
            object format; format = System.Type.Missing;
            object replaceWith; replaceWith = System.Type.Missing;
            object replace; replace = System.Type.Missing;
            object matchKashida; matchKashida = System.Type.Missing;
            object matchDiacritics; matchDiacritics = System.Type.Missing;
            object matchAlefHamza; matchAlefHamza = System.Type.Missing;
            object matchControl; matchControl = System.Type.Missing;
            if (!selection.Find.Execute(ref findText, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref searchForward, ref wrap, ref format, ref replaceWith, ref replace, ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl)) { selection.SetRange(start, end); if (start == end) WordHelper.SelectNextWord(false, 0, false); return false; }

            // A match equal to aT() is overwritten in the document with aO(), so it then takes the
            // aO() branch below like any aO() match.
            if (selection.Text == ia.ic.aT()) { selection.Text = ia.ic.aO(); }

            var found = selection.Text;

            // An aO() match is checked one character further: if that character is aP(), ao(),
            // ak(), aq() or aQ() the match is passed over; otherwise a second character and the
            // three words before it are checked.
            if (found == ia.ic.aO())
            {
                object nextUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                object nextCount = 1;
                object nextExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                selection.MoveRight(ref nextUnit, ref nextCount, ref nextExtend);
                if (selection.Text.Last().ToString() == ia.ic.aP() || selection.Text.Last().ToString() == ia.ic.ao() || selection.Text.Last().ToString() == ia.ic.ak() || selection.Text.Last().ToString() == ia.ic.aq() || selection.Text.Last().ToString() == ia.ic.aQ())
                {
                    // The recursive search's result is not used: this call still goes on to fill
                    // pd and pf and returns true. Backward, the selection first moves two
                    // characters left before searching again, here and at the other two aO()
                    // exits.
                    if (forward) { FindNextWord(forward); } else
                    {
                        object backUnit1 = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                        object backCount1 = 2;
                        object backExtend1 = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                        selection.MoveLeft(ref backUnit1, ref backCount1, ref backExtend1);
                        FindNextWord(forward);
                    }
                }
                else
                {
                    object afterUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                    object afterCount = 1;
                    object afterExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                    selection.MoveRight(ref afterUnit, ref afterCount, ref afterExtend);

                    // When the second character after the match is in this set, the match is
                    // passed over in the same way.
                    if (selection.Text.Last().ToString() == ia.ic.BX() || selection.Text.Last().ToString() == ia.ic.Bx() || selection.Text.Last().ToString() == ia.ic.BY() || selection.Text.Last().ToString() == ia.ic.By() || selection.Text.Last().ToString() == ia.ic.aw() || selection.Text.Last().ToString() == ia.ic.av() || selection.Text.Last().ToString() == ia.ic.BZ() ||
                        selection.Text.Last().ToString() == ia.ic.aX() || selection.Text.Last().ToString() == ia.ic.Bz() || selection.Text.Last().ToString() == ia.ic.bA() || selection.Text.Last().ToString() == ia.ic.ba() || selection.Text.Last().ToString() == ia.ic.bB() || selection.Text.Last().ToString() == ia.ic.bb() || selection.Text.Last().ToString() == ia.ic.bC() || selection.Text.Last().ToString() == ia.ic.bc() || selection.Text.Last().ToString() == ia.ic.bD() || selection.Text.Last().ToString() == ia.ic.bd() ||
                        selection.Text.Last().ToString() == ia.ic.bE() || selection.Text.Last().ToString() == ia.ic.be() || selection.Text.Last().ToString() == ia.ic.bF() || selection.Text.Last().ToString() == ia.ic.aW() || selection.Text.Last().ToString() == ia.ic.bf() || selection.Text.Last().ToString() == ia.ic.Dt() || selection.Text.Last().ToString() == ia.ic.DU() || selection.Text.Last().ToString() == ia.ic.Du() || selection.Text.Last().ToString() == ia.ic.DV() || selection.Text.Last().ToString() == ia.ic.ax() || selection.Text.Last() == '\u05B0' ||
                        selection.Text.Last() == '\u05B1' || selection.Text.Last() == '\u05B1' || selection.Text.Last() == '\u05B2' || selection.Text.Last() == '\u05B3' || selection.Text.Last() == '\u05B4' || selection.Text.Last() == '\u05B5' || selection.Text.Last() == '\u05B6' || selection.Text.Last() == '\u05B7' || selection.Text.Last() == '\u05B8' || selection.Text.Last() == '\u05B9' ||
                        selection.Text.Last() == '\u05BB' || selection.Text.Last() == '\u05BC' || selection.Text.Last() == '\u05C1' || selection.Text.Last() == '\u05C2'
                        )
                    {
                        if (forward) { FindNextWord(forward); } else
                        {
                            object backUnit2 = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                            object backCount2 = 2;
                            object backExtend2 = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                            selection.MoveLeft(ref backUnit2, ref backCount2, ref backExtend2);
                            FindNextWord(forward);
                        }
                    }
                    else
                    {
                        // The selection is moved right then left by a character and extended three
                        // words left; any ak() in those words makes the text differ from
                        // withoutSpaces and passes the match over.
                        object collapseUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                        object collapseCount = 1;
                        object collapseExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                        selection.MoveRight(ref collapseUnit, ref collapseCount, ref collapseExtend);

                        object returnUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                        object returnCount = 1;
                        object returnExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                        selection.MoveLeft(ref returnUnit, ref returnCount, ref returnExtend);
                        object readUnit = Microsoft.Office.Interop.Word.WdUnits.wdWord;
                        object readCount = 3;
                        object readExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                        selection.MoveLeft(ref readUnit, ref readCount, ref readExtend);
                        string withoutSpaces = selection.Text.Replace(ia.ic.ak(), ia.ic.e());

                        if (selection.Text != withoutSpaces)
                        {
                            if (forward) { FindNextWord(forward); } else
                            {
                                object backUnit3 = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                                object backCount3 = 2;
                                object backExtend3 = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                                selection.MoveLeft(ref backUnit3, ref backCount3, ref backExtend3);
                                FindNextWord(forward);
                            }
                        }
                    }
                }
            }
            else
            {
                // For any other match, the one word to the left of the point after it is selected;
                // when that is exactly an(), the match is passed over, backward after a
                // single-character step left.
                object endUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                object endCount = 1;
                object endExtend = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                selection.MoveRight(ref endUnit, ref endCount, ref endExtend);
                object prevUnit = Microsoft.Office.Interop.Word.WdUnits.wdWord;
                object prevCount = 1;
                object prevExtend = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                selection.MoveLeft(ref prevUnit, ref prevCount, ref prevExtend);
                if (selection.Text == ia.ic.an())
                {
                    if (forward) { FindNextWord(forward); } else
                    {
                        object backUnit4 = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                        object backCount4 = 1;
                        object backExtend4 = Microsoft.Office.Interop.Word.WdMovementType.wdMove;
                        selection.MoveLeft(ref backUnit4, ref backCount4, ref backExtend4);
                        FindNextWord(forward);
                    }
                }
            }
            var contextLabel = pd;
            object wordUnit = Microsoft.Office.Interop.Word.WdUnits.wdWord;
            object twoBack = -2;
            object oneBack = -1;
            object oneAhead = 1;
            object twoAhead = 2;
            // Unit 2 is wdWord. Negative counts take words before the selection and positive ones
            // words after, joined with separators. Past the document's edges Word gives no range.
            string[] context = new string[] {selection.Range.Next(ref wordUnit, ref twoBack)?.Text, ia.ic.ak(), selection.Range.Next(ref wordUnit, ref oneBack)?.Text, ia.ic.ak(), selection.Text, ia.ic.ak(), selection.Range.Next(ref wordUnit, ref oneAhead)?.Text, ia.ic.ak(), selection.Range.Next(ref wordUnit, ref twoAhead)?.Text};
            contextLabel.Text = String.Concat(context);
            // In a nested search each level writes pd and pf, so the outermost call writes last,
            // from the selection the innermost search left.
            pf.Text = selection.Text;
            return true;
        }
        /// <summary>
        /// ou is enabled only while every category checkbox that LookUpSelection tests is checked;
        /// unchecking any one of them disables it.
        /// </summary>
        private void UpdateAllButton()
        {
            if (pg.Checked && ph.Checked && pi.Checked && pk.Checked && pl.Checked && pm.Checked && pj.Checked && pj.Checked) { ou.Enabled = true; }
            else { ou.Enabled = false; }
        }
        /// <summary>
        /// ou is updated first, then a fresh original lookup clears op and ol, so the results
        /// follow the current checkboxes.
        /// </summary>
        private void RefreshLookup()
        {
            UpdateAllButton();
            LookUpSelection(true, true, true);
        }
    }
}
