/*
 * Each test opens tab 2 on a selected word and clicks ss. It then steps through words and letters
 * by buttons or keys, checking qc, qi and the document text as points are added.
 */
using System.Windows.Forms;
using Xunit;

namespace Evvotra.Tests
{
    /// <summary>Tab 2: pointing letter by letter.</summary>
    public class RuleTests
    {
        static Pane OnTab2(string text, string word)
        {
            Pane p = new Pane(text);
            p.Select(word);
            p.Tab(2);
            // ss is clicked after the switch to tab 2. The first test clicks it a second time,
            // which leaves qh disabled.
            p.Click("ss");
            return p;
        }

        [Fact]
        public void VowelModeTakesTheNextUnpointedWordAndTheWordButtonsStep()
        {
            // Starting from the pointed שָׁלוֹם, the next unpointed word עולם is taken with ע as
            // its current letter. qz steps forward to ברוך and ra steps back.
            using (Pane p = OnTab2("שָׁלוֹם עולם ברוך", "שָׁלוֹם"))
            {
                Assert.Equal("Eg", p.T("qg"));
                Assert.Equal("עולם", p.T("qc"));
                Assert.Equal("ע", p.T("qi"));
                p.Click("qz");
                Assert.Equal("ברוך", p.T("qc"));
                p.Click("ra");
                Assert.Equal("עולם", p.T("qc"));
                p.Click("ss");
                Assert.False(p.F<Button>("qh").Enabled);
            }
        }

        [Fact]
        public void LetterButtonsStepThroughTheWord()
        {
            using (Pane p = OnTab2("שָׁלוֹם עולם ברוך", "שָׁלוֹם"))
            {
                // qs steps ע→ו→ל, qv steps back to ו, and qw returns to the first letter ע.
                p.Click("qs");
                Assert.Equal("ו", p.T("qi"));
                p.Click("qs");
                Assert.Equal("ל", p.T("qi"));
                p.Click("qv");
                Assert.Equal("ו", p.T("qi"));
                p.Click("qw");
                Assert.Equal("ע", p.T("qi"));
            }
        }

        [Fact]
        public void MarkButtonsAndKeysPointTheCurrentLetter()
        {
            using (Pane p = OnTab2("שָׁלוֹם עולם ברוך", "שָׁלוֹם"))
            {
                // qh adds U+05B0 after ע and advances to ו. Keys.A released in qf then points ו
                // the same way.
                p.Click("qh");
                Assert.Equal("שָׁלוֹם ע\u05B0ולם ברוך", p.Text);
                Assert.Equal("ו", p.T("qi"));
                p.Key("qf", Keys.A, "OnKeyUp");
                Assert.Equal("שָׁלוֹם ע\u05B0ו\u05B0לם ברוך", p.Text);
            }
        }

        [Fact]
        public void AMarkOnTheLastLetterMovesToTheNextWordAndChargesIt()
        {
            using (Pane p = OnTab2("שָׁלוֹם עולם ברוך", "שָׁלוֹם"))
            {
                // CostForm.words is static, so it is read first and the check is relative: one
                // more after the last letter ם is marked.
                int words = evvotra.CostForm.words;
                p.Click("qs");
                p.Click("qs");
                p.Click("qs");
                Assert.Equal("ם", p.T("qi"));
                p.Click("qj");
                Assert.Equal("שָׁלוֹם עולם\u05B1 ברוך", p.Text);
                Assert.Equal("ברוך", p.T("qc"));
                Assert.Equal(words + 1, evvotra.CostForm.words);
            }
        }

        [Fact]
        public void AVowelKeyOnTheLastLetterPointsItOnceAndMovesOn()
        {
            // The Keys.A release on the last letter ם adds U+05B0 once and moves on to the next
            // word, אתה.
            using (Pane p = OnTab2("שָׁלוֹם עולם אתה ברוך", "שָׁלוֹם"))
            {
                p.Click("qs");
                p.Click("qs");
                p.Click("qs");
                p.Key("qf", Keys.A, "OnKeyUp");
                Assert.Equal("שָׁלוֹם עולם\u05B0 אתה ברוך", p.Text);
                Assert.Equal("אתה", p.T("qc"));
            }
        }

        [Fact]
        public void SteppingPastAPointedLastLetterGoesToTheNextWord()
        {
            // Runs twice, once stepping by the qs button and once by the Left key, and both must
            // give the same result.
            foreach (bool key in new[] { false, true })
                using (Pane p = OnTab2("מֶלֶךְ עולם ברוך אתה", "עולם"))
                {
                    p.Click("qv");
                    p.Click("qv");
                    p.Click("qs");
                    p.Click("qs");
                    // Two qv then two qs clicks leave ך, the pointed last letter of מֶלֶךְ,
                    // current. One more forward step wraps back to עולם with ע current.
                    Assert.Equal("ך", p.T("qi"));
                    if (key) p.Key("qf", Keys.Left, "OnKeyUp"); else p.Click("qs");
                    Assert.Equal("עולם", p.Selected);
                    Assert.Equal("ע", p.T("qi"));
                }
        }

        [Fact]
        public void DotSettingsFormSavesTheRuleSettings()
        {
            using (Pane p = new Pane("שלום"))
            {
                p.Tab(2);
                p.Click("su");
                // ay.v saved as "H" in the DotSettings form must appear in settings.xml as the
                // element <ay v="H" />.
                Pane.Save(Pane.Opened("DotSettings"), "ay.v", "H");
                Assert.Contains("<ay v=\"H\" />", p.File("settings.xml"));
            }
        }
    }
}
