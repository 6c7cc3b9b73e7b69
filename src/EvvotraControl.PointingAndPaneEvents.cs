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
        
        private void AddPrefixedCandidates()
        {
           
            // nn is a two-column table, so Length / 2 is its row count. Column 0 holds a prefix
            // and column 1 is passed on to AddPrefixedForms.
            for (int ax = 0; ax < (nn.Length / 2); ax++)
            {
                
                
                // The typed text is normalised afresh for every row, because k is rewritten
                // further down in each pass.
                string k = WordHelper.NormalizeWord(py.Text);
                // This return leaves the whole method, so rows after an exact match are never
                // examined.
                if (nn[ax, 0] == k) { return; }
                
                
                    bool flag = false;
                    bool flag2 = false;
                    
                    // flag is set only when the first occurrence of aO() begins two characters
                    // from the end. Any other position sets flag2, and with no occurrence both
                    // stay false.
                    if (k != k.Replace(ia.ic.aO(),ia.ic.e()))
                    {
                        if(k.IndexOf(ia.ic.aO()) == (k.Length - 2))
                        {
                            flag = true;
                        }
                        else
                        {
                            flag2 = true;
                        }
                        
                    }
                    // All occurrences are replaced before the prefix test, so the prefix is
                    // matched against the text without them.
                    k = k.Replace(ia.ic.aO(), ia.ic.e());
                    char[] w = k.ToArray();
                    int length1 = k.Count();
                    char[] Y = nn[ax, 0].ToArray();
                    bool fr1 = false;
                    bool fr2 = false;
                    // Only one- or two-character prefixes can match: fr1 needs a one-character
                    // row, fr2 a two-character row. Rows with longer prefixes never fire.
                    // An empty k, a word of points alone, matches no row.
                    if (k.FirstOrDefault() == nn[ax, 0].First() && nn[ax, 0].Count() == 1) { fr1 = true; }
                    if (nn[ax, 0].Count() > 1 && k.Length > 1)
                    {
                        if (Y[0] == w[0] && Y[1] == w[1] && nn[ax, 0].Count() == 2)
                        {
                            fr2 = true;
                        }
                    }
                    

                
                    
                if (fr1 || fr2)
                {
               
                    k = ia.ic.e();
                    // This keeps what follows the prefix. With prefix "ab" and word "abcd", the
                    // loop appends "cd".
                    for (int i = 0; i < (length1 - nn[ax, 0].Count()); i++)
                    {
                        k += w[i + nn[ax, 0].Count()].ToString();
                    }
                    // The remainder's first letter chooses which per-letter dictionary file is
                    // opened.
                    char Y2 = k.First();//первая буква слова
                    XmlReaderSettings settings2 = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
                    XmlReader reader2 = XmlReader.Create(LetterFilePath(Y2.ToString()), settings2);
                    reader2.MoveToContent();
                    // The XML index and the form index restart for each matching row. They are
                    // stored below in TabIndex properties.
                    no = 0;
                    i2 = 0;

                    while (reader2.Read())//цикл XML
                    {
                        if (reader2.NodeType == XmlNodeType.Element && reader2.Name == ia.ic.f())
                        {
                            // GetAttribute(0) reads the first attribute by position, so the letter
                            // must be the first attribute in the file.
                            if (reader2.GetAttribute(0) == Y2.ToString())
                            {
                                // This inner loop consumes the rest of the reader, so the outer
                                // loop ends after the matching letter element.
                                while (reader2.Read())
                                {
                                    if (reader2.NodeType == XmlNodeType.Element && reader2.Name == ia.ic.G())
                                    {
                                        string name2 = ia.ic.e();
                                        name2 = name2.Insert(0, reader2.GetAttribute(0));

                       
                                                                    
                                        // The word must equal the entry after both replacements,
                                        // and the replacements must not amount to just dropping
                                        // the word's last character.
                                        if (name2 == k.Replace(ia.ic.Dx(), ia.ic.av()).Replace(ia.ic.DX(), ia.ic.bA()) && (k.Replace(ia.ic.Dx(), ia.ic.av()).Replace(ia.ic.DX(), ia.ic.bA())!=k.Remove(k.Length-1, 1)))
                                        {
                                            // The TabIndex properties of oo and oq are used to
                                            // carry the two indices, not for tab order.
                                            oo.TabIndex = no; // № индекса слова в XML
                                            oq.TabIndex = i2; // № индекса слова на форме
                                            while (reader2.Read())
                                            {
                                                if (reader2.NodeType == XmlNodeType.Element && reader2.Name == ia.ic.F())
                                                {
                                                    string code2 = ia.ic.e();
                                                    code2 = code2.Insert(0, reader2.ReadElementString());
                                                    string kl = WordHelper.NormalizeWord(code2);
                                                    char[] b2 = code2.ToArray();
                                                    // Codes shorter than three characters get two copies
                                                    // of g()'s first character appended. A one-character
                                                    // code becomes three characters and a two-character
                                                    // code becomes four.
                                                    if (b2.Count() < 3) 
                                                    { 
                                                        List<char> chars = b2.ToList();
                                                        chars.Add(ia.ic.g().First());
                                                        chars.Add(ia.ic.g().First());
                                                        b2 = chars.ToArray(); 
                                                    }
                                                    // For a word whose first aO() began two characters
                                                    // from the end, only variants that differ from the
                                                    // entry are offered. Otherwise only equal ones are
                                                    // offered.
                                                    if (flag) // конец слова ==
                                                    {
                                                        if (name2 != kl)
                                                        {
                                                            AddPrefixedForms(nn[ax,0], b2, code2, nn[ax,1], 1, flag2, pv);
                                                        }
                                                    }
                                                    else if (!flag)
                                                    {
                                                        if (name2 == kl)
                                                        {
                                                            AddPrefixedForms(nn[ax,0], b2,code2, nn[ax,1], 1, flag2, pv);
                                                        }

                                                    }
                                                
                                                    if (pv.Items.Count > 0)//если подходящее правило найдено - синий цвет
                                                    {
                                                        pv.ForeColor = Color.Blue;
                                                    }
                                                }
                                                // Reader.Name is also G() on the end tag, so reading
                                                // stops at the close of the current entry or at the
                                                // next entry.
                                                if (reader2.Name == ia.ic.G())
                                                {
                                                    break;
                                                }
                                            } 
                                        }
                                        // Counts every G() entry under the letter, whether or not
                                        // it matched, so that it stays aligned with the order of
                                        // the form.
                                        i2++;
                                    }
                                }
                            }
                            // Counts each f() element, matched or not. After a match this runs
                            // once, when the inner loop has read to the end of the file.
                            no++;
                        }
                    }
                    reader2.Close();
                }
                
            }
        }
        private void combinator(int Code) // вставка шрифта Karamelki
        {
            // Callers pass the glyph number without the 1264 offset. For example, 204 becomes
            // 1468, which InsertGlyph treats specially.
            Code += 1264; //добавление реальных кодов
            Word.Selection Selection=   Globals.ThisAddIn.Application.Selection;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            int i1=0;
            int i2=0;
            int i3=0;
            int i4=0;
            int i5=0;
            int i6=0;
            while (reader.Read())
            {
                // Each setting is three-state: ac() gives 0, H() gives 1, and any other value
                // gives 2. An absent element leaves 0, and a repeated one keeps its last value,
                // because the whole file is read.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.ay())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i1 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i1 = 1;
                    }
                    else
                    {
                        i1 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.aZ())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i2 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i2 = 1;
                    }
                    else
                    {
                        i2 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.az())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i3 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i3 = 1;
                    }
                    else
                    {
                        i3 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BA())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i4 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i4 = 1;
                    }
                    else
                    {
                        i4 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Ba())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i5 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i5 = 1;
                    }
                    else
                    {
                        i5 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BB())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i6 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i6 = 1;
                    }
                    else
                    {
                        i6 = 2;
                    }

                }
            }
            reader.Close();


            
            // LastIndexOf of the text's own last character is always the final index, so this
            // tests whether oe sits on the last character. For "abc" that index is 2. An empty
            // selection text would make Last() throw.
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
                // i3 is the az() setting and chooses how the second-to-last position is handled.
                if (i3 == 0)// без автовязки
                {
                    InsertGlyph(Code, i1, i2, i4, i5, i6);
                    WordHelper.SelectNextWord(false,0,true);
                    oe = 0;
                    CostForm.FnAddWCost();
                }
                else if (i3 == 1) // с автовязкой
                { 

                    // With the setting at 1, the joining logic runs only when the final character
                    // is one of these four. Otherwise the glyph is simply inserted right after oe.
                    if ((Selection.Text.Last().ToString() == ia.ic.aw()) || (Selection.Text.Last().ToString() == ia.ic.ax()) || (Selection.Text.Last().ToString() == ia.ic.aW()) || (Selection.Text.Last().ToString() == ia.ic.bf()))
                    {
                        InsertGlyph(Code, i1, i2, i4, i5, i6);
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
                    InsertGlyph(Code, i1, i2,i4, i5, i6);
                    if (oe == Selection.Text.Length) { WordHelper.SelectNextWord(false, 0, true); oe = 0; CostForm.FnAddWCost(); }
                }
               
          }
            else
            {
                InsertGlyph(Code, i1, i2, i4, i5, i6);
            }
            // Checked before indexing. After the reset above, oe is 0, so the indicator shows the
            // first character.
            if (Selection.Text != ia.ic.e())//обновление индикатора последней буквы
            {
                qi.Text = Selection.Text.ToArray()[oe].ToString();
            }
            
                qc.Text = Selection.Text;
                qf.Select();
        }

        /// <summary>
        /// oe is the index of the current source character, and each glyph goes in at oe + 1.
        /// Advancing by 2 moves oe past the glyph onto the next source character. Advancing by 1
        /// leaves it on the glyph, so the next glyph follows immediately. With box, the glyph goes
        /// into that box instead of the Word selection.
        /// </summary>
        private void InsertGlyph(int k, int kl, int kr,  int ll,int lll,int t42, TextBox box = null)
        {
            PointedText Selection = new PointedText(box);
            // k already includes the 1264 offset. Parameters map to settings: kl is ay(), kr is
            // aZ(), ll is BA(), lll is Ba() and t42 is BB().
            if (k == 1468)//истребитель
            {
                if (kl == 0)
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe++;
                }
                else if (kl == 1)
                {
                    // Tests the current character at oe before the glyph is inserted after it.
                    if (Selection.Text.ToArray()[oe].ToString() == ia.ic.av())
                    {
                        oe++;
                        Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                        oe++;
                    }
                    else
                    {
                        oe++;
                        Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    }
                }
                else
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                }
            }
            else if (k == 1473 || k == 1474)//хвост
            {
                if (kr == 0)
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe++;
                }
                else
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                }
            }
            else if (k == 1460)//как48
            {
                // Looks at the character after the current one before inserting. When it matches,
                // oe advances by 3 in total, which steps over that character as well.
                if (ll == 0 && Selection.Text.ToArray()[oe + 1].ToString() == ia.ic.bA())
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe = oe + 2;
                }
                else
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe++;
                }
            }
            else if (k == 1467)// п из к47
            {
                // As above, oe ends three places on, past the following character, when it equals
                // av().
                if (lll == 0 && Selection.Text.ToArray()[oe + 1].ToString() == ia.ic.av())
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe = oe + 2;

                }
                else
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe++;
                }
            }
            else if(k == 1465)//цу
            {
           
                if (t42 == 0 && Selection.Text.ToArray()[oe + 1].ToString() == ia.ic.av())
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe = oe + 2;
                }
                else
                {
                    oe++;
                    Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                    oe++;
                }
            }
            else
            {
                // The default path: insert after the current character and advance onto the next
                // source character.
                oe++;
                Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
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
                get => box != null ? box.Text : Globals.ThisAddIn.Application.Selection.Text;
                set { if (box != null) box.Text = value; else Globals.ThisAddIn.Application.Selection.Text = value; }
            }
        }

        private void ApplySelectedItem()
        {
            // добавляет в word
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            // The typed word is captured before the selection is overwritten, because the lookup
            // below needs the original word and not the chosen spelling.
            string klr = WordHelper.NormalizeWord(Selection.Text);
            bool flag = false;
            // Replaces the selected word in the document with the chosen suggestion.
            Selection.Text = pv.Text;
            string kl3 = pv.Text;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            // The per-letter file is chosen by the suggestion's first letter, not by the typed
            // word's.
            char Y = kl3.First(); // первая буква
            XmlReader reader = XmlReader.Create(LetterFilePath(Y.ToString()), settings);
            string name = ia.ic.e();
            int i = 0, i2 = 0;
            
            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                {
                    
                    // The flag is never cleared, so once the typed word's entry is seen, any later
                    // F() element with the chosen text also qualifies.
                    if (reader.GetAttribute(0) == klr) 
                    {

                        flag = true; 
                    }
                }
                if(reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                {
                    i2++;
                    // The first attribute of an F() element is its choice count and must be
                    // integer text, or Parse throws.
                    i = Int32.Parse(reader.GetAttribute(0));
                    // ReadElementString moves the reader past the element, so the next Read
                    // continues after it.
                    name = reader.ReadElementString();
                    if (name == kl3 && flag)
                    {
                        break;
                    }
                   
                }
        
            }
            reader.Close();
            // A chosen form that is not under the typed word's entry has no count to raise.
            if (name != kl3 || !flag) return;
            // Converts the running count into a zero-based position among F() elements.
            i2--;
            XmlDocument xDoc = new XmlDocument();
            // Загружаем XML документ
            xDoc.Load(LetterFilePath(Y.ToString()));
            // GetElementsByTagName returns elements in document order, the same order the reader
            // walked, so i2 addresses the same element.
            XmlNodeList nodes = xDoc.GetElementsByTagName(ia.ic.F());
            XmlNode node = nodes.Item(i2);
            // Adds one to the stored choice count.
            node.Attributes[0].Value = ((i) + 1).ToString();
            // The whole dictionary file is rewritten on every pick.
            xDoc.Save(LetterFilePath(Y.ToString()));
        }

        private void InsertVowel(int k) // вставка шрифта Karamelki
        {
            // Same offset as in combinator: 196 becomes 1460, 203 becomes 1467 and 209 becomes 1473.
            k += 1264; //добавление реальных кодов
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            int i1 = 0;
            int i2 = 0;
            int i3 = 0;
            int i4 = 0;
            int i5 = 0;
            int i6 = 0;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.ay())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i1 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i1 = 1;
                    }
                    else
                    {
                        i1 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.aZ())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i2 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i2 = 1;
                    }
                    else
                    {
                        i2 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.az())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i3 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i3 = 1;
                    }
                    else
                    {
                        i3 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BA())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i4 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i4 = 1;
                    }
                    else
                    {
                        i4 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Ba())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i5 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i5 = 1;
                    }
                    else
                    {
                        i5 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BB())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i6 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i6 = 1;
                    }
                    else
                    {
                        i6 = 2;
                    }

                }
            }
            reader.Close();



            if (oe == Selection.Text.LastIndexOf(Selection.Text.Last())) // Если в конце текста, то выполнить код
            {
                oe++;
                Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                WordHelper.SelectNextWord(false,0,true);
                oe = 0;
                CostForm.FnAddWCost();
            }
            
            else if (oe == Selection.Text.LastIndexOf(Selection.Text.Last().ToString()) - 1)
            {
                if (i3 == 0)// без автовязки
                {
                    InsertGlyph(k, i1, i2,i4, i5, i6);
                    WordHelper.SelectNextWord(false,0,true);
                    oe = 0;
                    CostForm.FnAddWCost();
                }
                else if (i3 == 1) // с автовязкой
                {
                    
                    if ((Selection.Text.Last().ToString() == ia.ic.aw()) || (Selection.Text.Last().ToString() == ia.ic.ax()) || (Selection.Text.Last().ToString() == ia.ic.aW()) || (Selection.Text.Last().ToString() == ia.ic.bf()))
                    {
                        InsertGlyph(k, i1, i2,i4, i5, i6);
                        WordHelper.SelectNextWord(false, 0, true);
                        oe = 0;
                        CostForm.FnAddWCost();
                    }
                    else
                    {
                        oe++;
                        Selection.Text = Selection.Text.Insert(oe, char.ConvertFromUtf32(k));
                        WordHelper.SelectNextWord(false, 0, true);
                        oe = 0;
                        CostForm.FnAddWCost();
                    }
                }
                else
                {
                    InsertGlyph(k, i1, i2,i4, i5, i6);
                    if (oe == Selection.Text.Length) { WordHelper.SelectNextWord(false, 0, true); oe = 0; CostForm.FnAddWCost(); }
                }

            }
            else
            {
                InsertGlyph(k, i1, i2,i4, i5, i6);
            }
            if (Selection.Text != ia.ic.e())//обновление индикатора последней буквы
            {
                qi.Text = Selection.Text.ToArray()[oe].ToString();
            }
            
            qc.Text = Selection.Text;
            qf.Select();
        }

        //вставка шрифта Karamelki в поле ov
        private void InsertVowelPoint(int k) 
        {
            // Writes into ov instead of the document, and never calls FnAddWCost.
            k += 1264; //добавление реальных кодов

            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
            XmlReader reader = XmlReader.Create(nr, settings);
            reader.MoveToContent();
            int i1 = 0;
            int i2 = 0;
            int i3 = 0;
            int i4 = 0;
            int i5 = 0;
            int i6 = 0;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.ay())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i1 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i1 = 1;
                    }
                    else
                    {
                        i1 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.aZ())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i2 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i2 = 1;
                    }
                    else
                    {
                        i2 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.az())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i3 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i3 = 1;
                    }
                    else
                    {
                        i3 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BA())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i4 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i4 = 1;
                    }
                    else
                    {
                        i4 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.Ba())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i5 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i5 = 1;
                    }
                    else
                    {
                        i5 = 2;
                    }

                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.BB())
                {
                    if (reader.GetAttribute(0) == ia.ic.ac())
                    {
                        i6 = 0;
                    }
                    else if (reader.GetAttribute(0) == ia.ic.H())
                    {
                        i6 = 1;
                    }
                    else
                    {
                        i6 = 2;
                    }

                }
            }
            reader.Close();



            if (oe == ov.Text.LastIndexOf(ov.Text.Last())) // Если в конце текста, то выполнить код
            {
                oe++;
                ov.Text = ov.Text.Insert(oe, char.ConvertFromUtf32(k));
                WordHelper.SelectNextWord(false,0,false);
                oe = 0;
            }
            
            else if (oe == ov.Text.LastIndexOf(ov.Text.Last()) - 1)
            {
                if (i3 == 0)// без автовязки
                {
                    InsertGlyph(k, i1, i2, i4, i5, i6, ov);
                    WordHelper.SelectNextWord(false, 0, false);
                    oe = 0;
                }
                else if (i3 == 1) // с автовязкой
                {

                    if ((ov.Text.Last().ToString() == ia.ic.aw()) || (ov.Text.Last().ToString() == ia.ic.ax()) || (ov.Text.Last().ToString() == ia.ic.aW()) || (ov.Text.Last().ToString() == ia.ic.bf()))
                    {
                        InsertGlyph(k, i1, i2, i4, i5, i6, ov);
                        WordHelper.SelectNextWord(false, 0, false);
                        oe = 0;
                    }
                    else
                    {
                        oe++;
                        ov.Text = ov.Text.Insert(oe, char.ConvertFromUtf32(k));
                        WordHelper.SelectNextWord(false, 0, false);
                        oe = 0;
                    }
                }
                else
                {
                    InsertGlyph(k, i1, i2, i4, i5, i6, ov);
                    if (oe == ov.Text.Length) { WordHelper.SelectNextWord(false, 0, false); oe = 0; }
                }

            }
            else
            {
                InsertGlyph(k, i1, i2, i4, i5, i6, ov);
            }
           

        }
        private void TabControl1_Selecting(object sender, TabControlCancelEventArgs e) //загрузка вкладок
        {
            
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            if (e.TabPageIndex == 0) // слова
            {
                // Buttons that act on the list are disabled while it is empty.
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
                // Selection2, Selection3 and Selection4 all refer to the same Selection, so the
                // three moves act in turn on one selection.
                Word.Selection Selection2 = Selection;
                // In Word, unit 2 is a word and unit 1 a character; extend 0 moves and extend 1
                // extends.
                object unit = 2;
                object count = 1;
                object extend = 0;
                // Collapse to the start of the word, select one word to the right, then shrink by
                // one character to drop the final character the word move included.
                Selection2.MoveLeft(ref unit, ref count, ref extend);//перемещение обратно для захвата слова
                Word.Selection Selection3 = Selection;
                unit = 2;
                count = 1;
                extend = 1;
                Selection3.MoveRight(ref unit, ref count, ref extend);
                Word.Selection Selection4 = Selection;
                unit = 1;
                count = 1;
                extend = 1;
                Selection4.MoveLeft(ref unit, ref count, ref extend);
                // The selection must already be set to the word before LoadWordList(true, 0) runs.
                LoadWordList(true, 0);
                pv.Focus();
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
                // When the bu() setting is H(), the pr button is disabled. An absent element
                // leaves the name as e().
                if (name == ia.ic.H())
                {
                    pr.Enabled = false;
                }
            }
            if (e.TabPageIndex == 2)// правилетр
            {
                Word.Selection Selection2 = Selection;
                object unit = 2;
                object count = 1;
                object extend = 0;
                Selection2.MoveLeft(ref unit, ref count, ref extend);//перемещение обратно для захвата слова
                Word.Selection Selection3 = Selection;
                unit = 2;
                count = 1;
                extend = 1;
                Selection3.MoveRight(ref unit, ref count, ref extend);
                Word.Selection Selection4 = Selection;
                unit = 1;
                count = 1;
                extend = 1;
                Selection4.MoveLeft(ref unit, ref count, ref extend);
                // The same three moves select the word, which is then copied into oz. oe restarts
                // at its first character.
                oz.Text = Selection.Text;
                oe = 0;
                // oz.Text must not be empty here, or First() throws.
                pf.Text = oz.Text.First().ToString();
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
                WordHelper.FillBookLists(this);

            }
        }
        private void EvvotraControl_Load(object sender, EventArgs e) // добавление подсказок и стайла
        {
            // With OwnerDrawFixed, pv's items are painted only by a DrawItem handler.
            pv.DrawMode = DrawMode.OwnerDrawFixed;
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
            // Replaces the earlier pr tooltip with another text while pr is disabled.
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
            // Guarded so that an empty left list is not indexed.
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
            if (sm.Checked == true )
            {
                // When sm is checked, the list is filled twice with different arguments.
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
            Word.Selection Selection4 = Selection;
            object unit = 1;
            object count = 1;
            object extend = 0;
            // Moves one character left without extending, which collapses the selection before the
            // form is cleared.
            Selection4.MoveLeft(ref unit, ref count, ref extend);
            FindNextWord(false);
            LookUpSelection(false, true, true);
        }
        private void UndoButton_Click(object sender, EventArgs e)
        {
            Word.Selection Selection = Globals.ThisAddIn.Application.Selection;
            Word.Application oWord = Globals.ThisAddIn.Application;
            // Reverts the last action in the active document before the form is refilled from the
            // selection.
            oWord.ActiveDocument.Undo();
            LookUpSelection(true, true, true);
            pf.Text = Selection.Text;
        }
        private void SettingsButton_Click(object sender, EventArgs e) //переход к настройкам
        {
            // A new settings window opens on every click and is not modal.
            SetingAForm f8 = new SetingAForm();
            f8.Show();
        }
    }
}
