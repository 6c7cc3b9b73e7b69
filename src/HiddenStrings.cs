// Stand-in for the product's hidden-string store. The real classes hand out the add-in's
// literals; this one hands out opaque keys instead: every member returns its own name (a few
// that stand for the same literal under two names return one key). No text is decoded here.
// The data files under data/ use these keys as element, attribute and value names.
namespace ia
{
    /// <summary>
    /// The pane asks this class for every tag, caption and separator it needs. Several members of
    /// C.V and evvotra.Strings forward to members here, so changing one return value here changes
    /// each alias too.
    /// </summary>
    public class ic
    {
        /// <summary>
        /// The protected constructor blocks plain instantiation but still lets aksents.jaat derive
        /// from the class. All members are static, so no instance is ever needed.
        /// </summary>
        protected ic() { }
        /// <summary>
        /// The @ lets the C# keyword do serve as a method name. nameof drops the @, so the value
        /// holds no @.
        /// </summary>
        public static string @do() => nameof(@do);
        /// <summary>
        /// One of the six element names that DotSettings shows. SettingsForm skips any name that
        /// the settings file lacks.
        /// </summary>
        public static string BA() => nameof(BA);
        public static string BB() => nameof(BB);
        public static string BX() => nameof(BX);
        public static string BY() => nameof(BY);
        public static string BZ() => nameof(BZ);
        /// <summary>
        /// XML names are case-sensitive, so Ba and BA name two distinct settings elements.
        /// </summary>
        public static string Ba() => nameof(Ba);
        public static string Bl() => nameof(Bl);
        public static string Bw() => nameof(Bw);
        /// <summary>
        /// Bx is one of the eight prefixes in EvvotraControl.nn, where each prefix is paired with
        /// itself.
        /// </summary>
        public static string Bx() => nameof(Bx);
        public static string By() => nameof(By);
        public static string Bz() => nameof(Bz);
        public static string Cs() => nameof(Cs);
        public static string DA() => nameof(DA);
        public static string DB() => nameof(DB);
        public static string DC() => nameof(DC);
        public static string DD() => nameof(DD);
        public static string DE() => nameof(DE);
        public static string DF() => nameof(DF);
        public static string DG() => nameof(DG);
        public static string DH() => nameof(DH);
        public static string DI() => nameof(DI);
        public static string DJ() => nameof(DJ);
        public static string DK() => nameof(DK);
        public static string DL() => nameof(DL);
        public static string DM() => nameof(DM);
        public static string DN() => nameof(DN);
        public static string DO() => nameof(DO);
        public static string DP() => nameof(DP);
        public static string DQ() => nameof(DQ);
        public static string DR() => nameof(DR);
        /// <summary>
        /// DS is the first element of SetingAForm. Since XML names are case-sensitive, Ds names a
        /// separate element.
        /// </summary>
        public static string DS() => nameof(DS);
        public static string DT() => nameof(DT);
        public static string DU() => nameof(DU);
        public static string DV() => nameof(DV);
        public static string DW() => nameof(DW);
        public static string DX() => nameof(DX);
        /// <summary>
        /// This value becomes the Name of the pv list on the pointed-forms tab.
        /// </summary>
        public static string DY() => nameof(DY);
        public static string DZ() => nameof(DZ);
        public static string Da() => nameof(Da);
        public static string Db() => nameof(Db);
        public static string Dc() => nameof(Dc);
        public static string Dd() => nameof(Dd);
        public static string De() => nameof(De);
        public static string Df() => nameof(Df);
        public static string Dg() => nameof(Dg);
        public static string Dh() => nameof(Dh);
        public static string Di() => nameof(Di);
        /// <summary>
        /// Dj is the caption of the eighth option box, which sits inside the group box oy rather
        /// than on the tab itself.
        /// </summary>
        public static string Dj() => nameof(Dj);
        /// <summary>
        /// Dk is both an item of the re combo box and the caption of the sixth option box.
        /// </summary>
        public static string Dk() => nameof(Dk);
        public static string Dl() => nameof(Dl);
        public static string Dm() => nameof(Dm);
        public static string Dn() => nameof(Dn);
        public static string Do() => nameof(Do);
        public static string Dp() => nameof(Dp);
        public static string Dq() => nameof(Dq);
        public static string Dr() => nameof(Dr);
        public static string Ds() => nameof(Ds);
        public static string Dt() => nameof(Dt);
        public static string Du() => nameof(Du);
        public static string Dv() => nameof(Dv);
        public static string Dw() => nameof(Dw);
        public static string Dx() => nameof(Dx);
        public static string Dy() => nameof(Dy);
        /// <summary>
        /// Strings.TypeAttribute and C.V.down both return this value, so the two names always
        /// agree.
        /// </summary>
        public static string Dz() => nameof(Dz);
        public static string EA() => nameof(EA);
        public static string EC() => nameof(EC);
        /// <summary>
        /// Dy is the starting text of the qg label on the letter-by-letter tab.
        /// </summary>
        public static string EG() => nameof(EG);
        public static string EH() => nameof(EH);
        public static string Ea() => nameof(Ea);
        public static string Eg() => nameof(Eg);
        public static string Eh() => nameof(Eh);
        /// <summary>
        /// Tag of the dictionary's form elements. ChangeDictionaryForm rewrites the F children of
        /// the entry that matches the saved word. Strings.SuggestionTag and C.V.szAtt also return
        /// this value, so the settings suggestion element shares the tag.
        /// </summary>
        public static string F() => nameof(F);
        /// <summary>
        /// Tag of the dictionary entry elements, whose first attribute is compared with the cleaned
        /// word. Strings.WordTag and C.V.math return this value as well.
        /// </summary>
        public static string G() => nameof(G);
        public static string H() => nameof(H);
        public static string I() => nameof(I);
        public static string J() => nameof(J);
        public static string K() => nameof(K);
        public static string L() => nameof(L);
        /// <summary>
        /// Z is the suffix that FilePath appends after the list number.
        /// </summary>
        public static string Z() => nameof(Z);
        public static string aC() => nameof(aC);
        /// <summary>
        /// Joins the book names in attribute 1 of the aj() element. ImportBook appends aK() and
        /// then the new name, unless the raised count is 1. FillBookLists splits on aK(), so a name
        /// that contains its text is shown as two names.
        /// </summary>
        public static string aK() => nameof(aK);
        /// <summary>
        /// When phrase is true, Gap and GapBefore treat this text as a word break as long as
        /// itself, so SelectNextWord and SelectPreviousWord stop at it as they do at whitespace.
        /// </summary>
        public static string aL() => nameof(aL);
        public static string aM() => nameof(aM);
        /// <summary>
        /// ChangeDictionaryForm removes this from the saved suggestion's word before it compares
        /// that word with dictionary entries.
        /// </summary>
        public static string aO() => nameof(aO);
        public static string aP() => nameof(aP);
        public static string aQ() => nameof(aQ);
        public static string aR() => nameof(aR);
        public static string aT() => nameof(aT);
        public static string aU() => nameof(aU);
        public static string aV() => nameof(aV);
        public static string aW() => nameof(aW);
        public static string aX() => nameof(aX);
        /// <summary>
        /// Names the attribute that holds the word of the saved suggestion. C.V.ipd and
        /// Strings.WordAttribute return the same value.
        /// </summary>
        public static string aY() => nameof(aY);
        public static string aZ() => nameof(aZ);
        /// <summary>
        /// C.V.falsestring and Strings.PlainTypeValue both return this value.
        /// </summary>
        public static string ac() => nameof(ac);
        /// <summary>
        /// Tag of the book-lists settings element. Its attributes are read by index: attribute 0 is
        /// the count, parsed with int.Parse, and attribute 1 is the joined names. Their order in
        /// the file therefore matters.
        /// </summary>
        public static string aj() => nameof(aj);
        /// <summary>
        /// Strings.SpaceKeyText returns this value.
        /// </summary>
        public static string ak() => nameof(ak);
        public static string an() => nameof(an);
        public static string ao() => nameof(ao);
        public static string ap() => nameof(ap);
        public static string aq() => nameof(aq);
        /// <summary>
        /// av is the first prefix row of EvvotraControl.nn.
        /// </summary>
        public static string av() => nameof(av);
        public static string aw() => nameof(aw);
        public static string ax() => nameof(ax);
        public static string ay() => nameof(ay);
        public static string az() => nameof(az);
        public static string bA() => nameof(bA);
        public static string bB() => nameof(bB);
        public static string bC() => nameof(bC);
        public static string bD() => nameof(bD);
        public static string bE() => nameof(bE);
        public static string bF() => nameof(bF);
        /// <summary>
        /// bM is the prefix that FilePath puts between the data folder and the list number.
        /// </summary>
        public static string bM() => nameof(bM);
        public static string bO() => nameof(bO);
        public static string bU() => nameof(bU);
        public static string bV() => nameof(bV);
        public static string bW() => nameof(bW);
        public static string ba() => nameof(ba);
        public static string bb() => nameof(bb);
        public static string bc() => nameof(bc);
        public static string bd() => nameof(bd);
        public static string be() => nameof(be);
        public static string bf() => nameof(bf);
        /// <summary>
        /// HerfDotSettings shows its boxes in the order bt, bU, bu, bV, bv, bW. bt and bU differ in
        /// case, so they are separate elements.
        /// </summary>
        public static string bt() => nameof(bt);
        public static string bu() => nameof(bu);
        public static string bv() => nameof(bv);
        public static string cK() => nameof(cK);
        public static string cM() => nameof(cM);
        public static string cO() => nameof(cO);
        public static string cQ() => nameof(cQ);
        public static string cR() => nameof(cR);
        public static string cT() => nameof(cT);
        /// <summary>
        /// cV is both one of the elements PsukimSettingsForm shows and the caption of the te check
        /// box on the verses tab.
        /// </summary>
        public static string cV() => nameof(cV);
        public static string cW() => nameof(cW);
        public static string cX() => nameof(cX);
        public static string cY() => nameof(cY);
        public static string cZ() => nameof(cZ);
        public static string ck() => nameof(ck);
        public static string cl() => nameof(cl);
        public static string cr() => nameof(cr);
        public static string ct() => nameof(ct);
        public static string cu() => nameof(cu);
        /// <summary>
        /// cv is the first of the eight elements that PsukimSettingsForm lists. Because XML names
        /// are case-sensitive, it is separate from cV.
        /// </summary>
        public static string cv() => nameof(cv);
        public static string cw() => nameof(cw);
        public static string cx() => nameof(cx);
        public static string cy() => nameof(cy);
        public static string cz() => nameof(cz);
        public static string dA() => nameof(dA);
        public static string dB() => nameof(dB);
        public static string dC() => nameof(dC);
        public static string dD() => nameof(dD);
        public static string dE() => nameof(dE);
        public static string dF() => nameof(dF);
        public static string dG() => nameof(dG);
        public static string dH() => nameof(dH);
        public static string dI() => nameof(dI);
        public static string dJ() => nameof(dJ);
        public static string dK() => nameof(dK);
        public static string dL() => nameof(dL);
        public static string dM() => nameof(dM);
        public static string dN() => nameof(dN);
        public static string dO() => nameof(dO);
        public static string dP() => nameof(dP);
        public static string dQ() => nameof(dQ);
        public static string dR() => nameof(dR);
        public static string dS() => nameof(dS);
        public static string dT() => nameof(dT);
        public static string dU() => nameof(dU);
        public static string dV() => nameof(dV);
        public static string dW() => nameof(dW);
        public static string dX() => nameof(dX);
        public static string dY() => nameof(dY);
        public static string dZ() => nameof(dZ);
        public static string da() => nameof(da);
        public static string db() => nameof(db);
        public static string dc() => nameof(dc);
        public static string dd() => nameof(dd);
        public static string de() => nameof(de);
        public static string df() => nameof(df);
        public static string dg() => nameof(dg);
        public static string dh() => nameof(dh);
        public static string di() => nameof(di);
        public static string dj() => nameof(dj);
        public static string dk() => nameof(dk);
        public static string dl() => nameof(dl);
        public static string dm() => nameof(dm);
        public static string dn() => nameof(dn);
        public static string dp() => nameof(dp);
        public static string dq() => nameof(dq);
        public static string dr() => nameof(dr);
        public static string ds() => nameof(ds);
        public static string dt() => nameof(dt);
        public static string du() => nameof(du);
        public static string dv() => nameof(dv);
        public static string dw() => nameof(dw);
        public static string dx() => nameof(dx);
        public static string dy() => nameof(dy);
        public static string dz() => nameof(dz);
        /// <summary>
        /// The starting value of every string field declared in EvvotraControl.Components.cs, and
        /// the value of Strings.DefaultText.
        /// </summary>
        public static string e() => nameof(e);
        /// <summary>
        /// C.V.structure and Strings.GroupTag both return this value.
        /// </summary>
        public static string f() => nameof(f);
        public static string g() => nameof(g);
        public static string h() => nameof(h);
        public static string i() => nameof(i);
        public static string j() => nameof(j);
        public static string k() => nameof(k);
        public static string m() => nameof(m);
        public static string p() => nameof(p);
        public static string r() => nameof(r);
        public static string s() => nameof(s);
        public static string t() => nameof(t);
        /// <summary>
        /// u is the first item of the re combo box, which starts selected, and the caption of the
        /// first option box. The combo box lists u, t, s, r, Dk, p, DL, m, while the option boxes
        /// use u, t, s, DL, r, Dk, p, Dj, DK. An index in one list therefore does not name the same
        /// key in the other.
        /// </summary>
        public static string u() => nameof(u);
        public static string y() => nameof(y);
        public static string z() => nameof(z);
    }
}

