/*
 * Adds marked word forms from the Word selection to per-letter XML files, edits the forms of one
 * key, and strips or types marks in the document. ButtonTestWholeMac_Click splits the selection
 * into words and records each unseen marked form in the file that LetterFilePath gives for its
 * first letter. Button4_Click and Button6_Click delete or move the form chosen in pv under the key
 * shown in py, and both end by calling LoadWordList(true, 0) to refresh the lists. The Find
 * buttons run Word replace-all passes on the selection, and the small buttons either type one code
 * point into ov or pass a fixed value to combinator. The oe field is a character index into the
 * current Word selection, shared by comment_Click, decomment_Click and move_back_Click.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Office = Microsoft.Office.Core;



namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// Owner-draw handler for pv that colours each row by its entry in nu, which must have at
        /// least as many entries as pv has items.
        /// </summary>
        private void pv_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The loop only finds the row whose index equals e.Index, so each call draws exactly
            // one row. A row is drawn only when that index is below pv.Items.Count.
            for (int i = 0; i < pv.Items.Count; i++)
            {
                if (e.Index == i)
                {
                    // The selected row uses lighter brushes because DrawBackground has already
                    // painted the selection highlight. The stock brushes need no disposing.
                    if (i == pv.SelectedIndex)
                    {
                        if (nu[i] == 1) e.Graphics.DrawString(pv.GetItemText(pv.Items[e.Index]), e.Font, Brushes.Azure, e.Bounds);
                        else if (nu[i] == 0) e.Graphics.DrawString(pv.GetItemText(pv.Items[e.Index]), e.Font, Brushes.White, e.Bounds);
                        else if (nu[i] == 2) e.Graphics.DrawString(pv.GetItemText(pv.Items[e.Index]), e.Font, Brushes.Pink, e.Bounds);
                    }
                    if (!(i == pv.SelectedIndex))
                    {
                        // On an unselected row, nu value 1 draws blue, 0 black and 2 brown. Any
                        // other value draws no text, leaving only the background painted at the
                        // top of the method.
                        if (nu[i] == 1) e.Graphics.DrawString(pv.GetItemText(pv.Items[e.Index]), e.Font, Brushes.Blue, e.Bounds);
                        else if (nu[i] == 0) e.Graphics.DrawString(pv.GetItemText(pv.Items[e.Index]), e.Font, Brushes.Black, e.Bounds);
                        else if (nu[i] == 2) e.Graphics.DrawString(pv.GetItemText(pv.Items[e.Index]), e.Font, Brushes.Brown, e.Bounds);
                    }
                }
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Splits the Word selection into words and adds every marked form that is not yet stored
        /// to its letter file. At the end it shows how many forms were added and reloads the word
        /// list.
        /// </summary>
        private void ButtonTestWholeMac_Click(object sender, EventArgs e)
        {
            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Number of forms written to the files, shown in the closing message.
            int counter=0; //item counter
            int wordCount;
            // The count starts at 1 when the selection does not end with dot(), so the text after
            // the last separator is counted as a word. It starts at 0 when the selection already
            // ends with dot().
            if(theSelection.Text.ToArray().Last().ToString() == C.V.dot()){wordCount=0;} else  wordCount=1;
            string selectedText = theSelection.Text;
          
            

            // Text with no dot() gets one appended, so the search for the first separator at the
            // first word always finds one.
            if (selectedText == selectedText.Replace(C.V.dot(), C.V.emptystring())) { selectedText += C.V.dot(); }
            // These replacements delete punctuation and marker strings. They turn line breaks,
            // backslash, ArrowUp and Section into dot(), so afterwards dot() alone separates the
            // words.
            selectedText = selectedText.Replace(C.V.dblverticallinebelow(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.leftdblangle(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.rightdblangle(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.leftsnglquote(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.rightsnglquote(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.dblprime(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.backslash(), C.V.dot());
            selectedText = selectedText.Replace(C.V.prime(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.falsestring(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.gotcha(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.UnderVerticalLine(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.OpenCurlyBracket(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.CloseCurlyBracket(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.LeftHalfCircleBracket(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.RightHalfCircleBracket(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.longdash(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.endash(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.hyphen(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.ArrowUp(), C.V.dot());
            selectedText = selectedText.Replace(C.V.newline(), C.V.dot());
            selectedText = selectedText.Replace(C.V.minus(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.carriagereturn(), C.V.dot());
            selectedText = selectedText.Replace(C.V.multiply(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.division(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.leftsnglquote(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.add(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.CloseSquareBracket(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.OpenSquareBracket(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.still(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.semicolon(), C.V.emptystring());
            selectedText = selectedText.Replace(C.V.dot(), C.V.dot());
            selectedText = selectedText.Replace(C.V.Section(), C.V.dot());
            string NewWord; // nw
            int[] dotOffsets;
            int searchStart; //index counter
            // Each dot() adds one word to the count started above.
            for (int i = 0; i < selectedText.Length; i++)
            {
                if (selectedText.ToArray()[i].ToString() == C.V.dot()) wordCount += 1;
            }
            dotOffsets = new int[wordCount];

            searchStart = 0;
            // dotOffsets[i] is the index of the i-th dot(). Only the last entry can be -1: that
            // happens when the selection did not end with dot(), and the -1 marks the tail word
            // that runs to the end of the text.
            for (int i = 0; i < wordCount; i++)
            {
                dotOffsets[i] = selectedText.IndexOf(C.V.dot(), searchStart);
                searchStart = dotOffsets[i];
                searchStart += 1;
            }




            // For the cleaned text "abDcd", where D is a one-character dot(), wordCount is 1+1=2
            // and dotOffsets is [2, -1]. Word 0 is Substring(0, 2), which gives "ab". Word 1 is
            // Substring(3, 5-2-1=2), which gives "cd".
            for (int i = 0; i < wordCount; i++)
            {
                
                NewWord = "";
                if (i == 0)
                {
                   
                    // The first word runs from the start up to the first dot() found at or after
                    // index 1.
                    NewWord = selectedText.Substring(0, selectedText.IndexOf(C.V.dot(), 1));
                }
                else
                {
                    // A -1 offset takes the tail word to the end of the text. Any other word runs
                    // from just past the previous dot() through the next one, and that trailing
                    // dot() is removed below. A plain "ab" becomes "abD", so its tail word is
                    // Substring(3, 0), which is empty.
                    if (dotOffsets[i] == -1)
                    {
                        NewWord = selectedText.Substring(dotOffsets[i - 1] + 1, selectedText.Length - dotOffsets[i - 1] - 1);
                    }
                    else { NewWord = selectedText.Substring(dotOffsets[i - 1] + 1, dotOffsets[i] - dotOffsets[i - 1]); }
                }  
                // Removes every code point from 1424 through 1454 before the word is compared or
                // stored, so keys and forms never contain them.
                for (int codePoint = 1424; codePoint < 1455; codePoint++) { NewWord = NewWord.Replace(char.ConvertFromUtf32(codePoint), C.V.emptystring()); }
                NewWord = NewWord.Replace(C.V.dot(), C.V.emptystring());
                // markedWord replaces each listed mark with gotcha(). Removing gotcha() then gives
                // nakedWord, and a shorter nakedWord shows the word had marks. gotcha() was
                // already stripped from the selection, so every gotcha() here comes from these
                // replacements.
                string markedWord = NewWord;

                markedWord = markedWord.Replace('ְ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֱ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֱ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֲ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֳ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ִ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֵ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֶ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ַ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ָ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֹ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ֻ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ּ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ׁ'.ToString(), C.V.gotcha());
                markedWord = markedWord.Replace('ׂ'.ToString(), C.V.gotcha());


                string nakedWord = markedWord.Replace(C.V.gotcha(), C.V.emptystring());
                // Words that become empty once these quotation marks, maqaf and similar signs are
                // removed take the empty branch and are skipped. The empty tail word from a
                // selection like "ab" also ends here.
                if (nakedWord.Replace(C.V.rightsinglequotationmark(), C.V.emptystring()).Replace(C.V.rightsinglequotationmarkalt(), C.V.emptystring()).Replace(C.V.rightdblquotationmark(), C.V.emptystring()).Replace(C.V.rightdblquotationmarkalt(), C.V.emptystring()).Replace(C.V.lefttriangularquotationmark(), C.V.emptystring()).Replace(C.V.leftdblquotationmark(), C.V.emptystring()).Replace(C.V.righttriangularquotationmark(), C.V.emptystring()).Replace(C.V.leftsinglequotationmark(), C.V.emptystring()).Replace(C.V.righttriangularquotationmarkbelow(), C.V.emptystring()).Replace(C.V.righttriangularquotationmarkabove(), C.V.emptystring()).Replace(C.V.lefttriangularquotationmarkabove(), C.V.emptystring()).Replace(C.V.lefttriangularquotationmarkbelow(), C.V.emptystring()).Replace(C.V.exclamationmarkabove(), C.V.emptystring()).Replace(C.V.questionmarkabove(), C.V.emptystring()).Replace(C.V.exclamationmarkbelow(), C.V.emptystring()).Replace(C.V.questionmarkbelow(), C.V.emptystring()).Replace(C.V.rightragedquotationmark(), C.V.emptystring()).Replace(C.V.leftdblquotationmarkbelow(), C.V.emptystring()).Replace(C.V.leftsinglequotationmarkbelow(), C.V.emptystring()).Replace(C.V.dblprimemark(), C.V.emptystring()).Replace(C.V.lowleftsinglequotationmark(), C.V.emptystring()).Replace(C.V.lowleftdblquotationmark(), C.V.emptystring()).Replace(C.V.lowlefttriangularquotationmark(), C.V.emptystring()).Replace(C.V.lowrightsingletriangularquotationmark(), C.V.emptystring()).Replace(C.V.lowrightdbltriangularquotationmark(), C.V.emptystring()).Replace(C.V.lowrighttriangularquotationmark(), C.V.emptystring()).Replace(C.V.HebrewMarkMaqaf(), C.V.emptystring()) == C.V.emptystring()) {}
                


                else
                {
                    // A word with no marks is skipped, so only marked forms are ever recorded.
                    if (nakedWord.Length == markedWord.Length) continue; 
                    // The first letter of the word selects both the file and the structure element
                    // whose first attribute equals that letter.
                    var firstLetter = NewWord.First();
                    var docpath = this.LetterFilePath(firstLetter.ToString());


                    // DTDs are parsed, but with XmlResolver null no external resource is fetched
                    // to resolve them.
                    var settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Parse;
                    settings.XmlResolver = null;
                    XmlReader reader = XmlReader.Create(docpath,settings );
                    reader.MoveToContent();
                    // no and i2 are fields reset for each word. i2 ends as the position of the
                    // matching key among the math elements read inside the letter's structure, and
                    // is used when the form is written.
                    no = 0;
                    i2 = 0;
                    bool isNewForm = true;
                    bool foundKey = false;
                    // The nested reads go to the letter's structure, then to the math element
                    // whose first attribute equals nakedWord, then through that key's szAtt forms.
                    // The scan stops at the first match at each level.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == C.V.structure())
                        {
                            if (reader.GetAttribute(0) == firstLetter.ToString())
                            {
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == C.V.math())
                                    {
                                        if (reader.GetAttribute(0) == nakedWord)
                                        {
                                            foundKey = true;
                                            while (reader.Read())
                                            {
                                                // ReadElementString returns the form's text and
                                                // moves the reader past it. A form equal to NewWord
                                                // means the word is already stored, so nothing is
                                                // written.
                                                if (reader.NodeType == XmlNodeType.Element &&
                                                    reader.Name == C.V.szAtt())
                                                    if (NewWord == reader.ReadElementString())
                                                    {
                                                        isNewForm = false; //not a new item
                                                        no = 0;
                                                        i2 = 0;
                                                        break;
                                                    }
                                                // The next math element ends the matched key's forms
                                                // without a match.
                                                if (reader.NodeType == XmlNodeType.Element &&
                                                    reader.Name == C.V.math())
                                                {
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                       else { if (isNewForm) i2 += 1; }
                                        
                                    }
                                }
                                break;
                            }
                            else { if (isNewForm) no += 1; }
                            
                        }
                    }
                    // The reader is closed before the file is loaded as a DOM and saved again.
                    reader.Close();
                    // Only an unseen form is written. If its key exists, foundKey is true and i2
                    // locates that key.
                    if (isNewForm)
                    {
                        counter += 1;

                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(docpath);
                        // A new key element carries nakedWord in its ipd() attribute. The form
                        // carries down() set to falsestring() and holds the marked word as its
                        // text.
                        System.Xml.XmlElement newKeyElement = doc.CreateElement(C.V.math());
                        System.Xml.XmlElement formElement = doc.CreateElement(C.V.szAtt());
                        newKeyElement.SetAttribute(C.V.ipd(), nakedWord);
                        formElement.SetAttribute(C.V.down(), C.V.falsestring());
                        formElement.InnerText = NewWord;
                        XmlNodeList structurelist; 
                        structurelist = doc.GetElementsByTagName(C.V.structure());
                        XmlNode structureparent; 
                        // The first structure element in the file serves as the parent for the key
                        // elements.
                        structureparent = structurelist.Item(0);
                        // An existing key gets the new form as its first child. Otherwise a new
                        // key holding the form is placed first under the parent, so the newest
                        // entries come first.
                        if (foundKey)
                        {
                            XmlNodeList keyElements; 
                            keyElements = structureparent.ChildNodes;
                            XmlNode keyElement; 
                            keyElement = keyElements.Item(i2);
                            keyElement.PrependChild(formElement);
                        }
                        else
                        {
                            newKeyElement.AppendChild(formElement);
                            structureparent.PrependChild(newKeyElement);
                        }

                        // Saving after each added form means the next word's reader sees it, so a
                        // form repeated later in the same selection is found and not added twice.
                        doc.Save(docpath); ;
                    }
                }
                
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // The message is edthis() followed by the number of added forms.
            System.Windows.Forms.MessageBox.Show(C.V.edthis() + counter.ToString());
            this.LoadWordList(true, 0);
           
        }

        /// <summary>
        /// Deletes the form chosen in pv from the key shown in py, after the user confirms with OK.
        /// </summary>
        private void Button4_Click(object sender, EventArgs e)
        {
            // Only a form chosen in pv can be deleted.
            if (this.pv.Items.Count != 0 && this.pv.SelectedIndex >= 0)
            {
                DialogResult answer = System.Windows.Forms.MessageBox.Show(C.V.confirmdelete(), C.V.warning(), MessageBoxButtons.OKCancel);
                string key; 
                key = this.py.Text;
                // The key's first character selects the letter file, as in
                // ButtonTestWholeMac_Click.
                var firstLetter = key.First();

                if (answer == DialogResult.OK)
                {

                    int i;
                    i = -1;
                    var docpath = this.LetterFilePath(firstLetter.ToString());
                    var settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Parse;
                    settings.XmlResolver = null;
                    XmlReader reader = XmlReader.Create(docpath, settings);
                    reader.MoveToContent();
                    while (reader.Read()) { if (reader.NodeType == XmlNodeType.Element && reader.Name == C.V.math()) { i += 1; if (reader.GetAttribute(0) == key) break; } }

                    reader.Close();

                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(docpath);
                    XmlNodeList structurelist; 
                    structurelist = doc.GetElementsByTagName(C.V.structure());
                    XmlNode structureparent; 
                    structureparent = structurelist.Item(0);
                    XmlNodeList keyElements; 
                    keyElements = structureparent.ChildNodes;
                    XmlNode keyElement; 
                    // The first node matching the path built from key by WordHelper.NormalizeWord
                    // is the key element whose forms pv lists.
                    keyElement = doc.SelectNodes(C.V.badpath()+WordHelper.NormalizeWord(key) + C.V.subject())[0];
                    XmlNodeList formElements; 
                    formElements = keyElement.ChildNodes;
                    // Each child whose text equals the chosen pv entry is handled. When pv lists
                    // just one form, the whole key element is removed from the parent; otherwise
                    // only that form is removed.
                    foreach (XmlNode node in formElements){if (node.InnerText == this.pv.Items[this.pv.SelectedIndex].ToString()){if ( this.pv.Items.Count == 1){structureparent.RemoveChild(keyElement);} else {keyElement.RemoveChild(node);}}}
                    doc.Save(docpath);
                    // op and ol are emptied before LoadWordList refills the lists from the changed
                    // file.
                    this.op.Items.Clear();
                    this.ol.Items.Clear();
                    this.LoadWordList(true,0);
                }
            }
        }

        /// <summary>
        /// Moves the form chosen in pv to the first place under its key, so forms A, B, C with C
        /// chosen (index 2) become C, A, B.
        /// </summary>
        private void Button6_Click(object sender, EventArgs e) //Makesel,ael (Up button)
        {
            string selectedForm;
            selectedForm = this.pv.Text;
            string key;
            key = this.py.Text;
            int selectedIndex;
            selectedIndex=this.pv.SelectedIndex;
            // With no form chosen there is nothing to move.
            if (selectedIndex < 0) return;
            var firstLetter = this.py.Text.First();
            
            int i; // object's index
            i = -1;
            var docpath = this.LetterFilePath(firstLetter.ToString());
            
            
            var settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(docpath, settings);
            reader.MoveToContent();
            // i ends as the zero-based count of math elements, in document order, up to the first
            // one whose first attribute equals key.
            while (reader.Read()) { if (reader.NodeType == XmlNodeType.Element && reader.Name == C.V.math()) { i += 1; if (reader.GetAttribute(0) == key) break; } }

            reader.Close();

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(docpath);
            XmlNodeList structurelist; 
            structurelist = doc.GetElementsByTagName(C.V.structure());
            XmlNode structureparent; 
            structureparent = structurelist.Item(0);
            XmlNodeList keyElements; 
            keyElements = structureparent.ChildNodes;
            XmlNode keyElement;
            // i is used as a position among the parent's child nodes, and pv.SelectedIndex as a
            // position among the key's child nodes. Both work only when those lists follow the
            // same order as the file.
            keyElement = keyElements.Item(i);
            XmlNodeList formElements;
            formElements = keyElement.ChildNodes;
            XmlNode selectedFormElement;
            selectedFormElement = formElements.Item(this.pv.SelectedIndex);
            // The form is removed and then prepended, so its former neighbours keep their relative
            // order.
            keyElement.RemoveChild(selectedFormElement);
            keyElement.PrependChild(selectedFormElement);
            doc.Save(docpath);
            this.op.Items.Clear();
            this.ol.Items.Clear();
            
            this.LoadWordList(true,0);
            
            
        }

        /// <summary>
        /// Opens a modeless HerfDotSettings window. Each click creates a new one.
        /// </summary>
        private void Button7_Click(object sender, EventArgs e)
        {
            HerfDotSettings settingsForm;
            settingsForm = new HerfDotSettings();
            settingsForm.Show();
        }

        /// <summary>
        /// Replaces every match of the key in py with the form chosen in pv, using Word's Find
        /// going forward without wrapping.
        /// </summary>
        private void Button5_Click(object sender, EventArgs e) //The replacement button
        {
            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;
            theSelection.Find.Text = this.py.Text;
            theSelection.Find.Replacement.Text = this.pv.Text;
            theSelection.Find.Forward = true;
            theSelection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            // Runs only when a form is chosen in pv, so the key is never replaced by an empty
            // pv.Text.
            if (this.pv.SelectedIndex >= 0)
                theSelection.Find.Execute(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, WdReplace.wdReplaceAll, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Deletes from the selection every character listed between the brackets. These are the
        /// same characters that ButtonTestWholeMac_Click swaps for gotcha().
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;
            theSelection.Find.ClearFormatting();
            // Inside square brackets with MatchWildcards on, Word matches any one listed
            // character.
            theSelection.Find.Text = C.V.OpenSquareBracket() + 'ְ'.ToString() + 'ֱ'.ToString() + 'ֱ'.ToString() + 'ֲ'.ToString() + 'ֳ'.ToString() + 'ִ'.ToString() + 'ֵ'.ToString() + 'ֶ'.ToString() + 'ַ'.ToString() + 'ָ'.ToString() + 'ֹ'.ToString() + 'ֻ'.ToString() + 'ּ'.ToString() + 'ׁ'.ToString() + 'ׂ'.ToString() + C.V.CloseSquareBracket();
            theSelection.Find.Replacement.Text = C.V.emptystring();
            theSelection.Find.Forward = true;
            theSelection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            // Wildcards are needed for the bracket list to act as a character set rather than
            // literal text.
            theSelection.Find.MatchWildcards = true;
            theSelection.Find.Execute(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, WdReplace.wdReplaceAll, Type.Missing, Type.Missing, Type.Missing, Type.Missing);


        }

        /// <summary>
        /// Makes two replace-all passes over the selection and then returns focus to pv. The first
        /// deletes the bracketed code points 1469 and 1425 through 1454.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;
            theSelection.Find.ClearFormatting();
            theSelection.Find.Text = C.V.OpenSquareBracket() + char.ConvertFromUtf32(1469) + char.ConvertFromUtf32(1425) + char.ConvertFromUtf32(1426) + char.ConvertFromUtf32(1427) + char.ConvertFromUtf32(1428) + char.ConvertFromUtf32(1429) + char.ConvertFromUtf32(1430) + char.ConvertFromUtf32(1431) + char.ConvertFromUtf32(1432) + char.ConvertFromUtf32(1433) + char.ConvertFromUtf32(1448) + char.ConvertFromUtf32(1434) + char.ConvertFromUtf32(1435) + char.ConvertFromUtf32(1441) + char.ConvertFromUtf32(1439) + char.ConvertFromUtf32(1440) + char.ConvertFromUtf32(1436) + char.ConvertFromUtf32(1438) + char.ConvertFromUtf32(1443) + char.ConvertFromUtf32(1445) + char.ConvertFromUtf32(1444) + char.ConvertFromUtf32(1447) + char.ConvertFromUtf32(1449) + char.ConvertFromUtf32(1446) + char.ConvertFromUtf32(1450) + char.ConvertFromUtf32(1437) + char.ConvertFromUtf32(1442) + char.ConvertFromUtf32(1451) + char.ConvertFromUtf32(1452) + char.ConvertFromUtf32(1453) + char.ConvertFromUtf32(1454) + C.V.CloseSquareBracket();
            theSelection.Find.Replacement.Text = C.V.emptystring();
            theSelection.Find.Forward = true;
            theSelection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            theSelection.Find.MatchWildcards = true;
            theSelection.Find.Execute(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, WdReplace.wdReplaceAll, Type.Missing, Type.Missing, Type.Missing, Type.Missing); //Hebrew trops
            theSelection.Find.ClearFormatting();
            // MatchWildcards is still on from the first pass, so reverseddot() is read as a
            // wildcard pattern.
            theSelection.Find.Text = C.V.reverseddot();
            theSelection.Find.Replacement.Text = C.V.emptystring();
            theSelection.Find.Forward = true;
            theSelection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            theSelection.Find.MatchWildcards = true;
            theSelection.Find.Execute(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, WdReplace.wdReplaceAll, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            pv.Focus();
        }

        /// <summary>
        /// Deletes the bracketed code points, which are the set the button13 to button24 handlers
        /// type and that move_back_Click steps over. It then replaces each aleph() with dot() and
        /// returns focus to pv.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;
            theSelection.Find.ClearFormatting();
            theSelection.Find.Text = C.V.OpenSquareBracket() + char.ConvertFromUtf32(1456) + char.ConvertFromUtf32(1457) + char.ConvertFromUtf32(1457) + char.ConvertFromUtf32(1458) + char.ConvertFromUtf32(1459) + char.ConvertFromUtf32(1460) + char.ConvertFromUtf32(1461) + char.ConvertFromUtf32(1462) + char.ConvertFromUtf32(1463) + char.ConvertFromUtf32(1464) + char.ConvertFromUtf32(1465) + char.ConvertFromUtf32(1467) + char.ConvertFromUtf32(1468) + char.ConvertFromUtf32(1473) + char.ConvertFromUtf32(1474) + C.V.CloseSquareBracket();
            theSelection.Find.Replacement.Text = C.V.emptystring();
            theSelection.Find.Forward = true;
            theSelection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            theSelection.Find.MatchWildcards = true;
            theSelection.Find.Execute(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, WdReplace.wdReplaceAll, Type.Missing, Type.Missing, Type.Missing, Type.Missing);//Hebrew vowels
            theSelection.Find.ClearFormatting();
            theSelection.Find.Text = C.V.aleph();
            theSelection.Find.Replacement.Text = C.V.dot();
            theSelection.Find.Forward = true;
            theSelection.Find.Wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindStop;
            theSelection.Find.MatchWildcards = true;
            theSelection.Find.Execute(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, WdReplace.wdReplaceAll, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            pv.Focus();

        }

        /// <summary>
        /// Builds an AcrSkip and keeps no reference to it, so anything it does happens in its
        /// constructor.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {

            AcrSkip acronymSkipper;
            acronymSkipper = new AcrSkip();

        }



        private void button10_Click(object sender, EventArgs e)
        {
            // Each click switches tc between shown and hidden.
            if (tc.Visible) {tc.Visible = false;}else tc.Visible = true;
        }

        /// <summary>
        /// This handler and the ones after it, through button24_Click, each type one fixed code
        /// point into ov at the caret. The code point replaces any text selected there.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {ov.SelectedText = char.ConvertFromUtf32(1456);
        
        }

        private void button12_Click(object sender, EventArgs e)
        {ov.SelectedText = char.ConvertFromUtf32(1457);
        
        }

        private void button15_Click(object sender, EventArgs e)
        {ov.SelectedText = char.ConvertFromUtf32(1458);
        
        }

        private void button14_Click(object sender, EventArgs e)
        {ov.SelectedText = char.ConvertFromUtf32(1459);
        
        }

        private void button17_Click(object sender, EventArgs e)
        {
            ov.SelectedText = char.ConvertFromUtf32(1460);
        }

        private void button16_Click(object sender, EventArgs e)
        {
            ov.SelectedText = char.ConvertFromUtf32(1461);
        }

        private void button19_Click(object sender, EventArgs e)
        {
            ov.SelectedText = char.ConvertFromUtf32(1462);
        }

        private void button18_Click(object sender, EventArgs e)
        {
             ov.SelectedText = char.ConvertFromUtf32(1463);
        }

        private void button21_Click(object sender, EventArgs e)
        {
            ov.SelectedText = char.ConvertFromUtf32(1464);
        }

        private void button20_Click(object sender, EventArgs e)
        {
             ov.SelectedText = char.ConvertFromUtf32(1465);
        }

        private void button23_Click(object sender, EventArgs e)
        {
            ov.SelectedText = char.ConvertFromUtf32(1467);
        }

        private void button22_Click(object sender, EventArgs e)
        {
               ov.SelectedText = char.ConvertFromUtf32(1468);
        }

        private void button25_Click(object sender, EventArgs e)
        {
            ov.SelectedText = char.ConvertFromUtf32(1473);
        }

        private void button24_Click(object sender, EventArgs e)
        {
        ov.SelectedText = char.ConvertFromUtf32(1474);
        }

       /// <summary>
       /// Moves the Word selection forward with WordHelper.SelectNextWord(false, 0, true). It shows
       /// the new selection in qc, resets oe to its first character, shows that character in qi and
       /// moves focus to qf.
       /// </summary>
       private void comment_Click(object sender, EventArgs e)
        {
            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;  
            
            WordHelper.SelectNextWord(false, 0, true);
            qc.Text = theSelection.Text;
            oe=0;
            qi.Text = theSelection.Text.ToArray()[oe].ToString();
            qf.Select();
        }


        /// <summary>
        /// Moves the Word selection back with WordHelper.SelectPreviousWord(false, 0, true), shows
        /// it in qc, resets oe to 0 and moves focus to qf.
        /// </summary>
        private void decomment_Click(object sender, EventArgs e)
        {
            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;
            WordHelper.SelectPreviousWord(false, 0, true);
            qc.Text = theSelection.Text;
            oe = 0;
            qf.Select();
        }

        /// <summary>
        /// This handler and the ones after it, through button46_Click, each pass their own fixed
        /// value to combinator.
        /// </summary>
        private void button30_Click(object sender, EventArgs e)
        {
            combinator(192);
        }

        private void button31_Click(object sender, EventArgs e)
        {
            combinator(193);
        }

        private void button32_Click(object sender, EventArgs e)
        {
            combinator(194);
        }

        private void button33_Click(object sender, EventArgs e)
        {
            combinator(195);
        }

        private void button34_Click(object sender, EventArgs e)
        {
            combinator(196);
        }

        private void button35_Click(object sender, EventArgs e)
        {
            combinator(197);
        }

        private void button36_Click(object sender, EventArgs e)
        {
            combinator(198);
        }

        private void button37_Click(object sender, EventArgs e)
        {
            combinator(199);
        }

        private void button38_Click(object sender, EventArgs e)
        {
            combinator(200);
        }

        private void button39_Click(object sender, EventArgs e)
        {
            combinator(201);
        }

        private void button41_Click(object sender, EventArgs e)
        {
            combinator(203);
        }

        private void button42_Click(object sender, EventArgs e)
        {
            combinator(204);
        }

        private void button45_Click(object sender, EventArgs e)
        {
            combinator(209);
        }

        private void button46_Click(object sender, EventArgs e)
        {
            combinator(210);
        }



        

        /// <summary>
        /// Steps oe back one character in the current Word selection, or two when the character it
        /// lands on is one of the listed code points. The character at oe is then shown in qi. For
        /// example, with oe at 3 and a listed code point at index 2, oe becomes 1 and qi shows
        /// character 1.
        /// </summary>
        private void move_back_Click(object sender, EventArgs e)
        {

            Selection theSelection;
            theSelection = Globals.ThisAddIn.Application.Selection;
            // At 0, oe does not move, and only qc is refreshed.
            if (oe > 0)
            {
                oe -= 1;
                if ((theSelection.Text.ToArray()[oe] == 1456 || theSelection.Text.ToArray()[oe] == 1457 ||
                     theSelection.Text.ToArray()[oe] == 1458 || theSelection.Text.ToArray()[oe] == 1459 ||
                     theSelection.Text.ToArray()[oe] == 1460 || theSelection.Text.ToArray()[oe] == 1461 ||
                     theSelection.Text.ToArray()[oe] == 1462 || theSelection.Text.ToArray()[oe] == 1463 ||
                     theSelection.Text.ToArray()[oe] == 1464 || theSelection.Text.ToArray()[oe] == 1467 || theSelection.Text.ToArray()[oe] == 1468 ||
                     theSelection.Text.ToArray()[oe] == 1465 || theSelection.Text.ToArray()[oe] == 1473 || theSelection.Text.ToArray()[oe] == 1474))
                    oe -= 1; qi.Text = theSelection.Text.ToArray()[oe].ToString();
            }
            // qc is refreshed from the Word selection and focus returns to qf whether or not oe
            // moved.
            qc.Text = theSelection.Text;
            qf.Select();

        }
    }
}
