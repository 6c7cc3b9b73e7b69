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
            Selection nz = Globals.ThisAddIn.Application.Selection;
            key = key.Replace(ia.ic.aO(), ia.ic.e());
            XmlDocument xmloc = new XmlDocument();
            xmloc.XmlResolver = null;
            // First() throws InvalidOperationException when the selection text is empty, so a
            // selection must exist before this runs.
            char taydis = nz.Text.First();
            int sarteder = 0;
            // The selection's first character picks the letter group by position. A character
            // matching none of the values leaves sarteder at 0, so the entry goes into the first
            // group.
            if (taydis.ToString() == ia.ic.BX()) sarteder = 0;
            else if (taydis.ToString() == ia.ic.Bx()) sarteder = 1;
            else if (taydis.ToString() == ia.ic.BY()) sarteder = 2;
            else if (taydis.ToString() == ia.ic.By()) sarteder = 3;
            else if (taydis.ToString() == ia.ic.aw()) sarteder = 4;
            else if (taydis.ToString() == ia.ic.av()) sarteder = 5;
            else if (taydis.ToString() == ia.ic.BZ()) sarteder = 6;
            else if (taydis.ToString() == ia.ic.aX()) sarteder = 7;
            else if (taydis.ToString() == ia.ic.Bz()) sarteder = 8;
            else if (taydis.ToString() == ia.ic.bA()) sarteder = 9;
            else if (taydis.ToString() == ia.ic.ba()) sarteder = 10;
            else if (taydis.ToString() == ia.ic.bB()) sarteder = 11;
            else if (taydis.ToString() == ia.ic.bb()) sarteder = 12;
            else if (taydis.ToString() == ia.ic.bC()) sarteder = 13;
            else if (taydis.ToString() == ia.ic.bc()) sarteder = 14;
            else if (taydis.ToString() == ia.ic.bD()) sarteder = 15;
            else if (taydis.ToString() == ia.ic.bd()) sarteder = 16;
            else if (taydis.ToString() == ia.ic.bE()) sarteder = 17;
            else if (taydis.ToString() == ia.ic.be()) sarteder = 18;
            else if (taydis.ToString() == ia.ic.bF()) sarteder = 19;
            else if (taydis.ToString() == ia.ic.aW()) sarteder = 20;
            else if (taydis.ToString() == ia.ic.bf()) sarteder = 21;
            xmloc.Load(ns);
            XmlElement mbnm = xmloc.CreateElement(ia.ic.G());
            XmlElement cv = xmloc.CreateElement(ia.ic.F());
            mbnm.SetAttribute(ia.ic.aY(), key);
            cv.SetAttribute(ia.ic.g(), category);
            cv.InnerText = form;
            XmlNodeList xl = xmloc.GetElementsByTagName(ia.ic.f());
            // The file must hold at least sarteder + 1 group elements; with fewer, the indexer
            // returns null and the insert below fails.
            System.Xml.XmlNode nloc = xl[sarteder];
            if (add != false) if (nw)
                {
                    nloc = xl[sarteder];
                    mbnm.SetAttribute(ia.ic.Bw(), ia.ic.ac());
                    mbnm.AppendChild(cv);
                    // Prepending puts the new entry first in its group and shifts every existing
                    // entry's index up by one. Any index saved in oq.TabIndex is stale until the
                    // lookup runs again.
                    nloc.PrependChild(mbnm);
                }
                else
                {
                    XmlNodeList bloc = nloc.ChildNodes;
                    // oq.TabIndex must be the entry's position among the group's child nodes, as
                    // recorded by the lookup method. Non-element children such as comments would
                    // shift this count.
                    System.Xml.XmlNode indxer = bloc[oq.TabIndex];
                    indxer.PrependChild(cv);
                }
            else
            {
                if (nw)
                {
                    nloc = xl[sarteder];
                    mbnm.SetAttribute(ia.ic.Bw(), ia.ic.H());
                    nloc.PrependChild(mbnm);
                }
                else
                {
                    XmlNodeList bloc = nloc.ChildNodes;
                    System.Xml.XmlNode indxer = bloc[oq.TabIndex];
                    // SetAttribute also adds Bw to an entry that was stored without it.
                    ((XmlElement)indxer).SetAttribute(ia.ic.Bw(), ia.ic.H());
                }
            }
            // The file is saved before oo's click handler runs, so anything that handler reads
            // from ns sees the new entry.
            xmloc.Save(ns);
            nz.Text = form;
            oz.Text = ia.ic.e();
            oo.PerformClick();
        }

        /// <summary>
        /// Looks up the stored forms for the selected word once the prefix is stripped. Reads ns
        /// when original is true and nt otherwise, and fills op and ol with forms whose category box is
        /// ticked.
        /// </summary>
        private void LookUpAfterPrefix(string prefix, bool original)
        {
            Selection ba = Globals.ThisAddIn.Application.Selection;
            string bb = WordHelper.CleanWord(ba.Text);
            // Only selections longer than the prefix are looked up.
            if (ba.Text.Count() > prefix.Length)
            {
                // Applies the same removal as the store method, so looked-up keys match stored
                // ones.
                bb = bb.Replace(ia.ic.aO(), ia.ic.e());
                var bd = bb.ToArray();
                int be = bb.Count();
                var bf = prefix.ToArray();
                bool bg = false;
                bool bh = false;
                // & evaluates both sides. A one-character prefix matches on the first letter
                // alone; longer prefixes need sk ticked. bh covers an exact two-character prefix
                // match.
                if (bb.First() == prefix.First() & (prefix.Count() == 1 || sk.Checked)) bg = true;
                if (prefix.Count() > 1)
                    if (bf[0] == bd[0] && bf[1] == bd[1] && prefix.Count() == 2) bh = true;
                if (bg | bh)
                {
                    bb = ia.ic.e();
                    // Drops the first WordHelper.NormalizeWord(prefix).Count() characters. For example, with be = 5
                    // and a prefix of length 2 it keeps bd[2]..bd[4], three characters. A prefix
                    // at least as long as the text leaves bb empty.
                    for (int bp = 0; bp < be - WordHelper.NormalizeWord(prefix).Count(); bp++) bb += bd[bp + WordHelper.NormalizeWord(prefix).Count()];
                    var xRSett = new XmlReaderSettings
                    {
                        DtdProcessing = DtdProcessing.Parse,
                        XmlResolver = null
                    };
                    XmlReader read;
                    if (original) read = XmlReader.Create(ns, xRSett); else read = XmlReader.Create(nt, xRSett);
                    read.MoveToContent();
                    // Placeholder group key used when nothing is left after the prefix.
                    char csharpisi = '\u05B0';
                    if (bb != ia.ic.e()) csharpisi = bb.First();
                    // no counts groups and i2 counts entries, so a match leaves the group index
                    // and the entry position behind for the store method.
                    no = 0;
                    i2 = 0;
                    while (read.Read())
                    {
                        if (read.NodeType == XmlNodeType.Element && read.Name.ToString() == ia.ic.f())
                        {
                            // Only the first attribute is compared, so the letter attribute must
                            // come first in each group element.
                            if (read.GetAttribute(0).ToString() == csharpisi.ToString())
                            {
                                // This loop runs on to the end of the document. no therefore only
                                // advances for groups read before the matching one.
                                while (read.Read())
                                {
                                    // i2 is not reset per group. It equals the entry's index
                                    // inside the group because counting starts at that group's
                                    // opening tag.
                                    if (read.NodeType == XmlNodeType.Element && read.Name.ToString() == ia.ic.G())
                                    {
                                        if (read.GetAttribute(0).ToString() == bb)
                                        {
                                            oo.TabIndex = no;
                                            oq.TabIndex = i2;
                                            while (read.Read())
                                            {
                                                if (read.NodeType == XmlNodeType.Element && read.Name.ToString() == ia.ic.F())
                                                {
                                                    string kex = ia.ic.e();
                                                    string ccv = read.GetAttribute(0).ToString();
                                                    // With sk ticked on the ns file, an entry carrying a
                                                    // second attribute is listed by its Dj value instead
                                                    // of its text.
                                                    if (sk.Checked && read.AttributeCount > 1 && original) kex = read.GetAttribute(ia.ic.Dj());
                                                    else kex = ia.ic.e().Insert(0, read.ReadElementString());
                                                    // For nt every form is added here regardless of
                                                    // category, before the category checks below run.
                                                    if (original == false)
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.DK());
                                                        }
                                                    if (ccv == ia.ic.H() && pg.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.u());
                                                        }
                                                    }
                                                    else if (ccv == ia.ic.h() && ph.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.t());
                                                        }
                                                    }
                                                    else if (ccv == ia.ic.I() && pi.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.s());
                                                        }
                                                    }
                                                    else if (ccv == ia.ic.i() && pk.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.r());
                                                        }
                                                    }
                                                    else if (ccv == ia.ic.J() && pl.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.Dk());
                                                        }
                                                    }
                                                    else if (ccv == ia.ic.j() && pm.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.p());
                                                        }
                                                    }
                                                    else if (ccv == ia.ic.k() && pj.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.Dv());
                                                        }
                                                    }
                                                    else if (ccv == ia.ic.L() && pj.Checked == true)
                                                    {
                                                        if (sk.Checked) this.AddPrefixedForms(WordHelper.NormalizeWord(prefix), kex.ToArray(), kex, prefix, 0, false, op);
                                                        else
                                                        {
                                                            op.Items.Add(prefix + kex);
                                                            ol.Items.Add(ia.ic.DW());
                                                        }
                                                    }
                                                }
                                                // Reaching an element named G, or its end tag, ends
                                                // the current entry's forms.
                                                if (read.Name.ToString() == ia.ic.G())
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        i2 = i2 + 1;
                                    }
                                }
                            }
                            no = no + 1;
                        }
                    }
                    read.Close();
                }
            }
        }
    }
}
