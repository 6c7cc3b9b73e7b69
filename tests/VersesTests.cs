/*
 * Drives tabs 3 and 4 through Pane: each test builds a pane over a short text, sometimes with data
 * files edited first, selects a word and clicks buttons. It then compares the result boxes, the
 * document text, the shared word count and the files written in the data folder. VerseTable.Rows
 * and CostForm.words are static and outlive a pane, so tests that touch them restore the row or
 * read a baseline first.
 */
using System.Linq;
using System.Windows.Forms;
using evvotra;
using Xunit;

namespace Evvotra.Tests
{
    /// <summary>Tab 3: verses and prayers; tab 4: the book lists.</summary>
    public class VersesTests
    {
        /// <summary>
        /// Builds a pane with the given file edits, switches to tab 3 and selects the word, the
        /// starting point most tests here share; the caller must dispose the returned pane.
        /// </summary>
        static Pane OnTab3(string text, string word, params string[] edits)
        {
            Pane p = new Pane(text, edits);
            p.Tab(3);
            p.Select(word);
            return p;
        }

        [Fact]
        public void LookUpFindsThePrayerOfTheSelectionAndCutsItsPhrase()
        {
            using (Pane p = OnTab3("שלום עולם", "שלום"))
            {
                p.Click("sv");
                // The title comes back in parentheses, the whole phrase goes to rs and only its
                // first line to rx.
                Assert.Equal("(title1e)", p.T("rv"));
                Assert.Equal("line1akline2akline3e", p.T("rs"));
                Assert.Equal("line1e", p.T("rx"));
            }
        }

        [Fact]
        public void SkipForwardMatchesTheVerseTableWordByWord()
        {
            using (Pane p = OnTab3("שלום עולם ברוך אתה", "שלום"))
            {
                // With four words in the text, textBox17 must end with the first three of them and
                // not the fourth, and nm must be back at zero.
                p.Click("sy");
                Assert.Equal("eakeakשלוםakעולםakברוך", p.T("textBox17"));
                Assert.Equal("(title1)", p.T("rv"));
                Assert.Equal("O1akO2akO3akO4akO5", p.T("rm"));
                Assert.Equal(0, p.F<int>("nm"));
            }
        }

        [Fact]
        public void OffsetButtonsStepThroughTheRowsHoldingTheEnteredText()
        {
            using (Pane p = OnTab3("שלום עולם", "שלום"))
            {
                // The entered text matches title1's row first and title2's row next, and sx steps
                // back to title1, so the two buttons walk the same matching rows in opposite
                // directions.
                p.F<TextBox>("ry").Text = "eakeak";
                p.Click("sw");
                Assert.Equal("title1", p.T("rv"));
                p.Click("sw");
                Assert.Equal("title2", p.T("rv"));
                p.Click("sx");
                Assert.Equal("title1", p.T("rv"));
            }
        }

        [Fact]
        public void AnOffsetRowShorterThanTheSpanGivesItsWholeLine()
        {
            using (Pane p = OnTab3("שלום עולם ברוך אתה", "שלום"))
            {
                // sy runs first so the offset clicks start from the row it found; the second sw
                // lands on title2, whose row is shorter than the span, so rx and rn must hold its
                // whole line rather than a cut piece.
                p.Click("sy");
                p.F<TextBox>("ry").Text = "eakeak";
                p.Click("sw");
                p.Click("sw");
                Assert.Equal("title2", p.T("rv"));
                Assert.Equal("A6akA7akA8akA9e", p.T("rx"));
                Assert.Equal("O6akO7akO8akO9", p.T("rn"));
            }
        }

        [Fact]
        public void ALineThatRunsOutBeforeTheSpanEndsGivesItsWholeRest()
        {
            // The bM1Z edit shortens the book line to three items, fewer than the words from the
            // selection onward, and the result must be that whole line.
            using (Pane p = OnTab3("שלום עולם ברוך אתה", "שלום", "bM1Z", "b=\"L1akL2akL3akL4akL5\"", "b=\"L1akL2akL3\""))
            {
                p.Click("sz");
                Assert.Equal("L1akL2akL3e", p.T("wordBefore"));
            }
            // The verse table is read once a run, so its row is shortened in place.
            string line = VerseTable.Rows[0, 2];
            VerseTable.Rows[0, 2] = "O1akO2";
            try
            {
                // Runs once per cV aY value, which the te box stores as ac when checked and H when
                // not; with H the row shows in rn, with ac in rx, and both the skip and the offset
                // path must return the shortened row unchanged.
                foreach (string order in new[] { "H", "ac" })
                    using (Pane p = OnTab3("שלום עולם סוף", "שלום", "settings.xml", "<cV aY=\"H\"", "<cV aY=\"" + order + "\""))
                    {
                        string target = order == "H" ? "rn" : "rx";
                        p.Click("sy");
                        Assert.Equal("O1akO2", p.T(target));
                        p.F<TextBox>("ry").Text = "eakeak";
                        p.Click("sw");
                        Assert.Equal("O1akO2", p.T(target));
                    }
            }
            finally { VerseTable.Rows[0, 2] = line; }
        }

