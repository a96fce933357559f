/*
 * Drives the back lidar through frmMain against a Bench simulator. Each test builds the Bench
 * first and then the App, so the simulated lines are up before the form opens a port, and they are
 * torn down only after the App is disposed. The helpers connect through the frmConnect dialog,
 * read cells of listView1 on the UI thread, and turn ptsScan points back into rounded distances.
 * Tests act by clicking named controls. They then check control state, fields read by name and the
 * simulator's view of the device, using App.WaitUntil wherever the form finishes its work after
 * the click returns.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LaserProtect.Tests
{
    /// <summary>
    /// The back lidar's jobs on tabDataRead and tabParaConfig, run through frmMain against the
    /// scanner stand-in.
    /// </summary>
    public class BackLidarTests
    {
        /// <summary>
        /// Sets the port and DialogResult inside dlg.Invoke because the dialog's controls belong to
        /// the UI thread. Assigning DialogResult closes a modally shown dialog, so tsbConnect's
        /// handler then goes on with the chosen port.
        /// </summary>
        private static void Connect(App app, string port)
        {
            app.Click("tsbConnect");
            frmConnect dlg = app.Dialog<frmConnect>();
            dlg.Invoke((Action)(() => { dlg.cmbPort.Text = port; dlg.DialogResult = DialogResult.OK; }));
        }

        /// <summary>
        /// Returns an App already connected to the back port and asserts the connect message. The
        /// caller owns the App and disposes it, and a Bench must already be running, which is why
        /// every test creates it in the outer using.
        /// </summary>
        private static App Connected()
        {
            App app = new App();
            Connect(app, Bench.BackPort);
            Assert.Equal("建立连接成功！", app.Message());
            return app;
        }

        /// <summary>
        /// Reads one cell of listView1 on the UI thread, with index as the point index. Going by
        /// the assertions below, column 1 holds the distance and column 2 the echo, and both stay
        /// blank until a scan fills them.
        /// </summary>
        private static string Row(App app, int index, int column)
        {
            return (string)app.OnUi(() => app.Get<ListView>("listView1").Items[index].SubItems[column].Text);
        }

        /// <summary>
        /// Turns each ptsScan point back into its distance from the origin, rounded to an int. For
        /// example, (2100, 2800) gives 3500, and an empty point gives 0.
        /// </summary>
        private static int[] Distances(App app)
        {
            return app.Get<PointF[]>("ptsScan").Select(p => (int)Math.Round(Math.Sqrt(p.X * p.X + p.Y * p.Y))).ToArray();
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                Assert.Equal("设备在线！", app.Get<ToolStripStatusLabel>("tslConnection").Text);
                Assert.True(app.Get<Button>("btReadRidarPara").Enabled);
                Assert.True(app.Get<ToolStripButton>("tspScanContour").Enabled);
                Assert.True(app.Get<Button>("bnAngleLeft").Enabled);

                // Disconnecting must close serialPort1 and put the buttons back, so that Connect
                // is usable again and the device buttons are off.
                app.ClickAndWait("tsbDisconnect");
                Assert.Equal("设备离线！", app.Get<ToolStripStatusLabel>("tslConnection").Text);
                Assert.False(app.Get<SerialPort>("serialPort1").IsOpen);
                Assert.True(app.Get<ToolStripButton>("tsbConnect").Enabled);
                Assert.False(app.Get<ToolStripButton>("tsbDisconnect").Enabled);
                Assert.False(app.Get<Button>("btReadDeviceInfor").Enabled);
            }
        }

        [Fact]
        public void PortOfTheFrontRadarIsRefused()
        {
            using (Bench bench = new Bench())
            using (App app = new App())
            {
                // Recording the back port as the front radar's makes the form refuse it, and
                // serialPort1 must stay closed.
                app.Set("strFrontSerialPortName", Bench.BackPort);
                Connect(app, Bench.BackPort);
                Assert.Equal("该端口已占用！", app.Message());
                Assert.False(app.Get<SerialPort>("serialPort1").IsOpen);
            }
        }

        [Fact]
        public void ReadDeviceInformation()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // Set before the read so that the information reply reports the high-resolution
                // model. The read then raises iMaxDistance to 100000.
                bench.Sim.BackHighResolution = true;
                app.Click("btReadDeviceInfor");
                Assert.Equal("读取设备信息成功！", app.Message());
                Assert.Equal("1.2.0.3", app.Get<TextBox>("tbFirmwareVersion").Text);
                Assert.Equal("LP000001", app.Get<TextBox>("tbSerialNumber").Text);
                Assert.Equal("高精型", app.Get<TextBox>("tbRadarVersion").Text);
                Assert.Equal(100000, App.Program<int>("iMaxDistance"));
            }
        }

        [Fact]
        public void WrittenParametersAreReadBack()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // Combo changes go through OnUi because the controls belong to the UI thread. The
                // lambda returns null only because OnUi expects a return value.
                app.OnUi(() =>
                {
                    app.Get<ComboBox>("cmbBaud").SelectedIndex = 10;
                    app.Get<ComboBox>("cmbResolution").SelectedIndex = 1;
                    app.Get<ComboBox>("cmbHZ").SelectedIndex = 5;
                    return null;
                });
                app.Click("btWriteLidarPara");
                Assert.Equal("配置成功！", app.Message());

                // Every combo is moved away from the written values before the read. The read-back
                // can then restore 10, 1 and 5 only if those values came from the device.
                app.OnUi(() =>
                {
                    app.Get<ComboBox>("cmbBaud").SelectedIndex = 11;
                    app.Get<ComboBox>("cmbResolution").SelectedIndex = 0;
                    app.Get<ComboBox>("cmbHZ").SelectedIndex = 15;
                    return null;
                });
                app.Click("btReadRidarPara");
                Assert.Equal("读取配置成功！", app.Message());
                Assert.Equal(10, app.Get<ComboBox>("cmbBaud").SelectedIndex);
                Assert.Equal(1, app.Get<ComboBox>("cmbResolution").SelectedIndex);
                Assert.Equal(5, app.Get<ComboBox>("cmbHZ").SelectedIndex);
                // Resolution index 1 is a 1.0° step. That gives 270 / 1.0 + 1 = 271 points and
                // rows, one per degree across -45..225 counted at both ends.
                Assert.Equal(1.0, App.Program<double>("dAngleResolution"));
                Assert.Equal(271, App.Program<int>("iPointCount"));
                Assert.Equal(271, app.Get<ListView>("listView1").Items.Count);
            }
        }

        [Fact]
        public void SingleScansFillTheViewAndTheTable()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // The first scan reads the parameters and the information before it scans.
                app.ClickAndWait("tspScanContour");
                // Waits for both the checked row and iCommunictionMode returning to 1, the value
                // it holds between operations in these tests, because the scan completes after the
                // click returns.
                App.WaitUntil(() => Row(app, 270, 1) != "");
                App.WaitUntil(() => app.Get<int>("iCommunictionMode") == 1);
                Assert.Equal("3500", Row(app, 270, 1));
                // Index 270 points straight ahead, so its whole 3500 distance shows up as Y.
                Assert.Equal(3500f, app.Get<PointF[]>("ptsScan")[270].Y, 1);
                // A contour-only scan leaves the echo column blank, and row 50 stays blank in this
                // scan as well.
                Assert.Equal("", Row(app, 270, 2));
                Assert.Equal("", Row(app, 50, 1));

                app.ClickAndWait("tspScanContourAndEcho");
                App.WaitUntil(() => Row(app, 270, 2) != "");
                // Expected echo: 255 - 3500 / 40 = 167.5, which Math.Round takes to the even 168.
                Assert.Equal(((byte)Math.Round(255 - 3500 / 40.0)).ToString(), Row(app, 270, 2));

                app.ClickAndWait("tspClearScan");
                Assert.True(app.Get<PointF[]>("ptsScan").All(p => p.IsEmpty));
            }
        }

        [Fact]
        public void StartAndEndAnglesBoundTheScan()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // A letter key must be marked Handled so that it never reaches the start angle
                // box.
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                app.Call("tbStartAngle_KeyPress", null, letter);
                Assert.True(letter.Handled);

                app.OnUi(() => app.Get<TextBox>("tbStartAngle").Text = "300");
                // Leave is posted with BeginInvoke instead of being run through Call, so the test
                // thread is not held while the handler's range message is open and can read it
                // with app.Message(). The out-of-range 300 is then reset to 0.
                app.Form.BeginInvoke((Action)(() => app.Call("tbStartAngle_Leave", null, EventArgs.Empty)));
                Assert.Equal("起始角度超出-45～225度范围，请重新设置", app.Message());
                Assert.Equal("0", app.Get<TextBox>("tbStartAngle").Text);

                // An end below the start is swapped: the scan covers 45..90 degrees.
                app.OnUi(() => { app.Get<TextBox>("tbStartAngle").Text = "90"; app.Get<TextBox>("tbEndAngle").Text = "45"; return null; });
                app.ClickAndWait("tspScanContour");
                // At two rows per degree from -45, index 180 is 45° and index 270 is 90°. So rows
                // 180..270 fill, while 179 and 271 stay blank.
                App.WaitUntil(() => Row(app, 180, 1) != "");
                Assert.NotEqual("", Row(app, 270, 1));
                Assert.Equal("", Row(app, 179, 1));
                Assert.Equal("", Row(app, 271, 1));
            }
        }

        [Fact]
        public void PeriodicScansRunUntilStoppedAndTurnWithTheRotateButtons()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                app.ClickAndWait("tsbScanProfileLoop");
                // More than three received frames shows that the loop keeps running rather than
                // stopping after one scan.
                App.WaitUntil(() => int.TryParse(app.Get<TextBox>("tbRecvFramesCount").Text, out int n) && n > 3);
                Assert.True(bench.Sim.BackScanning);
                Assert.Equal(3500f, app.Get<PointF[]>("ptsScan")[270].Y, 1);

                // A left turn moves the contour one index up.
                int[] before = Distances(app);
                // The simulator's offset moves to 50 and the contour shifts by one row. Each
                // distance at indices 100..399 reappears at the next index, and the test waits
                // because new frames must arrive first.
                app.ClickAndWait("tsbAngleLeft");
                App.WaitUntil(() => bench.Sim.BackAngleOffset == 50);
                App.WaitUntil(() => Enumerable.Range(100, 300).All(i => Distances(app)[i + 1] == before[i]));

                // Pressing the same button again stops the loop. The simulator stops scanning,
                // bScanBoundary clears and the button text is restored.
                app.ClickAndWait("tsbScanProfileLoop");
                App.WaitUntil(() => app.Get<int>("iCommunictionMode") == 1);
                Assert.False(bench.Sim.BackScanning);
                Assert.False(app.Get<bool>("bScanBoundary"));
                Assert.Equal("周期扫描轮廓线", app.Get<ToolStripButton>("tsbScanProfileLoop").Text);

                // The echo loop shows the last frame's distances and echoes through timer1.
                app.ClickAndWait("tsbScanProfileEchoLoop");
                // Row 271 rather than 270 carries the 3500 here because the earlier left turn
                // shifted the contour up one row.
                App.WaitUntil(() => Row(app, 271, 2) != "");
                Assert.Equal("3500", Row(app, 271, 1));
                app.ClickAndWait("tsbScanProfileEchoLoop");
                App.WaitUntil(() => app.Get<int>("iCommunictionMode") == 1);
                // Stopping the echo loop must also stop timer1.
                Assert.False(app.Get<System.Windows.Forms.Timer>("timer1").Enabled);

                // Reading the information afterwards starts no scan.
                app.Click("btReadDeviceInfor");
                Assert.Equal("读取设备信息成功！", app.Message());
                Assert.False(bench.Sim.BackScanning);
            }
        }

        [Fact]
        public void RotateButtonsAreAcknowledged()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // Each rotate press moves the simulator's offset by 50: left gives 50, and the two
                // rights then give 0 and -50. The form is back in mode 1 after each press.
                app.Click("bnAngleLeft");
                Assert.Equal("左旋成功！", app.Message());
                Assert.Equal(50, bench.Sim.BackAngleOffset);
                app.Click("bnAngleRight");
                Assert.Equal("右旋成功！", app.Message());
                app.Click("bnAngleRight");
                Assert.Equal("右旋成功！", app.Message());
                Assert.Equal(-50, bench.Sim.BackAngleOffset);
                Assert.Equal(1, app.Get<int>("iCommunictionMode"));
            }
        }

        [Fact]
        public void ReplyWithABadLrcIsResentNotTaken()
        {
            using (Bench bench = new Bench())
            using (App app = new App())
            {
                int frames = 0;
                // frames counts every line the simulator logs, so it rises once any frame reaches
                // the device; here that frame is the resent request.
                bench.Sim.Log = line => frames++;
                // The port is opened directly instead of through the connect dialog, so no
                // handshake or request runs. The only traffic is whatever the reply handler sends.
                app.OnUi(() =>
                {
                    SerialPort port = app.Get<SerialPort>("serialPort1");
                    port.PortName = Bench.BackPort;
                    port.Open();
                    return null;
                });
                // The read-information request that a bad reply must bring again.
                new byte[] { 0x02, 0x00, 0x03, 0x08, 0x05, 0x03 }.CopyTo(app.Get<byte[]>("bsnd"), 0);
                // The counts frame the exchange: 6 request bytes held in bsnd and 19 reply bytes
                // expected, matching reply.Length below.
                app.Set("iSendBytesCount", 6);
                app.Set("iReceiveBytesCount", 19);
                byte[] reply = { 0x02, 0x00, 0x10, 0, 0x05, (byte)'1', (byte)'2', (byte)'0', (byte)'3',
                    (byte)'L', (byte)'P', (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'1', 0, 0x03 };
                // The check byte at index 3 is the sum of bytes 4 to the end, wrapping at 256.
                // Storing sum + 1 makes it wrong by exactly one.
                byte sum = 0;
                for (int i = 4; i < reply.Length; i++)
                    sum += reply[i];
                reply[3] = (byte)(sum + 1);

                // A failing check must send the stored request again, which shows up as a logged
                // frame, and must leave bHaveRead false.
                app.Call("serialPortReadLidarInfor", reply, reply.Length);
                App.WaitUntil(() => frames > 0);
                Assert.False(app.Get<bool>("bHaveRead"));

                // With the correct sum, the same reply is taken: bHaveRead is set and the read
                // message appears.
                reply[3] = sum;
                app.Call("serialPortReadLidarInfor", reply, reply.Length);
                Assert.True(app.Get<bool>("bHaveRead"));
                Assert.Equal("读取设备信息成功！", app.Message());
            }
        }
    }
}