namespace aksents
{
    /// <summary>
    /// Derives from ic, which the protected constructor allows. It adds no members, but C# lets
    /// ic's static members be called through this name too, for example jaat.e().
    /// </summary>
    public class jaat : ia.ic { }
}

namespace C
{
    /// <summary>
    /// Most members return their own name. down, falsestring, ipd, math, structure and szAtt
    /// instead forward to ia.ic, so each shares its value with another name.
    /// </summary>
    public static class V
    {
        public static string ArrowUp() => nameof(ArrowUp);
        public static string CloseCurlyBracket() => nameof(CloseCurlyBracket);
        public static string CloseSquareBracket() => nameof(CloseSquareBracket);
        public static string HebrewMarkMaqaf() => nameof(HebrewMarkMaqaf);
        public static string LeftHalfCircleBracket() => nameof(LeftHalfCircleBracket);
        public static string OpenCurlyBracket() => nameof(OpenCurlyBracket);
        public static string OpenSquareBracket() => nameof(OpenSquareBracket);
        public static string RightHalfCircleBracket() => nameof(RightHalfCircleBracket);
        public static string Section() => nameof(Section);
        public static string UnderVerticalLine() => nameof(UnderVerticalLine);
        public static string add() => nameof(add);
        public static string aleph() => nameof(aleph);
        public static string backslash() => nameof(backslash);
        public static string badpath() => nameof(badpath);
        public static string carriagereturn() => nameof(carriagereturn);
        public static string confirmdelete() => nameof(confirmdelete);
        /// <summary>
        /// AcrSkip keeps moving to the next word while the selection contains this text or prime().
        /// It stops when the selection no longer moves.
        /// </summary>
        public static string dblprime() => nameof(dblprime);
        public static string dblprimemark() => nameof(dblprimemark);
        public static string dblverticallinebelow() => nameof(dblverticallinebelow);
        public static string division() => nameof(division);
        public static string dot() => nameof(dot);
        /// <summary>
        /// Same value as Strings.TypeAttribute.
        /// </summary>
        public static string down() => ia.ic.Dy();
        public static string edthis() => nameof(edthis);
        public static string emptystring() => nameof(emptystring);
        public static string endash() => nameof(endash);
        public static string exclamationmarkabove() => nameof(exclamationmarkabove);
        public static string exclamationmarkbelow() => nameof(exclamationmarkbelow);
        public static string falsestring() => ia.ic.ac();
        public static string gotcha() => nameof(gotcha);
        public static string hyphen() => nameof(hyphen);
        public static string ipd() => ia.ic.aY();
        public static string leftdblangle() => nameof(leftdblangle);
        public static string leftdblquotationmark() => nameof(leftdblquotationmark);
        public static string leftdblquotationmarkbelow() => nameof(leftdblquotationmarkbelow);
        public static string leftsinglequotationmark() => nameof(leftsinglequotationmark);
        public static string leftsinglequotationmarkbelow() => nameof(leftsinglequotationmarkbelow);
        public static string leftsnglquote() => nameof(leftsnglquote);
        public static string lefttriangularquotationmark() => nameof(lefttriangularquotationmark);
        public static string lefttriangularquotationmarkabove() => nameof(lefttriangularquotationmarkabove);
        public static string lefttriangularquotationmarkbelow() => nameof(lefttriangularquotationmarkbelow);
        public static string longdash() => nameof(longdash);
        public static string lowleftdblquotationmark() => nameof(lowleftdblquotationmark);
        public static string lowleftsinglequotationmark() => nameof(lowleftsinglequotationmark);
        public static string lowlefttriangularquotationmark() => nameof(lowlefttriangularquotationmark);
        public static string lowrightdbltriangularquotationmark() => nameof(lowrightdbltriangularquotationmark);
        public static string lowrightsingletriangularquotationmark() => nameof(lowrightsingletriangularquotationmark);
        public static string lowrighttriangularquotationmark() => nameof(lowrighttriangularquotationmark);
        /// <summary>
        /// Same value as Strings.WordTag, the dictionary entry tag.
        /// </summary>
        public static string math() => ia.ic.G();
        public static string minus() => nameof(minus);
        public static string multiply() => nameof(multiply);
        public static string newline() => nameof(newline);
        public static string prime() => nameof(prime);
        public static string questionmarkabove() => nameof(questionmarkabove);
        public static string questionmarkbelow() => nameof(questionmarkbelow);
        public static string reverseddot() => nameof(reverseddot);
        public static string rightdblangle() => nameof(rightdblangle);
        public static string rightdblquotationmark() => nameof(rightdblquotationmark);
        public static string rightdblquotationmarkalt() => nameof(rightdblquotationmarkalt);
        public static string rightragedquotationmark() => nameof(rightragedquotationmark);
        public static string rightsinglequotationmark() => nameof(rightsinglequotationmark);
        public static string rightsinglequotationmarkalt() => nameof(rightsinglequotationmarkalt);
        public static string rightsnglquote() => nameof(rightsnglquote);
        public static string righttriangularquotationmark() => nameof(righttriangularquotationmark);
        public static string righttriangularquotationmarkabove() => nameof(righttriangularquotationmarkabove);
        public static string righttriangularquotationmarkbelow() => nameof(righttriangularquotationmarkbelow);
        public static string semicolon() => nameof(semicolon);
        public static string still() => nameof(still);
        public static string structure() => ia.ic.f();
        public static string subject() => nameof(subject);
        /// <summary>
        /// Same value as Strings.SuggestionTag and as the dictionary form tag.
        /// </summary>
        public static string szAtt() => ia.ic.F();
        public static string warning() => nameof(warning);
    }
}

