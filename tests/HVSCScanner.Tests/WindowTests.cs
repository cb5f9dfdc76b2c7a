using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HVSCScanner.Tests
{
    public class WindowTests
    {
        [Fact]
        public void StartShowsTheWindowWithTitleAndMenu()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Assert.True(Ui.Run(() => form.Visible));
                Assert.StartsWith("HVSC Monger", Ui.Run(() => form.Text));
                MenuStrip menu = Ui.Field<MenuStrip>(form, "menuStrip1");
                Assert.Contains("Menu", Ui.Run(() => menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToList()));
            }
            finally { TestData.Close(form); }
        }
    }
}
