using System.Windows.Forms;
using Xunit;

namespace LaserProtect.Tests
{
    public class BackLidarTests
    {
        private static void Connect(App app, string port)
        {
            app.Click("tsbConnect");
            frmConnect dlg = app.Dialog<frmConnect>();
            dlg.Invoke((System.Action)(() => { dlg.cmbPort.Text = port; dlg.DialogResult = DialogResult.OK; }));
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            using (Bench bench = new Bench())
            using (App app = new App())
            {
                Connect(app, Bench.BackPort);
                Assert.Equal("建立连接成功！", app.Message());
                Assert.Equal("设备在线！", app.Get<ToolStripStatusLabel>("tslConnection").Text);
                Assert.True(app.Get<Button>("btReadRidarPara").Enabled);
                Assert.True(app.Get<Button>("bnAngleLeft").Enabled);

                app.ClickAndWait("tsbDisconnect");
                Assert.Equal("设备离线！", app.Get<ToolStripStatusLabel>("tslConnection").Text);
                Assert.True(app.Get<ToolStripButton>("tsbConnect").Enabled);
                Assert.False(app.Get<ToolStripButton>("tsbDisconnect").Enabled);
            }
        }
    }
}