        [Fact]
        public void AnAlternateTitleShorterThanItsLineGivesItsWholeRest()
        {
            // The prayers.xml edit cuts the alternate title to one item and cV aY is set to ac, so
            // rx must carry that short title in full.
            using (Pane p = OnTab3("שלום עולם", "שלום", "prayers.xml", "a=\"alt1akalt2akalt3\"", "a=\"alt1\"", "settings.xml", "<cV aY=\"H\"", "<cV aY=\"ac\""))
            {
                p.Click("sv");
                Assert.Equal("alt1ee", p.T("rx"));
            }
        }

        [Fact]
        public void PreviousWordStepsBackFromTheHitItStandsOn()
        {
            // The three DT hits start at offsets 5, 13 and 21 (four letters and a space before the
            // first, eight characters from hit to hit), so after three so clicks the first ta must
            // land on 13 and the second on 5.
            using (Pane p = new Pane("שלום DT עולם DT ברוך DT אתה"))
            {
                p.Tab(3);
                p.Click("so");
                p.Click("so");
                p.Click("so");
                p.Click("ta");
                Assert.Equal(13, p.Word.Selection.Start);
                p.Click("ta");
                Assert.Equal(5, p.Word.Selection.Start);
            }
        }

        [Fact]
        public void InsertWritesThePhraseAndChargesItsWords()
        {
            using (Pane p = OnTab3("שלום עולם", "שלום"))
            {
                // words is static and shared across tests, so the checks are relative to the value
                // read here: the first insert adds 1, and button76 writing the full phrase over
                // the second word adds 3 more, for words + 4.
                int words = evvotra.CostForm.words;
                p.Click("sv");
                p.Click("tb");
                Assert.Equal("line1e עולם", p.Text);
                Assert.Equal(words + 1, evvotra.CostForm.words);
                p.Select("עולם");
                p.Click("button76");
                Assert.Equal("line1e line1akline2akline3e", p.Text);
                Assert.Equal(words + 4, evvotra.CostForm.words);
            }
        }

        [Fact]
        public void RepeatInsertWritesAtEachMatchAndStopsAtTheEndOfTheText()
        {
            using (Pane p = OnTab3("שלום עולם ברוך אתה שלום עולם ברוך סוף", "שלום"))
            {
                // The selected word occurs twice; the expected text pins what is written at each
                // match and keeps the final word after the last one as it was.
                p.Click("sv");
                p.Click("button81");
                Assert.Equal("line1eשלום עולם ברוך אתה A1akA2akA3סוף", p.Text);
            }
        }

        [Fact]
        public void PlacementSettingDecidesWhereTheTitleGoes()
        {
            // Only the Di value differs between the two panes: with ac the title goes before the
            // phrase, with x after it.
            using (Pane p = OnTab3("שלום עולם", "שלום", "settings.xml", "<Di v=\"H\"", "<Di v=\"ac\""))
            {
                p.Click("sv");
                p.Click("tb");
                Assert.Equal("(title1e)akline1e עולם", p.Text);
            }
            using (Pane p = OnTab3("שלום עולם", "שלום", "settings.xml", "<Di v=\"H\"", "<Di v=\"x\""))
            {
                p.Click("sv");
                p.Click("tb");
                Assert.Equal("line1eak(title1e) עולם", p.Text);
            }
        }

