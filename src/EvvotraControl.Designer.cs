namespace evvotra
{
    public partial class EvvotraControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (ok != null))
            {
                ok.Dispose();
            }
            base.Dispose(disposing);
        }

        void RemoveSelectedEntry(object sender, System.EventArgs e)
        {
            int selectedIndex = comboBox2.SelectedIndex; if(selectedIndex<0)return;
            System.Windows.Forms.DialogResult result= System.Windows.Forms.MessageBox.Show(ia.ic.Eh(), ia.ic.EC(),System.Windows.Forms.MessageBoxButtons.OKCancel);
            if(result== System.Windows.Forms.DialogResult.OK)
            {
                System.Xml.XmlDocument doc=new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.Load(nr);
                System.Xml.XmlNodeList nodes= 
                    doc.GetElementsByTagName(ia.ic.aj());
                System.Xml.XmlNode dataNode=nodes.Item(0);
                System.IO.File.Delete(nq + ia.ic.bM() + (selectedIndex + 1).ToString() + ia.ic.Z());
                for(int i= selectedIndex+2;i<=int.Parse(dataNode.Attributes[0].Value); i++)
                {
                    System.IO.File.Move(nq + ia.ic.bM() + i.ToString()+ ia.ic.Z(), nq + ia.ic.bM() + (i-1).ToString() + ia.ic.Z());
                }
                dataNode.Attributes[0].Value = (int.Parse(dataNode.Attributes[0].Value) - 1).ToString();
                if(selectedIndex==0)
                    dataNode.Attributes[1].Value = dataNode.Attributes[1].Value.Remove(0, dataNode.Attributes[1].Value.IndexOf(ia.ic.aK()) +1);
                else
                {
                    int start=0;
                    int end=0;
                    string s= dataNode.Attributes[1].Value;
                    for(int i=1; i<selectedIndex;i++)
                    {
                        s=s.Remove(s.IndexOf(ia.ic.aK()),1);
                    }
                    start= s.IndexOf(ia.ic.aK()) + selectedIndex-1;

                    s = dataNode.Attributes[1].Value;
                    for (int i = 0; i < selectedIndex; i++)
                    {
                        s = s.Remove(s.IndexOf(ia.ic.aK()), 1);
                    }
                    end = s.IndexOf(ia.ic.aK()) < 0 ? dataNode.Attributes[1].Value.Length : s.IndexOf(ia.ic.aK()) + selectedIndex;

                    dataNode.Attributes[1].Value = dataNode.Attributes[1].Value.Remove(start, end-start);
                }
                doc.Save(nr);
                WordHelper.FillBookLists(this);
            }
        }

        void ToolTip_Popup(object sender, System.Windows.Forms.PopupEventArgs e)
        {

        }

        void ToggleOptions(object sender, System.EventArgs e)
        {
            if (pg.Visible == true)
            {
                pg.Visible = false;
                ph.Visible = false;
                pi.Visible = false;
                pk.Visible = false;
                pl.Visible = false;
                pm.Visible = false;
                pj.Visible = false;
                oy.Visible = false;
            }
            else
            {
                pg.Visible = true;
                ph.Visible = true;
                pi.Visible = true;
                pk.Visible = true;
                pl.Visible = true;
                pm.Visible = true;
                pj.Visible = true;
                oy.Visible = true;
            }
        }

        void Control_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandleUndoShortcut(e);
        }
        void List_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandleUndoShortcut(e);
        }
        private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandleUndoShortcut(e);
        }
        private void HandleUndoShortcut(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Z && System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
            {
                Microsoft.Office.Interop.Word.Application wordApp = Globals.ThisAddIn.Application;
                Microsoft.Office.Interop.Word.Document wordDoc = wordApp.ActiveDocument;
                object missing = System.Type.Missing;
                wordDoc.Undo(ref missing);
            }
        }
    }
}
