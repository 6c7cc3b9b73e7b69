/*
 * Declares the pane's data-file paths, its state fields and aliases, and builds all five tabs in
 * code. InitializeComponent creates each control through the helpers Page, Box, List and
 * AddButton, which size it and add it to a flowing panel of its tab, then hooks every handler to
 * its control. WordHelper.FillBookLists reads the settings file while the tabs are built, so nq
 * must be set before the control is made.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace evvotra
{
    public partial class EvvotraControl : UserControl
    {
        /// <summary>
        /// The data folder, ending with a separator; ThisAddIn sets it before the pane is made.
        /// </summary>
        internal static string nq;
        /// <summary>
        /// Path of the settings file that FillBookLists, the settings forms, ChangeDictionaryForm
        /// and ImportBook load. It is built on each read, so it follows any later change to nq.
        /// </summary>
        internal static string nr => nq + "settings.xml";
        string XMLPath => nr;
        /// <summary>
        /// Dictionary file whose form elements ChangeDictionaryForm rewrites.
        /// </summary>
        internal static string ns => nq + "words.xml";
        string nt => nq + "words2.xml";
        string ny => nq + "prayers.xml";

        /// <summary>
        /// For n = "3" the path is nq, then bM(), then 3, then Z(). ImportBook copies a new book to
        /// FilePath(count + 1).
        /// </summary>
        internal string FilePath(string n) => nq + ia.ic.bM() + n + ia.ic.Z();

        /// <summary>
        /// The prefixes that the pointing rules of EvvotraControl.PrefixForms.cs know, with the prefix
        /// itself as the vowelled form passed on.
        /// </summary>
        string[,] nn =
        {
            { ia.ic.av(), ia.ic.av() }, { ia.ic.Bx(), ia.ic.Bx() }, { ia.ic.ba(), ia.ic.ba() }, { ia.ic.bB(), ia.ic.bB() },
            { ia.ic.aw(), ia.ic.aw() }, { ia.ic.aW(), ia.ic.aW() }, { ia.ic.bb(), ia.ic.bb() }, { ia.ic.By(), ia.ic.By() },
        };

        /// <summary>
        /// The kind of each pv item (0, 1 or 2), which pv_DrawItem colours.
        /// </summary>
        int[] nu = new int[1000];

        /// <summary>
        /// The verse row of the last table match: -1 before any, 23199 at the end of the table.
        /// </summary>
        int nm = -1;
        int lat { get => nm; set => nm = value; }

        int no, np, nv, i2, oe, of, power, changeString, lineCount;

        /// <summary>
        /// The word count of the matched span, which EvvotraText keeps in power.
        /// </summary>
        int oh => power;

        bool nw, nx, onTop;
        /// <summary>
        /// Each of these strings starts as ia.ic.e(), not null.
        /// </summary>
        string nz = ia.ic.e(), ob = ia.ic.e(), oc = ia.ic.e(), od = ia.ic.e(), og = ia.ic.e(), check = ia.ic.e(), matchFind = ia.ic.e(),
            textBefore = ia.ic.e(), wordIn = ia.ic.e(), wordAfter = ia.ic.e(), wordInTo = ia.ic.e(), wordString = ia.ic.e();

        IContainer ok => components;

        internal TextBox qf, textBox17, textBox23, wordBefore;
        internal Button sp, sq, removeEntry;
        /// <summary>
        /// These label aliases read their fields on each use, so they are null until
        /// InitializeComponent has run.
        /// </summary>
        Label textBox13 => rv;
        Label textBox54 => rm;
        Label textBefore1 => rx;
        Label textBox16 => rn;
        Label textBox24 => rs;

        /// <summary>
        /// Makes every control of the five tabs, laid out in plain flowing rows, and wires each
        /// handler to its control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            rc = new ToolTip(components);
            rc.Popup += ToolTip_Popup;
            TabControl1 = new TabControl { Dock = DockStyle.Fill };
            tabPage1 = new TabPage(nameof(op));
            tabPage2 = new TabPage(nameof(pv));
            tabPage3 = new TabPage(nameof(qc));
            tabPage4 = new TabPage(nameof(rs));
            tabPage5 = new TabPage(nameof(comboBox2));
            FlowLayoutPanel f0 = Page(tabPage1), f1 = Page(tabPage2), f2 = Page(tabPage3), f3 = Page(tabPage4), f4 = Page(tabPage5);

            // Tab 0: the dictionary words of the selection.
            pf = Box(f0, new Label()); pd = Box(f0, new Label());
            op = List(f0, new ListBox(), 150); ol = List(f0, new ListBox(), 150);
            op.SelectedIndexChanged += op_SelectedIndexChanged; ol.SelectedIndexChanged += ol_SelectedIndexChanged;
            op.KeyDown += SuggestionList_KeyDown; ol.KeyDown += List_KeyDown;
            AddButton(f0, ref oo, nameof(LookUpButton_Click), LookUpButton_Click); AddButton(f0, ref sh, nameof(AddToListButton_Click), AddToListButton_Click);
            AddButton(f0, ref pb, nameof(ClearAndBackButton_Click), ClearAndBackButton_Click); AddButton(f0, ref sn, nameof(UndoButton_Click), UndoButton_Click);
            AddButton(f0, ref px, nameof(SettingsButton_Click), SettingsButton_Click); AddButton(f0, ref tf, nameof(RefreshButton_Click), RefreshButton_Click);
            AddButton(f0, ref om, nameof(ReplaceSelection_Click), ReplaceSelection_Click); AddButton(f0, ref oq, nameof(DeleteSuggestion_Click), DeleteSuggestion_Click);
            AddButton(f0, ref ou, nameof(ReplaceAllButton_Click), ReplaceAllButton_Click);
            AddButton(f0, ref os, nameof(ReplaceInFirstMode_Click), ReplaceInFirstMode_Click); AddButton(f0, ref ps, nameof(ReplaceInSecondMode_Click), ReplaceInSecondMode_Click);
            oz = Box(f0, new TextBox()); oz.KeyDown += textBox1_KeyDown;
            AddButton(f0, ref ow, nameof(InsertCustomText_Click), InsertCustomText_Click);
            re = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            re.Items.AddRange(new object[] { ia.ic.u(), ia.ic.t(), ia.ic.s(), ia.ic.r(), ia.ic.Dk(), ia.ic.p(), ia.ic.DL(), ia.ic.m() });
            re.SelectedIndex = 0; f0.Controls.Add(re);
            AddButton(f0, ref pq, nameof(SaveEntryButton_Click), SaveEntryButton_Click); AddButton(f0, ref pt, nameof(IgnoreWordButton_Click), IgnoreWordButton_Click);
            AddButton(f0, ref si, nameof(ChangeDictionaryButton_Click), ChangeDictionaryButton_Click); AddButton(f0, ref button82, nameof(ToggleOptions), ToggleOptions);
            EventHandler[] options = { OptionChanged1, OptionChanged2, OptionChanged3, OptionChanged4, OptionChanged5, OptionChanged6, OptionChanged7, OptionChanged8, OptionChanged9 };
            CheckBox[] boxes = { pg = new CheckBox(), ph = new CheckBox(), pi = new CheckBox(), pj = new CheckBox(), pk = new CheckBox(), pl = new CheckBox(), pm = new CheckBox(), sk = new CheckBox(), sm = new CheckBox() };
            string[] kinds = { ia.ic.u(), ia.ic.t(), ia.ic.s(), ia.ic.DL(), ia.ic.r(), ia.ic.Dk(), ia.ic.p(), ia.ic.Dj(), ia.ic.DK() };
            oy = new GroupBox { Text = nameof(oy), AutoSize = true };
            f0.Controls.Add(oy);
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Text = kinds[i];
                boxes[i].AutoSize = true;
                boxes[i].Checked = i < 7;
                boxes[i].CheckedChanged += options[i];
                if (i < 7) f0.Controls.Add(boxes[i]); else { boxes[i].Location = new Point(6, 18 + 22 * (i - 7)); oy.Controls.Add(boxes[i]); }
            }

            // Tab 1: the pointed forms of the selected word.
            py = Box(f1, new Label()); pu = Box(f1, new Label());
            pv = List(f1, new ListBox { Name = ia.ic.DY() }, 300);
            pv.DrawItem += pv_DrawItem; pv.KeyDown += WordList_KeyDown; pv.MouseDoubleClick += WordList_MouseDoubleClick;
            AddButton(f1, ref pp, nameof(Button5_Click), Button5_Click); AddButton(f1, ref pn, nameof(Button4_Click), Button4_Click);
            AddButton(f1, ref pr, nameof(Button6_Click), Button6_Click); AddButton(f1, ref rw, nameof(Button7_Click), Button7_Click);
            AddButton(f1, ref rr, nameof(ButtonTestWholeMac_Click), ButtonTestWholeMac_Click);
            AddButton(f1, ref button6, nameof(button6_Click), button6_Click); AddButton(f1, ref button7, nameof(button7_Click), button7_Click);
            AddButton(f1, ref button8, nameof(button8_Click), button8_Click); AddButton(f1, ref button9, nameof(button9_Click), button9_Click);
            AddButton(f1, ref button10, nameof(button10_Click), button10_Click); AddButton(f1, ref qa, nameof(FocusWordList_Click), FocusWordList_Click);
            AddButton(f1, ref rp, nameof(PreviousWordButton_Click), PreviousWordButton_Click); AddButton(f1, ref ro, nameof(NextWordButton_Click), NextWordButton_Click);
            AddButton(f1, ref rz, nameof(ApplyAndNextButton_Click), ApplyAndNextButton_Click);
            tc = new GroupBox { Text = nameof(tc), AutoSize = true };
            FlowLayoutPanel t = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, MaximumSize = new Size(290, 0) };
            tc.Controls.Add(t); f1.Controls.Add(tc);
            ov = Box(t, new TextBox()); ov.KeyDown += CharacterKeyDown;
            Button[] vowels = new Button[14];
            EventHandler[] vowelClicks = { button13_Click, button12_Click, button15_Click, button14_Click, button17_Click, button16_Click, button19_Click, button18_Click, button21_Click, button20_Click, button23_Click, button22_Click, button25_Click, button24_Click };
            int[] codes = { 192, 193, 194, 195, 196, 197, 198, 199, 200, 201, 203, 204, 209, 210 };
            for (int i = 0; i < vowels.Length; i++) AddButton(t, ref vowels[i], "\u25CC" + char.ConvertFromUtf32(codes[i] + 1264), vowelClicks[i]);
            button13 = vowels[0]; button12 = vowels[1]; button15 = vowels[2]; button14 = vowels[3]; button17 = vowels[4]; button16 = vowels[5]; button19 = vowels[6];
            button18 = vowels[7]; button21 = vowels[8]; button20 = vowels[9]; button23 = vowels[10]; button22 = vowels[11]; button25 = vowels[12]; button24 = vowels[13];
            AddButton(t, ref sr, nameof(AddEntryButton_Click), AddEntryButton_Click);

            // Tab 2: pointing letter by letter.
            qc = Box(f2, new TextBox()); qc.MouseClick += evvotraBox_MouseClick;
            qi = Box(f2, new Label()); qg = Box(f2, new Label { Text = ia.ic.EG() });
            qf = Box(f2, new TextBox()); qf.KeyUp += VowelKeys_KeyUp;
            Button[] marks = new Button[20];
            EventHandler[] markClicks = { button30_Click, button31_Click, button32_Click, button33_Click, button34_Click, button35_Click, button36_Click, button37_Click, button38_Click, button39_Click,
                NextLetter_Click, button41_Click, button42_Click, PreviousLetter_Click, move_back_Click, button45_Click, button46_Click, comment_Click, decomment_Click, RemoveVowels_Click };
            string[] markTexts = { "192", "193", "194", "195", "196", "197", "198", "199", "200", "201", nameof(NextLetter_Click), "203", "204", nameof(PreviousLetter_Click), nameof(move_back_Click), "209", "210",
                nameof(comment_Click), nameof(decomment_Click), nameof(RemoveVowels_Click) };
            for (int i = 0; i < marks.Length; i++)
            {
                int code;
                AddButton(f2, ref marks[i], int.TryParse(markTexts[i], out code) ? "\u25CC" + char.ConvertFromUtf32(code + 1264) : markTexts[i], markClicks[i]);
                marks[i].Enabled = false;
            }
            qh = marks[0]; qj = marks[1]; qk = marks[2]; ql = marks[3]; qm = marks[4]; qn = marks[5]; qo = marks[6]; qp = marks[7]; qq = marks[8]; qr = marks[9];
            qs = marks[10]; qt = marks[11]; qu = marks[12]; qv = marks[13]; qw = marks[14]; qx = marks[15]; qy = marks[16]; qz = marks[17]; ra = marks[18]; rb = marks[19];
            AddButton(f2, ref ss, nameof(ToggleVowelMode_Click), ToggleVowelMode_Click); AddButton(f2, ref st, nameof(RemoveCantillation_Click), RemoveCantillation_Click);
            AddButton(f2, ref su, nameof(DotSettings_Click), DotSettings_Click);

            // Tab 3: verses and prayers.
            ry = Box(f3, new TextBox()); sd = Box(f3, new TextBox());
            rv = Box(f3, new Label()); rm = Box(f3, new Label()); rx = Box(f3, new Label()); rn = Box(f3, new Label()); rs = Box(f3, new Label());
            textBox17 = Box(f3, new TextBox()); textBox23 = Box(f3, new TextBox()); wordBefore = Box(f3, new TextBox());
            te = new CheckBox { Text = ia.ic.cV(), AutoSize = true }; te.CheckedChanged += AlternateTranslation_CheckedChanged; f3.Controls.Add(te);
            AddButton(f3, ref sv, nameof(LookUpSelection_Click), LookUpSelection_Click); AddButton(f3, ref sw, nameof(NextOffset_Click), NextOffset_Click);
            AddButton(f3, ref sx, nameof(PreviousOffset_Click), PreviousOffset_Click); AddButton(f3, ref sy, nameof(SkipForward_Click), SkipForward_Click);
            AddButton(f3, ref sz, nameof(SkipBackward_Click), SkipBackward_Click); AddButton(f3, ref so, nameof(NextWord_Click), NextWord_Click);
            AddButton(f3, ref ta, nameof(PreviousWord_Click), PreviousWord_Click); AddButton(f3, ref tb, nameof(InsertPhrase_Click), InsertPhrase_Click);
            AddButton(f3, ref button76, nameof(InsertTranslation_Click), InsertTranslation_Click); AddButton(f3, ref button77, nameof(InsertLectern_Click), InsertLectern_Click);
            AddButton(f3, ref button78, nameof(InsertTranslationAndNext_Click), InsertTranslationAndNext_Click);
            AddButton(f3, ref button79, nameof(InsertPhraseAndNext_Click), InsertPhraseAndNext_Click);
            AddButton(f3, ref button80, nameof(InsertLecternAndBack_Click), InsertLecternAndBack_Click); AddButton(f3, ref button81, nameof(RepeatInsert_Click), RepeatInsert_Click);
            AddButton(f3, ref sp, nameof(ImportBook_Click), ImportBook_Click); AddButton(f3, ref sq, nameof(PsukimSettings_Click), PsukimSettings_Click);

            // Tab 4: the book lists and the tray setting.
            comboBox2 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
            f4.Controls.Add(comboBox2);
            WordHelper.FillBookLists(this);
            AddButton(f4, ref removeEntry, nameof(RemoveSelectedEntry), RemoveSelectedEntry);
            cb_showtray = new CheckBox { Text = evvotra.Values.client_ext.showTrayElement(), AutoSize = true };
            f4.Controls.Add(cb_showtray);

            TabControl1.TabPages.AddRange(new[] { tabPage1, tabPage2, tabPage3, tabPage4, tabPage5 });
            Controls.Add(TabControl1);
            Size = new Size(330, 720);
            tabPage2.Enter += WordListTab_Enter;
            TabControl1.KeyDown += Control_KeyDown;
            TabControl1.Selecting += TabControl1_Selecting;
            TabControl1.SelectedIndexChanged += TabControl1_SelectedIndexChanged;
            Load += EvvotraControl_Load;
        }

        static FlowLayoutPanel Page(TabPage page)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            page.Controls.Add(panel);
            return panel;
        }

        static T Box<T>(Control parent, T box) where T : Control
        {
            box.Width = 290;
            // Giving a label equal minimum and maximum widths together with AutoSize keeps it 290
            // pixels wide, so it grows only in height and long text wraps.
            if (box is Label label) { label.AutoSize = true; label.MinimumSize = label.MaximumSize = new Size(290, 0); }
            parent.Controls.Add(box);
            return box;
        }

        static ListBox List(Control parent, ListBox list, int height)
        {
            list.Size = new Size(140, height);
            parent.Controls.Add(list);
            return list;
        }

        /// <summary>
        /// The ref parameter lets one call both create the button and store it in the caller's
        /// field. The caption is usually the name of the handler.
        /// </summary>
        static void AddButton(Control parent, ref Button button, string text, EventHandler click)
        {
            button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            parent.Controls.Add(button);
        }
    }
}
