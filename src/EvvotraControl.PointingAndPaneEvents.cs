/*
 * Builds and inserts the pointing for a word in Word, and handles the tab, list and button events
 * of the control that does it. AddPrefixedCandidates and ApplySelectedItem read the per-letter
 * dictionary XML from LetterFilePath. The first fills pv with pointed forms for the typed word,
 * and the second writes the chosen form into the selection and raises that form's stored count.
 * combinator, InsertVowel and InsertVowelPoint read six settings from the XML at nr on every call
 * and then hand the glyph to InsertGlyph, or insert it directly when oe is at the end of the word.
 * The field oe is the cursor that all four share: each insertion moves it forward, finishing a
 * word resets it to 0, and opening the third tab also resets it. TabControl1_Selecting prepares
 * each tab, and the remaining handlers keep two lists in step or call LookUpSelection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.Management;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        
        /// <summary>
        /// For each row of nn whose one- or two-character prefix starts the normalised typed text,
        /// the prefix is cut off. The rest is looked up as an entry in the letter file of its own
        /// first letter, and each F() form under that entry may be passed to AddPrefixedForms with
        /// pv as the target. Rows are tried in order, so forms from several matching rows can build
        /// up in pv. Nothing here clears pv before the loop.
        /// </summary>
        private void AddPrefixedCandidates()
        {
           
            // nn is a two-column table, so Length / 2 is its row count. Column 0 holds a prefix
            // and column 1 is passed on to AddPrefixedForms.
            for (int row = 0; row < (nn.Length / 2); row++)
            {
                
                
                // The typed text is normalised afresh for every row, because typedWord is rewritten
                // further down in each pass.
                string typedWord = WordHelper.NormalizeWord(py.Text);
                // A row whose prefix equals the whole word ends the method at once, so later rows
                // are never checked. Any forms that earlier rows put into pv stay there.
                if (nn[row, 0] == typedWord) { return; }
                
                
                    bool separatorBeforeLastCharacter = false;
                    bool separated = false;
                    
                    // separatorBeforeLastCharacter is set only when the first occurrence of aO()
                    // begins two characters from the end. Any other position sets separated, and
                    // with no occurrence both stay false.
                    if (typedWord != typedWord.Replace(ia.ic.aO(),ia.ic.e()))
                    {
                        // IndexOf finds the first occurrence. For a six-character word, only an
                        // occurrence starting at index 4 sets separatorBeforeLastCharacter, and an
                        // occurrence anywhere else sets separated.
                        if(typedWord.IndexOf(ia.ic.aO()) == (typedWord.Length - 2))
                        {
                            separatorBeforeLastCharacter = true;
                        }
                        else
                        {
                            separated = true;
                        }
                        
                    }
                    // The flags above are taken before this replacement, so they describe the text
                    // as typed. typedChars and typedLength, taken just below, describe the
                    // replaced text, and the prefix is stripped from that.
                    typedWord = typedWord.Replace(ia.ic.aO(), ia.ic.e());
                    char[] typedChars = typedWord.ToArray();
                    int typedLength = typedWord.Count();
                    char[] prefixChars = nn[row, 0].ToArray();
                    bool oneCharacterPrefixMatches = false;
                    bool twoCharacterPrefixMatches = false;
                    // Only one- or two-character prefixes can match: oneCharacterPrefixMatches
                    // needs a one-character row, twoCharacterPrefixMatches a two-character row.
                    // Rows with longer prefixes never fire. An empty typedWord, a word of points
                    // alone, matches no row.
                    if (typedWord.FirstOrDefault() == nn[row, 0].First() && nn[row, 0].Count() == 1) { oneCharacterPrefixMatches = true; }
                    // Requiring typedWord.Length > 1 keeps typedChars[1] inside the array when the
                    // word has a single character.
                    if (nn[row, 0].Count() > 1 && typedWord.Length > 1)
                    {
                        if (prefixChars[0] == typedChars[0] && prefixChars[1] == typedChars[1] && nn[row, 0].Count() == 2)
                        {
                            twoCharacterPrefixMatches = true;
                        }
                    }
                    

                
                    
                if (oneCharacterPrefixMatches || twoCharacterPrefixMatches)
                {
               
                    // The remainder is rebuilt from typedChars starting just after the prefix. For
                    // example, with a two-character prefix and typedLength 5, indices 2, 3 and 4
                    // are appended to e().
                    typedWord = ia.ic.e();
                    for (int i = 0; i < (typedLength - nn[row, 0].Count()); i++)
                    {
                        typedWord += typedChars[i + nn[row, 0].Count()].ToString();
                    }
                    // The letter file is chosen by the first character of the remainder, not of
                    // the word as typed.
                    char firstLetter = typedWord.First();//первая буква слова
                    XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
                    XmlReader reader = XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
                    reader.MoveToContent();
                    // no counts f() elements and i2 counts G() elements read after the chosen f()
                    // element. At a match they are copied into oo.TabIndex and oq.TabIndex, so
                    // both restart at 0 for every matching row.
                    no = 0;
                    i2 = 0;

                    while (reader.Read())//цикл XML
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.f())
                        {
                            // Once the f() element whose first attribute is the first letter is
                            // found, the inner loop reads on to the end of the document. The outer
                            // loop therefore stops after this one block.
                            if (reader.GetAttribute(0) == firstLetter.ToString())
                            {
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                    {
                                        string entryWord = ia.ic.e();
                                        entryWord = entryWord.Insert(0, reader.GetAttribute(0));

                       
                                                                    
                                        // The remainder is compared after Dx() is replaced by av()
                                        // and DX() by bA(). The entry counts only if that
                                        // rewritten text also differs from the remainder minus its
                                        // last character. Remove(Length - 1, 1) needs the
                                        // remainder to have at least one character.
                                        if (entryWord == typedWord.Replace(ia.ic.Dx(), ia.ic.av()).Replace(ia.ic.DX(), ia.ic.bA()) && (typedWord.Replace(ia.ic.Dx(), ia.ic.av()).Replace(ia.ic.DX(), ia.ic.bA())!=typedWord.Remove(typedWord.Length-1, 1)))
                                        {
                                            oo.TabIndex = no; // № индекса слова в XML
                                            oq.TabIndex = i2; // № индекса слова на форме
                                            // After a matching entry, F() forms are read until the
                                            // reader stands on a node named G(), which may be this
                                            // entry's end tag or the next entry. Control then goes
                                            // back to the entry loop.
                                            while (reader.Read())
                                            {
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                                {
                                                    string pointedForm = ia.ic.e();
                                                    // ReadElementString leaves the reader on the node
                                                    // after the form, so the G() check below tests that
                                                    // following node.
                                                    pointedForm = pointedForm.Insert(0, reader.ReadElementString());
                                                    string normalizedForm = WordHelper.NormalizeWord(pointedForm);
                                                    char[] formChars = pointedForm.ToArray();
                                                    // A form shorter than three characters gets two
                                                    // copies of g()'s first character appended, but only
                                                    // in formChars. A two-character form becomes four
                                                    // characters there, while pointedForm and
                                                    // normalizedForm keep their original text.
                                                    if (formChars.Count() < 3) 
                                                    { 
                                                        List<char> chars = formChars.ToList();
                                                        chars.Add(ia.ic.g().First());
                                                        chars.Add(ia.ic.g().First());
                                                        formChars = chars.ToArray(); 
                                                    }
                                                    // The two branches are opposite filters. With the
                                                    // separator before the last character, only forms
                                                    // whose normalised text differs from the entry are
                                                    // added. Otherwise only forms that normalise to
                                                    // exactly the entry are added. Both pass 1 and the
                                                    // separated flag to AddPrefixedForms.
                                                    if (separatorBeforeLastCharacter) // конец слова ==
                                                    {
                                                        if (entryWord != normalizedForm)
                                                        {
                                                            AddPrefixedForms(nn[row,0], formChars, pointedForm, nn[row,1], 1, separated, pv);
                                                        }
                                                    }
                                                    else if (!separatorBeforeLastCharacter)
                                                    {
                                                        if (entryWord == normalizedForm)
                                                        {
                                                            AddPrefixedForms(nn[row,0], formChars,pointedForm, nn[row,1], 1, separated, pv);
                                                        }

                                                    }
                                                
                                                    // This check runs after every form, so pv turns blue
                                                    // as soon as it holds any item, including items
                                                    // added by an earlier row. Nothing in this method
                                                    // sets the colour back.
                                                    if (pv.Items.Count > 0)//если подходящее правило найдено - синий цвет
                                                    {
                                                        pv.ForeColor = Color.Blue;
                                                    }
                                                }
                                                if (reader.Name == ia.ic.G())
                                                {
                                                    break;
                                                }
                                            } 
                                        }
                                        i2++;
                                    }
                                }
                            }
                            no++;
                        }
                    }
                    // Each matching row opens and closes its own reader, so a second matching row
                    // reads its letter file again from the start.
                    reader.Close();
                }
                
            }
        }
        /// <summary>
        /// Reads the six insertion settings and then places the glyph in the Word selection at oe +
        /// 1. Selection.Text.LastIndexOf(Selection.Text.Last()) always equals Length - 1, because
        /// the final character is the last occurrence of itself. For a five-character word, oe 4
        /// takes the end branch, oe 3 takes the second-to-last branch, and any other oe goes
        /// straight to InsertGlyph.
        /// </summary>
        private void combinator(int Code) // вставка шрифта Karamelki
        {
            // Callers pass the glyph number without the 1264 offset. For example, 204 becomes
            // 1468, which InsertGlyph treats specially.
            Code += 1264; //добавление реальных кодов
            Word.Selection Selection=   Globals.ThisAddIn.Application.Selection;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            // The settings file is read through to the end. For each of the six element names, the
            // first attribute maps ac() to 0 and H() to 1, and any other value to 2. A repeated
            // element lets its last occurrence win, and a missing element leaves its mode at 0.
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            int glyph1468Mode=0;
            int tailGlyphMode=0;
            int autoJoinMode=0;
            int glyph1460Mode=0;
            int glyph1467Mode=0;
            int glyph1465Mode=0;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.ay())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1468Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1468Mode = 1;
                    }
                    else
                    {
                        glyph1468Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.aZ())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        tailGlyphMode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        tailGlyphMode = 1;
                    }
                    else
                    {
                        tailGlyphMode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.az())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        autoJoinMode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        autoJoinMode = 1;
                    }
                    else
                    {
                        autoJoinMode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BA())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1460Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1460Mode = 1;
                    }
                    else
                    {
                        glyph1460Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Ba())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1467Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1467Mode = 1;
                    }
                    else
                    {
                        glyph1467Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BB())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1465Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1465Mode = 1;
                    }
                    else
                    {
                        glyph1465Mode = 2;
                    }

                }
            }
            reader.Close();


            
            // At the last character the glyph is appended directly, without InsertGlyph's
            // per-glyph rules. The word is then finished: the next word is selected, oe returns to
            // 0 and FnAddWCost is called.
            if (oe == Selection.Text.LastIndexOf(Selection.Text.Last())) // Если в конце текста, то выполнить код
            {
                oe++; 
                Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(Code));
                WordHelper.SelectNextWord(false,0,true);
                oe = 0;
                CostForm.FnAddWCost();
            }
            else if(oe == Selection.Text.LastIndexOf(Selection.Text.Last()) -1)
           {
                // autoJoinMode is the az() setting and chooses how the second-to-last position is handled.
                if (autoJoinMode == 0)// без автовязки
                {
                    // With autoJoinMode 0, InsertGlyph's rules apply even at the second-to-last
                    // position, and the word is always finished afterwards, however far oe moved.
                    InsertGlyph(Code, glyph1468Mode, tailGlyphMode, glyph1460Mode, glyph1467Mode, glyph1465Mode);
                    WordHelper.SelectNextWord(false,0,true);
                    oe = 0;
                    CostForm.FnAddWCost();
                }
                else if (autoJoinMode == 1) // с автовязкой
                { 

                    // With autoJoinMode 1, the last character decides the path. If it is aw(),
                    // ax(), aW() or bf(), InsertGlyph's rules apply; otherwise the glyph is
                    // inserted plainly at oe + 1. The word is finished in both cases.
                    if ((Selection.Text.Last().ToString() == ia.ic.aw()) || (Selection.Text.Last().ToString() == ia.ic.ax()) || (Selection.Text.Last().ToString() == ia.ic.aW()) || (Selection.Text.Last().ToString() == ia.ic.bf()))
                    {
                        InsertGlyph(Code, glyph1468Mode, tailGlyphMode, glyph1460Mode, glyph1467Mode, glyph1465Mode);
                        WordHelper.SelectNextWord(false, 0, true);
                        oe = 0;
                        CostForm.FnAddWCost();
                    }
                    else
                    {
                        oe++;
                        Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(Code));
                        WordHelper.SelectNextWord(false, 0, true);
                        oe = 0;
                        CostForm.FnAddWCost();
                    }
                }
                else
                {
                    // With the setting at 2, oe is not reset and neither SelectNextWord nor FnAddWCost is
                    // called, unless a skip has taken oe past the last character: then the word
                    // is done, as at the end.
                    InsertGlyph(Code, glyph1468Mode, tailGlyphMode,glyph1460Mode, glyph1467Mode, glyph1465Mode);
                    // Take a six-character word with oe 4: the glyph goes in at 5 and the text
                    // becomes seven characters. An advance of 1 leaves oe at 5, and an advance of
                    // 2 leaves it at 6, so oe equals Length, and ends the word, only when
                    // InsertGlyph advances it by 3. That happens for 1460, 1467 and 1465 in their
                    // skip cases.
                    if (oe == Selection.Text.Length) { WordHelper.SelectNextWord(false, 0, true); oe = 0; CostForm.FnAddWCost(); }
                }
               
          }
            else
            {
                // Away from the end of the word, InsertGlyph alone moves oe on, and the same word
                // stays selected for the next glyph.
                InsertGlyph(Code, glyph1468Mode, tailGlyphMode, glyph1460Mode, glyph1467Mode, glyph1465Mode);
            }
            if (Selection.Text != ia.ic.e())//обновление индикатора последней буквы
            {
                // qi is indexed by oe after the insertion. When the word was just finished, oe is
                // 0 and Selection.Text is the newly selected word.
                qi.Text = Selection.Text.ToArray()[oe].ToString();
            }
            
                // qc mirrors the whole current selection, and focus moves to qf on every call,
                // whichever branch ran.
                qc.Text = Selection.Text;
                qf.Select();
        }

        /// <summary>
        /// oe is the index of the current source character, and each glyph goes in at oe + 1.
        /// Advancing by 2 moves oe past the glyph onto the next source character. Advancing by 1
        /// leaves it on the glyph, so the next glyph follows immediately. With box, the glyph goes
        /// into that box instead of the Word selection.
        /// </summary>
        private void InsertGlyph(int glyphCode, int glyph1468Mode, int tailGlyphMode,  int glyph1460Mode,int glyph1467Mode,int glyph1465Mode, TextBox box = null)
        {
            // Every read and write below goes through pointedText, so the same insertion rules
            // serve both the Word selection and a text box passed as box.
            PointedText pointedText = new PointedText(box);
            // glyphCode already includes the 1264 offset. Parameters map to settings: glyph1468Mode
            // is ay(), tailGlyphMode is aZ(), glyph1460Mode is BA(), glyph1467Mode is Ba() and
            // glyph1465Mode is BB().
            if (glyphCode == 1468)//истребитель
            {
                // For 1468, mode 0 always advances oe by 2. Mode 1 advances by 2 only when the
                // character at oe is av(), and by 1 otherwise. Mode 2 always advances by 1. For
                // example, from oe 3 the glyph lands at 4 and oe ends at 5 or 4.
                if (glyph1468Mode == 0)
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe++;
                }
                else if (glyph1468Mode == 1)
                {
                    if (pointedText.Text.ToArray()[oe].ToString() == ia.ic.av())
                    {
                        oe++;
                        pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                        oe++;
                    }
                    else
                    {
                        oe++;
                        pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    }
                }
                else
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                }
            }
            else if (glyphCode == 1473 || glyphCode == 1474)//хвост
            {
                // Both tail glyphs, 1473 and 1474, advance by 2 in mode 0 and by 1 in every other
                // mode, so modes 1 and 2 behave the same.
                if (tailGlyphMode == 0)
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe++;
                }
                else
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                }
            }
            else if (glyphCode == 1460)//как48
            {
                // The check reads the character at oe + 1 before the insertion, so oe + 1 must lie
                // inside the text. In mode 0, when that character is bA(), oe ends three past its
                // start and also passes over that character. For example, from oe 2 the glyph goes
                // to 3, the bA() shifts to 4, and oe becomes 5.
                if (glyph1460Mode == 0 && pointedText.Text.ToArray()[oe + 1].ToString() == ia.ic.bA())
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe = oe + 2;
                }
                else
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe++;
                }
            }
            else if (glyphCode == 1467)// п из к47
            {
                // Same pattern as 1460, with av() as the character that triggers the three-step
                // advance in mode 0.
                if (glyph1467Mode == 0 && pointedText.Text.ToArray()[oe + 1].ToString() == ia.ic.av())
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe = oe + 2;

                }
                else
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe++;
                }
            }
            else if(glyphCode == 1465)//цу
            {
           
                // Same pattern again for 1465, also triggered by av() in mode 0. Modes 1 and 2
                // fall to the plain advance by 2.
                if (glyph1465Mode == 0 && pointedText.Text.ToArray()[oe + 1].ToString() == ia.ic.av())
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe = oe + 2;
                }
                else
                {
                    oe++;
                    pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                    oe++;
                }
            }
            else
            {
                // Any other glyph is inserted at oe + 1, and oe advances by 2 to the next source
                // character.
                oe++;
                pointedText.Text = pointedText.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                oe++;
            }
    
        }

        /// <summary>
        /// The text that InsertGlyph points: the box, or the Word
        /// selection when there is none.
        /// </summary>
        class PointedText
        {
            readonly TextBox box;
            public PointedText(TextBox box) { this.box = box; }
            public string Text
            {
                // The text is fetched again on every get, so a get after a set sees what the box
                // or the application selection holds at that moment.
                get => box != null ? box.Text : Globals.ThisAddIn.Application.Selection.Text;
                set { if (box != null) box.Text = value; else Globals.ThisAddIn.Application.Selection.Text = value; }
            }
        }

        /// <summary>
        /// Puts pv.Text into the Word selection and then raises the stored count of that form in
        /// the dictionary. The letter file is scanned for the G() entry whose first attribute
        /// equals the normalised previous selection, then for the first later F() element whose
        /// text is the chosen form. That element's first attribute, read as an integer, is
        /// rewritten one higher through XmlDocument and the file is saved.
        /// </summary>
        private void ApplySelectedItem()
        {
            // добавляет в word
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            // The typed word must be captured here, before the next line overwrites the selection
            // text with pv.Text.
            string typedWord = WordHelper.NormalizeWord(Selection.Text);
            bool typedEntrySeen = false;
            Selection.Text = pv.Text;
            string chosenForm = pv.Text;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            // The file is picked by the chosen form's first letter, so the typed word's entry is
            // found only if it is in that same file.
            char firstLetter = chosenForm.First(); // первая буква
            XmlReader reader = XmlReader.Create(LetterFilePath(firstLetter.ToString()), settings);
            string name = ia.ic.e();
            int i = 0, formPosition = 0;
            
            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                {
                    
                    // typedEntrySeen is never cleared, so once the typed word's entry is seen, any later
                    // F() element with the chosen text also qualifies.
                    if (reader.GetAttribute(0) == typedWord) 
                    {

                        typedEntrySeen = true; 
                    }
                }
                if(reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                {
                    formPosition++;
                    // Every F() element's first attribute is parsed, not only the matching one, so
                    // a non-numeric value in any earlier form throws FormatException.
                    i = Int32.Parse(reader.GetAttribute(0));
                    name = reader.ReadElementString();
                    if (name == chosenForm && typedEntrySeen)
                    {
                        break;
                    }
                   
                }
        
            }
            reader.Close();
            // A chosen form that is not under the typed word's entry has no count to raise.
            if (name != chosenForm || !typedEntrySeen) return;
            // formPosition counts F() elements up to and including the match, so subtracting one
            // gives its zero-based index. For example, the third form gives 3, which becomes 2,
            // and nodes.Item(2) is used.
            formPosition--;
            XmlDocument xDoc = new XmlDocument();
            // Загружаем XML документ
            xDoc.Load(LetterFilePath(firstLetter.ToString()));
            // GetElementsByTagName returns elements in document order, the same order the reader
            // walked, so formPosition addresses the same element.
            XmlNodeList nodes = xDoc.GetElementsByTagName(ia.ic.F());
            XmlNode node = nodes.Item(formPosition);
            // The saved count is the value read during the scan plus one. A count of 7 is written
            // back as "8", and Save rewrites the whole letter file.
            node.Attributes[0].Value = ((i) + 1).ToString();
            xDoc.Save(LetterFilePath(firstLetter.ToString()));
        }

        /// <summary>
        /// Mirrors combinator step for step. It reads the same six settings from nr, uses the same
        /// three position branches, updates qi and qc, and moves focus to qf. A change to the
        /// insertion rules in one method has to be made in the other as well.
        /// </summary>
        private void InsertVowel(int glyphCode) // вставка шрифта Karamelki
        {
            // Same offset as in combinator: 196 becomes 1460, 203 becomes 1467 and 209 becomes 1473.
            glyphCode += 1264; //добавление реальных кодов
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            int glyph1468Mode = 0;
            int tailGlyphMode = 0;
            int autoJoinMode = 0;
            int glyph1460Mode = 0;
            int glyph1467Mode = 0;
            int glyph1465Mode = 0;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.ay())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1468Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1468Mode = 1;
                    }
                    else
                    {
                        glyph1468Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.aZ())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        tailGlyphMode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        tailGlyphMode = 1;
                    }
                    else
                    {
                        tailGlyphMode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.az())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        autoJoinMode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        autoJoinMode = 1;
                    }
                    else
                    {
                        autoJoinMode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BA())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1460Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1460Mode = 1;
                    }
                    else
                    {
                        glyph1460Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Ba())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1467Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1467Mode = 1;
                    }
                    else
                    {
                        glyph1467Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BB())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1465Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1465Mode = 1;
                    }
                    else
                    {
                        glyph1465Mode = 2;
                    }

                }
            }
            reader.Close();



            // As in combinator, this compares oe with Length - 1, the last position of the final
            // character.
            if (oe == Selection.Text.LastIndexOf(Selection.Text.Last())) // Если в конце текста, то выполнить код
            {
                oe++;
                Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                WordHelper.SelectNextWord(false,0,true);
                oe = 0;
                CostForm.FnAddWCost();
            }
            
            else if (oe == Selection.Text.LastIndexOf(Selection.Text.Last().ToString()) - 1)
            {
                if (autoJoinMode == 0)// без автовязки
                {
                    InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode,glyph1460Mode, glyph1467Mode, glyph1465Mode);
                    WordHelper.SelectNextWord(false,0,true);
                    oe = 0;
                    CostForm.FnAddWCost();
                }
                else if (autoJoinMode == 1) // с автовязкой
                {
                    
                    if ((Selection.Text.Last().ToString() == ia.ic.aw()) || (Selection.Text.Last().ToString() == ia.ic.ax()) || (Selection.Text.Last().ToString() == ia.ic.aW()) || (Selection.Text.Last().ToString() == ia.ic.bf()))
                    {
                        InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode,glyph1460Mode, glyph1467Mode, glyph1465Mode);
                        WordHelper.SelectNextWord(false, 0, true);
                        oe = 0;
                        CostForm.FnAddWCost();
                    }
                    else
                    {
                        oe++;
                        Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                        WordHelper.SelectNextWord(false, 0, true);
                        oe = 0;
                        CostForm.FnAddWCost();
                    }
                }
                else
                {
                    InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode,glyph1460Mode, glyph1467Mode, glyph1465Mode);
                    // The word is finished here only when InsertGlyph's three-step advance has
                    // carried oe to the new Length.
                    if (oe == Selection.Text.Length) { WordHelper.SelectNextWord(false, 0, true); oe = 0; CostForm.FnAddWCost(); }
                }

            }
            else
            {
                InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode,glyph1460Mode, glyph1467Mode, glyph1465Mode);
            }
            if (Selection.Text != ia.ic.e())//обновление индикатора последней буквы
            {
                qi.Text = Selection.Text.ToArray()[oe].ToString();
            }
            
            qc.Text = Selection.Text;
            qf.Select();
        }

        //вставка шрифта Karamelki в поле ov
        private void InsertVowelPoint(int glyphCode) 
        {
            // Works like InsertVowel, but the target is ov instead of the Word selection:
            // InsertGlyph gets ov as its box, and SelectNextWord is called with false as its third
            // argument. FnAddWCost is not called, and qi, qc and qf are left unchanged. The glyph
            // number is still offset by 1264.
            glyphCode += 1264; //добавление реальных кодов

            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            int glyph1468Mode = 0;
            int tailGlyphMode = 0;
            int autoJoinMode = 0;
            int glyph1460Mode = 0;
            int glyph1467Mode = 0;
            int glyph1465Mode = 0;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.ay())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1468Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1468Mode = 1;
                    }
                    else
                    {
                        glyph1468Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.aZ())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        tailGlyphMode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        tailGlyphMode = 1;
                    }
                    else
                    {
                        tailGlyphMode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.az())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        autoJoinMode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        autoJoinMode = 1;
                    }
                    else
                    {
                        autoJoinMode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BA())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1460Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1460Mode = 1;
                    }
                    else
                    {
                        glyph1460Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Ba())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1467Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1467Mode = 1;
                    }
                    else
                    {
                        glyph1467Mode = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BB())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        glyph1465Mode = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        glyph1465Mode = 1;
                    }
                    else
                    {
                        glyph1465Mode = 2;
                    }

                }
            }
            reader.Close();



            // The end test reads ov.Text, so the position branches follow the box's text and not
            // the document.
            if (oe == ov.Text.LastIndexOf(ov.Text.Last())) // Если в конце текста, то выполнить код
            {
                oe++;
                ov.Text = ov.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                WordHelper.SelectNextWord(false,0,false);
                oe = 0;
            }
            
            else if (oe == ov.Text.LastIndexOf(ov.Text.Last()) - 1)
            {
                if (autoJoinMode == 0)// без автовязки
                {
                    InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode, glyph1460Mode, glyph1467Mode, glyph1465Mode, ov);
                    WordHelper.SelectNextWord(false, 0, false);
                    oe = 0;
                }
                else if (autoJoinMode == 1) // с автовязкой
                {

                    if ((ov.Text.Last().ToString() == ia.ic.aw()) || (ov.Text.Last().ToString() == ia.ic.ax()) || (ov.Text.Last().ToString() == ia.ic.aW()) || (ov.Text.Last().ToString() == ia.ic.bf()))
                    {
                        InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode, glyph1460Mode, glyph1467Mode, glyph1465Mode, ov);
                        WordHelper.SelectNextWord(false, 0, false);
                        oe = 0;
                    }
                    else
                    {
                        oe++;
                        ov.Text = ov.Text.Insert(oe, char.ConvertFromUtf32(glyphCode));
                        WordHelper.SelectNextWord(false, 0, false);
                        oe = 0;
                    }
                }
                else
                {
                    InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode, glyph1460Mode, glyph1467Mode, glyph1465Mode, ov);
                    // Same completion test as in the Word path: oe equal to ov.Text.Length after
                    // the three-step advance finishes the word.
                    if (oe == ov.Text.Length) { WordHelper.SelectNextWord(false, 0, false); oe = 0; }
                }

            }
            else
            {
                InsertGlyph(glyphCode, glyph1468Mode, tailGlyphMode, glyph1460Mode, glyph1467Mode, glyph1465Mode, ov);
            }
           

        }
        /// <summary>
        /// Only tab indices 0, 1, 2 and 4 have preparation steps. Any other index changes nothing
        /// here, and the selection is not cancelled.
        /// </summary>
        private void TabControl1_Selecting(object sender, TabControlCancelEventArgs e) //загрузка вкладок
        {
            
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            if (e.TabPageIndex == 0) // слова
            {
                // oq and om are enabled only when op has items, so this state is set again each
                // time tab 0 is opened.
                if (op.Items.Count == 0) // если список пуст - неактивные кнопки
                {
                    oq.Enabled = false;
                    om.Enabled = false;
                }
                else
                {
                    oq.Enabled = true;
                    om.Enabled = true;
                }
                UpdateAllButton();
            }
         
            if (e.TabPageIndex == 1) // транслитератор
            {
                // The three moves act in turn on one selection.
                object unit = Word.WdUnits.wdWord;
                object count = 1;
                object extend = Word.WdMovementType.wdMove;
                // Three moves run in turn on the same selection: left one word to its start,
                // extend right over one word, then shrink the end back by one character.
                Selection.MoveLeft(ref unit, ref count, ref extend);//перемещение обратно для захвата слова
                unit = Word.WdUnits.wdWord;
                count = 1;
                extend = Word.WdMovementType.wdExtend;
                Selection.MoveRight(ref unit, ref count, ref extend);
                unit = Word.WdUnits.wdCharacter;
                count = 1;
                extend = Word.WdMovementType.wdExtend;
                Selection.MoveLeft(ref unit, ref count, ref extend);
                // The selection must already be set to the word before LoadWordList(true, 0) runs.
                LoadWordList(true, 0);
                pv.Focus();
                // The nr settings file is read to its end, and name keeps the first attribute of
                // the last bu() element. pr is disabled when that value is H(); nothing in this
                // handler re-enables it.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
                XmlReader reader = XmlReader.Create(nr, settings);
                string name = ia.ic.e();
                reader.MoveToContent();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.bu())
                    {
                        name = reader.GetAttribute(0);
                    }
                }
                reader.Close();
                if (name == ia.ic.H())
                {
                    pr.Enabled = false;
                }
            }
            if (e.TabPageIndex == 2)// правилетр
            {
                object unit = Word.WdUnits.wdWord;
                object count = 1;
                object extend = Word.WdMovementType.wdMove;
                Selection.MoveLeft(ref unit, ref count, ref extend);//перемещение обратно для захвата слова
                unit = Word.WdUnits.wdWord;
                count = 1;
                extend = Word.WdMovementType.wdExtend;
                Selection.MoveRight(ref unit, ref count, ref extend);
                unit = Word.WdUnits.wdCharacter;
                count = 1;
                extend = Word.WdMovementType.wdExtend;
                Selection.MoveLeft(ref unit, ref count, ref extend);
                // oz receives the word, and oe restarts at 0 so that the next glyph goes in after
                // its first character. pf shows that first character.
                oz.Text = Selection.Text;
                oe = 0;
                pf.Text = oz.Text.First().ToString();
                // Every opening of this tab sets nx to false and disables these twenty controls.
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
            if (e.TabPageIndex == 4)//настройки
            {
                // Opening the settings tab refills the book lists through FillBookLists each time.
                WordHelper.FillBookLists(this);

            }
        }
        private void EvvotraControl_Load(object sender, EventArgs e) // добавление подсказок и стайла
        {
            // With OwnerDrawFixed, the control no longer paints its items itself; each item is
            // drawn by a DrawItem handler.
            pv.DrawMode = DrawMode.OwnerDrawFixed;
            // Every tooltip text comes from ia.ic. qg and rz join several texts with
            // Environment.NewLine, so their tips span more than one line.
            rc.SetToolTip(sh, ia.ic.DZ());
            rc.SetToolTip(sn, ia.ic.Dz());
            rc.SetToolTip(px, ia.ic.dA());
            rc.SetToolTip(qa, ia.ic.da());
            rc.SetToolTip(ou, ia.ic.dB());
            rc.SetToolTip(om, ia.ic.db());
            rc.SetToolTip(pb, ia.ic.dC());
            rc.SetToolTip(tf, ia.ic.dc());
            rc.SetToolTip(os, ia.ic.dD());
            rc.SetToolTip(ps, ia.ic.dd());
            rc.SetToolTip(pr, ia.ic.dE());
            rc.SetToolTip(ow, ia.ic.de());
            rc.SetToolTip(pq, ia.ic.dF());
            rc.SetToolTip(pt, ia.ic.df());
            rc.SetToolTip(qg, ia.ic.dG() + Environment.NewLine + ia.ic.dg() + Environment.NewLine + ia.ic.dH());
            rc.SetToolTip(qj, ia.ic.Bl());
            rc.SetToolTip(ql, ia.ic.dh());
            rc.SetToolTip(qz, ia.ic.dI());
            rc.SetToolTip(rb, ia.ic.di());
            rc.SetToolTip(qp, ia.ic.dJ());
            rc.SetToolTip(qo, ia.ic.dj());
            rc.SetToolTip(qu, ia.ic.dK());
            rc.SetToolTip(qx, ia.ic.dk());
            rc.SetToolTip(qn, ia.ic.dL());
            rc.SetToolTip(qq, ia.ic.dl());
            rc.SetToolTip(qw, ia.ic.dM());
            rc.SetToolTip(qv, ia.ic.dm());
            rc.SetToolTip(qm, ia.ic.dN());
            rc.SetToolTip(qs, ia.ic.dn());
            rc.SetToolTip(qy, ia.ic.dO());
            rc.SetToolTip(qt, ia.ic.@do());
            rc.SetToolTip(qk, ia.ic.dP());
            rc.SetToolTip(ra, ia.ic.dp());
            rc.SetToolTip(si, ia.ic.dQ());
            rc.SetToolTip(rr, ia.ic.dq());
            rc.SetToolTip(rw, ia.ic.dR());
            rc.SetToolTip(rp, ia.ic.dr());
            rc.SetToolTip(ro, ia.ic.dS());
            rc.SetToolTip(rz, ia.ic.ds() + Environment.NewLine + ia.ic.dT());
            // A second SetToolTip on pr replaces the tip set above. This happens only if pr is
            // already disabled when the control loads, not if the tab 1 handler disables it later.
            if (pr.Enabled == false) { rc.SetToolTip(pr, ia.ic.dt()); }

            rc.SetToolTip(sr, ia.ic.dU());
            rc.SetToolTip(sq, ia.ic.du());
            rc.SetToolTip(sw, ia.ic.dV());
            rc.SetToolTip(sz, ia.ic.dv());
            rc.SetToolTip(ss, ia.ic.dW());
            rc.SetToolTip(sy, ia.ic.dw());
            rc.SetToolTip(sx, ia.ic.dX());
            rc.SetToolTip(sp, ia.ic.dx());
            rc.SetToolTip(su, ia.ic.dY());
            rc.SetToolTip(ta, ia.ic.dy());
            rc.SetToolTip(sv, ia.ic.dZ());
            rc.SetToolTip(so, ia.ic.dz());
            rc.SetToolTip(tb, ia.ic.EA());
            rc.SetToolTip(st, ia.ic.Ea());
            
        }
    private void op_SelectedIndexChanged(object sender, EventArgs e) //нажатие правого списка - выделение левого
        {
            // Only op's index is copied to ol, and only when ol has items. The reverse handler
            // copies ol's index to op unconditionally.
            if (ol.Items.Count > 0)
            {
                ol.SelectedIndex = op.SelectedIndex;
            }
        }
        private void ol_SelectedIndexChanged(object sender, EventArgs e) //нажатие левого списка - выделение правого
        {
            op.SelectedIndex = ol.SelectedIndex;
        }
        private void LookUpButton_Click(object sender, EventArgs e)
        {
            LookUpSelection(true, true, true);
        }
        private void AddToListButton_Click(object sender, EventArgs e)
        {
            // With sm checked, LookUpSelection runs twice: first with all three flags true, then
            // with the last two false.
            if (sm.Checked == true )
            {
                LookUpSelection(true, true, true);//добавить слово\правило в список
                LookUpSelection(true, false, false);//добавить слово\правило в список
            }
            else
            {
                LookUpSelection(true, true, true);//добавить слово\правило в список
            }
        }
        private void ClearAndBackButton_Click(object sender, EventArgs e) // очистка формы
        {
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            object unit = Word.WdUnits.wdCharacter;
            object count = 1;
            object extend = Word.WdMovementType.wdMove;
            // The collapsing move left comes first, so FindNextWord(false) starts from the caret,
            // and LookUpSelection(false, true, true) then works on what it selects.
            Selection.MoveLeft(ref unit, ref count, ref extend);
            FindNextWord(false);
            LookUpSelection(false, true, true);
        }
        private void UndoButton_Click(object sender, EventArgs e)
        {
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            Word.Application oWord = Globals.ThisAddIn.Application;
            // The undo applies to the active document. The lookup then runs on the resulting
            // selection, and pf is set from the selection only after that lookup.
            oWord.ActiveDocument.Undo();
            LookUpSelection(true, true, true);
            pf.Text = Selection.Text;
        }
        private void SettingsButton_Click(object sender, EventArgs e) //переход к настройкам
        {
            // Each click opens a new SetingAForm with Show, which does not block, so several can
            // be open at the same time.
            new SetingAForm().Show();
        }
    }
}
