/*
 * A Windows Forms user control with many buttons, list boxes, check boxes, labels, text boxes and
 * tab pages, plus a 17-by-2 table of strings taken from settings values. The constructor fills
 * that table first, then builds the interface, then reads a preferences XML document opened from
 * nr and sets the cb_showtray check box from it. The preferences are read only after
 * InitializeComponent so that the check box exists when it is assigned. The roaming helper joins
 * nq with fixed parts and a caller's string; the constructor does not call it.
 */
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using System.Xml;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// These variables include generic and reusable values.
        /// </summary>
        static int debug;
        /// <summary>
        /// Starts at -1; nothing in the constructor assigns it.
        /// </summary>
        private int ProtectionState = -1;
        /// <summary>
        /// Holds 17 rows of two strings each, indexed 0 to 16; the constructor fills every cell, so
        /// any index of 17 or above throws IndexOutOfRangeException.
        /// </summary>
        private string[,] Categories = new string[17, 2];
        private IContainer components = null;

        /// <summary>
        /// Internal control fields can be reached from any code in the same assembly, so renaming
        /// or removing one can break callers outside this class.
        /// </summary>
        internal ListBox pv;
        internal Button om;
        internal Button oo;
        internal ListBox op;
        internal Button oq;
        internal Button ou;
        internal Label pf;
        internal Button pn;
        internal TextBox oz;
        internal Button button6;
        internal TabPage tabPage1;
        internal CheckBox pg;
        internal TextBox ov;
        internal Button button7;
        internal Button button8;
        internal Button button9;
        internal Label pu;
        internal Button button10;
        internal Label py;
        internal CheckBox ph;
        internal CheckBox pi;
        internal CheckBox pj;
        internal CheckBox pk;
        internal CheckBox pl;
        internal CheckBox pm;
        internal CheckBox sk;
        internal Button pp;
        internal Button button12;
        internal Button button13;
        internal Button button14;
        internal Button button15;
        internal Button button16;
        internal Button button17;
        internal Label qg;
        internal ListBox ol;
        internal Button button18;
        internal Button button19;
        internal Label qi;
        public TabControl TabControl1;
        internal TabPage tabPage2;
        internal Button button20;
        internal TabPage tabPage3;
        internal Label pd;
        internal Button button21;
        internal Button button22;
        internal ListBox listBox4;
        internal Button button23;
        internal Button button24;
        internal Label rm;
        internal Button button25;
        internal Button pr;
        internal Button pb;
        internal Button qa;
        internal Button sh;
        internal Button qh;
        internal Button qj;
        internal Button qk;
        internal Button ql;
        internal Button qm;
        internal Button qn;
        internal Button qo;
        internal Button qp;
        internal Button qq;
        internal Button qr;
        internal Button qs;
        internal Button qt;
        internal Button qu;
        internal Button qv;
        internal ToolTip rc;
        private Button qw;
        private ComboBox re;
        private Button qx;
        private Button qy;
        internal Button qz;
        internal GroupBox oy;
        internal Button ra;
        internal Button rb;
        internal Button sn;
        internal Label rn;
        internal Label rs;
        internal Button px;
        internal Button tf;
        internal Button os;
        internal Button ps;
        internal TextBox qc;
        internal Button ow;
        internal Button pq;
        internal TextBox ry;
        internal Button pt;
        internal Label rv;
        internal Label rx;
        internal Button si;
        internal TabPage tabPage4;
        private Button rr;
        private Button rw;
        private Label label12;
        private Button rp;
        private Button ro;
        private Label label13;
        private Button rz;
        private Button sr;
        private Button ss;
        private CheckBox sm;
        private Button st;
        private CheckBox te;
        private Button su;
        internal Button sv;
        internal Button sw;
        internal Button sx;
        internal Button sy;
        internal Button sz;
        internal Button so;
        internal Button ta;
        internal Button tb;
        internal Button button76;
        internal Button button77;
        internal Button button78;
        internal Button button79;
        internal Button button80;
        internal Button button81;
        private GroupBox tc;
        private TextBox sd;
        public TabPage tabPage5;
        public ComboBox comboBox2;
        /// <summary>
        /// The only control the constructor sets: checked when the preferences carry the yes value,
        /// unchecked for any other value or when no matching element exists.
        /// </summary>
        private CheckBox cb_showtray;
        private Button button82;

        private string roaming(string sXMLPathString)
        {
            // Builds the result by plain string concatenation in the order nq, subfolder(), the
            // argument, extension(); no separators are added here, so any needed ones must already
            // be in those parts.
            return nq + evvotra.Values.client_ext.subfolder() + sXMLPathString + evvotra.Values.mru.extension();
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public EvvotraControl()
        {
            // Initialize categories of author information.
            Categories[0, 0] = evvotra.Values.client_enumerations.author();
            // Row values are not unique: rows 0 and 16 both start with author(), row 2 holds
            // ADDRESS in both columns, and CITY opens rows 3 and 4, so a lookup by value can match
            // more than one row.
            Categories[0, 1] = evvotra.Values.clientSettings.AUTHOR;
            Categories[1, 0] = evvotra.Values.clientSettings.COMPANY;
            Categories[1, 1] = evvotra.Values.clientSettings.COMPANY_2;
            Categories[2, 0] = evvotra.Values.clientSettings.ADDRESS;
            Categories[2, 1] = evvotra.Values.clientSettings.ADDRESS;
            Categories[3, 0] = evvotra.Values.clientSettings.CITY;
            Categories[3, 1] = evvotra.Values.clientSettings.CITY_2;
            Categories[4, 0] = evvotra.Values.clientSettings.CITY;
            Categories[4, 1] = evvotra.Values.clientSettings.STATE;
            Categories[5, 0] = evvotra.Values.clientSettings.ZIP;
            Categories[5, 1] = evvotra.Values.clientSettings.ZIP_2;
            Categories[6, 0] = evvotra.Values.clientSettings.ATTENTION;
            Categories[6, 1] = evvotra.Values.clientSettings.ATTENTION_2;
            Categories[7, 0] = evvotra.Values.clientSettings.PHONE;
            Categories[7, 1] = evvotra.Values.clientSettings.PHONE_2;
            Categories[8, 0] = evvotra.Values.clientSettings.FAX;
            Categories[8, 1] = evvotra.Values.clientSettings.FAX_2;
            Categories[9, 0] = evvotra.Values.clientSettings.TOLL;
            Categories[9, 1] = evvotra.Values.clientSettings.TOLL_FREE_2;
            Categories[10, 0] = evvotra.Values.clientSettings.EMAIL;
            Categories[10, 1] = evvotra.Values.clientSettings.EMAIL_2;
            Categories[11, 0] = evvotra.Values.clientSettings.WEBSITE;
            Categories[11, 1] = evvotra.Values.clientSettings.WEBSITE_2;
            Categories[12, 0] = evvotra.Values.clientSettings.COPYRIGHT_1;
            Categories[12, 1] = evvotra.Values.clientSettings.COPYRIGHT_2;
            Categories[13, 0] = evvotra.Values.clientSettings.COMMENTS_1;
            Categories[13, 1] = evvotra.Values.clientSettings.COMMENTS_2;
            Categories[14, 0] = evvotra.Values.clientSettings.TITLE;
            Categories[14, 1] = evvotra.Values.clientSettings.TITLE_2;
            Categories[15, 0] = evvotra.Values.clientSettings.KEYWORDS;
            Categories[15, 1] = evvotra.Values.clientSettings.KEYWORDS_2;
            Categories[16, 0] = evvotra.Values.client_enumerations.author();
            Categories[16, 1] = evvotra.Values.clientSettings.SUBJECT;

            // Initialize the GUI.
            InitializeComponent();

            #region ZXMLPreferencesReader

            // DTDs in the preferences document are parsed, but with XmlResolver set to null no
            // external DTD or entity named by the document is fetched.
            XmlReaderSettings preferencesReaderSettings = new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Parse,
                XmlResolver = null
            };
            // The reader is not wrapped in a using block, so it is closed only if the loop below
            // finishes without an exception.
            XmlReader preferencesReader = XmlReader.Create(nr, preferencesReaderSettings);
            
            // MoveToContent skips the declaration, comments, whitespace and any DOCTYPE and stops
            // on the root element; the loop's first Read then moves past the root, so the root's
            // own name is never compared.
            preferencesReader.MoveToContent();
            // Kept when no matching element is found, which includes a document whose only element
            // is the root.
            string showTrayValue = evvotra.Values.client_ext.defaultValue();
            // Every matching element overwrites showTrayValue, so the last showTrayElement in document
            // order wins. If none is found, the default value stays.
            while ((preferencesReader.Read()))
            {
                // Only start or empty elements pass; end tags report EndElement and are ignored,
                // so each element is counted once. The name comparison is exact and
                // case-sensitive.
                if ((preferencesReader.NodeType == XmlNodeType.Element))
                    if (preferencesReader.Name == evvotra.Values.client_ext.showTrayElement())
                        showTrayValue = preferencesReader.GetAttribute(0);
            }
            // Reading is done; closing here releases whatever nr was opened on before the check
            // box is touched.
            preferencesReader.Close();

            #endregion

            // An exact, case-sensitive comparison: a value differing only in case from yes()
            // leaves the box unchecked.
            if (showTrayValue == evvotra.Values.client_enumerations.yes()) cb_showtray.Checked = true;
            else cb_showtray.Checked = false;
        }
    }
}
