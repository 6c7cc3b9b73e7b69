/*
 * Drives tab 0 through Pane: each test selects a word of a short text and clicks the look-up or
 * next-word buttons. It then checks the suggestion lists, the selection offset, the rewritten
 * text, the shared word count and what lands in words.xml or settings.xml. Some panes start from
 * edited data files, so that a word is unknown, stored without its flag, or a setting has another
 * value.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evvotra.Tests
{
    /// <summary>Tab 0: the dictionary words of the selection.</summary>
    public class WordsTests
    {
        [Fact]
        public void LookUpListsTheFormsWithTheirCategoriesAndTheOptionsFilterThem()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                p.Select("שלום");
                p.Click("oo");
                // op holds the forms and ol their categories in the same order; picking ol index 1
                // must select op index 1 too, and unchecking ph must cut the list to one form and
                // disable ou.
                Assert.Equal(new[] { "שָׁלוֹםe", "שְׁלוֹםe" }, p.Items("op"));
                Assert.Equal(new[] { "u", "t" }, p.Items("ol"));
                Assert.True(p.F<Button>("ou").Enabled);
                p.F<ListBox>("ol").SelectedIndex = 1;
                Assert.Equal(1, p.F<ListBox>("op").SelectedIndex);
                p.F<CheckBox>("ph").Checked = false;
                Assert.Equal(new[] { "שָׁלוֹםe" }, p.Items("op"));
                Assert.False(p.F<Button>("ou").Enabled);
            }
        }

        [Fact]
        public void LookUpPassesOverAnIgnoredWord()
        {
            using (Pane p = new Pane("ברוך DT עולם"))
            {
                // The selection must move on to DT, the next word of the text, and op must list
                // its form.
                p.Select("ברוך");
                p.Click("oo");
                Assert.Equal("DT", p.Selected.Trim());
                Assert.Equal(new[] { "DT1e" }, p.Items("op"));
            }
        }

        [Fact]
        public void NextWordFindsTheNextMatchAndClearStepsBack()
        {
            using (Pane p = new Pane("שלום DT עולם DT ברוך"))
            {
                // DT starts at offset 5 (four letters and a space) and again at 13; pb after the
                // second tf must go back to 5.
                p.Select("שלום");
                p.Click("tf");
                Assert.Equal(5, p.Word.Selection.Start);
                Assert.Equal("DT", p.T("pf").Trim());
                p.Click("tf");
                Assert.Equal(13, p.Word.Selection.Start);
                p.Click("pb");
                Assert.Equal(5, p.Word.Selection.Start);
            }
        }

        [Fact]
        public void NextWordAtTheLastHitStaysThereAndTheAutoAdvanceEnds()
        {
            using (Pane p = new Pane("שלום DT עולם DT ברוך"))
            {
                // The DT chosen here starts at 13, the last hit, so tf must leave the selection
                // where it is.
                p.Select("DT", 1);
                p.Click("tf");
                Assert.Equal(13, p.Word.Selection.Start);
                Assert.Equal("DT", p.Selected);
            }
            // With DS changed from ac to H, tf must stop on XDT and show no suggestions.
            using (Pane p = new Pane("שלום XDT אבג", "settings.xml", "<DS v=\"ac\"", "<DS v=\"H\""))
            {
                p.Select("שלום");
                p.Click("tf");
                Assert.Equal("XDT", p.Selected);
                Assert.Empty(p.Items("op"));
            }
        }

        [Fact]
        public void AnEntryStoredWithoutItsFlagIsListedAndCanBeIgnored()
        {
            // The edit drops Bw from the DT entry; tf must still list its form, and pt must write
            // Bw=H back.
            using (Pane p = new Pane("שלום DT עולם", "words.xml", "<G aY=\"DT\" Bw=\"ac\">", "<G aY=\"DT\">"))
            {
                p.Select("שלום");
                p.Click("tf");
                Assert.Equal(new[] { "DT1e" }, p.Items("op"));
                p.Click("pt");
                Assert.Contains("<G aY=\"DT\" Bw=\"H\">", p.File("words.xml"));
            }
        }

        [Fact]
        public void ReplaceSelectionWritesTheSuggestionAndChargesIt()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                // words is static, so the check compares with the value read before the click; one
                // replaced word adds 1.
                int words = evvotra.CostForm.words;
                p.Select("שלום");
                p.Click("oo");
                p.Click("om");
                Assert.StartsWith("שָׁלוֹםe", p.Text);
                Assert.Equal(words + 1, evvotra.CostForm.words);
            }
        }

        [Fact]
        public void ReturnInAnEmptySuggestionListChangesNothing()
        {
            // No look-up runs first, so op is empty and Return must leave the text as it was.
            using (Pane p = new Pane("שמש עולם"))
            {
                p.Select("עולם");
                p.Key("op", Keys.Return);
                Assert.Equal("שמש עולם", p.Text);
            }
        }

        [Fact]
        public void ReplaceAllWritesTheSuggestionOverEveryLaterHit()
        {
            using (Pane p = new Pane("שלום DT עולם DT"))
            {
                // With tf standing on DT, ou must write DT1e over both DT hits.
                p.Select("שלום");
                p.Click("tf");
                p.Click("ou");
                Assert.Equal("שלום DT1e עולם DT1e", p.Text);
            }
        }

        [Fact]
        public void ReplaceAllAfterALookUpReplacesTheLookedUpWord()
        {
            using (Pane p = new Pane("שלום DT עולם שלום DT"))
            {
                // The later look-up on שלום changes the word ou acts on, so both שלום hits are
                // replaced and the DT hits stay.
                p.Select("שלום");
                p.Click("tf");
                p.Select("שלום");
                p.Click("oo");
                p.Click("ou");
                Assert.Equal("שָׁלוֹםe DT עולם שָׁלוֹםe DT", p.Text);
            }
        }

        [Fact]
        public void ReplaceInAModeActsOnlyWhenTheSettingHasThatMode()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                p.Select("שלום");
                p.Click("oo");
                // Under the default mode setting ps must leave the text alone, while os writes the
                // first form.
                p.Click("ps");
                Assert.Equal("שלום עולם", p.Text);
                p.Click("os");
                Assert.StartsWith("שָׁלוֹםe", p.Text);
            }
        }

        [Fact]
        public void SaveEntryAddsTheFormWithItsCategoryAndIgnoreFlagsTheWord()
        {
            using (Pane p = new Pane("שלום DT עולם"))
            {
                p.Select("שלום");
                p.Click("tf");
                // Category index 6 must be stored as g=8 on the new form, and pq also writes DT2
                // over the selection; the second pane checks that pt flags the word with Bw=H.
                p.F<TextBox>("oz").Text = "DT2";
                p.F<ComboBox>("re").SelectedIndex = 6;
                p.Click("pq");
                Assert.Equal("שלום DT2 עולם", p.Text);
                Assert.Contains("<F g=\"8\">DT2</F>", p.File("words.xml"));
            }
            using (Pane p = new Pane("שלום DT עולם"))
            {
                p.Select("שלום");
                p.Click("tf");
                p.Click("pt");
                Assert.Contains("<G aY=\"DT\" Bw=\"H\">", p.File("words.xml"));
            }
        }

        [Fact]
        public void ANewWordTaughtWithItsFormCanBeLookedUpAgain()
        {
            // Renaming the DT entry to XX leaves DT unknown; pq must then add it with Bw=ac, after
            // which a look-up on the second DT keeps the selection there.
            using (Pane p = new Pane("שלום DT עולם DT", "words.xml", "aY=\"DT\"", "aY=\"XX\""))
            {
                p.Select("שלום");
                p.Click("tf");
                p.F<TextBox>("oz").Text = "DT9";
                p.Click("pq");
                Assert.Contains("<G aY=\"DT\" Bw=\"ac\">", p.File("words.xml"));
                p.Select("DT", 1);
                p.Click("oo");
                Assert.Equal("DT", p.Selected);
            }
        }

        [Fact]
        public void DeleteSuggestionRemovesTheSelectedForm()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                p.Select("שלום");
                p.Click("oo");
                // The OK answer is set before oq so the removal goes ahead; the second form must
                // leave both words.xml and the list.
                p.F<ListBox>("op").SelectedIndex = 1;
                Pane.Answer(DialogResult.OK);
                p.Click("oq");
                Assert.DoesNotContain("שְׁלוֹם", p.File("words.xml"));
                Assert.Equal(new[] { "שָׁלוֹםe" }, p.Items("op"));
            }
        }

        [Fact]
        public void ChangeDictionaryRewritesTheSavedSuggestion()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                p.Select("שלום");
                // si must write the current suggestion under the looked-up word in settings.xml;
                // the form it opens has one text box and one button, and the edited text must
                // reach words.xml with g=H.
                p.Click("oo");
                p.Click("si");
                Assert.Contains("<F aY=\"שלום\">שָׁלוֹםe</F>", p.File("settings.xml"));
                Form form = Pane.Opened("ChangeDictionaryForm");
                form.Controls.OfType<TextBox>().Single().Text = "שלוֹם";
                form.Controls.OfType<Button>().Single().PerformClick();
                Assert.Contains("<F g=\"H\">שלוֹם</F>", p.File("words.xml"));
            }
        }

        [Fact]
        public void GeneralSettingsFormSavesTheLookUpSettings()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                // px opens SetingAForm; saving DS.v as H must reach settings.xml.
                p.Click("px");
                Pane.Save(Pane.Opened("SetingAForm"), "DS.v", "H");
                Assert.Contains("<DS v=\"H\" />", p.File("settings.xml"));
            }
        }
    }
}
