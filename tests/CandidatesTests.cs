/*
 * Each test builds a Pane over a short document, selects a word, switches to tab 1, and then works
 * the controls by name: clicking buttons, setting the pv list's index, typing into ov. The
 * assertions check the pv list, the document text and the y1Z file. The using blocks dispose each
 * Pane at the end of its test.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evvotra.Tests
{
    /// <summary>Tab 1: the pointed forms of the selected word.</summary>
    public class CandidatesTests
    {
        /// <summary>
        /// The word is selected before tab 1 opens, and that alone fills the pv list; the first
        /// test asserts on it with no further click. Any extra strings go to the Pane constructor,
        /// as in the tests below that pass "settings.xml" followed by two strings.
        /// </summary>
        static Pane OnTab1(string text, string word, params string[] edits)
        {
            Pane p = new Pane(text, edits);
            p.Select(word);
            p.Tab(1);
            return p;
        }

        /// <summary>
        /// Answer(DialogResult.OK) is set before the rr click, so the dialog that click raises is
        /// answered OK. The last assertion checks that the form list comes back in the same order
        /// afterwards.
        /// </summary>
        [Fact]
        public void OpeningTheTabListsThePointedFormsOfTheWord()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                Assert.Equal("שמשe", p.T("py"));
                Assert.Equal(new[] { "שֶׁמֶשׁe", "שִׁמֵּשׁe" }, p.Items("pv"));
                Assert.Equal(0, p.F<ListBox>("pv").SelectedIndex);
                Assert.True(p.F<Button>("pp").Enabled);
                Pane.Answer(DialogResult.OK);
                p.Click("rr");
                Assert.Equal(new[] { "שֶׁמֶשׁe", "שִׁמֵּשׁe" }, p.Items("pv"));
            }
        }

        /// <summary>
        /// After bu.v is saved as "1" in the form that rw opens, the same word lists its two forms
        /// in the reverse of the first test's order.
        /// </summary>
        [Fact]
        public void RankedOrderSetInItsSettingsFormPutsTheMostChosenFormFirst()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                p.Click("rw");
                Pane.Save(Pane.Opened("HerfDotSettings"), "bu.v", "1");
                p.Select("שמשe");
                Pane.Answer(DialogResult.OK);
                p.Click("rr");
                Assert.Equal(new[] { "שִׁמֵּשׁe", "שֶׁמֶשׁe" }, p.Items("pv"));
            }
        }

        [Fact]
        public void NextWordButtonListsTheFormsOfTheFollowingWord()
        {
            // ro moves to the following word and lists its forms, and rp goes back to שמשe.
            using (Pane p = OnTab1("שמשe שלוםe", "שמשe"))
            {
                p.Click("ro");
                Assert.Equal("שלוםe", p.T("py"));
                Assert.Equal(new[] { "שָׁלוֹםe", "שְׁלוֹםe" }, p.Items("pv"));
                p.Click("rp");
                Assert.Equal("שמשe", p.T("py"));
            }
        }

        /// <summary>
        /// עולם yields no forms, so the pane moves on by itself: py ends on שמשe with its two
        /// forms.
        /// </summary>
        [Fact]
        public void AnEmptyListMovesOnToTheNextWord()
        {
            using (Pane p = OnTab1("עולם שמשe", "עולם"))
            {
                Assert.Equal("שמשe", p.T("py"));
                Assert.Equal(2, p.Items("pv").Length);
            }
        }

        /// <summary>
        /// Ten two-letter words with no forms make the skip run until its cap. From אא the
        /// selection ends on הה, the fifth word, while py shows דד, the fourth. With the settings
        /// edit and a pointed word first, both end one word earlier, on דד and גג.
        /// </summary>
        [Fact]
        public void SkippingWordsStopsAfterTheCappedSteps()
        {
            using (Pane p = OnTab1("אא בב גג דד הה וו זז חח טט יי", "אא"))
            {
                Assert.Equal("הה", p.Selected);
                Assert.Equal("דד", p.T("py"));
            }
            using (Pane p = OnTab1("שָׁלוֹם אא בב גג דד הה וו זז חח טט יי", "שָׁלוֹם", "settings.xml", "<bV v=\"H\"", "<bV v=\"ac\""))
            {
                Assert.Equal("דד", p.Selected);
                Assert.Equal("גג", p.T("py"));
            }
        }

        /// <summary>
        /// The selection covers all of חָדָשׁdotטוֹב, yet the stored entry holds only חָדָשׁ, the
        /// part before "dot", with Dy="ac".
        /// </summary>
        [Fact]
        public void CheckingTheSelectionStoresThePointedFormOfItsWord()
        {
            using (Pane p = new Pane("שמשe עולם חָדָשׁdotטוֹב שלוםe"))
            {
                p.Tab(1);
                p.Select("חָדָשׁdotטוֹב");
                Pane.Answer(DialogResult.OK);
                p.Click("rr");
                Assert.Contains("<F Dy=\"ac\">חָדָשׁ</F>", p.File("y1Z"));
            }
        }

        /// <summary>
        /// Index 1 is the second form. pp replaces both occurrences of שמשe, the selected one and
        /// the later one.
        /// </summary>
        [Fact]
        public void ApplyReplacesTheWordByTheChosenFormFromTheSelectionOn()
        {
            using (Pane p = OnTab1("שמשe עולם שמשe", "שמשe"))
            {
                p.F<ListBox>("pv").SelectedIndex = 1;
                p.Click("pp");
                Assert.Equal("שִׁמֵּשׁe עולם שִׁמֵּשׁe", p.Text);
            }
        }

        /// <summary>
        /// Index -1 means no form is chosen, so pp leaves the text unchanged and pr leaves the y1Z
        /// file unchanged.
        /// </summary>
        [Fact]
        public void WithNoFormChosenApplyAndMoveUpChangeNothing()
        {
            using (Pane p = OnTab1("שמשe עולם שמשe", "שמשe"))
            {
                string file = p.File("y1Z");
                p.F<ListBox>("pv").SelectedIndex = -1;
                p.Click("pp");
                Assert.Equal("שמשe עולם שמשe", p.Text);
                p.Click("pr");
                Assert.Equal(file, p.File("y1Z"));
            }
        }

        /// <summary>
        /// rz writes the first form over the word, but the y1Z file is compared before and after
        /// and must stay the same.
        /// </summary>
        [Fact]
        public void ApplyingAFormNotUnderTheWordLeavesTheCounts()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                string file = p.File("y1Z");
                p.Click("rz");
                Assert.StartsWith("שֶׁמֶשׁe", p.Text);
                Assert.Equal(file, p.File("y1Z"));
            }
        }

        /// <summary>
        /// Moving index 1 up is checked by position in the file: the second form must now appear
        /// before the first.
        /// </summary>
        [Fact]
        public void MoveUpPutsTheChosenFormFirstInTheDictionary()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                p.F<ListBox>("pv").SelectedIndex = 1;
                p.Click("pr");
                string file = p.File("y1Z");
                Assert.True(file.IndexOf("שִׁמֵּשׁ") < file.IndexOf("שֶׁמֶשׁ"));
            }
        }

        /// <summary>
        /// The caret is put after the first letter (start 1, length 0), so button13 inserts U+05B0
        /// between ש and מ.
        /// </summary>
        [Fact]
        public void VowelButtonsWriteIntoTheFormBox()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                TextBox ov = p.F<TextBox>("ov");
                ov.Text = "שמש";
                ov.Select(1, 0);
                p.Click("button13");
                Assert.Equal("ש\u05B0מש", ov.Text);
            }
        }

        /// <summary>
        /// Keys.A adds U+05B0 after the first letter only, whether the box holds one letter or
        /// three. The document text stays as it was.
        /// </summary>
        [Fact]
        public void VowelKeysInTheFormBoxPointTheBoxOnce()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                TextBox ov = p.F<TextBox>("ov");
                ov.Text = "ש";
                p.Key("ov", Keys.A);
                Assert.Equal("ש\u05B0", ov.Text);
                ov.Text = "שמש";
                p.Key("ov", Keys.A);
                Assert.Equal("ש\u05B0מש", ov.Text);
                Assert.Equal("שמשe עולם", p.Text);
            }
        }
    
        [Fact]
        public void AddEntryStoresTheEditedFormAndWritesIt()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                p.F<TextBox>("ov").Text = "שָׁמָשe";
                p.Click("sr");
                // Every line ending is normalised to \r\n (\r removed, each \n made \r\n), so the
                // expected two-line fragment matches whichever endings the file was written with.
                Assert.Contains("<G aY=\"שמשe\">\r\n      <F Dy=\"ac\">שָׁמָשe</F>", p.File("y1Z").Replace("\r", "").Replace("\n", "\r\n"));
                Assert.StartsWith("שָׁמָשe", p.Text);
                Assert.False(p.F<GroupBox>("tc").Visible);
            }
            // With the settings edit, a word holding a quote is stored with the quote escaped as
            // &quot; in the aY attribute, while the document gets the raw quote.
            using (Pane p = OnTab1("צה\"ל עולם", "צה\"ל", "settings.xml", "<bt v=\"ac\"", "<bt v=\"H\""))
            {
                p.F<TextBox>("ov").Text = "צַה\"ַל";
                p.Click("sr");
                Assert.Contains("<G aY=\"צה&quot;ל\">", p.File("y1Z"));
                Assert.StartsWith("צַה\"ַל", p.Text);
            }
        }

        [Fact]
        public void AWordOfPointsAloneListsNothingAndIsNotStored()
        {
            // A "word" made only of U+05B0 lists nothing, and sr leaves the y1Z file byte for byte
            // the same.
            using (Pane p = OnTab1("שמשe \u05B0 עולם", "\u05B0", "settings.xml", "<bt v=\"ac\"", "<bt v=\"H\""))
            {
                string file = p.File("y1Z");
                Assert.Empty(p.Items("pv"));
                p.Click("sr");
                Assert.Equal(file, p.File("y1Z"));
            }
        }

        [Fact]
        public void StripButtonsRunTheirReplacementsOverTheDocument()
        {
            // button6 turns "reverseddot" into "emptystring", then button7 turns "aleph" into
            // "dot". Each runs over the whole document, not just the selection.
            using (Pane p = OnTab1("שמשe aleph reverseddot", "שמשe"))
            {
                p.Click("button6");
                Assert.Equal("שמשe aleph emptystring", p.Text);
                p.Click("button7");
                Assert.Equal("שמשe dot emptystring", p.Text);
            }
        }

        [Fact]
        public void AcronymSkipSelectsTheNextWordWithoutAnAcronymMark()
        {
            using (Pane p = OnTab1("שמשe רמבdblprimeם עולם", "שמשe"))
            {
                p.Select("שמשe");
                // button9 passes over רמבdblprimeם and selects עולם.
                p.Click("button9");
                Assert.Equal("עולם", p.Selected);
            }
        }

        [Fact]
        public void ToggleButtonsShowAndHideTheirPanels()
        {
            using (Pane p = OnTab1("שמשe עולם", "שמשe"))
            {
                // button10 hides tc. On tab 0, button82 hides both pg and oy, and a second click
                // shows pg again.
                p.Click("button10");
                Assert.False(p.F<GroupBox>("tc").Visible);
                p.Tab(0);
                p.Click("button82");
                Assert.False(p.F<CheckBox>("pg").Visible);
                Assert.False(p.F<GroupBox>("oy").Visible);
                p.Click("button82");
                Assert.True(p.F<CheckBox>("pg").Visible);
            }
        }
    }
}