        [Fact]
        public void AlternateTranslationIsSavedAndShown()
        {
            // Checking te before any look-up leaves rs empty; after sy, unchecking shows the A row
            // and writes cV aY=H, and checking shows the O row and writes ac, so the box both
            // switches the shown row and saves the choice.
            using (Pane p = OnTab3("שלום עולם ברוך אתה", "שלום"))
            {
                p.F<CheckBox>("te").Checked = true;
                Assert.Equal("", p.T("rs"));
                p.Click("sy");
                p.F<CheckBox>("te").Checked = false;
                Assert.Equal("A1akA2akA3akA4akA5", p.T("rs"));
                Assert.Contains("<cV aY=\"H\" />", p.File("settings.xml"));
                p.F<CheckBox>("te").Checked = true;
                Assert.Equal("O1akO2akO3akO4akO5", p.T("rs"));
                Assert.Contains("<cV aY=\"ac\" />", p.File("settings.xml"));
            }
        }

        [Fact]
        public void ImportBookAddsTheFileAsTheNextList()
        {
            using (Pane p = OnTab3("שלום עולם", "שלום"))
            {
                // The imported file must be copied in as bM3Z, the names and count in settings.xml
                // must grow to three, and comboBox2 must list it; the form opened by sq is then
                // saved to check its Di value reaches the file.
                string book = System.IO.Path.Combine(p.Data, "book.xml");
                System.IO.File.WriteAllText(book, "<bM><bO a=\"x\" b=\"y\" /></bM>");
                Pane.Answer(DialogResult.OK, dialog => Pane.Pick(dialog, book));
                p.Click("sp");
                Assert.Equal("<bM><bO a=\"x\" b=\"y\" /></bM>", p.File("bM3Z"));
                Assert.Contains("<aj count=\"3\" names=\"list1aKlist2aKbook\" />", p.File("settings.xml"));
                Assert.Equal(3, p.C.comboBox2.Items.Count);
                p.Click("sq");
                Pane.Save(Pane.Opened("PsukimSettingsForm"), "Di.v", "ac");
                Assert.Contains("<Di v=\"ac\" />", p.File("settings.xml"));
            }
        }

        [Fact]
        public void TheBookListsAreReadyBeforeTheSettingsTabAndKeepTheChosenOne()
        {
            using (Pane p = OnTab3("שלום עולם ברוך אתה", "שלום"))
            {
                // The FileStream asks for exclusive access to bM1Z and closes at once; it opens
                // only if the look-up left no handle on the file, and throws otherwise. The tab
                // switches that follow check that comboBox2 keeps index 1 when tab 4 is shown
                // again.
                p.Click("sz");
                Assert.Equal("L1akL2akL3akL4akL5e", p.T("textBox23"));
                using (new System.IO.FileStream(System.IO.Path.Combine(p.Data, "bM1Z"), System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None)) { }
                p.Tab(4);
                p.C.comboBox2.SelectedIndex = 1;
                p.Tab(0);
                p.Tab(4);
                Assert.Equal(1, p.C.comboBox2.SelectedIndex);
            }
        }

        [Fact]
        public void TheListChosenOnTheSettingsTabIsTheOneSearchedAndCanBeRemoved()
        {
            using (Pane p = new Pane("שלום עולם ברוך אתה"))
            {
                // With list2 chosen, the search on tab 3 must return M rows instead of the L rows
                // the default list gives; removing list1 afterwards must move list2's content into
                // bM1Z, delete bM2Z and drop the count to 1.
                p.Tab(4);
                Assert.Equal(new[] { "list1", "list2" }, p.C.comboBox2.Items.Cast<string>());
                p.C.comboBox2.SelectedIndex = 1;
                p.Tab(3);
                p.Select("עולם");
                p.Click("sz");
                Assert.Equal("M1akM2akM3akM4akM5e", p.T("textBox23"));
                p.Tab(4);
                p.C.comboBox2.SelectedIndex = 0;
                Pane.Answer(DialogResult.OK);
                p.Click("removeEntry");
                Assert.Contains("M1ak", p.File("bM1Z"));
                Assert.False(System.IO.File.Exists(System.IO.Path.Combine(p.Data, "bM2Z")));
                Assert.Contains("<aj count=\"1\"", p.File("settings.xml"));
                Assert.Single(p.C.comboBox2.Items);
            }
        }

        [Fact]
        public void RemovingTheLastListDropsItsName()
        {
            // Index 1 is the last list, so after removal names must hold only list1 with nothing
            // after it.
            using (Pane p = new Pane("שלום"))
            {
                p.Tab(4);
                p.C.comboBox2.SelectedIndex = 1;
                Pane.Answer(DialogResult.OK);
                p.Click("removeEntry");
                Assert.Contains("<aj count=\"1\" names=\"list1\" />", p.File("settings.xml"));
            }
        }
    }
}
