/*
 * Reads and writes an XML dictionary of word forms for the word selected in Word, and fills the
 * control's op and ol lists from it. LookUpAfterPrefix strips a prefix from the cleaned selection
 * and streams ns or nt with XmlReader. It finds the group whose first attribute is the stripped
 * word's first letter, then the entry whose key equals the word, recording their positions in
 * oo.TabIndex and oq.TabIndex and listing each form. SaveEntry loads ns as an XmlDocument and
 * picks a group from the selection's first character. It then prepends a new entry (when nw is
 * true) or edits the entry at oq.TabIndex, saves the file and writes the form into the selection.
 * The existing-entry path needs a prior lookup on the same file to have set oq.TabIndex.
 */
namespace evvotra
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Office.Interop.Word;

    public partial class EvvotraControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stores a form for the selected word in the ns file. key is the entry key, form the form
        /// text and category its category. With add true the form element is added; with add false
        /// only the entry's Bw attribute is set. nw picks a new entry over the existing one at
        /// oq.TabIndex.
        /// </summary>
        private void SaveEntry(string key, string form, string category, bool add)
        {
            // The selection supplies the group letter here and is overwritten with form once the
            // file is saved.
            Selection selection = Globals.ThisAddIn.Application.Selection;
            // This is the same replacement LookUpAfterPrefix applies to the word, so a stored key
            // compares equal to the word that lookup builds from the selection.
            key = key.Replace(ia.ic.aO(), ia.ic.e());
            XmlDocument dictionary = new XmlDocument();
            // With no resolver, external references in the file are not fetched while loading.
            dictionary.XmlResolver = null;
            // First() throws InvalidOperationException on empty text, so the selection must hold
            // at least one character.
            char firstLetter = selection.Text.First();
            int groupIndex = 0;
            // The selection's first character picks the letter group by position. A character
            // matching none of the values leaves groupIndex at 0, so the entry goes into the first
            // group.
            if (firstLetter.ToString() == ia.ic.BX()) groupIndex = 0;
            else if (firstLetter.ToString() == ia.ic.Bx()) groupIndex = 1;
            else if (firstLetter.ToString() == ia.ic.BY()) groupIndex = 2;
            else if (firstLetter.ToString() == ia.ic.By()) groupIndex = 3;
            else if (firstLetter.ToString() == ia.ic.aw()) groupIndex = 4;
            else if (firstLetter.ToString() == ia.ic.av()) groupIndex = 5;
            else if (firstLetter.ToString() == ia.ic.BZ()) groupIndex = 6;
            else if (firstLetter.ToString() == ia.ic.aX()) groupIndex = 7;
            else if (firstLetter.ToString() == ia.ic.Bz()) groupIndex = 8;
            else if (firstLetter.ToString() == ia.ic.bA()) groupIndex = 9;
            else if (firstLetter.ToString() == ia.ic.ba()) groupIndex = 10;
            else if (firstLetter.ToString() == ia.ic.bB()) groupIndex = 11;
            else if (firstLetter.ToString() == ia.ic.bb()) groupIndex = 12;
            else if (firstLetter.ToString() == ia.ic.bC()) groupIndex = 13;
            else if (firstLetter.ToString() == ia.ic.bc()) groupIndex = 14;
            else if (firstLetter.ToString() == ia.ic.bD()) groupIndex = 15;
            else if (firstLetter.ToString() == ia.ic.bd()) groupIndex = 16;
            else if (firstLetter.ToString() == ia.ic.bE()) groupIndex = 17;
            else if (firstLetter.ToString() == ia.ic.be()) groupIndex = 18;
            else if (firstLetter.ToString() == ia.ic.bF()) groupIndex = 19;
            else if (firstLetter.ToString() == ia.ic.aW()) groupIndex = 20;
            else if (firstLetter.ToString() == ia.ic.bf()) groupIndex = 21;
            // The whole file is loaded so the tree can be edited in memory and written back over
            // ns by Save.
            dictionary.Load(ns);
            // Both elements are built before the branch, but each branch attaches only what it
            // uses; with add false, formElement is never attached and is discarded.
            XmlElement entryElement = dictionary.CreateElement(ia.ic.G());
            XmlElement formElement = dictionary.CreateElement(ia.ic.F());
            entryElement.SetAttribute(ia.ic.aY(), key);
            formElement.SetAttribute(ia.ic.g(), category);
            formElement.InnerText = form;
            // GetElementsByTagName returns the group elements in document order, so groupIndex
            // counts groups from the start of the file.
            XmlNodeList groups = dictionary.GetElementsByTagName(ia.ic.f());
            // The file must hold at least groupIndex + 1 group elements; with fewer, the indexer
            // returns null and the insert below fails.
            System.Xml.XmlNode group = groups[groupIndex];
            // The first else belongs to the inner if (nw) and the second to the outer if (add !=
            // false), giving four cases: new entry with form, form on existing entry, new entry
            // without form, attribute on existing entry.
            if (add != false) if (nw)
                {
                    group = groups[groupIndex];
                    entryElement.SetAttribute(ia.ic.Bw(), ia.ic.ac());
                    entryElement.AppendChild(formElement);
                    // Prepending puts the new entry first in its group and shifts every existing
                    // entry one position later, so an index stored earlier in oq.TabIndex no
                    // longer points at the same entry.
                    group.PrependChild(entryElement);
                }
                else
                {
                    // ChildNodes counts every child node, not just entries. XmlDocument drops
                    // insignificant whitespace by default, so for a group holding only entry
                    // elements this index matches the entry count LookUpAfterPrefix stores in
                    // oq.TabIndex.
                    XmlNodeList entries = group.ChildNodes;
                    System.Xml.XmlNode existingEntry = entries[oq.TabIndex];
                    // The form becomes the first child of the existing entry, ahead of the forms
                    // it already had.
                    existingEntry.PrependChild(formElement);
                }
            else
            {
                if (nw)
                {
                    group = groups[groupIndex];
                    entryElement.SetAttribute(ia.ic.Bw(), ia.ic.H());
                    // Without add the new entry gets no form child, only its key and the Bw value.
                    group.PrependChild(entryElement);
                }
                else
                {
                    XmlNodeList entries = group.ChildNodes;
                    System.Xml.XmlNode existingEntry = entries[oq.TabIndex];
                    // SetAttribute also adds Bw to an entry that was stored without it.
                    ((XmlElement)existingEntry).SetAttribute(ia.ic.Bw(), ia.ic.H());
                }
            }
            dictionary.Save(ns);
            // Assigning selection.Text replaces the selected text in the document with the saved
            // form.
            selection.Text = form;
            oz.Text = ia.ic.e();
            // PerformClick raises oo's Click event, running whatever handler is attached to it.
            oo.PerformClick();
        }

        /// <summary>
        /// Looks up the stored forms for the selected word once the prefix is stripped. Reads ns
        /// when original is true and nt otherwise, and fills op and ol with forms whose category box is
        /// ticked.
        /// </summary>
        private void LookUpAfterPrefix(string prefix, bool original)
        {
            Selection selection = Globals.ThisAddIn.Application.Selection;
            // The letters come from the cleaned word, while the length guard below measures the
            // raw selection text.
            string word = WordHelper.CleanWord(selection.Text);
            // A selection no longer than the prefix reads no file and leaves the lists untouched.
            if (selection.Text.Count() > prefix.Length)
            {
                word = word.Replace(ia.ic.aO(), ia.ic.e());
                var letters = word.ToArray();
                int letterCount = word.Count();
                var prefixLetters = prefix.ToArray();
                bool firstLetterMatches = false;
                bool twoLetterPrefixMatches = false;
                // & evaluates both sides. A one-character prefix matches on the first letter alone;
                // longer prefixes need sk ticked. twoLetterPrefixMatches covers an exact
                // two-character prefix match.
                if (word.First() == prefix.First() & (prefix.Count() == 1 || sk.Checked)) firstLetterMatches = true;
                // Because prefix.Count() == 2 is part of the test, prefixes of three or more
                // characters can only pass through firstLetterMatches.
                if (prefix.Count() > 1)
                    if (prefixLetters[0] == letters[0] && prefixLetters[1] == letters[1] && prefix.Count() == 2) twoLetterPrefixMatches = true;
                // When neither flag is set, the method ends without reading any file.
                if (firstLetterMatches | twoLetterPrefixMatches)
                {
                    // The word is rebuilt from letters, which still hold the cleaned word after
                    // the replacement above.
                    word = ia.ic.e();
                    // Drops the first WordHelper.NormalizeWord(prefix).Count() characters. For
                    // example, with letterCount = 5 and a prefix of length 2 it keeps
                    // letters[2]..letters[4], three characters. A prefix at least as long as the
                    // text leaves word empty.
                    for (int index = 0; index < letterCount - WordHelper.NormalizeWord(prefix).Count(); index++) word += letters[index + WordHelper.NormalizeWord(prefix).Count()];
                    // DTDs are parsed, but with XmlResolver null any external resource they name
                    // is not fetched.
                    var readerSettings = new XmlReaderSettings
                    {
                        DtdProcessing = DtdProcessing.Parse,
                        XmlResolver = null
                    };
                    XmlReader reader;
                    // original true reads ns, the file SaveEntry writes, while false reads nt.
                    if (original) reader = XmlReader.Create(ns, readerSettings); else reader = XmlReader.Create(nt, readerSettings);
                    reader.MoveToContent();
                    // When the stripped word is empty, groupLetter keeps this fixed character, so
                    // only a group whose first attribute equals it is searched.
                    char groupLetter = '\u05B0';
                    if (word != ia.ic.e()) groupLetter = word.First();
                    // no counts group elements and i2 counts entry elements; both are reset here
                    // so their values at a match are positions counted from zero.
                    no = 0;
                    i2 = 0;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.f())
                        {
                            // A group is matched on its first attribute; GetAttribute(0) throws
                            // ArgumentOutOfRangeException on an element with no attributes.
                            if (reader.GetAttribute(0) == groupLetter.ToString())
                            {
                                // This loop reads on to the end of the document, so once it
                                // returns the outer loop has nothing left to read.
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.G())
                                    {
                                        // The entry's first attribute holds its key, which must
                                        // equal the stripped word exactly.
                                        if (reader.GetAttribute(0) == word)
                                        {
                                            // Example: a key found as the third entry after its
                                            // group starts gives i2 = 2; SaveEntry then uses
                                            // oq.TabIndex = 2 to index group.ChildNodes.
                                            oo.TabIndex = no;
                                            oq.TabIndex = i2;
                                            // Reads the matched entry's forms until a node
                                            // carrying the entry tag name comes up.
                                            while (reader.Read())
                                            {
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == ia.ic.F())
                                                {
                                                    string form = ia.ic.e();
                                                    // The form element's first attribute is its
                                                    // category, compared below with the category
                                                    // strings.
                                                    string category = reader.GetAttribute(0);
                                                    // The Dj attribute supplies the form only for ns
                                                    // with sk ticked and more than one attribute.
                                                    // Otherwise ReadElementString takes the text and
                                                    // leaves the reader on the node after the form's end
                                                    // tag.
                                                    if (sk.Checked && reader.AttributeCount > 1 && original) form = reader.GetAttribute(ia.ic.Dj());
                                                    else form = ia.ic.e().Insert(0, reader.ReadElementString());
                                                    // For nt every form is listed under the DK label
                                                    // whatever its category; the category checks below
                                                    // can then list the same form a second time.
                                                    if (original == false)
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            // In the branches without sk, each op item is paired
                                                            // with one ol label added at the same index, keeping
                                                            // the two lists aligned.
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.DK());
                                                        }
                                                    // Each category string is gated by its own check box
                                                    // and label; a form whose category matches none, or
                                                    // whose box is clear, adds nothing here.
                                                    if (category == ia.ic.H() && pg.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.u());
                                                        }
                                                    }
                                                    else if (category == ia.ic.h() && ph.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.t());
                                                        }
                                                    }
                                                    else if (category == ia.ic.I() && pi.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.s());
                                                        }
                                                    }
                                                    else if (category == ia.ic.i() && pk.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.r());
                                                        }
                                                    }
                                                    else if (category == ia.ic.J() && pl.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.Dk());
                                                        }
                                                    }
                                                    else if (category == ia.ic.j() && pm.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.p());
                                                        }
                                                    }
                                                    else if (category == ia.ic.k() && pj.Checked == true)
                                                    {
                                                        // Both the k and L categories are gated by the same
                                                        // pj check box.
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.Dv());
                                                        }
                                                    }
                                                    else if (category == ia.ic.L() && pj.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), form.ToArray(), form, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + form);
                                                            ol.Items.Add(ia.ic.DW());
                                                        }
                                                    }
                                                }
                                                // The name is tested after every node, including the
                                                // node ReadElementString left the reader on, so
                                                // reaching the entry's end tag ends the form scan.
                                                if (reader.Name == ia.ic.G())
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // i2 rises for every entry element read after the matching
                                        // group begins, whether or not its key matched.
                                        i2 = i2 + 1;
                                    }
                                }
                            }
                            // no rises once for each group element the outer loop meets.
                            no = no + 1;
                        }
                    }
                    // Close releases the file handle; it is not reached if reading throws.
                    reader.Close();
                }
            }
        }
    }
}
