/*
 * Drives the front radar through frmMain against a Bench simulator, on serialPort2 and the fields
 * ending in Front. It connects through frmConnect, clicks named buttons, and then checks fields,
 * controls and the simulator. A connected front link holds iCommunictionModeFront at 2 between
 * operations and drops to 0 when it is disconnected or refused. The last two tests connect
 * nothing: they check the view's zoom, panning, rotation, mode toggles and the round trip between
 * screen and physics coordinates.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using LaserProtect.Stubs;
using Xunit;

namespace LaserProtect.Tests
{
    /// <summary>
    /// The front radar's jobs on tabPage1, run through frmMain against the scanner stand-in.
    /// </summary>
    public class FrontRadarTests
    {
        private static void Connect(App app, string port)
        {
            app.Click("tsbConnectFront");
            frmConnect dlg = app.Dialog<frmConnect>();
            // The front connect dialog hides its baud choice, and this is checked before the port
            // is chosen.
            Assert.False(dlg.cmbBaud.Visible);
            dlg.Invoke((Action)(() => { dlg.cmbPort.Text = port; dlg.DialogResult = DialogResult.OK; }));
        }

        private static App Connected()
        {
            App app = new App();
            Connect(app, Bench.FrontPort);
            Assert.Equal("前置USB连接成功！", app.Message());
            return app;
        }

        private static int[] Distances(App app)
        {
            return app.Get<PointF[]>("ptsScanFront").Select(p => (int)Math.Round(Math.Sqrt(p.X * p.X + p.Y * p.Y))).ToArray();
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // After the connect, the link sits in mode 2, and the simulator's default model
                // leaves resolution low with iMaxDistance at 10000.
                Assert.Equal(2, app.Get<int>("iCommunictionModeFront"));
                Assert.False(App.Program<bool>("bHighResolution"));
                Assert.Equal(10000, App.Program<int>("iMaxDistance"));
                Assert.True(app.Get<ToolStripButton>("tspScanContourFront").Enabled);
                Assert.True(app.Get<ToolStripButton>("tsbReadAngle").Enabled);

                // Disconnecting must close serialPort2, end the receive-and-send thread and drop
                // the simulator's link. The last two are waited for because they complete after
                // the click returns.
                app.ClickAndWait("tsbDisconnectFront");
                Assert.Equal(0, app.Get<int>("iCommunictionModeFront"));
                Assert.False(app.Get<SerialPort>("serialPort2").IsOpen);
                App.WaitUntil(() => !app.Get<System.Threading.Thread>("threadReceiveAndSendFront").IsAlive);
                App.WaitUntil(() => !bench.Sim.FrontConnected);
                Assert.True(app.Get<ToolStripButton>("tsbConnectFront").Enabled);
                Assert.False(app.Get<ToolStripButton>("tsbDisconnectFront").Enabled);
                Assert.False(app.Get<ToolStripButton>("tspScanContourFront").Enabled);
            }
        }

        [Fact]
        public void UnknownModelOrTheBackPortLeavesTheLinkOffline()
        {
            using (Bench bench = new Bench())
            using (App app = new App())
            {
                // A model the form does not accept makes the connect fail. The link stays at mode
                // 0, Connect is still offered and scanning stays off.
                bench.Sim.FrontModel = ScannerSimulator.RefusedFrontModel;
                Connect(app, Bench.FrontPort);
                Assert.Equal("设备类型异常，建立连接失败！", app.Message());
                Assert.Equal(0, app.Get<int>("iCommunictionModeFront"));
                Assert.True(app.Get<ToolStripButton>("tsbConnectFront").Enabled);
                Assert.False(app.Get<ToolStripButton>("tspScanContourFront").Enabled);

                // Recording the front port as the back radar's makes the form refuse it as already
                // in use.
                app.Set("strBackSerialPortName", Bench.FrontPort);
                Connect(app, Bench.FrontPort);
                Assert.Equal("该端口已占用！", app.Message());
            }
        }

        [Fact]
        public void ScanRunsUntilStoppedAndTurnsWithTheRotateButtons()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // One button both starts and stops the scan, and its text switches between the two
                // labels.
                app.ClickAndWait("tspScanContourFront");
                Assert.Equal("停止扫描", app.Get<ToolStripButton>("tspScanContourFront").Text);
                App.WaitUntil(() => Distances(app)[270] == 3500);

                // A left turn moves the contour one index up.
                int[] before = Distances(app);
                // After the left turn, each distance at indices 100..399 moves up one index and
                // the simulator's offset reads 50. The right turn then brings the distances back
                // to their old indices.
                app.ClickAndWait("tsbAngleLeftFront");
                App.WaitUntil(() => Enumerable.Range(100, 300).All(i => Distances(app)[i + 1] == before[i]));
                Assert.Equal(50, bench.Sim.FrontAngleOffset);
                app.ClickAndWait("tsbAngleRightFront");
                App.WaitUntil(() => Enumerable.Range(100, 300).All(i => Distances(app)[i] == before[i]));

                // Stopping the scan leaves the link in mode 2 rather than dropping it.
                app.ClickAndWait("tspScanContourFront");
                Assert.Equal(2, app.Get<int>("iCommunictionModeFront"));
                Assert.Equal("开始扫描", app.Get<ToolStripButton>("tspScanContourFront").Text);

                // Clearing empties every ptsScanFront point.
                app.ClickAndWait("tspClearScanFront");
                Assert.True(app.Get<PointF[]>("ptsScanFront").All(p => p.IsEmpty));
            }
        }

        [Fact]
        public void AngleIsReadRestoredAndCellNinetyFourCleared()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                // The offset is in hundredths of a degree, so -150 is shown as -1.50°. Restoring
                // the default angle sets it to 0.
                bench.Sim.FrontAngleOffset = -150;
                app.Click("tsbReadAngle");
                Assert.Equal("雷达角度：-1.50°", app.Message());

                app.Click("tsbRecoverDefaultAngle");
                Assert.Equal("雷达角度：0.00°", app.Message());
                Assert.Equal(0, bench.Sim.FrontAngleOffset);

                // Clearing writes 0 to cell 94 of the simulator's memory. The message then shows
                // the angle, and afterwards the link is back in mode 2 with bOn false.
                bench.Sim.FrontMemory[94] = 7;
                app.Click("tsbClear94");
                Assert.Equal("雷达角度：0.00°", app.Message());
                Assert.Equal(0, bench.Sim.FrontMemory[94]);
                Assert.Equal(2, app.Get<int>("iCommunictionModeFront"));
                Assert.False(app.Get<bool>("bOn"));
            }
        }

        [Fact]
        public void ReplyWithABadCrcIsResentNotTaken()
        {
            using (Bench bench = new Bench())
            using (App app = Connected())
            {
                int requests = 0;
                // Only log lines containing "read angle" are counted, so one read gives exactly
                // one request.
                bench.Sim.Log = line => { if (line.Contains("read angle")) requests++; };
                app.Click("tsbReadAngle");
                Assert.Equal("雷达角度：0.00°", app.Message());
                Assert.Equal(1, requests);

                // A reply whose checksum fails is not taken: the last request goes out again.
                byte[] reply = { 0xAA, 0xF0, 0, 0, 0, 0x80, 0x12, 0x34 };
                // The reply is passed straight to the handler. Its checksum fails, so the last
                // request goes out again, raising the count to 2, and the link stays in mode 2.
                app.Call("serialPortBuildConnection", reply);
                App.WaitUntil(() => requests == 2);
                Assert.Equal(2, app.Get<int>("iCommunictionModeFront"));
            }
        }

        [Fact]
        public void ViewZoomsMovesRotatesAndShowsTheCursor()
        {
            using (Bench bench = new Bench())
            using (App app = new App())
            {
                // Show-all centres the origin horizontally and places it 200 pixels above the
                // picture's bottom edge.
                app.ClickAndWait("tsbShowAllFront");
                PictureBox pic = app.Get<PictureBox>("picMainFront");
                Assert.Equal(pic.Width / 2, app.Get<float>("iCenterXFront"));
                Assert.Equal(pic.Height - 200f, app.Get<float>("iCenterYFront"));

                // Zoom in sets the real grid width to 100, and one wheel notch (delta 120) raises
                // it to 200. From 200, two zoom-outs reach 500.
                app.ClickAndWait("tsbZoomInFront");
                Assert.Equal(100, app.Get<int>("iGridWidthRealFront"));
                app.Call("picMainFront_MouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(200, app.Get<int>("iGridWidthRealFront"));
                app.ClickAndWait("tsbZoomOutFront");
                app.ClickAndWait("tsbZoomOutFront");
                Assert.Equal(500, app.Get<int>("iGridWidthRealFront"));

                float x = app.Get<float>("iCenterXFront");
                // btLeftFront moves the centre left by one grid width in pixels.
                app.ClickAndWait("btLeftFront");
                Assert.Equal(x - app.Get<int>("iGridWidthFront"), app.Get<float>("iCenterXFront"));

                app.ClickAndWait("tsbMoveFront");
                Assert.Equal(Cursors.Hand, pic.Cursor);
                float y = app.Get<float>("iCenterYFront");
                // In move mode, a left-button drag from (300, 300) to (310, 290) shifts the centre
                // by the same +10 in x and -10 in y, and the status label then shows coordinates.
                app.Call("picMainFront_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 1, 300, 300, 0));
                app.Call("picMainFront_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 1, 310, 290, 0));
                app.Call("picMainFront_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 310, 290, 0));
                Assert.Equal(x - app.Get<int>("iGridWidthFront") + 10, app.Get<float>("iCenterXFront"));
                Assert.Equal(y - 10, app.Get<float>("iCenterYFront"));
                Assert.StartsWith("x:", app.Get<ToolStripStatusLabel>("tsslCoordinatesFront").Text);

                app.Click("tsbSettingFront");
                frmSetup dlg = app.Dialog<frmSetup>();
                // Choosing index 2 in the setup dialog's first combo and accepting sets the
                // rotation to 90°, after which the centre X is 200.
                dlg.Invoke((Action)(() => { dlg.Controls.OfType<ComboBox>().First().SelectedIndex = 2; dlg.AcceptButton.PerformClick(); }));
                App.WaitUntil(() => app.Get<int>("iRotateAngleFront") == 90);
                Assert.Equal(200f, app.Get<float>("iCenterXFront"));

                // Each mode button switches its mode from the default to 1.
                app.ClickAndWait("tsbCoordinateModeFront");
                Assert.Equal(1, app.Get<int>("iCoordinateModeFront"));
                app.ClickAndWait("tsbScanDrawModeFront");
                Assert.Equal(1, app.Get<int>("iScanDrawModeFront"));

                // The precision choice, shown when DisplaySwitch is set, sets the range limits.
                app.Set("DisplaySwitch", true);
                app.Call("InitTools");
                ToolStripComboBox precision = app.Get<ToolStripComboBox>("tscbPrecisionVersion");
                Assert.True(precision.Available);
                app.OnUi(() => precision.SelectedIndex = 1);
                Assert.True(App.Program<bool>("bHighResolution"));
                Assert.Equal(100000, App.Program<int>("iMaxDistance"));
            }
        }

        [Fact]
        public void ScreenAndPhysicsAgreeForEachRotation()
        {
            using (App app = new App())
            {
                // With the centre fixed at (400, 300), each rotation maps (100, 60) to the screen
                // and back. The result must match to three decimals, so the two conversions must
                // invert each other at every rotation tried.
                app.Set("iCenterXFront", 400f);
                app.Set("iCenterYFront", 300f);
                foreach (int rotation in new[] { -90, 0, 90, 180 })
                {
                    app.Set("iRotateAngleFront", rotation);
                    PointF screen = (PointF)app.Call("PhysicsToScreenFront", new PointF(100, 60));
                    PointF back = (PointF)app.Call("ScreenToPhysicsFront", screen);
                    Assert.Equal(100f, back.X, 3);
                    Assert.Equal(60f, back.Y, 3);
                }
            }
        }
    }
}
