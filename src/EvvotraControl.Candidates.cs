/*
 * Builds the list of word candidates in pv for the word selected in Word, and can move through the
 * document and call itself again to skip or fill in words. LoadWordList first reads six option
 * values from the XML at nr. It then picks a lookup form of the selection, scans the per-letter
 * XML file from LetterFilePath for G() entries whose key matches, and hands each F() entry to
 * AddCandidate either at once or after ordering by rank through VerseTable. AddCandidate uses
 * EqualForms to leave out any entry equal to one already listed. The Word selection, pv, np, no,
 * i2, pu, py, ov and the enabled state of pp and pn are shared with the rest of the control and
 * are reset or updated on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.Office.Tools.Word;
using System.Xml;
using Microsoft.Office.Interop.Word;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// forward picks the direction used whenever the method moves on to another word. attempt
        /// counts nested calls, and each nested call receives it incremented. Calls with attempt 0
        /// to 3 do work and each makes at most one nested call, so at most four calls do work for
        /// one user action.
        /// </summary>
        void LoadWordList(bool forward, int attempt = 0)
        {
            // A call past the cap returns before any state is reset, so pv and the selection stay
            // as the calling frame left them, and that frame then finishes its own remaining
            // steps.
            if (attempt > 3) return;
            Microsoft.Office.Interop.Word.Selection selection = Globals.ThisAddIn.Application.Selection;
            // nv, np and pv are reset before the options are read, so every path below starts from
            // an empty pv.
            nv = 0;
            pv.ForeColor = Color.Black;
            np = 0;
            pv.Items.Clear();
            // DTDs in the option and letter files are parsed, while the null XmlResolver means
            // external resources they name are not fetched. The same settings object is reused for
            // every reader in this method.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            // The whole option file is read. For each of six element names the first attribute is
            // taken, so a later element with the same name overrides an earlier one, and a missing
            // element leaves the default set below.
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            // Defaults when an element is absent: 0 for the three numbers and e() for the three
            // strings.
            int skipEmpty = 0;
            int replaceSingle = 0;
            int orderMode = 0;
            string skipPointed = ia.ic.e();
            string optionD = ia.ic.e();
            string optionB = ia.ic.e();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.bt())
                {
                    // Only an attribute equal to ac() gives 0, and any other value gives 1.
                    // GetAttribute(0) throws if the element has no attributes.
                    if (reader.GetAttribute(0) == ia.ic.ac())
                        skipEmpty = 0;
                    else
                        skipEmpty = 1;
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.bU())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                        replaceSingle = 0;
                    else
                        replaceSingle = 1;
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.bu())
                {
                    // int.Parse throws on a non-numeric value, which ends the whole call. In most
                    // match paths 0 adds entries at once and any other value defers them to rank
                    // ordering; the alternative-key lookup instead adds at once only for 2.
                    orderMode = int.Parse(reader.GetAttribute(0));
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.bV())
                    skipPointed = reader.GetAttribute(0);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.bv())
                    optionB = reader.GetAttribute(0);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.bW())
                    optionD = reader.GetAttribute(0);
            }
            // Closing here lets the variable be reassigned to the letter-file readers below.
            reader.Close();
            string word;
            char firstLetter;
            string entry, key;
            int rank;
            // ranks and entries are parallel arrays that hold deferred candidates until they are
            // ordered together.
            int[] ranks = new int[0];
            string[] entries = new string[0];
            // The selection length is compared with its length after each of these point
            // characters is replaced by aU(). A difference, when skipPointed equals ac(), means
            // the word is not looked up here: the selection moves one word and the method calls
            // itself.
            if (selection.Text.Length != selection.Text.Replace('ְ'.ToString(), ia.ic.aU()).Replace('ֱ'.ToString(), ia.ic.aU()).Replace('ֲ'.ToString(), ia.ic.aU()).Replace('ֳ'.ToString(), ia.ic.aU()).Replace('ִ'.ToString(), ia.ic.aU()).Replace('ֵ'.ToString(), ia.ic.aU()).Replace('ֶ'.ToString(), ia.ic.aU()).Replace('ַ'.ToString(), ia.ic.aU()).Replace('ָ'.ToString(), ia.ic.aU()).Replace('ֹ'.ToString(), ia.ic.aU()).Replace('ֻ'.ToString(), ia.ic.aU()).Replace('ּ'.ToString(), ia.ic.aU()).Replace('ׁ'.ToString(), ia.ic.aU()).Replace('ׂ'.ToString(), ia.ic.aU()).Length && skipPointed == ia.ic.ac())
            {
                if (forward)
                {
                    WordHelper.SelectNextWord(false, 0, false);
                    // pu.Text is rebuilt from two words before the new selection, the selection
                    // itself and two words after, joined by ak(). The null-conditional lets a
                    // missing neighbour add nothing to the text instead of throwing.
                    pu.Text = selection.Range.Next(WdUnits.wdWord, -2)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, -1)?.Text + ia.ic.ak() + selection.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 1)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 2)?.Text;
                }
                else
                {
                    WordHelper.SelectPreviousWord(false, 0, false);
                    pu.Text = selection.Range.Next(WdUnits.wdWord, -2)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, -1)?.Text + ia.ic.ak() + selection.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 1)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 2)?.Text;
                }
                // The retry is made with attempt already incremented, so the cap on line 22 counts
                // it. The retry looks the new word up, so this call ends here.
                this.LoadWordList(forward, ++attempt);
                return;
            }
            word = ia.ic.e();
            rank = 0;
            ranks = new int[0];
            entries = new string[0];
            // When the character just after the selection equals an(), the lookup form is the
            // selection with aT() turned into aO() and an() appended. Otherwise the else branch
            // uses the selection without that suffix.
            if (selection.Range.Next(WdUnits.wdCharacter, 1)?.Text == ia.ic.an())
            {
                py.Text = selection.Text.Replace(ia.ic.aT(), ia.ic.aO()) + ia.ic.an();
                word = (selection.Text.Replace(ia.ic.aT(), ia.ic.aO()) + ia.ic.an());
                // no counts the f() sections whose letter did not match. In this path i2 counts
                // every node read after the matching section opens, until the scan stops.
                no = 0;
                i2 = 0;
                // First throws on an empty selection text, and the letter file opened next is
                // chosen by this first character alone.
                firstLetter = word.First();
                reader = XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                reader.MoveToContent();
                while (reader.Read())
                {
                    // Only the f() element whose first attribute equals the first letter is
                    // searched. The break after its inner loop stops the scan once that section
                    // has been walked.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.f())
                    {
                        if (reader.GetAttribute(0) == firstLetter.ToString())
                        {
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                {
                                    bool found = false;
                                    // The key is the first attribute inserted at the start of e(),
                                    // with each aO() replaced by e(). word is not stripped the
                                    // same way in this path.
                                    key = (ia.ic.e().Insert(0, reader.GetAttribute(0)));
                                    key = key.Replace(ia.ic.aO(), ia.ic.e());
                                    if (key == word)
                                    {
                                        // On a match the F() children are read until the next G()
                                        // element. ReadElementString leaves the reader on the node
                                        // after the element's end tag, so the G() test below looks
                                        // at that node and the loop's next Read moves past it.
                                        while (reader.Read())
                                        {
                                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                            {
                                                // int.Parse throws if the rank attribute is not a
                                                // number.
                                                rank = int.Parse(reader.GetAttribute(0));
                                                entry = (ia.ic.e().Insert(0, reader.ReadElementString()));
                                                if (orderMode == 0)
                                                    this.AddCandidate(entry, 0, pv);
                                                else
                                                {
                                                    // Each pair of Grow calls is followed by writes at
                                                    // the last index of both arrays, so ranks[i] and
                                                    // entries[i] come from the same F() element, which
                                                    // OrderByRank relies on.
                                                    ranks = VerseTable.Grow(ranks, 1);
                                                    ranks[ranks.Length - 1] = rank;
                                                    entries = VerseTable.Grow(entries, 1);
                                                    entries[entries.Length - 1] = entry;
                                                }
                                                ++np;
                                            }
                                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    // After a match the inner loop has stopped on the next G()
                                    // element, and this break leaves the section without testing
                                    // that element. Without a match, the same G() node is tested
                                    // below against the alternative form.
                                    found = key == word;
                                    if (found)
                                    {
                                        break;
                                    }
                                }
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                {
                                    bool foundAlternative = false;
                                    key = (ia.ic.e().Insert(0, reader.GetAttribute(0)));
                                    key = key.Replace(ia.ic.aO(), ia.ic.e());
                                    // The alternative form replaces Dw() with DU() and then DX()
                                    // with bA(). It is only tried on G() elements that did not
                                    // equal word.
                                    if (key == word.Replace(ia.ic.Dw(), ia.ic.DU()).Replace(ia.ic.DX(), ia.ic.bA()))
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                            {
                                                entry = (ia.ic.e().Insert(0, reader.ReadElementString()));
                                                // Here only orderMode 2 adds at once; for any other
                                                // value, including 0, the entry is deferred.
                                                if (orderMode == 2)
                                                    this.AddCandidate(entry, 2, pv);
                                                else
                                                {
                                                    ranks = VerseTable.Grow(ranks, 1);
                                                    ranks[ranks.Length - 1] = rank;
                                                    entries = VerseTable.Grow(entries, 1);
                                                    entries[entries.Length - 1] = entry;
                                                }
                                                ++np;
                                            }
                                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    foundAlternative = key == word.Replace(ia.ic.Dw(), ia.ic.DU()).Replace(ia.ic.DX(), ia.ic.bA());
                                    if (foundAlternative)
                                    {
                                        break;
                                    }
                                }
                                // This counter advances on every node that does not end the loop,
                                // not only on G() elements.
                                ++i2;
                            }
                            break;
                        }
                        ++no;
                    }
                }
                reader.Close();
                // Deferred entries are ordered by VerseTable.OrderByRank against the parallel
                // ranks and added with kind 2, after any entries added at once.
                if (ranks.Length != 0)
                {
                    entries = VerseTable.OrderByRank(entries, ranks);
                    for (int i = 0; i < entries.Length; i++)
                        this.AddCandidate(entries[i], 2, pv);
                }
                // b runs first; E runs only when both options equal H(), and D runs last.
                if (optionB == ia.ic.H())
                    AddCandidatesWithoutMarks();
                if (optionB == ia.ic.H() && optionD == ia.ic.H())
                    this.AddPrefixedCandidatesWithoutMarks();
                if (optionD == ia.ic.H())
                    this.AddPrefixedCandidates();
                // The selection is extended one character to the right; when candidates were found
                // it stays extended.
                selection.MoveRight(WdUnits.wdCharacter, 1, WdMovementType.wdExtend);
                // If the suffixed form found nothing, the lookup is repeated on the plain
                // selection text, with the mark-based filter below.
                if (pv.Items.Count == 0)
                {
                    selection.MoveLeft(WdUnits.wdCharacter, 1, 2);
                    py.Text = selection.Text;
                    word = (selection.Text);
                    firstLetter = word.First();
                    settings.DtdProcessing = DtdProcessing.Parse;
                    reader = XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                    reader.MoveToContent();
                    // hadMarks is set when removing aO() changed the length: lengths 6 and 5 set
                    // it, while 5 and 5 leave it false.
                    int lengthBefore = word.Length;
                    word = word.Replace(ia.ic.aO(), ia.ic.e());
                    int lengthAfter = word.Length;
                    bool hadMarks = false;
                    if (lengthBefore != lengthAfter) hadMarks = true;
                    // The key comparison uses the form returned by NormalizeWord, while hadMarks still
                    // reflects the text before that call.
                    word = (WordHelper.NormalizeWord(word));
                    // np and pv are reset again so the fallback count starts fresh.
                    np = 0;
                    pv.Items.Clear();
                    no = 0;
                    i2 = 0;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.f())
                        {
                            if (reader.GetAttribute(0) == firstLetter.ToString())
                            {
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                    {
                                        key = ia.ic.e();
                                        key = (key.Insert(0, reader.GetAttribute(0)));
                                        key = key.Replace(ia.ic.aO(), ia.ic.e());
                                        if (key == word)
                                        {
                                            while (reader.Read())
                                            {
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                                {
                                                    rank = int.Parse(reader.GetAttribute(0));
                                                    entry = ia.ic.e();
                                                    entry = entry.Insert(0, reader.ReadElementString());
                                                    // An entry passes the first test when replacing ak()
                                                    // changes it, or when replacing aO() changes it and
                                                    // the word had marks. Otherwise it needs no marks in
                                                    // the word and no change from either Replace. For
                                                    // example, with hadMarks false an entry changed only
                                                    // by the ak() Replace passes, while one changed only
                                                    // by the aO() Replace fails both tests.
                                                    if ((hadMarks && entry != entry.Replace(ia.ic.aO(), ia.ic.e())) || entry != entry.Replace(ia.ic.ak(), ia.ic.e()))
                                                    {
                                                        if (orderMode == 0)
                                                            this.AddCandidate(entry, 0, pv);
                                                        else
                                                        {
                                                            ranks = VerseTable.Grow(ranks, 1);
                                                            ranks[ranks.Length - 1] = rank;
                                                            entries = VerseTable.Grow(entries, 1);
                                                            entries[entries.Length - 1] = entry;
                                                        }
                                                        ++np;
                                                    }
                                                    else if (!hadMarks && entry == entry.Replace(ia.ic.aO(), ia.ic.e()) && entry == entry.Replace(ia.ic.ak(), ia.ic.e()))
                                                    {
                                                        if (orderMode == 0)
                                                            this.AddCandidate(entry, 0, pv);
                                                        else
                                                        {
                                                            ranks = VerseTable.Grow(ranks, 1);
                                                            ranks[ranks.Length - 1] = rank;
                                                            entries = VerseTable.Grow(entries, 1);
                                                            entries[entries.Length - 1] = entry;
                                                        }
                                                        ++np;
                                                    }
                                                }
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                                {
                                                    break;
                                                }
                                            }
                                            // Only the first G() element equal to word is read,
                                            // and the break after the section ends the scan.
                                            break;
                                        }
                                        // Here i2 counts only the G() elements that did not match
                                        // before the scan ended.
                                        ++i2;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    reader.Close();
                    if (ranks.Length != 0)
                    {
                        entries = VerseTable.OrderByRank(entries, ranks);
                        for (int i = 0; i < entries.Length; i++)
                            this.AddCandidate(entries[i], 0, pv);
                    }
                }
            }
            else
            {
                // Without the an() suffix, the lookup form is the selection with aT() turned into
                // aO(). aO() is then stripped, hadMarks recorded and NormalizeWord applied before
                // the scan.
                py.Text = selection.Text.Replace(ia.ic.aT(), ia.ic.aO());
                word = (selection.Text.Replace(ia.ic.aT(), ia.ic.aO()));
                firstLetter = word.First();
                settings.DtdProcessing = DtdProcessing.Parse;
                reader = XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                reader.MoveToContent();
                int lengthBefore = word.Length;
                word = word.Replace(ia.ic.aO(), ia.ic.e());
                int lengthAfter = word.Length;
                bool hadMarks = false;
                if (lengthBefore != lengthAfter) hadMarks = true;
                word = (WordHelper.NormalizeWord(word));
                np = 0;
                pv.Items.Clear();
                no = 0;
                i2 = 0;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.f())
                    {
                        if (reader.GetAttribute(0) == firstLetter.ToString())
                        {
                            // This loop has no break, so it reads to the end of the file, and
                            // every G() element matching either form contributes candidates.
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                {
                                    key = ia.ic.e();
                                    key = (key.Insert(0, reader.GetAttribute(0)));
                                    key = key.Replace(ia.ic.aO(), ia.ic.e());
                                    // Each G() element is first compared with a variant of word
                                    // (Dx() to av(), then DX() to bA()), but only when that
                                    // variant differs from word minus its last character. Remove
                                    // throws if word has become empty.
                                    if (key == word.Replace(ia.ic.Dx(), ia.ic.av()).Replace(ia.ic.DX(), ia.ic.bA()) && word.Replace(ia.ic.Dx(), ia.ic.av()).Replace(ia.ic.DX(), ia.ic.bA()) != word.Remove(word.Length - 1, 1))
                                    {
                                        while (reader.Read())
                                        {
                                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                            {
                                                rank = int.Parse(reader.GetAttribute(0));
                                                string candidate = ia.ic.e();
                                                candidate = candidate.Insert(0, reader.ReadElementString());
                                                // Unlike the fallback filter, a word without marks
                                                // rejects any candidate containing ak(), while a
                                                // word with marks keeps candidates containing aO()
                                                // or ak().
                                                if (hadMarks)
                                                {
                                                    if (candidate.Contains(ia.ic.aO()) || candidate.Contains(ia.ic.ak()))
                                                    {
                                                        if (orderMode == 0)
                                                            this.AddCandidate(candidate, 0, pv);
                                                        else
                                                        {
                                                            ranks = VerseTable.Grow(ranks, 1);
                                                            ranks[ranks.Length - 1] = rank;
                                                            entries = VerseTable.Grow(entries, 1);
                                                            entries[entries.Length - 1] = candidate;
                                                        }
                                                        ++np;
                                                    }
                                                }
                                                else
                                                {
                                                    if (!candidate.Contains(ia.ic.aO()) && !candidate.Contains(ia.ic.ak()))
                                                    {
                                                        if (orderMode == 0)
                                                            this.AddCandidate(candidate, 0, pv);
                                                        else
                                                        {
                                                            ranks = VerseTable.Grow(ranks, 1);
                                                            ranks[ranks.Length - 1] = rank;
                                                            entries = VerseTable.Grow(entries, 1);
                                                            entries[entries.Length - 1] = candidate;
                                                        }
                                                        ++np;
                                                    }
                                                }
                                            }
                                            // When the variant matched, this loop stops on the
                                            // next G() element, so the exact test just below
                                            // examines that next element rather than the one that
                                            // matched.
                                            if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                            {
                                                break;
                                            }
                                        }

                                    }
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                    {
                                        key = ia.ic.e();
                                        key = (key.Insert(0, reader.GetAttribute(0)));
                                        key = key.Replace(ia.ic.aO(), ia.ic.e());
                                        if (key == word)
                                        {
                                            while (reader.Read())
                                            {
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                                {
                                                    rank = int.Parse(reader.GetAttribute(0));
                                                    string candidate = ia.ic.e();
                                                    candidate = candidate.Insert(0, reader.ReadElementString());
                                                    if (hadMarks)
                                                    {
                                                        // Same acceptance rule as the variant match above,
                                                        // expressed with Replace instead of Contains.
                                                        if (candidate != candidate.Replace(ia.ic.aO(), ia.ic.e()) || candidate != candidate.Replace(ia.ic.ak(), ia.ic.e()))
                                                        {
                                                            if (orderMode == 0)
                                                                this.AddCandidate(candidate, 0, pv);
                                                            else
                                                            {
                                                                ranks = VerseTable.Grow(ranks, 1);
                                                                ranks[ranks.Length - 1] = rank;
                                                                entries = VerseTable.Grow(entries, 1);
                                                                entries[entries.Length - 1] = candidate;
                                                            }
                                                            ++np;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (candidate == candidate.Replace(ia.ic.aO(), ia.ic.e()) && candidate == candidate.Replace(ia.ic.ak(), ia.ic.e()))
                                                        {
                                                            if (orderMode == 0)
                                                                this.AddCandidate(candidate, 0, pv);
                                                            else
                                                            {
                                                                ranks = VerseTable.Grow(ranks, 1);
                                                                ranks[ranks.Length - 1] = rank;
                                                                entries = VerseTable.Grow(entries, 1);
                                                                entries[entries.Length - 1] = candidate;
                                                            }
                                                            ++np;
                                                        }
                                                    }
                                                }
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // Here i2 counts every G() element seen, matched or not.
                                        ++i2;
                                    }
                                }
                            }
                            break;
                        }
                        ++no;
                    }
                }
                // Deferred candidates are added with kind 0 here, whereas the suffixed path adds
                // them with kind 2.
                if (ranks.Length != 0)
                {
                    entries = VerseTable.OrderByRank(entries, ranks);
                    for (int i = 0; i < entries.Length; i++)
                        this.AddCandidate(entries[i], 0, pv);
                }
                reader.Close();
            }
            // In the an() path these three calls run a second time, after the ones inside that
            // branch; in the other path they run once.
            if (optionB == ia.ic.H())
                AddCandidatesWithoutMarks();
            if (optionB == ia.ic.H() && optionD == ia.ic.H())
                this.AddPrefixedCandidatesWithoutMarks();
            if (optionD == ia.ic.H())
                this.AddPrefixedCandidates();
            // With no candidates and skipEmpty at 0, the word is skipped; the forward path calls
            // SelectNextWord and the backward path calls SelectPreviousWord.
            if (pv.Items.Count == 0 && skipEmpty == 0)
            {
                if (forward)
                {
                    WordHelper.SelectNextWord(false, 0, false);
                    // The nested call runs before pu.Text is set, so the context text reflects the
                    // selection as the nested calls left it.
                    this.LoadWordList(forward, ++attempt);
                    pu.Text = selection.Range.Next(WdUnits.wdWord, -2)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, -1)?.Text + ia.ic.ak() + selection.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 1)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 2)?.Text;
                }
                else
                {
                    WordHelper.SelectPreviousWord(false, 0, false);
                    this.LoadWordList(forward, ++attempt);
                    pu.Text = selection.Range.Next(WdUnits.wdWord, -2)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, -1)?.Text + ia.ic.ak() + selection.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 1)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 2)?.Text;
                }
            }
            else if (pv.Items.Count == 1)
            {
                // With exactly one candidate and replaceSingle 0, the selected text is overwritten
                // by that candidate and the method moves on. Any other replaceSingle value only
                // selects the item.
                if (replaceSingle == 0)
                {
                    selection.Text = pv.Items[0].ToString();
                    if (forward)
                    {
                        WordHelper.SelectNextWord(false, 0, false);
                        this.LoadWordList(forward, ++attempt);
                        pu.Text = selection.Range.Next(WdUnits.wdWord, -2)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, -1)?.Text + ia.ic.ak() + selection.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 1)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 2)?.Text;
                    }
                    else
                    {
                        WordHelper.SelectPreviousWord(false, 0, false);
                        this.LoadWordList(forward, ++attempt);
                        pu.Text = selection.Range.Next(WdUnits.wdWord, -2)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, -1)?.Text + ia.ic.ak() + selection.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 1)?.Text + ia.ic.ak() + selection.Range.Next(WdUnits.wdWord, 2)?.Text;
                    }
                }
                // This runs after any nested call, so it applies to pv as the nested call left it.
                pv.SelectedIndex = 0;
            }
            else if (pv.Items.Count > 1)
                pv.SelectedIndex = 0;
            // pp and pn are enabled only while pv holds at least one item.
            if (pv.Items.Count == 0)
            {
                pp.Enabled = false;
                pn.Enabled = false;
            }
            else
            {
                pp.Enabled = true;
                pn.Enabled = true;
            }
            // ov.Text mirrors the lookup text shown in py, and pv takes focus last.
            ov.Text = py.Text;
            pv.Focus();
        }
        /// <summary>
        /// Treats two strings as equal when they match after both pass through NormalizeWord and their
        /// adjacent characters in the range below are put into ascending order.
        /// </summary>
        bool EqualForms(string first, string second)
        {
            // Identical strings return at once, and strings whose NormalizeWord forms differ
            // return false without any reordering, so the swap loops only run for strings that
            // already agree after normalising.
            if (first == second) return true;
            else if (WordHelper.NormalizeWord(first) != WordHelper.NormalizeWord(second)) return false;
            else
            {
                // i runs from 0xc0 (192) to 210, and adding 1264 gives code points 1456 to 1474,
                // that is U+05B0 to U+05C2. That span holds each of the point characters listed in
                // LoadWordList.
                for (int i = 0xc0; i < 211; i++)
                {
                    for (int j = i; j < 211; j++)
                    {
                        // Each step replaces the pair (higher, lower) with (lower, higher) in both
                        // strings, and when i equals j nothing changes. Example: U+05B8 followed
                        // by U+05B0 becomes U+05B0 then U+05B8 when i is 192 and j is 200.
                        first = first.Replace(char.ConvertFromUtf32(j + 1264) + char.ConvertFromUtf32(i + 1264), char.ConvertFromUtf32(i + 1264) + char.ConvertFromUtf32(j + 1264));
                        second = second.Replace(char.ConvertFromUtf32(j + 1264) + char.ConvertFromUtf32(i + 1264), char.ConvertFromUtf32(i + 1264) + char.ConvertFromUtf32(j + 1264));
                    }
                }
                // The strings compared here are the originals after the swaps, not their
                // NormalizeWord forms. Trace with offsets 202, 201, 200 in that order: i=200,
                // j=201 gives 202, 200, 201; j=202 gives 200, 202, 201; then i=201, j=202 gives
                // 200, 201, 202.
                if (first == second) return true;
                else return false;
            }
        }
        /// <summary>
        /// Adds text to list unless it equals e() or EqualForms matches it with an item already
        /// there. For the list whose Name equals DY(), kind is stored in nu at the index of the
        /// list's last item.
        /// </summary>
        void AddCandidate(string text, int kind, ListBox list)
        {
            if (text != ia.ic.e())
            {
                bool isNew = true;
                if (list.Items.Count > 0)
                {
                    // Every item is compared with no early exit, so the cost grows with the list
                    // size; one equal item is enough to skip the add.
                    for (int i = 0; i < list.Items.Count; i++)
                        if (this.EqualForms(list.GetItemText(list.Items[i]), text))
                            isNew = false;
                }
                if (isNew)
                    list.Items.Add(text);
                if (list.Name == ia.ic.DY())
                    nu[list.Items.Count - 1] = kind;
                // The list is invalidated even when nothing was added.
                list.Invalidate();
            }
        }
    }
}
