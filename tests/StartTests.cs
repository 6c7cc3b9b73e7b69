using System.Windows.Forms;
using System.Linq;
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
        }
    }
}