namespace evvotra
{
    /// <summary>
    /// Eight members here forward to ia.ic: DefaultText, GroupTag, PlainTypeValue, SpaceKeyText,
    /// SuggestionTag, TypeAttribute, WordAttribute and WordTag. The rest return their own names.
    /// </summary>
    public static class Strings
    {
        public static string DefaultText() => ia.ic.e();
        public static string DeleteConfirmCaption() => nameof(DeleteConfirmCaption);
        public static string DeleteConfirmText() => nameof(DeleteConfirmText);
        public static string FirstModeValue() => nameof(FirstModeValue);
        public static string GroupTag() => ia.ic.f();
        public static string MinusKeyText() => nameof(MinusKeyText);
        public static string PlainTypeValue() => ia.ic.ac();
        public static string QuoteKeyText() => nameof(QuoteKeyText);
        public static string SecondModeValue() => nameof(SecondModeValue);
        /// <summary>
        /// The third element that SetingAForm shows, after DS and Ds.
        /// </summary>
        public static string SettingTag() => nameof(SettingTag);
        public static string ShiftOneText() => nameof(ShiftOneText);
        public static string ShiftQuoteText() => nameof(ShiftQuoteText);
        public static string ShiftSemicolonText() => nameof(ShiftSemicolonText);
        public static string ShiftSlashText() => nameof(ShiftSlashText);
        public static string SlashKeyText() => nameof(SlashKeyText);
        public static string SpaceKeyText() => ia.ic.ak();
        /// <summary>
        /// ChangeDictionaryForm reads the first settings element with this tag and reads its
        /// attributes at once, so the settings file must contain one before that form opens.
        /// </summary>
        public static string SuggestionTag() => ia.ic.F();
        public static string TildeKeyText() => nameof(TildeKeyText);
        public static string TypeAttribute() => ia.ic.Dy();
        public static string WKeyText() => nameof(WKeyText);
        public static string WordAttribute() => ia.ic.aY();
        public static string WordQueryEnd() => nameof(WordQueryEnd);
        public static string WordQueryStart() => nameof(WordQueryStart);
        public static string WordTag() => ia.ic.G();
    }
}

