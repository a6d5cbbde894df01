using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace dbView.Tests
{
    public class frmMainTests
    {
        [Fact]
        public void MainWindowHasItsMenusAndPanes()
        {
            frmMain main = App.Main;
            MenuStrip menu = main.Controls.OfType<MenuStrip>().Single();
            Assert.Equal(new[] { "&File", "&Query", "&View", "&Database" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            Assert.False(main.usrDatabases.IsHidden);
            Assert.False(main.usrResults.IsHidden);
        }
    }
}
