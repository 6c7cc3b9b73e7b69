/*
 * Searches a Word document from the cursor for word sequences listed in an XML file or in
 * VerseTable.Rows, and on a match shows the stored strings for it in the panel's text boxes.
 * EvvotraText first reads marker strings and options from the XML file at XMLPath. It then
 * normalizes the current selection and compares it with the field the chosen branch last filled.
 * Each pass of its main loop selects a word through WordHelper.SelectNextWord, slides the fields
 * wordAfter, wordIn and textBefore like a three-word window, and searches for that window. A match
 * is grown word by word, cut out of the stored strings by counting separators, and reselected in
 * the document, while fields such as wordString, textBefore and onTop carry state between passes
 * and calls.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace evvotra
{
    public partial class EvvotraControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Looks up the three-word window at the cursor in the XML list (begin false) or in the
        /// built-in table (begin true). It grows a match word by word, fills the panel fields and
        /// selects the matched span. It returns false when the window has run out of text (three
        /// identical words), else true unless it throws.
        /// </summary>
        private bool EvvotraText(bool begin, bool back = false)
        //main function to find the alternative reading
        {
            bool returnValue = false;
            // wordSelection is the live Selection object of the Word application, so every Move
            // and SelectNextWord call below changes what its Text and Range return.
            Microsoft.Office.Interop.Word.Selection wordSelection = Globals.ThisAddIn.Application.Selection;
            // wordString holds the selection text from the end of the previous call. When the user
            // calls again without changing the selection, the cursor steps one character right and
            // the three window fields are reset to ia.ic.e() before the search starts again.
            if (wordString == wordSelection.Text)
            {
                wordSelection.MoveRight(WdUnits.wdCharacter, 1);
                textBefore = ia.ic.e();
                wordIn = ia.ic.e();
                wordAfter = ia.ic.e();
            }
            // The wait cursor set here is switched back to the default near the end of the method,
            // after both branches have run.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // changeString is cleared here and set to 1 in either branch once a sequence matches.
            changeString = 0;
            // These reader settings parse a DTD with no XmlResolver, so no external entity or DTD
            // is resolved. The same settings object is reused later for the list file.
            var xmlSettings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Parse,
                XmlResolver = null
            };
            var xmlReader = XmlReader.Create(XMLPath, xmlSettings);
            // Each marker keeps its ia.ic.e() default when its element is missing from the
            // configuration file, and counters then stays 0.
            string configOpen = ia.ic.e();
            string configClose = ia.ic.e();
            string configJoin = ia.ic.e();
            string choiceOpen = ia.ic.e();
            string choiceClose = ia.ic.e();
            string replaceOpen = ia.ic.e();
            string replaceClose = ia.ic.e();
            int counters = 0;
            string counterHelp = ia.ic.e();
            //Load the options to decide the character code of the antipapyrus characters
            xmlReader.MoveToContent();
            // Every node is visited, and each recognised element name overwrites its variables
            // from attributes by position, so a repeated element leaves the values of its last
            // occurrence. GetAttribute with an index throws ArgumentOutOfRangeException when the
            // element has fewer attributes than that index needs.
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == ia.ic.cv())
                    {
                        // Attribute 0 supplies configOpen, the marker later looked for inside
                        // words, and attribute 1 supplies configClose, the string that DF() and
                        // DI() are turned into in the alternative text.
                        configOpen = xmlReader.GetAttribute(0);
                        configClose = xmlReader.GetAttribute(1);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == ia.ic.cW())
                    {
                        // replaceOpen and replaceClose are used only in the table branch, where
                        // they wrap textBox13.
                        replaceOpen = xmlReader.GetAttribute(0);
                        replaceClose = xmlReader.GetAttribute(1);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == ia.ic.cw())
                    {
                        // choiceOpen decides, in the table branch, whether Dg() is removed from
                        // textBox13 and DH() is mapped to Dh().
                        choiceOpen = xmlReader.GetAttribute(0);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.Element & xmlReader.Name == ia.ic.cV())
                {
                    // choiceClose is compared only against ia.ic.H() after a match, and any other
                    // value selects the swapped placement of the two spans.
                    choiceClose = xmlReader.GetAttribute(0);
                }
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == ia.ic.cX())
                    {
                        configJoin = xmlReader.GetAttribute(0);
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == ia.ic.aj())
                    {
                        // int.Parse throws FormatException for text that is not an integer, and a
                        // negative count makes the array allocation below throw OverflowException.
                        counters = int.Parse(xmlReader.GetAttribute(0));
                        counterHelp = xmlReader.GetAttribute(1);
                    }
                }
            }
            // counterItems splits counterHelp at ia.ic.aK() into counters entries. Each pass takes
            // the text before the first separator, then drops everything up to and including the
            // character at the separator's index. Once no separator is left, the rest fills every
            // remaining slot. With counters 3, separator S and counterHelp "aSb", the entries are
            // "a", "b", "b". With counters 1 the whole string is taken unsplit.
            string[] counterItems = new string[counters];
            if (counters == 0)
            {

            }
            else if (counters == 1)
            {
                counterItems[0] = counterHelp;
            }
            else
            {
                for (int i = 0; i < counters; i++)
                {
                    if (counterHelp.Contains(ia.ic.aK()))
                    {
                        counterItems[i] = counterHelp.Remove(counterHelp.IndexOf(ia.ic.aK()));
                        counterHelp = counterHelp.Remove(0, counterHelp.IndexOf(ia.ic.aK()) + 1);
                    }
                    else
                    {
                        counterItems[i] = counterHelp;
                    }

                }
            }

            // The configuration reader is closed before any document or list work starts.
            xmlReader.Close();
            onTop = true;
            //We remove probably existing antipapyrus chatacters and unwanted whitespaces from the input string for the alignment
            string selectionString = wordSelection.Text;
            // otherString is taken from the field that the selected branch writes its span into:
            // textBefore1 for the table branch and wordBefore for the XML branch. The comparison
            // below is therefore made against the previous result of the same branch.
            string otherString = textBefore1.Text;
            if (!begin)
            {
                otherString = wordBefore.Text;
            }
            selectionString = WordHelper.CleanWord(selectionString);
            // The replacements run left to right, each on the result of the one before, so aU()
            // becomes the separator ak() while the other listed strings are removed.
            selectionString = selectionString.Replace(ia.ic.aO(), ia.ic.e()).Replace(ia.ic.aU(), ia.ic.ak()).Replace(ia.ic.an(), ia.ic.e()).Replace(ia.ic.ap(), ia.ic.e()).Replace(ia.ic.ac(), ia.ic.e()).Replace(ia.ic.H(), ia.ic.e()).Replace(ia.ic.h(), ia.ic.e()).Replace(ia.ic.I(), ia.ic.e()).Replace(ia.ic.i(), ia.ic.e()).Replace(ia.ic.J(), ia.ic.e()).Replace(ia.ic.j(), ia.ic.e()).Replace(ia.ic.K(), ia.ic.e()).Replace(ia.ic.k(), ia.ic.e()).Replace(ia.ic.L(), ia.ic.e()).Replace(ia.ic.aP(), ia.ic.e()).Replace(ia.ic.ao(), ia.ic.e()).Replace(ia.ic.cx(), ia.ic.e()).Replace(ia.ic.aQ(), ia.ic.e()).Replace(ia.ic.aq(), ia.ic.e());
            otherString = WordHelper.CleanWord(otherString);
            if (configJoin == ia.ic.ac()) //change character sequence to take LTR-character in RTL context into acocunt
            {
                if (selectionString.Length > 0)
                {
                    if (selectionString.First() == '\u05D5' && selectionString.Last() == '\u05D5')
                    {
                        selectionString = ia.ic.av() + selectionString.Replace(ia.ic.av(), ia.ic.e()) + ia.ic.av();
                    }
                    else if (selectionString.First() == '\u05D5')
                    {
                        selectionString = ia.ic.av() + selectionString.Replace(ia.ic.av(), ia.ic.e());
                    }
                    else if (selectionString.Last() == '\u05D5')
                    {
                        selectionString = selectionString.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.av();
                    }
                    if (selectionString.First() == '\u05D9' && selectionString.Last() == '\u05D9')
                    {
                        selectionString = ia.ic.bA() + selectionString.Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.bA();
                    }
                    else if (selectionString.First() == '\u05D9')
                    {
                        selectionString = ia.ic.bA() + selectionString.Replace(ia.ic.bA(), ia.ic.e());
                    }
                    else if (selectionString.Last() == '\u05D9')
                    {
                        selectionString = selectionString.Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.bA();
                    }
                    if (selectionString.First() != '\u05D9' && selectionString.Last() != '\u05D9' && selectionString.First() != '\u05D5' && selectionString.Last() != '\u05D5')
                    {
                        selectionString = selectionString.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                    }
                }
                // otherString gets the same end rewrite as the selection, so both sides of the
                // comparison below are in the same form.
                if (otherString.Length > 0)
                {
                    if (otherString.First() == '\u05D5' && otherString.Last() == '\u05D5')
                    {
                        otherString = ia.ic.av() + otherString.Replace(ia.ic.av(), ia.ic.e()) + ia.ic.av();
                    }
                    else if (otherString.First() == '\u05D5')
                    {
                        otherString = ia.ic.av() + otherString.Replace(ia.ic.av(), ia.ic.e());
                    }
                    else if (otherString.Last() == '\u05D5')
                    {
                        otherString = otherString.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.av();
                    }
                    if (otherString.First() == '\u05D9' && otherString.Last() == '\u05D9')
                    {
                        otherString = ia.ic.bA() + otherString.Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.bA();
                    }
                    else if (otherString.First() == '\u05D9')
                    {
                        otherString = ia.ic.bA() + otherString.Replace(ia.ic.bA(), ia.ic.e());
                    }
                    else if (otherString.Last() == '\u05D9')
                    {
                        otherString = otherString.Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.bA();
                    }
                    if (otherString.First() != '\u05D9' && otherString.Last() != '\u05D9' && otherString.First() != '\u05D5' && otherString.Last() != '\u05D5')
                    {
                        otherString = otherString.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                    }
                }
            }
            // The chain turns configOpen into configClose by way of cY(), drops the listed strings
            // and maps cy() to the separator, then compares the result with otherString. When they
            // are equal, the three window fields are cleared, so the following passes build a new
            // window instead of continuing the old one.
            if (selectionString.Replace(configOpen, ia.ic.cY()).Replace(ia.ic.aP(), ia.ic.e()).Replace(ia.ic.ao(), ia.ic.e()).Replace(ia.ic.aQ(), ia.ic.e()).Replace(ia.ic.aq(), ia.ic.e()).Replace(ia.ic.aO(), ia.ic.e()).Replace(ia.ic.an(), ia.ic.e()).Replace(ia.ic.aR(), ia.ic.e()).Replace(ia.ic.aV(), ia.ic.e()).Replace(ia.ic.cy(), ia.ic.ak()).Replace(ia.ic.cY(), configClose) == otherString) //check whether variant aligns with original after removing antypapyrus characters
            {
                //no variant alignment
                textBefore = ia.ic.e();
                wordIn = ia.ic.e();
                wordAfter = ia.ic.e();
                //move back right to cover whole search word
                wordSelection.MoveRight(WdUnits.wdCharacter, 2, WdMovementType.wdMove);
            }
            // amount counts passes. maxPasses is the word count of the selection when more than one
            // character is selected, and 50000 for a single character or fewer than 3 words. A
            // 7-word selection allows at most 7 passes, while a 2-word one allows 50000.
            int amount = 0;
            int maxPasses = 50000;
            if (wordSelection.Text.Length != 1)
            {
                maxPasses = wordSelection.Range.ComputeStatistics(WdStatistic.wdStatisticWords);
            }
            if (maxPasses < 3)
            {
                maxPasses = 50000;
            }
            // With wdMove, MoveLeft collapses the selection, so the first SelectNextWord in the
            // loop starts from an insertion point rather than from the counted span.
            wordSelection.MoveLeft(WdUnits.wdCharacter, 1, WdMovementType.wdMove);
            // Runs until a match clears onTop or amount reaches maxPasses. onTop is set true above,
            // so there is always at least one pass.
            while (onTop)//autmotically multiple calls
            {
                // Reaching maxPasses only clears onTop. The current pass still runs to completion,
                // including any search and reselection.
                amount++;
                if (amount == maxPasses)
                {
                    onTop = false;
                }
                // textBefore1 is emptied on every pass, so in the table branch it holds text only
                // after a match in that pass.
                textBefore1.Text = ia.ic.e();
                WordHelper.SelectNextWord(true, 0, false);
                // The ?. operator turns a null result of Range.Next into a null string instead of
                // an exception.
                string neighbourText = wordSelection.Range.Next(WdUnits.wdCharacter, 1)?.Text;
                returnValue = true;

                //structurelogic: wordIn is the thing we search for, place according to the configuration after the input of textBefore
                if (textBefore.Length != 0)
                {
                    wordAfter = wordIn;
                    wordIn = textBefore;
                }
                textBefore = WordHelper.CleanWord(wordSelection.Text);
                // wordInTo adds the character after the selected word, so a configOpen that
                // reaches into that next character is still found. In that case textBefore becomes
                // wordInTo with the replacement, trailing character included.
                wordInTo = textBefore + wordSelection.Range.Next(WdUnits.wdCharacter, 1)?.Text;
                // In joined mode, configOpen becomes cZ() and textBefore gets the same end rewrite
                // as selectionString. Otherwise configOpen becomes cz() and the end rewrite is
                // skipped.
                if (configJoin == ia.ic.ac())
                {
                    if (wordInTo.Contains(configOpen))
                    {
                        if (textBefore.Contains(configOpen))
                        {
                            textBefore = textBefore.Replace(configOpen, ia.ic.cZ());
                        }
                        else
                        {
                            textBefore = wordInTo.Replace(configOpen, ia.ic.cZ());
                        }
                    }
                    // First() and Last() require textBefore to hold at least one character at this
                    // point.
                    if (textBefore.First() == '\u05D5' && textBefore.Last() == '\u05D5')
                    {
                        textBefore = ia.ic.av() + textBefore.Replace(ia.ic.av(), ia.ic.e()) + ia.ic.av();
                    }
                    else if (textBefore.First() == '\u05D5')
                    {
                        textBefore = ia.ic.av() + textBefore.Replace(ia.ic.av(), ia.ic.e());
                    }
                    else if (textBefore.Last() == '\u05D5')
                    {
                        textBefore = textBefore.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.av();
                    }
                    if (textBefore.First() == '\u05D9' && textBefore.Last() == '\u05D9')
                    {
                        textBefore = ia.ic.bA() + textBefore.Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.bA();
                    }
                    else if (textBefore.First() == '\u05D9')
                    {
                        textBefore = ia.ic.bA() + textBefore.Replace(ia.ic.bA(), ia.ic.e());
                    }
                    else if (textBefore.Last() == '\u05D9')
                    {
                        textBefore = textBefore.Replace(ia.ic.bA(), ia.ic.e()) + ia.ic.bA();
                    }
                    if (textBefore.First() != '\u05D9' && textBefore.Last() != '\u05D9' && textBefore.First() != '\u05D5' && textBefore.Last() != '\u05D5')
                    {
                        textBefore = textBefore.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                    }
                }
                else
                {
                    if (wordInTo.Contains(configOpen))
                    {
                        if (textBefore.Contains(configOpen))
                        {
                            textBefore = textBefore.Replace(configOpen, ia.ic.cz());
                        }
                        else
                        {
                            textBefore = wordInTo.Replace(configOpen, ia.ic.cz());
                        }
                    }
                }
                // check joins the window oldest word first, as wordAfter, wordIn and textBefore
                // separated by ak(). This is the sequence looked up in each list element or table
                // row.
                check = wordAfter + ia.ic.ak() + wordIn + ia.ic.ak() + textBefore;
                // Three identical words mean the text has run out: the search ends with false.
                if (wordAfter == wordIn && wordAfter == textBefore)
                {
                    returnValue = false;
                    break;
                }
                // textBox17 shows the window and later gets each extra matched word appended.
                textBox17.Text = check;
                // power counts the words of the current match: 3 for the window, one more for each
                // accepted extension word, and in the table branch possibly more during
                // reselection.
                power = 3;
                string nextWord;
                char[] matchFindChars;
                // These locals are reset on every pass, so a match never reuses a span or a
                // separator count from an earlier pass.
                string alternative = ia.ic.e();
                string original = ia.ic.e();
                string originalSplit = ia.ic.e();
                int checkPosition = 0;
                int closeCount = 0;
                int last = 0;
                int lastRepl = 0;
                string candidateCheck = ia.ic.e();

                // begin false searches the XML list chosen in comboBox2, and begin true searches
                // VerseTable.Rows.
                if (!begin)
                {
                    // The list file comes from FilePath, with comboBox2.SelectedIndex + 1 as text.
                    // With no item selected the index is -1 and the argument is "0". A new reader
                    // is opened on every pass of the main loop.
                    XmlReader listReader = XmlReader.Create(FilePath((comboBox2.SelectedIndex + 1).ToString()), xmlSettings);
                    listReader.MoveToContent();
                    // In the XML branch CurrentRow counts elements with the searched name. In the
                    // table branch it counts examined rows.
                    VerseTable.CurrentRow = 0;
                    // begin is always false inside this branch, so name ends up as ia.ic.bO().
                    string name = ia.ic.G();
                    if (!begin)
                    {
                        name = ia.ic.bO();
                    }
                    while (listReader.Read())
                    {
                        if (listReader.NodeType == XmlNodeType.Element)
                        {
                            if (listReader.Name == name)
                            {
                                VerseTable.CurrentRow++;
                                // matchFind is a field that holds attribute 0 of the current
                                // element, the word sequence that check is searched in.
                                matchFind = ia.ic.e().Insert(0, listReader.GetAttribute(0));
                                // In joined mode, an av() at the very start or end is parked as
                                // DA() and a bA() there as Da(). Four pair replacements then run,
                                // every remaining av() and bA() is removed, and the parked markers
                                // are turned back. If av() is the single character X, "XaXbX"
                                // becomes "XabX". The Insert uses the length from before Remove,
                                // which equals the shortened length, so DA() is appended at the
                                // end.
                                if (configJoin == ia.ic.ac())
                                {
                                    if (matchFind.LastIndexOf(ia.ic.av()) == matchFind.Count() - 1)
                                    {
                                        matchFind = matchFind.Remove(matchFind.Count() - 1, 1).Insert(matchFind.Count() - 1, ia.ic.DA());
                                    }
                                    if (matchFind.IndexOf(ia.ic.av()) == 0)
                                    {
                                        matchFind = matchFind.Remove(0, 1).Insert(0, ia.ic.DA());
                                    }
                                    if (matchFind.LastIndexOf(ia.ic.bA()) == matchFind.Count() - 1)
                                    {
                                        matchFind = matchFind.Remove(matchFind.Count() - 1, 1).Insert(matchFind.Count() - 1, ia.ic.Da());
                                    }
                                    if (matchFind.IndexOf(ia.ic.bA()) == 0)
                                    {
                                        matchFind = matchFind.Remove(0, 1).Insert(0, ia.ic.Da());
                                    }
                                    matchFind = matchFind.Replace(ia.ic.DB(), ia.ic.Db()).Replace(ia.ic.DC(), ia.ic.Dc()).Replace(ia.ic.DD(), ia.ic.Dd()).Replace(ia.ic.DE(), ia.ic.De());
                                    matchFind = matchFind.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                                    matchFind = matchFind.Replace(ia.ic.DA(), ia.ic.av()).Replace(ia.ic.Da(), ia.ic.bA());
                                }
                                // The test accepts check only as whole words: surrounded by ak()
                                // on both sides, at the very start followed by ak(), or at the
                                // very end preceded by ak(). With separator S, "w2Sw3Sw4" passes
                                // in "w1Sw2Sw3Sw4Sw5" but not in "w1Sw2Sw3Sw45". A matchFind equal
                                // to check alone passes none of the three tests here.
                                if (matchFind.Contains(check))
                                {
                                    if (matchFind.Contains(ia.ic.ak() + check + ia.ic.ak()) || (matchFind.Contains(check + ia.ic.ak()) && matchFind.IndexOf(check) == 0) || ((matchFind.Contains(ia.ic.ak() + check)) && matchFind.Length == matchFind.LastIndexOf(check) + check.Length))
                                    {
                                        // In the XML list, attribute 1 fills both original and
                                        // alternative. originalSplit swaps aL() for ak() so the
                                        // original can be cut at the same separator as the
                                        // alternative. alternative is built by Insert on the
                                        // freshly reset local, and DF() in it is then turned into
                                        // configClose.
                                        textBox54.Text = listReader.GetAttribute(1);
                                        original = textBox54.Text;
                                        originalSplit = textBox54.Text.Replace(ia.ic.aL(), ia.ic.ak());
                                        alternative = alternative.Insert(0, listReader.GetAttribute(1));
                                        alternative = alternative.Replace(ia.ic.DF(), configClose);
                                        changeString = 1;
                                        onTop = false;
                                        // Extends the match one following word at a time, up to 50
                                        // words, so power ranges from 3 to 53. candidateCheck is the
                                        // candidate, and from the second pass on check holds the
                                        // last sequence that matched. On the first mismatch
                                        // WordHelper.SelectPreviousWord(true, 0, false) is called and the loop stops.
                                        for (int i = 1; i < 51; i++)
                                        {
                                            // Each extension word is cleaned and, in joined mode,
                                            // gets the same end parking as matchFind. matchFind
                                            // itself is normalized again on every extension pass.
                                            WordHelper.SelectNextWord(true, 0, false);
                                            nextWord = wordSelection.Text;
                                            nextWord = WordHelper.CleanWord(nextWord);
                                            if (configJoin == ia.ic.ac()) {
                                            if (nextWord.LastIndexOf(ia.ic.av()) == nextWord.Count() - 1)
                                            {
                                                nextWord = nextWord.Remove(nextWord.Count() - 1, 1).Insert(nextWord.Count() - 1, ia.ic.DA());
                                            }
                                            if (nextWord.IndexOf(ia.ic.av()) == 0)
                                            {
                                                nextWord = nextWord.Remove(0, 1).Insert(0, ia.ic.DA());
                                            }
                                            if (nextWord.LastIndexOf(ia.ic.bA()) == nextWord.Count() - 1)
                                            {
                                                nextWord = nextWord.Remove(nextWord.Count() - 1, 1).Insert(nextWord.Count() - 1, ia.ic.Da());
                                            }
                                            if (nextWord.IndexOf(ia.ic.bA()) == 0)
                                            {
                                                nextWord = nextWord.Remove(0, 1).Insert(0, ia.ic.Da());
                                            }
                                            nextWord = nextWord.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                                            nextWord = nextWord.Replace(ia.ic.DA(), ia.ic.av()).Replace(ia.ic.Da(), ia.ic.bA());
                                                if (matchFind.LastIndexOf(ia.ic.av()) == matchFind.Count() - 1)
                                                {
                                                    matchFind = matchFind.Remove(matchFind.Count() - 1, 1).Insert(matchFind.Count() - 1, ia.ic.DA());
                                                }
                                                if (matchFind.IndexOf(ia.ic.av()) == 0)
                                                {
                                                    matchFind = matchFind.Remove(0, 1).Insert(0, ia.ic.DA());
                                                }
                                                if (matchFind.LastIndexOf(ia.ic.bA()) == matchFind.Count() - 1)
                                                {
                                                    matchFind = matchFind.Remove(matchFind.Count() - 1, 1).Insert(matchFind.Count() - 1, ia.ic.Da());
                                                }
                                                if (matchFind.IndexOf(ia.ic.bA()) == 0)
                                                {
                                                    matchFind = matchFind.Remove(0, 1).Insert(0, ia.ic.Da());
                                                }
                                                matchFind = matchFind.Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                                                matchFind = matchFind.Replace(ia.ic.DA(), ia.ic.av()).Replace(ia.ic.Da(), ia.ic.bA());
                                            }
                                            if (i == 1)
                                            {
                                                candidateCheck = check.Insert(check.Length, ia.ic.ak() + nextWord);
                                            }
                                            else
                                            {
                                                check = candidateCheck;
                                                candidateCheck = check.Insert(check.Length, ia.ic.ak() + nextWord);
                                            }
                                            // The extended candidate must pass the same whole-word
                                            // test as check did.
                                            if (matchFind.Contains(ia.ic.ak() + candidateCheck + ia.ic.ak()) || (matchFind.Contains(candidateCheck + ia.ic.ak()) && matchFind.IndexOf(candidateCheck) == 0) || ((matchFind.Contains(ia.ic.ak() + candidateCheck)) && matchFind.Length == matchFind.LastIndexOf(candidateCheck) + candidateCheck.Length))
                                            {
                                                power++;
                                                // textBox17 gets the raw selected text, not the
                                                // normalized nextWord.
                                                textBox17.Text = textBox17.Text.Insert(textBox17.Text.Length, ia.ic.ak() + wordSelection.Text);
                                            }
                                            else
                                            {
                                                WordHelper.SelectPreviousWord(true, 0, false);
                                                break;
                                            }
                                        }
                                        // checkPosition is the first index of check in matchFind,
                                        // and closeCount counts the ak() characters at indexes 0
                                        // to checkPosition, that is, the words before the match.
                                        // Each character is compared as a one-character string, so
                                        // only a one-character ak() is ever counted. With
                                        // matchFind "w1Sw2Sw3" and check "w2Sw3", checkPosition is
                                        // 3 and closeCount is 1.
                                        checkPosition = matchFind.IndexOf(check);
                                        matchFindChars = matchFind.ToArray();
                                        for (int index = 0; index <= checkPosition; index++)
                                        {
                                            if (matchFindChars[index].ToString() == ia.ic.ak())
                                            {
                                                closeCount++;
                                            }
                                        }
                                        // closeCount separators are skipped in alternative and
                                        // originalSplit to reach the start of the span. A count of
                                        // 0 leaves last and lastRepl at 0.
                                        if (closeCount == 0)
                                        {
                                            last = 0;
                                            lastRepl = 0;
                                        }
                                        else
                                        {
                                            // Each step searches from one past the previous hit,
                                            // so the first search starts at index 1 and a
                                            // separator at index 0 is never counted. After
                                            // closeCount steps, last is the separator just before
                                            // the span in alternative, and lastRepl the one in
                                            // originalSplit.
                                            for (int separatorNumber = 1; separatorNumber <= closeCount; separatorNumber++)
                                            {
                                                last = alternative.IndexOf(ia.ic.ak(), last + 1);
                                                lastRepl = originalSplit.IndexOf(ia.ic.ak(), lastRepl + 1);
                                            }
                                        }

                                        // From the span start, power more separators are skipped,
                                        // so end and endRepl mark the end of a span of power
                                        // words.
                                        int end = last + 1;
                                        int endRepl = lastRepl + 1;
                                        // With alternative "x1Sx2Sx3Sx4Sx5", closeCount 1 and
                                        // power 3, last is 2 and end starts at 3. The three
                                        // searches give 5, 8 and 11, so the span starting at index
                                        // 3 ends before the separator at 11 and reads "x2Sx3Sx4".
                                        for (int separatorNumber = 1; separatorNumber <= power; separatorNumber++)
                                        {
                                            // IndexOf returns -1 when no separator remains, and
                                            // that -1 stays: the span then runs to the end.
                                            if (end >= 0) end = alternative.IndexOf(ia.ic.ak(), end + 1);
                                            if (endRepl >= 0) endRepl = originalSplit.IndexOf(ia.ic.ak(), endRepl + 1);
                                        }
                                        // IndexOf from position 1 or later never returns 0, so
                                        // last is 0 only when closeCount was 0. The value -1 then
                                        // makes Substring(last + 1) start at index 0.
                                        if (last == 0)
                                        {
                                            last = -1;
                                            lastRepl = -1;
                                        }
                                        //split after full sequence is identified:

                                        if (choiceClose == ia.ic.H())
                                        {
                                            // choiceClose decides which field gets the alternative
                                            // and which gets the original. end -1 means the
                                            // span runs to the end of the string.
                                            if (end == -1)
                                            {
                                                wordBefore.Text = alternative.Substring(last + 1, alternative.Length - last - 1);
                                                textBox16.Text = original.Substring(lastRepl + 1, original.Length - lastRepl - 1);
                                                textBox23.Text = alternative;
                                            }
                                            else
                                            {
                                                // Substring(last + 1, end - last - 1) stops before
                                                // the separator at end, while the original part,
                                                // with length endRepl - lastRepl, also takes the
                                                // character at endRepl.
                                                wordBefore.Text = alternative.Substring(last + 1, end - last - 1);
                                                textBox16.Text = endRepl == -1 ? original.Substring(lastRepl + 1) : original.Substring(lastRepl + 1, endRepl - lastRepl);
                                                textBox23.Text = alternative;
                                            }
                                        }
                                        else
                                        {
                                            // In the swapped placement, textBox16 gets the
                                            // alternative span, wordBefore gets the original span,
                                            // and textBox23 gets the full original.
                                            if (end == -1)
                                            {
                                                textBox16.Text = alternative.Substring(last + 1, alternative.Length - last - 1);
                                                wordBefore.Text = original.Substring(lastRepl + 1, original.Length - lastRepl - 1);
                                                textBox23.Text = original;
                                            }
                                            else
                                            {
                                                // Here the lengths are the other way round: end -
                                                // last includes the character at end in the
                                                // alternative part, and endRepl - lastRepl - 1 stops
                                                // before the separator in the original part.
                                                textBox16.Text = alternative.Substring(last + 1, end - last);
                                                wordBefore.Text = endRepl == -1 ? original.Substring(lastRepl + 1) : original.Substring(lastRepl + 1, endRepl - lastRepl - 1);
                                                textBox23.Text = original;
                                            }
                                        }
                                        // textBox54 is set to the whole original again after the
                                        // split.
                                        textBox54.Text = original;
                                        // MoveRight with wdMove leaves an insertion point to the
                                        // right of the current selection before the word-by-word
                                        // walk back.
                                        wordSelection.MoveRight(WdUnits.wdCharacter, 1, WdMovementType.wdMove);
                                        int reselectWordCount = power;
                                        for (int step = 0; step < power; step++)
                                        {
                                            wordSelection.MoveLeft(WdUnits.wdWord, 1, WdMovementType.wdExtend);
                                            // Each listed character found in the extended span
                                            // costs an extra word step. reselectWordCount grows by one and the
                                            // cursor moves one more word left, so reselectWordCount ends as
                                            // the word count used to reselect the span.
                                            if (wordSelection.Range.Text.Contains(ia.ic.aP()) || wordSelection.Range.Text.Contains(ia.ic.ao()) || wordSelection.Range.Text.Contains(ia.ic.aV()) || wordSelection.Range.Text.Contains(ia.ic.aR()) || wordSelection.Range.Text.Contains(ia.ic.aq()) || wordSelection.Range.Text.Contains(ia.ic.aQ()) || wordSelection.Range.Text.Contains(ia.ic.Df()) || wordSelection.Range.Text.Contains(ia.ic.DG()) || wordSelection.Range.Text.Contains(ia.ic.aM()) || wordSelection.Range.Text.Contains(ia.ic.ap()) || wordSelection.Range.Text.Contains(ia.ic.aO()))
                                            {
                                                reselectWordCount++;
                                                wordSelection.MoveLeft(WdUnits.wdWord, 1, WdMovementType.wdMove);
                                            }
                                            wordSelection.MoveLeft(WdUnits.wdWord, 1, WdMovementType.wdMove);
                                        }
                                        // Reselects the matched span forward over reselectWordCount word
                                        // units.
                                        wordSelection.MoveRight(WdUnits.wdWord, reselectWordCount, WdMovementType.wdExtend);
                                        // A trailing ak() picked up by the word-unit extension is
                                        // trimmed, and so is an an() in front of it.
                                        if (wordSelection.Text.Last().ToString() == ia.ic.ak())
                                        {
                                            wordSelection.MoveLeft(WdUnits.wdCharacter, 1, WdMovementType.wdExtend);
                                            if (wordSelection.Text.Last().ToString() == ia.ic.an())
                                            {
                                                wordSelection.MoveLeft(WdUnits.wdCharacter, 1, WdMovementType.wdExtend);
                                            }
                                        }
                                        // Breaking here leaves the node loop at the first matching
                                        // element, so later elements in the list are never
                                        // compared.
                                        break;
                                    }
                                }
                            }

                        }
                       // lineCount rises once per node read, but not for the node whose match
                       // breaks out of the loop.
                       lineCount = lineCount + 1; ;
                    }
                    // The list reader is closed after the node loop ends, either by a match or at
                    // the end of the file.
                    listReader.Close();

                }
                else
                {
                    VerseTable.CurrentRow = 0;
                    // Scans rows 0 to 23199, so VerseTable.Rows needs at least 23200 rows and 5
                    // columns. Column 4 is searched when configJoin equals ia.ic.ac(), column 0
                    // otherwise. Columns 1, 2 and 3 supply textBox13, original and alternative.
                    for (int j = 0; j < 23200; j++)
                    {
                        // lat keeps the last row index examined, which after a break is the
                        // matching row.
                        lat = j;
                        VerseTable.CurrentRow++;
                        if (configJoin == ia.ic.ac())
                        {
                            matchFind = VerseTable.Rows[j, 4];
                        }
                        else
                        {
                            matchFind = VerseTable.Rows[j, 0];
                        }
                        if (matchFind.Contains(check))
                        {
                            if (matchFind.Contains(ia.ic.ak() + check + ia.ic.ak()) || (matchFind.Contains(check + ia.ic.ak()) && matchFind.IndexOf(check) == 0) || ((matchFind.Contains(ia.ic.ak() + check)) && matchFind.Length == matchFind.LastIndexOf(check) + check.Length))
                            {
                                // textBox13 gets column 1. When choiceOpen equals ia.ic.H(), Dg()
                                // is removed and DH() becomes Dh() first, and then replaceOpen and
                                // replaceClose wrap the text.
                                textBox13.Text = VerseTable.Rows[j, 1];
                                if (choiceOpen == ia.ic.H())
                                {
                                    textBox13.Text = textBox13.Text.Replace(ia.ic.Dg(), ia.ic.e());
                                    textBox13.Text = textBox13.Text.Replace(ia.ic.DH(), ia.ic.Dh());
                                }
                                textBox13.Text = textBox13.Text.Insert(0, replaceOpen);
                                textBox13.Text = textBox13.Text.Insert(textBox13.Text.Length, replaceClose);
                                // Unlike the XML list, the table gives the original in column 2
                                // and the alternative in column 3. Both DF() and DI() in the
                                // alternative become configClose.
                                textBox54.Text = VerseTable.Rows[j, 2];
                                original = textBox54.Text;
                                originalSplit = textBox54.Text.Replace(ia.ic.aL(), ia.ic.ak());
                                alternative = alternative.Insert(0, VerseTable.Rows[j, 3]);
                                alternative = alternative.Replace(ia.ic.DF(), configClose);
                                alternative = alternative.Replace(ia.ic.DI(), configClose);
                                changeString = 1;
                                onTop = false;
                                for (int i = 1; i < 51; i++)
                                {
                                    WordHelper.SelectNextWord(true, 0, false);
                                    // When the selected word plus its next character equals
                                    // configOpen, the selection grows by that character, so
                                    // configOpen is compared whole.
                                    if (configOpen == wordSelection.Text + wordSelection.Range.Next(WdUnits.wdCharacter, 1)?.Text)
                                    {
                                        wordSelection.MoveRight(WdUnits.wdCharacter, 1, WdMovementType.wdExtend);
                                    }
                                    nextWord = wordSelection.Text;
                                    if (configJoin == ia.ic.ac())
                                    {
                                        // Brings nextWord, check and matchFind to one cZ() form and
                                        // strips av() and bA() before the comparison.
                                        nextWord = nextWord.Replace(configOpen, ia.ic.cZ()).Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                                        check = check.Replace(configOpen, ia.ic.cZ()).Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                                        matchFind = matchFind.Replace(ia.ic.cz(), ia.ic.cZ()).Replace(ia.ic.av(), ia.ic.e()).Replace(ia.ic.bA(), ia.ic.e());
                                    }
                                    else
                                    {
                                        // Outside joined mode, only check and nextWord get
                                        // configOpen mapped to cz(), and matchFind keeps its table
                                        // form.
                                        check = check.Replace(configOpen, ia.ic.cz());
                                        nextWord = nextWord.Replace(configOpen, ia.ic.cz());
                                    }
                                    if (i == 1)
                                    {
                                        candidateCheck = check.Insert(check.Length, ia.ic.ak() + nextWord);
                                    }
                                    else
                                    {
                                        check = candidateCheck;
                                        candidateCheck = check.Insert(check.Length, ia.ic.ak() + nextWord);
                                    }
                                    // Here CleanWord runs on the whole joined candidate after it
                                    // is built, not on the single word as in the XML branch.
                                    candidateCheck = WordHelper.CleanWord(candidateCheck);

                                    // Besides the three whole-word tests, an exact match of the
                                    // whole row text is also accepted here.
                                    if (matchFind.Contains(ia.ic.ak() + candidateCheck + ia.ic.ak()) || (matchFind.Contains(candidateCheck + ia.ic.ak()) && matchFind.IndexOf(candidateCheck) == 0) || ((matchFind.Contains(ia.ic.ak() + candidateCheck)) && matchFind.Length == matchFind.LastIndexOf(candidateCheck) + candidateCheck.Length) || matchFind == candidateCheck)
                                    {
                                        power++;
                                            textBox17.Text = textBox17.Text.Insert(textBox17.Text.Length, ia.ic.ak() + wordSelection.Text);

                                        }
                                        else
                                    { 
                                        WordHelper.SelectPreviousWord(true, 0, false);
                                        break;
                                    }
                                }

                                // The span is located and cut as in the XML branch, with the same
                                // closeCount, last and end arithmetic.
                                checkPosition = matchFind.IndexOf(check);
                                matchFindChars = matchFind.ToArray();
                                for (int index = 0; index <= checkPosition; index++)
                                {
                                    if (matchFindChars[index].ToString() == ia.ic.ak())
                                    {
                                        closeCount++;
                                    }
                                }
                                if (closeCount == 0)
                                {
                                    last = 0;
                                    lastRepl = 0;
                                }
                                else
                                {
                                for (int separatorNumber = 1; separatorNumber <= closeCount; separatorNumber++)
                                {
                                    last = alternative.IndexOf(ia.ic.ak(), last + 1);
                                    lastRepl = originalSplit.IndexOf(ia.ic.ak(), lastRepl + 1);
                                }    
                                }

                                int end = last + 1;
                                int endRepl = lastRepl + 1;
                                for (int separatorNumber = 1; separatorNumber <= power; separatorNumber++)
                                {
                                    if (end >= 0) end = alternative.IndexOf(ia.ic.ak(), end + 1);
                                    if (endRepl >= 0) endRepl = originalSplit.IndexOf(ia.ic.ak(), endRepl + 1);
                                }
                                if (last == 0)
                                {
                                    last = -1;
                                    lastRepl = -1;
                                }
                                //split after full sequence is identified:

                                if (choiceClose == ia.ic.H())
                                {
                                    // The table branch writes its span into textBefore1 and its
                                    // full string into textBox24, instead of wordBefore and
                                    // textBox23.
                                    if (end == -1)
                                    {
                                        textBefore1.Text = alternative.Substring(last + 1, alternative.Length - last - 1);
                                        textBox16.Text = original.Substring(lastRepl + 1, original.Length - lastRepl - 1);
                                        textBox24.Text = alternative;
                                    }
                                    else
                                    {
                                        textBefore1.Text = alternative.Substring(last + 1, end - last - 1);
                                        textBox16.Text = endRepl == -1 ? original.Substring(lastRepl + 1) : original.Substring(lastRepl + 1, endRepl - lastRepl);
                                        textBox24.Text = alternative;
                                    }
                                }
                                else
                                {
                                    if (end == -1)
                                    {
                                        textBox16.Text = alternative.Substring(last + 1, alternative.Length - last - 1);
                                        textBefore1.Text = original.Substring(lastRepl + 1, original.Length - lastRepl - 1);
                                        textBox24.Text = original;
                                    }
                                    else
                                    {
                                        textBox16.Text = alternative.Substring(last + 1, end - last);
                                        textBefore1.Text = endRepl == -1 ? original.Substring(lastRepl + 1) : original.Substring(lastRepl + 1, endRepl - lastRepl - 1);
                                        textBox24.Text = original;
                                    }
                                }
                                textBox54.Text = original;
                                wordSelection.MoveRight(WdUnits.wdCharacter, 1, WdMovementType.wdMove);
                                int reselectWordCount = power;
                                // power can grow inside this loop, and because it is also the loop
                                // bound, each increment adds one more step.
                                for (int step = 0; step < power; step++)
                                {
                                    wordSelection.MoveLeft(WdUnits.wdWord, 1, WdMovementType.wdExtend);
                                    // The listed set here also includes the character from code
                                    // point 1479, which costs one more word step of its own. Any
                                    // listed character adds a step. The selection is then extended
                                    // one more word left, and if that part also holds a listed
                                    // character, both reselectWordCount and power grow.
                                    if (wordSelection.Range.Text.Contains(ia.ic.aP()) || wordSelection.Range.Text.Contains(ia.ic.ao()) || wordSelection.Range.Text.Contains(ia.ic.aV()) || wordSelection.Range.Text.Contains(ia.ic.aR()) || wordSelection.Range.Text.Contains(ia.ic.aq()) || wordSelection.Range.Text.Contains(ia.ic.aQ()) || wordSelection.Range.Text.Contains(ia.ic.Df()) || wordSelection.Range.Text.Contains(ia.ic.DG()) || wordSelection.Range.Text.Contains(ia.ic.aM()) || wordSelection.Range.Text.Contains(ia.ic.aO()) || wordSelection.Range.Text.Contains(ia.ic.ap()) || wordSelection.Range.Text.Contains(char.ConvertFromUtf32(1479)))
                                    {
                                        if (wordSelection.Range.Text.Contains(char.ConvertFromUtf32(1479)))
                                        {
                                            reselectWordCount++;
                                            wordSelection.MoveLeft(WdUnits.wdWord, 1, WdMovementType.wdMove);
                                        }
                                        reselectWordCount++;
                                        wordSelection.MoveLeft(WdUnits.wdWord, 1, WdMovementType.wdMove);
                                        wordSelection.MoveLeft(WdUnits.wdWord, 1, WdMovementType.wdExtend);
                                        if (wordSelection.Range.Text.Contains(ia.ic.aP()) || wordSelection.Range.Text.Contains(ia.ic.ao()) || wordSelection.Range.Text.Contains(ia.ic.aV()) || wordSelection.Range.Text.Contains(ia.ic.aR()) || wordSelection.Range.Text.Contains(ia.ic.aq()) || wordSelection.Range.Text.Contains(ia.ic.aQ()) || wordSelection.Range.Text.Contains(ia.ic.Df()) || wordSelection.Range.Text.Contains(ia.ic.DG()) || wordSelection.Range.Text.Contains(ia.ic.aM()) || wordSelection.Range.Text.Contains(ia.ic.aO()) || wordSelection.Range.Text.Contains(ia.ic.ap()) || wordSelection.Range.Text.Contains(char.ConvertFromUtf32(1479)))
                                        {
                                            reselectWordCount++;
                                            power++;
                                        }
                                    }
                                    // Unlike the XML branch, each step here ends with a
                                    // one-character move left rather than a word move.
                                    wordSelection.MoveLeft(WdUnits.wdCharacter, 1, WdMovementType.wdMove);
                                }
                                // When the selection at this point is exactly an(), the cursor
                                // steps right past it before the span is reselected.
                                if (wordSelection.Text == ia.ic.an())
                                {
                                    wordSelection.MoveRight(WdUnits.wdCharacter, 1, WdMovementType.wdMove);
                                }
                                wordSelection.MoveRight(WdUnits.wdWord, reselectWordCount, WdMovementType.wdExtend);
                                // A trailing an() is trimmed first, then a trailing ak() together
                                // with any an() in front of it.
                                if (wordSelection.Text.Last().ToString() == ia.ic.an())
                                {
                                    wordSelection.MoveLeft(WdUnits.wdCharacter, 1, WdMovementType.wdExtend);
                                }
                                if (wordSelection.Text.Last().ToString() == ia.ic.ak())
                                {
                                    wordSelection.MoveLeft(WdUnits.wdCharacter, 1, WdMovementType.wdExtend);
                                    if (wordSelection.Text.Last().ToString() == ia.ic.an())
                                    {
                                        wordSelection.MoveLeft(WdUnits.wdCharacter, 1, WdMovementType.wdExtend);
                                    }
                                }
                                // The row loop stops at the first matching row, so later rows are
                                // never tested.
                                break;
                            }
                        }
                    }
                    // In the table branch, lineCount rises once per main-loop pass, not once per
                    // row.
                    lineCount = lineCount + 1; ;
                }
            }

            // The default cursor comes back here, after either branch has finished.
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // wordString keeps the final selection text, so the next call can tell whether the
            // selection is unchanged.
            wordString = wordSelection.Text;
            return returnValue;
        }
    }
}