namespace evvotra.Values
{
    /// <summary>
    /// Each constant equals its own name. A nameof expression is a compile-time constant, so these
    /// values can appear in switch labels and attribute arguments.
    /// </summary>
    public static class clientSettings
    {
        public const string ADDRESS = nameof(ADDRESS);
        public const string ATTENTION = nameof(ATTENTION);
        public const string ATTENTION_2 = nameof(ATTENTION_2);
        public const string AUTHOR = nameof(AUTHOR);
        public const string CITY = nameof(CITY);
        public const string CITY_2 = nameof(CITY_2);
        public const string COMMENTS_1 = nameof(COMMENTS_1);
        public const string COMMENTS_2 = nameof(COMMENTS_2);
        public const string COMPANY = nameof(COMPANY);
        public const string COMPANY_2 = nameof(COMPANY_2);
        public const string COPYRIGHT_1 = nameof(COPYRIGHT_1);
        public const string COPYRIGHT_2 = nameof(COPYRIGHT_2);
        public const string EMAIL = nameof(EMAIL);
        public const string EMAIL_2 = nameof(EMAIL_2);
        public const string FAX = nameof(FAX);
        public const string FAX_2 = nameof(FAX_2);
        public const string KEYWORDS = nameof(KEYWORDS);
        public const string KEYWORDS_2 = nameof(KEYWORDS_2);
        public const string PHONE = nameof(PHONE);
        public const string PHONE_2 = nameof(PHONE_2);
        public const string STATE = nameof(STATE);
        public const string SUBJECT = nameof(SUBJECT);
        public const string TITLE = nameof(TITLE);
        public const string TITLE_2 = nameof(TITLE_2);
        public const string TOLL = nameof(TOLL);
        public const string TOLL_FREE_2 = nameof(TOLL_FREE_2);
        public const string WEBSITE = nameof(WEBSITE);
        public const string WEBSITE_2 = nameof(WEBSITE_2);
        public const string ZIP = nameof(ZIP);
        public const string ZIP_2 = nameof(ZIP_2);
    }
    public static class client_enumerations
    {
        public static string author() => nameof(author);
        public static string yes() => nameof(yes);
    }
    public static class client_ext
    {
        public static string defaultValue() => nameof(defaultValue);
        /// <summary>
        /// Caption of the cb_showtray check box on the book-lists tab.
        /// </summary>
        public static string showTrayElement() => nameof(showTrayElement);
        public static string subfolder() => nameof(subfolder);
    }
    public static class mru
    {
        public static string extension() => nameof(extension);
    }
}
