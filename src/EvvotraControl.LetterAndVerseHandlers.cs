/*
 * Handles the panel's buttons and keys that act on the current Word selection. They step a
 * character cursor oe through the selected word, delete marks behind it, type marks through
 * InsertVowel, strip listed characters from the whole document with wildcard Find and Replace, and
 * look the selection up in XML to fill text fields. oe is shared by the letter handlers and
 * VowelKeys_KeyUp, and each WordHelper word move here is paired with resetting oe to 0. nx gates
 * VowelKeys_KeyUp and is flipped only by ToggleVowelMode_Click. LookUpSelection_Click fills rx, rs
 * and rv from the XML read through nr and ny, and the Insert handlers later pass rx, rs or sd to
 * WriteTranslation, some then calling EvvotraText to move on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Word = Microsoft.Office.Interop.Word;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// oe indexes selection.Text and should rest on a letter, not on one of the listed marks.
        /// At the last character, the word goes to WordHelper.SelectNextWord and oe restarts at 0.
        /// </summary>
        private void NextLetter_Click(object sender, EventArgs e)
        {
            // The test is really oe == Length - 1, because the last occurrence of the final
            // character is the final index. The selection needs at least one character, since
            // Last() throws on an empty sequence.
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            if (oe == selection.Text.LastIndexOf(selection.Text.Last()))
            {
                selection.Text = selection.Text;
                WordHelper.SelectNextWord(false, 0, true);
                selection.Text = selection.Text;
                oe = 0;
            }
            else
            {
                // One extra step is taken when the new position holds any of the fourteen listed
                // values, so a single mark after a letter is passed over. A second listed value
                // straight after it is not skipped.
                oe++;
                if (selection.Text.ToArray()[oe] == 1456 ||
                    selection.Text.ToArray()[oe] == 1457 ||
                    selection.Text.ToArray()[oe] == 1458 ||
                    selection.Text.ToArray()[oe] == 1459 ||
                    selection.Text.ToArray()[oe] == 1460 ||
                    selection.Text.ToArray()[oe] == 1461 ||
                    selection.Text.ToArray()[oe] == 1462 ||
                    selection.Text.ToArray()[oe] == 1463 ||
                    selection.Text.ToArray()[oe] == 1464 ||
                    selection.Text.ToArray()[oe] == 1467 ||
                    selection.Text.ToArray()[oe] == 1468 ||
                    selection.Text.ToArray()[oe] == 1465 ||
                    selection.Text.ToArray()[oe] == 1473 ||
                    selection.Text.ToArray()[oe] == 1474) oe++;
                // The extra step can push oe to Length, one past the end; that case changes word
                // instead of indexing past the text. Example: Length 3, oe 1 and a listed value at
                // 2 give oe 3, then the next word and oe 0.
                if (oe == selection.Text.Length) { WordHelper.SelectNextWord(false, 0, true); oe = 0; }
            }
            // Both fields are read after any word change, so after a move qi shows the first
            // character of the newly selected word.
            qc.Text = selection.Text;
            qi.Text = selection.Text.ToArray()[oe].ToString();
            qf.Select();
        }

        /// <summary>
        /// Show is modeless, so each click opens another DotSettings window without blocking the
        /// panel.
        /// </summary>
        private void DotSettings_Click(object sender, EventArgs e)
        {
            DotSettings settings = new DotSettings();
            settings.Show();
        }

        /// <summary>
        /// Mirrors VowelKeys_KeyUp's Back key but also refreshes qc and returns focus to qf.
        /// </summary>
        private void PreviousLetter_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            if (oe > 0)
            {
                oe--;
                // Only the first eleven listed values delete and step back once more. Example:
                // text "abXc" with X among them and oe 3 gives oe 2, X removed, then oe 1, so the
                // cursor lands on the letter the mark followed.
                if (selection.Text.ToArray()[oe] == 1456 || 
                    selection.Text.ToArray()[oe] == 1457 ||
                    selection.Text.ToArray()[oe] == 1458 ||
                    selection.Text.ToArray()[oe] == 1459 ||
                    selection.Text.ToArray()[oe] == 1460 ||
                    selection.Text.ToArray()[oe] == 1461 ||
                    selection.Text.ToArray()[oe] == 1462 ||
                    selection.Text.ToArray()[oe] == 1463 ||
                    selection.Text.ToArray()[oe] == 1464 ||
                    selection.Text.ToArray()[oe] == 1467 ||
                    selection.Text.ToArray()[oe] == 1468)
                {
                    // Assigning the shortened string to selection.Text writes the deletion into
                    // the document, not only into the panel fields.
                    selection.Text = selection.Text.Remove(oe, 1);
                    oe--;
                }
                else if (selection.Text.ToArray()[oe] == 1465 ||
                selection.Text.ToArray()[oe] == 1473 ||
                selection.Text.ToArray()[oe] == 1474) selection.Text = selection.Text.Remove(oe, 1);

                // Read after the removal, so qi reflects the text as it now stands.
                qi.Text = selection.Text.ToArray()[oe].ToString();
            }
            else
            {
                // At index 0 the word goes to WordHelper.SelectPreviousWord instead, and oe restarts at 0.
                selection.Text = selection.Text;
                WordHelper.SelectPreviousWord(false, 0, false);
                selection.Text = selection.Text;
                oe = 0;
            }
            // Set in both branches so qc shows deletions as well as a newly selected word.
            qc.Text = selection.Text;
            qf.Select();
        }

        private void ToggleVowelMode_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            // oe is reset whichever way the mode turns, so the next step starts at the first
            // character.
            oe = 0;
            // Turning on sets qg from Eg(), enables twenty controls, selects the next word and
            // fills qc and qi; turning off sets qg from EG() and disables the same twenty
            // controls.
            if (nx == false)
            {
                qg.Text = ia.ic.Eg();
                nx = true;
                qj.Enabled = true;
                ql.Enabled = true;
                qo.Enabled = true;
                qq.Enabled = true;
                qs.Enabled = true;
                qu.Enabled = true;
                qw.Enabled = true;
                qy.Enabled = true;
                ra.Enabled = true;
                rb.Enabled = true;
                qz.Enabled = true;
                qx.Enabled = true;
                qv.Enabled = true;
                qt.Enabled = true;
                qr.Enabled = true;
                qp.Enabled = true;
                qn.Enabled = true;
                qm.Enabled = true;
                qk.Enabled = true;
                qh.Enabled = true;
                // Only the turning-on branch moves the selection; qi takes the first character
                // because oe is already 0.
                WordHelper.SelectNextWord(false, 0, true);
                qc.Text = selection.Text;
                qi.Text = selection.Text.First().ToString();
                qf.Select();
            }
            else
            {
                // Turning off leaves the selection, qc and qi untouched.
                qg.Text = ia.ic.EG();
                nx = false;
                qj.Enabled = false;
                ql.Enabled = false;
                qo.Enabled = false;
                qq.Enabled = false;
                qs.Enabled = false;
                qu.Enabled = false;
                qw.Enabled = false;
                qy.Enabled = false;
                ra.Enabled = false;
                rb.Enabled = false;
                qz.Enabled = false;
                qx.Enabled = false;
                qv.Enabled = false;
                qt.Enabled = false;
                qr.Enabled = false;
                qp.Enabled = false;
                qn.Enabled = false;
                qm.Enabled = false;
                qk.Enabled = false;
                qh.Enabled = false;
            }
        }

        /// <summary>
        /// Removes every listed character inside the search range from the document in one
        /// replace-all pass.
        /// </summary>
        private void RemoveVowels_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            selection.Find.ClearFormatting();
            // The listed characters sit between Df() and DG(), and with MatchWildcards on below,
            // each match is replaced by e().
            selection.Find.Text = ia.ic.Df() + 'ְ' + 'ֱ' + 'ֱ' + 'ֲ' + 'ֳ' + 'ִ' + 'ֵ' + 'ֶ' + 'ַ' + 'ָ' + 'ֹ' + 'ֻ' + 'ּ' + 'ׁ' + 'ׂ' + ia.ic.DG();
            selection.Find.Replacement.Text = ia.ic.e();
            selection.Find.Forward = true;
            // wdFindStop ends the search at the end of the range instead of wrapping round to the
            // start.
            selection.Find.Wrap = Word.WdFindWrap.wdFindStop;
            selection.Find.MatchWildcards = true;
            selection.Find.Execute(Replace: Word.WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// Same Find and Replace set-up as RemoveVowels_Click, with a different character list.
        /// </summary>
        private void RemoveCantillation_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            selection.Find.ClearFormatting();
            // Characters are given by number through char.ConvertFromUtf32, which returns a
            // string, so every piece joins as text.
            selection.Find.Text = ia.ic.Df() + char.ConvertFromUtf32(1469) + char.ConvertFromUtf32(1425) +
            char.ConvertFromUtf32(1426) + char.ConvertFromUtf32(1427) + char.ConvertFromUtf32(1428) +
            char.ConvertFromUtf32(1429) + char.ConvertFromUtf32(1430) + char.ConvertFromUtf32(1431) +
            char.ConvertFromUtf32(1432) + char.ConvertFromUtf32(1433) + char.ConvertFromUtf32(1448) +
            char.ConvertFromUtf32(1434) + char.ConvertFromUtf32(1435) + char.ConvertFromUtf32(1441) +
            char.ConvertFromUtf32(1439) + char.ConvertFromUtf32(1440) + char.ConvertFromUtf32(1436) +
            char.ConvertFromUtf32(1438) + char.ConvertFromUtf32(1443) + char.ConvertFromUtf32(1445) +
            char.ConvertFromUtf32(1444) + char.ConvertFromUtf32(1447) + char.ConvertFromUtf32(1449) +
            char.ConvertFromUtf32(1446) + char.ConvertFromUtf32(1450) + char.ConvertFromUtf32(1437) +
            char.ConvertFromUtf32(1442) + char.ConvertFromUtf32(1451) + char.ConvertFromUtf32(1452) +
            char.ConvertFromUtf32(1453) + char.ConvertFromUtf32(1454) + ia.ic.DG();
            selection.Find.Replacement.Text = ia.ic.e();
            selection.Find.Forward = true;
            selection.Find.Wrap = Word.WdFindWrap.wdFindStop;
            selection.Find.MatchWildcards = true;

            selection.Find.Execute(Replace: Word.WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// Any click on the box hands keyboard focus back to qf.
        /// </summary>
        private void evvotraBox_MouseClick(object sender, MouseEventArgs e)
        {
            qf.Select();
        }

        /// <summary>
        /// Does nothing unless nx is true. Most insert keys have a letter and a digit or
        /// punctuation key bound to the same InsertVowel value, while OemPipe has no second key;
        /// KeyUp fires on release, so a held key inserts once.
        /// </summary>
        private void VowelKeys_KeyUp(object sender, KeyEventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            if (nx == true)
            {
                if (e.KeyCode == (Keys.A) || e.KeyCode == (Keys.Oemtilde))
                    InsertVowel(192);

                else if (e.KeyCode == (Keys.C) || e.KeyCode == (Keys.D1))
                    InsertVowel(193);

                else if (e.KeyCode == (Keys.OemOpenBrackets) || e.KeyCode == (Keys.D2))
                    InsertVowel(194);

                else if (e.KeyCode == (Keys.R) || e.KeyCode == (Keys.D3))
                    InsertVowel(195);

                else if (e.KeyCode == (Keys.J) || e.KeyCode == (Keys.D4))
                    InsertVowel(196);

                else if (e.KeyCode == (Keys.M) || e.KeyCode == (Keys.D5))
                    InsertVowel(197);

                else if (e.KeyCode == (Keys.X) || e.KeyCode == (Keys.D6))
                    InsertVowel(198);

                else if (e.KeyCode == (Keys.P) || e.KeyCode == (Keys.D7))
                    InsertVowel(199);

                else if (e.KeyCode == (Keys.E) || e.KeyCode == (Keys.D8))
                    InsertVowel(200);

                else if (e.KeyCode == (Keys.U) || e.KeyCode == (Keys.OemMinus))
                    InsertVowel(201);

                else if (e.KeyCode == (Keys.OemPipe))
                    InsertVowel(203);

                else if (e.KeyCode == (Keys.S) || e.KeyCode == (Keys.Oemplus))
                    InsertVowel(204);

                else if (e.KeyCode == (Keys.W) || e.KeyCode == (Keys.D9))
                    InsertVowel(209);

                else if (e.KeyCode == (Keys.Q) || e.KeyCode == (Keys.D0))
                    InsertVowel(210);

                else if (e.KeyCode == (Keys.Right))
                {
                    // Right moves oe toward index 0, skipping one listed value as
                    // PreviousLetter_Click's step does, but deletes nothing and does not change
                    // word at 0.
                    if (oe > 0)
                    {
                        oe--;
                        if (selection.Text.ToArray()[oe] == 1456 ||
                        selection.Text.ToArray()[oe] == 1457 ||
                        selection.Text.ToArray()[oe] == 1458 ||
                        selection.Text.ToArray()[oe] == 1459 ||
                        selection.Text.ToArray()[oe] == 1460 ||
                        selection.Text.ToArray()[oe] == 1461 ||
                        selection.Text.ToArray()[oe] == 1462 ||
                        selection.Text.ToArray()[oe] == 1463 ||
                        selection.Text.ToArray()[oe] == 1464 ||
                        selection.Text.ToArray()[oe] == 1467 ||
                        selection.Text.ToArray()[oe] == 1468 ||
                        selection.Text.ToArray()[oe] == 1465 ||
                        selection.Text.ToArray()[oe] == 1473 ||
                        selection.Text.ToArray()[oe] == 1474) oe--;

                        // Only qi is refreshed; qc and focus are left as they were.
                        qi.Text = selection.Text.ToArray()[oe].ToString();
                    }
                }

                    else if (e.KeyCode == (Keys.Left))
                    {
                        // Same end test as NextLetter_Click, but here WordHelper.SelectNextWord
                        // gets false as its last argument.
                        if (oe == selection.Text.LastIndexOf(selection.Text.Last()))
                        {
                            selection.Text = selection.Text;
                            WordHelper.SelectNextWord(false, 0, false);
                            selection.Text = selection.Text;
                            oe = 0;
                        }
                        else
                        {
                            oe++;

                            if (selection.Text.ToArray()[oe] == 1456 ||
                        selection.Text.ToArray()[oe] == 1457 ||
                        selection.Text.ToArray()[oe] == 1458 ||
                        selection.Text.ToArray()[oe] == 1459 ||
                        selection.Text.ToArray()[oe] == 1460 ||
                        selection.Text.ToArray()[oe] == 1461 ||
                        selection.Text.ToArray()[oe] == 1462 ||
                        selection.Text.ToArray()[oe] == 1463 ||
                        selection.Text.ToArray()[oe] == 1464 ||
                        selection.Text.ToArray()[oe] == 1467 ||
                        selection.Text.ToArray()[oe] == 1468 ||
                        selection.Text.ToArray()[oe] == 1465 ||
                        selection.Text.ToArray()[oe] == 1473 ||
                        selection.Text.ToArray()[oe] == 1474) oe++;
                            // Same past-the-end case as in NextLetter_Click, here moving with
                            // false as the last argument.
                            if (oe == selection.Text.Length) { WordHelper.SelectNextWord(false, 0, false); oe = 0; }
                        }
                        // Runs in both branches, so after a word change qi shows the new word's
                        // first character; qc is not refreshed here.
                        qi.Text = selection.Text.ToArray()[oe].ToString() ;
                        qf.Select();
                    }

                    else if (e.KeyCode == (Keys.Back))
                    {
                        // Same deletion rules as PreviousLetter_Click, without refreshing qc or
                        // moving focus.
                        if (oe > 0)
                        {
                            oe--;
                            if (selection.Text.ToArray()[oe] == 1456 ||
                            selection.Text.ToArray()[oe] == 1457 ||
                            selection.Text.ToArray()[oe] == 1458 ||
                            selection.Text.ToArray()[oe] == 1459 ||
                            selection.Text.ToArray()[oe] == 1460 ||
                            selection.Text.ToArray()[oe] == 1461 ||
                            selection.Text.ToArray()[oe] == 1462 ||
                            selection.Text.ToArray()[oe] == 1463 ||
                            selection.Text.ToArray()[oe] == 1464 ||
                            selection.Text.ToArray()[oe] == 1467 ||
                            selection.Text.ToArray()[oe] == 1468)
                            {
                                selection.Text = selection.Text.Remove(oe, 1);
                                oe--;
                            }
                            else if (selection.Text.ToArray()[oe] == 1465 ||
                             selection.Text.ToArray()[oe] == 1473 ||
                             selection.Text.ToArray()[oe] == 1474) selection.Text = selection.Text.Remove(oe, 1);

                            qi.Text = selection.Text.ToArray()[oe].ToString();
                        }
                        else
                        {
                            // At index 0 the previous word is selected and oe restarts at 0.
                            selection.Text = selection.Text;
                            WordHelper.SelectPreviousWord(false, 0, false);
                            selection.Text = selection.Text;
                            oe = 0;
                        }
                    }
                    else if (e.KeyCode == (Keys.Down)||e.KeyCode==(Keys.Space))
                    {
                        // Down and Space go to WordHelper.SelectNextWord, and Up to
                        // WordHelper.SelectPreviousWord, without the checks above. oe restarts at 0
                        // in each case.
                        WordHelper.SelectNextWord(false, 0, false);
                        oe = 0;
                    }
                    else if (e.KeyCode == (Keys.Up))
                    {
                        WordHelper.SelectPreviousWord(false, 0, false);
                        oe = 0;
                    }
            }
        }

        /// <summary>
        /// of is changed with no range check in this method; ShowEnteredWord is called to show the
        /// result.
        /// </summary>
        private void NextOffset_Click(object sender, EventArgs e)
        {
            of++;
            ShowEnteredWord();
        }

        private void PreviousOffset_Click(object sender, EventArgs e)
        {
            // Each click lowers of by one, and nothing here stops it going below zero.
            of--;
            ShowEnteredWord();
        }

        private void RepeatInsert_Click(object sender, EventArgs e)
        {
            // DTDs are parsed, and the null XmlResolver keeps external resources from being
            // fetched.
            XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            // type keeps e() if no Di() element exists.
            String type = ia.ic.e();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Di()) 
                {
                    // GetAttribute(0) takes the first attribute by position, so attribute order in
                    // the file matters; it throws if the element has none.
                    type = reader.GetAttribute(0);
                    break;
                }
            }
            // The reader is closed before the document is touched.
            reader.Close();
           
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            // Moves one character left without extending.
            selection.MoveLeft(Word.WdUnits.wdCharacter,1,Word.WdMovementType.wdMove);
            // Inserts rx.Text at each word and stops only when EvvotraText returns false. The
            // second argument is false when type equals H().
            while (true)
            {
                // Each pass writes rx.Text, then EvvotraText moves forward; the loop depends on
                // EvvotraText eventually returning false.
                WriteTranslation(rx.Text);
                if (EvvotraText(true, type != ia.ic.H()) == false) return;
            }
        }

        private void LookUpSelection_Click(object sender, EventArgs e)
        {
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            XmlReader reader = XmlReader.Create(nr, settings);
            String divine = ia.ic.e();
            String nameChoice = ia.ic.e();
            String divineAlt = ia.ic.e();

            String divineAltEnd = ia.ic.e();

            String typeChoice = ia.ic.e();
            String prayerName = ia.ic.e();

            String secondName = ia.ic.e();
            reader.MoveToContent();
            // The loop never breaks, so when an element name repeats, the last one read sets the
            // values.
            while (reader.Read())
            {
                // cv() gives divine and nameChoice, cW() the strings wrapped round title, cw()
                // typeChoice, cX() secondName and cV() prayerName, each read by attribute
                // position.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cv())
                {
                    divine = reader.GetAttribute(0);
                    nameChoice = reader.GetAttribute(1);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cW())
                {
                    divineAlt = reader.GetAttribute(0);
                    divineAltEnd = reader.GetAttribute(1);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cw())
                    typeChoice = reader.GetAttribute(0);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.cX())
                    secondName = reader.GetAttribute(0);
                if (reader.NodeType == XmlNodeType.Element & reader.Name == ia.ic.cV())
                    prayerName = reader.GetAttribute(0);
            }
            reader.Close();
            // Reuses the same reader settings for the second XML source.
            XmlReader prayerReader = XmlReader.Create(ny, settings);
            String text = WordHelper.NormalizeWord(selection.Text);

            String trailingSeparator = ia.ic.e();
            // A trailing ak() is kept in trailingSeparator so it can be appended to the inserted phrase.
            // TrimEnd also drops trailing white space from text.
            if (text.Last().ToString() == ia.ic.ak()) { trailingSeparator = ia.ic.ak(); text = text.TrimEnd(); }

            String prayer = ia.ic.e();
            String title = ia.ic.e();
            String titleAlt = ia.ic.e();
            String cline = ia.ic.e();

            // Word's own word count for the selection sets how many ak() separators the returned
            // phrase spans.
            int wordCount = selection.Range.ComputeStatistics(Word.WdStatistic.wdStatisticWords);

            // The first G() element whose prayer holds the selection fills rs, rv and rx; if none
            // matches, all three keep their earlier values.
            while (prayerReader.Read())
            {
                if (prayerReader.NodeType == XmlNodeType.Element && prayerReader.Name == ia.ic.G())
                {
                    // Attributes 0, 1 and 2 are read by position, so an element with fewer than
                    // three attributes throws.
                    prayer = ia.ic.e().Insert(0, prayerReader.GetAttribute(0));
                    title = ia.ic.e().Insert(0, prayerReader.GetAttribute(1));
                    titleAlt = ia.ic.e().Insert(0, prayerReader.GetAttribute(2));
                    // ReadElementString takes the element's text and moves past its end tag; DF()
                    // in that text becomes nameChoice.
                    cline = ia.ic.e().Insert(0, prayerReader.ReadElementString()).Replace(ia.ic.DF(), nameChoice);

                    // When secondName equals ac(), av() and bA() are stripped from both strings;
                    // divine is first swapped to EH() so the stripping cannot alter it, then EH()
                    // becomes cz().
                    if (secondName == ia.ic.ac())
                    {
                        prayer = prayer.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                        text = text.Replace(divine, ia.ic.EH()).Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e()).Replace(ia.ic.EH(), ia.ic.cz());
                    }

                    // The match requires the selection, with divine turned into cz(), to appear as
                    // a substring of prayer.
                    if (prayer.Contains(text.Replace(divine, ia.ic.cz())))
                    {
                        // The ac() choice shows titleAlt, and any other prayerName shows cline.
                        if (prayerName == ia.ic.ac()) rs.Text = titleAlt; else rs.Text = cline;
                        // Only typeChoice H() removes Dg() and swaps DH() for Dh(); the wrapping
                        // with divineAlt and divineAltEnd happens whatever typeChoice is.
                        if (typeChoice == ia.ic.H()) title = title.Replace(ia.ic.Dg(), ia.ic.e()).Replace(ia.ic.DH(), ia.ic.Dh());
                        title = divineAlt + title + divineAltEnd;
                        rv.Text = title;
                       
                        // textIndex is where the selection starts in prayer, found in the form the
                        // match test above used. counter is the number of ak() characters in
                        // prayer up to and including that index.
                        int textIndex = prayer.IndexOf(text.Replace(divine, ia.ic.cz()));
                        char[] prayerChars = prayer.ToArray();
                        int counter =0;

                        // The bound is inclusive, so an ak() at textIndex itself is counted.
                        // Example: ak() at 4 and 9 with textIndex 10 gives counter 2.
                        for (int index = 0; index <= textIndex; index++)
                            if (prayerChars[index].ToString()==ia.ic.ak()) counter++;
                        int prev, prevAlt;
                        if (counter == 0)
                        { prev = 0; prevAlt = 0; }
                        else
                        {
                            prev = 0; prevAlt = 0;
                            // Finds the counter-th ak() in cline and in titleAlt. Each search
                            // starts at prev + 1, so a separator at index 0 is never found.
                            // Example: ak() at 3 and 7 with counter 2 searches from 1 to get 3,
                            // then from 4 to get 7.
                            for (int separatorNumber = 1; separatorNumber <=counter; separatorNumber++){
                                prev = cline.IndexOf(ia.ic.ak(), prev +1);
                                prevAlt = titleAlt.IndexOf(ia.ic.ak(), prevAlt +1);}}
                            
                        // The first search inside the loop begins at prev + 2, just past the
                        // separator found above.
                        int next = prev + 1;
                        int nextAlt = prevAlt + 1;
                        // From prev, next skips ahead one ak() per word in the selection. Example:
                        // with ak() at 3, 7 and 12 in cline, counter 2 and wordCount 1 give prev 7
                        // and next 12, so rx gets cline.Substring(8, 4). A -1 stays once a line
                        // has run out.
                        for (int wordNumber = 1; wordNumber <= wordCount; wordNumber++){
                            if (next >= 0) next = cline.IndexOf(ia.ic.ak(), next + 1);
                            if (nextAlt >= 0) nextAlt = titleAlt.IndexOf(ia.ic.ak(), nextAlt + 1); }
                        // A prev of 0 means the match starts the prayer; -1 makes the Substring
                        // calls below start at index 0. Example: counter 0, wordCount 1 and ak()
                        // at 3 give next 3, prev -1 and Substring(0, 3).
                        if (prev == 0){ prev = -1; prevAlt = -1; }
                        // A next (or, for titleAlt, nextAlt) of -1 means no separator follows, so
                        // the phrase runs to the end of the line. The trailing ak() taken off the
                        // selection is appended back through trailingSeparator. Any prayerName other than
                        // H() or ac() leaves rx unchanged.
                        if (prayerName == ia.ic.H())
                            if (next == -1) rx.Text = cline.Substring(prev + 1, cline.Length - prev - 1) +  trailingSeparator;
                            else rx.Text = cline.Substring(prev + 1, next - prev - 1) + trailingSeparator;
                        if (prayerName == ia.ic.ac())
                            if(nextAlt==-1)    rx.Text = titleAlt.Substring(prevAlt + 1, titleAlt.Length - prevAlt - 1) + trailingSeparator;
                            else rx.Text = titleAlt.Substring(prevAlt + 1, nextAlt-prevAlt-1)+ trailingSeparator;
                        
                         // Stops at the first matching element, so later G() elements are not
                         // read.
                         break;}
                }
            }
            prayerReader.Close();
        }


        /// <summary>
        /// Opens a new modeless PsukimSettingsForm on each click.
        /// </summary>
        private void PsukimSettings_Click(object sender, EventArgs e)
        {
            PsukimSettingsForm settings = new PsukimSettingsForm(); settings.Show();        }
        
        /// <summary>
        /// Writes whatever rx holds, normally the phrase LookUpSelection_Click or
        /// RepeatInsert_Click left there.
        /// </summary>
        private void InsertPhrase_Click(object sender, EventArgs e)
        {
            WriteTranslation(rx.Text);
        }

        /// <summary>
        /// rs holds the line chosen by LookUpSelection_Click or
        /// AlternateTranslation_CheckedChanged.
        /// </summary>
        private void InsertTranslation_Click(object sender, EventArgs e)
        {
            WriteTranslation(rs.Text);
        }

        private void InsertTranslationAndNext_Click(object sender, EventArgs e)
        {
            // Each aO() is removed from the written text, while rs itself keeps it. Moving one
            // character right first takes the insertion point past the written text before
            // EvvotraText steps forward.
            WriteTranslation(rs.Text.Replace(ia.ic.aO(), ia.ic.e()));
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            selection.MoveRight(Word.WdUnits.wdCharacter, 1, Word.WdMovementType.wdMove);
            EvvotraText(true, false);
        }

        private void InsertPhraseAndNext_Click(object sender, EventArgs e)
        {
            // Same sequence as InsertTranslationAndNext_Click, writing rx without removing
            // anything.
            WriteTranslation(rx.Text);
            Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            selection.MoveRight(Word.WdUnits.wdCharacter, 1, Word.WdMovementType.wdMove);
            EvvotraText(true, false);
        }

        private void SkipForward_Click(object sender, EventArgs e)
        {
            EvvotraText(true, false);
        }

        private void NextWord_Click(object sender, EventArgs e)
        {
            FindNextWord(true);
        }

        /// <summary>
        /// Steps one character left before FindNextWord(false), so the search does not begin at the
        /// current position.
        /// </summary>
        private void PreviousWord_Click(object sender, EventArgs e)
        {
            Globals.ThisAddIn.Application.Selection.MoveLeft(Word.WdUnits.wdCharacter, 1, Word.WdMovementType.wdMove);
            FindNextWord(false);
        }

        /// <summary>
        /// Stores the check state in the aY() attribute of the first cV() element and saves the
        /// file, the element LookUpSelection_Click reads prayerName from. Item(0) returns null when
        /// no cV() element exists.
        /// </summary>
        private void AlternateTranslation_CheckedChanged(object sender, EventArgs e)
        {
            XmlDocument settings = new XmlDocument();
            settings.XmlResolver = null;
            settings.Load(nr);
             XmlNodeList prayerNameElements = settings.GetElementsByTagName(ia.ic.cV());
             XmlNode prayerNameElement = prayerNameElements.Item(0);
                        if (te.Checked == true)prayerNameElement.Attributes[ia.ic.aY()].Value = ia.ic.ac();
                        else prayerNameElement.Attributes[ia.ic.aY()].Value = ia.ic.H(); 
            settings.Save(nr);
            // When checked, rs takes column 2 of row nm in VerseTable.Rows, otherwise column 3, matching
            // the ac() or H() value just saved. nm values of -1 and 23199 leave rs as it is.
            if (nm != -1 && nm != 23199)
            {
                if (te.Checked == true) rs.Text = VerseTable.Rows[nm, 2];
                else rs.Text = VerseTable.Rows[nm, 3];
            }
        }

        /// <summary>
        /// The form is created with this control passed in and is neither kept nor shown in this
        /// method.
        /// </summary>
        private void ImportBook_Click(object sender, EventArgs e)
        {
            ImportBook importBookForm = new ImportBook(this);
        }

        private void SkipBackward_Click(object sender, EventArgs e)
        {
            EvvotraText(false, false);
        }

        /// <summary>
        /// Unlike the forward pairs, no MoveRight step comes between writing sd and calling
        /// EvvotraText(false, false).
        /// </summary>
        private void InsertLecternAndBack_Click(object sender, EventArgs e)
        {
            WriteTranslation(sd.Text);
            EvvotraText(false, false); 
        }

        private void InsertLectern_Click(object sender, EventArgs e)
        {
            WriteTranslation(sd.Text);
        }
    }
}
