/*
 * Checks that the add-in starts with its task pane visible, five tabs and the tray box set from
 * settings, and that both the undo button and Ctrl+Z restore the text after a replacement.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Evvotra.Tests
{
    public class StartTests
    {
        [Fact]
        public void AddInShowsThePaneWithFiveTabsAndTheTraySetting()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                Assert.True(p.AddIn.CustomTaskPanes.First().Visible);
                Assert.Equal(5, p.C.TabControl1.TabPages.Count);
                Assert.True(p.F<CheckBox>("cb_showtray").Checked);
            }
            // Only the settings.xml tray value differs from the pane above, turned from yes to no,
            // so the box must follow the stored value.
            using (Pane p = new Pane("שלום עולם", "settings.xml", "<showTrayElement v=\"yes\"", "<showTrayElement v=\"no\""))
                Assert.False(p.F<CheckBox>("cb_showtray").Checked);
        }

        [Fact]
        public void UndoButtonAndCtrlZTakeBackTheLastChange()
        {
            using (Pane p = new Pane("שלום עולם"))
            {
                // Each step starts from the text the step before left: the replacement, the undo
                // button, the same replacement again, then Ctrl+Z.
                p.Select("עולם");
                p.F<TextBox>("oz").Text = "X";
                p.Click("ow");
                Assert.Equal("שלום X", p.Text);
                p.Click("sn");
                Assert.Equal("שלום עולם", p.Text);
                p.Click("ow");
                p.WithCtrl(() => p.Key("ol", Keys.Z));
                Assert.Equal("שלום עולם", p.Text);
            }
        }
    }
}
