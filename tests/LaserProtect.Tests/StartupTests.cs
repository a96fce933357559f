/*
 * Checks the state frmMain starts in when no cfg.bin exists: one list row per scan angle from
 * -45.0, default baud, resolution and frequency choices, three tabs, and cfg.bin written back.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LaserProtect.Tests
{
    public class StartupTests
    {
        [Fact]
        public void ProgramStartsWithOneRowPerScanAngleAndItsDefaults()
        {
            string cfg = Path.Combine(Application.StartupPath, "cfg.bin");
            // Deleting cfg.bin forces the no-file start, so the later File.Exists shows that the
            // start wrote it.
            File.Delete(cfg);
            using (App app = new App())
            {
                Assert.Equal(541, app.Get<ListView>("listView1").Items.Count);
                Assert.Equal("-45.0", app.Get<ListView>("listView1").Items[0].Text);
                Assert.Equal(11, app.Get<ComboBox>("cmbBaud").SelectedIndex);
                Assert.Equal(0, app.Get<ComboBox>("cmbResolution").SelectedIndex);
                Assert.Equal(15, app.Get<ComboBox>("cmbHZ").SelectedIndex);
                Assert.True(File.Exists(cfg));
                Assert.Equal(3, app.Get<TabControl>("tabControl1").TabPages.Count);
            }
        }
    }
}
