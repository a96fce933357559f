/*
 * Exercises frmMain's drawing area picMain by calling its private handlers and conversions through
 * App, so mouse and key input are simulated without a real pointer. ClickAt is the shared path: a
 * physical point is turned into screen pixels with PhysicsToScreen and fed to MouseDown then
 * MouseUp, so every edit depends on the current centre, scale and rotation. Zone checks read slots
 * of pfProtectZone1; the expected slots follow (angle + 45) × 2, so (0,500) at 90° is slot 270.
 * ProjectTests and WindowTests reuse ClickAt, ShowBackView and Zone1.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LaserProtect.Tests
{
    /// <summary>
    /// The back view on tabDataRead and the select tool, through frmMain, and the rules under them.
    /// </summary>
    public class ViewTests
    {
        /// <summary>A left click of the current tool on picMain at a physical point.</summary>
        public static void ClickAt(App app, float x, float y)
        {
            // Screen coordinates are rounded, not truncated, keeping the pixel error under half a
            // pixel before MouseEventArgs takes whole numbers.
            PointF s = (PointF)app.Call("PhysicsToScreen", new PointF(x, y));
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(s.X), (int)Math.Round(s.Y), 0);
            // Down and up get the same position, so the click carries no drag between press and
            // release.
            app.Call("picMain_MouseDown", app.Get<PictureBox>("picMain"), e);
            app.Call("picMain_MouseUp", app.Get<PictureBox>("picMain"), e);
        }

        /// <summary>Opens tabDataRead and centres the back view with 全部显示.</summary>
        public static void ShowBackView(App app)
        {
            // Tab index 1 is the back view's tab; tsbShowAll then puts the centre at half the
            // width and 200 pixels above the bottom, as ModesCursorAndEscape checks.
            app.OnUi(() => app.Get<TabControl>("tabControl1").SelectedIndex = 1);
            app.ClickAndWait("tsbShowAll");
        }

        public static PointF[] Zone1(App app, int set = 0)
        {
            // Reads the stored zone of one field set in ps, not the on-screen pProtectField; the
            // array itself is returned, so writes to it change the project.
            return ((FieldSet)app.Get<ProjectSerialize>("ps").alFieldSets[set]).pfProtectZone1;
        }

        private static void AssertNear(PointF expected, PointF actual)
        {
            // A tolerance of 10 units on each axis absorbs the pixel rounding of a screen round
            // trip.
            Assert.True(Math.Abs(expected.X - actual.X) < 10 && Math.Abs(expected.Y - actual.Y) < 10, expected + " != " + actual);
        }

        [Fact]
        public void ModesCursorAndEscape()
        {
            using (App app = new App())
            {
                PictureBox pic = app.Get<PictureBox>("picMain");
                ShowBackView(app);
                Assert.Equal(new PointF(pic.Width / 2, pic.Height - 200), new PointF(app.Get<float>("iCenterX"), app.Get<float>("iCenterY")));

                app.ClickAndWait("tsbCoordinateMode");
                app.ClickAndWait("tsbScanDrawMode");
                // After one click each mode reads 1 while its button shows unchecked.
                Assert.Equal(1, app.Get<int>("iCoordinateMode"));
                Assert.Equal(1, app.Get<int>("iScanDrawMode"));
                Assert.False(app.Get<ToolStripButton>("tsbCoordinateMode").Checked);
                Assert.False(app.Get<ToolStripButton>("tsbScanDrawMode").Checked);

                PointF s = (PointF)app.Call("PhysicsToScreen", new PointF(100, 200));
                app.Call("picMain_MouseMove", pic, new MouseEventArgs(MouseButtons.None, 0, (int)s.X, (int)s.Y, 0));
                // R is √(100² + 200²) = 223.61; θ reads 63.50 where atan2 gives 63.43, so the
                // shown angle is that of the nearest half-degree slot.
                Assert.StartsWith("x:100cm,y:200cm,R:223.61cm,θ:63.50", app.Get<ToolStripStatusLabel>("tsslStatus").Text);

                // Esc drops the start of a line being drawn with the line tool.
                app.Set("iToolType", 2);
                // A line in progress is staged by hand: slot 270 as its start, with pStart and
                // that field point both set to s.
                app.Set("iNoStart", 270);
                app.Set("pStart", s);
                app.Get<PointF[]>("pProtectField")[270] = s;
                app.Call("picMain_Click", pic, EventArgs.Empty);
                app.Call("picMain_PreviewKeyDown", pic, new PreviewKeyDownEventArgs(Keys.Escape));
                Assert.True(app.Get<PointF>("pStart").IsEmpty);
                Assert.True(app.Get<PointF[]>("pProtectField")[270].IsEmpty);

                // A line end in the blind radius is ignored; the slot its screen angle would give
                // keeps its point and the line waits for its end.
                double stray = (double)app.Call("getAngel", 0f, 0f);
                app.Set("iToolType", 1);
                ClickAt(app, (float)(700 * Math.Cos(stray * Math.PI / 180)), (float)(700 * Math.Sin(stray * Math.PI / 180)));
                app.Set("iToolType", 2);
                // (0,500) starts the line; the end at (1,0) is only one unit from the origin.
                ClickAt(app, 0, 500);
                ClickAt(app, 1, 0);
                Assert.False(app.Get<PointF[]>("pProtectField")[(int)app.Call("getAngleID", stray)].IsEmpty);
                Assert.False(app.Get<PointF>("pStart").IsEmpty);
            }
        }

        [Fact]
        public void ZoomPanAndRotationKeepTheZonesInStep()
        {
            using (App app = new App())
            {
                PictureBox pic = app.Get<PictureBox>("picMain");
                ShowBackView(app);
                // The starting centre is kept so the pan steps below can be checked against it as
                // the changes add up.
                float cx = app.Get<float>("iCenterX"), cy = app.Get<float>("iCenterY");
                Action[] changes =
                {
                    () => app.ClickAndWait("tsbZoomOut"),
                    () => app.ClickAndWait("tsbZoomIn"),
                    () =>
                    {
                        app.Call("picMain_MouseWheel", pic, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                        // The repaint that follows takes the new scale.
                        using (Bitmap b = new Bitmap(1, 1))
                        using (Graphics g = Graphics.FromImage(b))
                            app.Call("picMain_Paint", pic, new PaintEventArgs(g, Rectangle.Empty));
                        Assert.Equal(100, app.Get<ProjectSerialize>("ps").iGridWidthReal);
                    },
                    () =>
                    {
                        app.ClickAndWait("btDown");
                        app.ClickAndWait("btLeft");
                        // btLeft moves the centre's x by -50 and btDown its y by +50.
                        Assert.Equal(new PointF(cx - 50, cy + 50), new PointF(app.Get<float>("iCenterX"), app.Get<float>("iCenterY")));
                    },
                    () =>
                    {
                        // The move tool pans the view by the drag.
                        app.ClickAndWait("tsbMove");
                        // From x 100 to 130 is a 30-pixel drag; added to the earlier -50 of btLeft
                        // it leaves the centre at cx - 20.
                        foreach (int x in new[] { 100, 130 })
                            app.Call("picMain_MouseMove", pic, new MouseEventArgs(MouseButtons.Left, 0, x, 100, 0));
                        app.Call("picMain_MouseUp", pic, new MouseEventArgs(MouseButtons.Left, 1, 130, 100, 0));
                        Assert.Equal(cx - 20, app.Get<float>("iCenterX"));
                    },
                    () => app.ClickAndWait("tsbShowAll"),
                    () =>
                    {
                        // The setting dialog turns the view; the chosen rotation resets the zero point.
                        app.Click("tsbSetting");
                        frmSetup dlg = app.Dialog<frmSetup>();
                        dlg.Invoke((Action)(() =>
                        {
                            ((ComboBox)dlg.Controls.Find("cmbRotation", false)[0]).SelectedIndex = 2;
                            dlg.AcceptButton.PerformClick();
                        }));
                        App.WaitUntil(() => app.Get<int>("iRotateAngle") == 90);
                        Assert.Equal(200f, app.Get<float>("iCenterX"));
                    },
                };
                // After each change of the view an edit stores its point and leaves the earlier ones.
                PointF[] points = { new PointF(0, 500), new PointF(100, 0), new PointF(200, 200), new PointF(-200, 0), new PointF(-300, 300), new PointF(300, 100), new PointF(150, 300), new PointF(-150, 300) };
                // Slots follow (angle + 45) × 2, rounded: (300,100) lies at 18.43°, so 63.43 × 2 =
                // 126.9 gives 127, and (-200,0) at 180° gives 450.
                int[] slots = { 270, 90, 180, 450, 360, 127, 217, 323 };
                // The first point is set before any change and point k + 1 after change k; all are
                // checked only at the end, so a later view change that moved an earlier point
                // fails.
                app.ClickAndWait("tsbSelect");
                ClickAt(app, points[0].X, points[0].Y);
                for (int k = 0; k < changes.Length; k++)
                {
                    changes[k]();
                    app.ClickAndWait("tsbSelect");
                    ClickAt(app, points[k + 1].X, points[k + 1].Y);
                }
                for (int k = 0; k < points.Length; k++)
                    AssertNear(points[k], Zone1(app)[slots[k]]);
            }
        }

        [Fact]
        public void SelectToolSetsThePointWithinTheRange()
        {
            using (App app = new App())
            {
                ShowBackView(app);
                app.ClickAndWait("tsbSelect");
                ClickAt(app, 0, 300);
                AssertNear(new PointF(0, 300), Zone1(app)[270]);
                // The edit clears bSaved and pushes one undo step onto alEdit1.
                Assert.False(app.Get<bool>("bSaved"));
                Assert.Single(app.Get<ArrayList>("alEdit1"));

                // Past the protective range of 1000 the point is kept on the range.
                ClickAt(app, 1000, 1000);
                // (1000,1000) is 1414 from the origin at 45°; scaled back to 1000 it becomes
                // (707.1, 707.1) in slot 180.
                AssertNear(new PointF(707.1f, 707.1f), Zone1(app)[180]);
                Assert.Equal(2, app.Get<ArrayList>("alEdit1").Count);
            }
        }

        [Fact]
        public void SelectionBoxAndDragOfSelectedPoints()
        {
            using (App app = new App())
            {
                PictureBox pic = app.Get<PictureBox>("picMain");
                ShowBackView(app);
                app.ClickAndWait("tsbSelect");
                // Points at radius 900 at 80°, 90°, 91° and 100° fill slots 250, 270, 272 and 290;
                // tool 0 then handles box selection and dragging.
                foreach (double d in new[] { 80.0, 90, 91, 100 })
                    ClickAt(app, (float)(900 * Math.Cos(d * Math.PI / 180)), (float)(900 * Math.Sin(d * Math.PI / 180)));
                app.Set("iToolType", 0);
                PointF[] field = app.Get<PointF[]>("pProtectField");
                // a and b are the screen positions of the 90° and 91° points, the two the box is
                // built around.
                Point a = Point.Round(field[270]), b = Point.Round(field[272]);
                Action<string, int, int> mouse = (handler, x, y) => app.Call(handler, pic, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

                // A box dragged left of its anchor and back to the right starts at the anchor.
                mouse("picMain_MouseDown", b.X - 10, a.Y - 10);
                mouse("picMain_MouseMove", b.X - 40, a.Y + 10);
                mouse("picMain_MouseMove", a.X + 10, a.Y + 10);
                Assert.Equal(b.X - 10, app.Get<RectangleF>("recSelected").X);
                // Released at a.X + 10, the box holds the 90° and 91° points and neither of the
                // outer two.
                mouse("picMain_MouseUp", a.X + 10, a.Y + 10);
                Assert.Equal(2, app.Get<ArrayList>("alSelected").Count);

                // The 90° point dragged onto the 91° point's place keeps it: that point moves on.
                mouse("picMain_MouseDown", a.X, a.Y);
                mouse("picMain_MouseMove", b.X, b.Y);
                mouse("picMain_MouseUp", b.X, b.Y);
                // All four points remain after the drag, so no slot was overwritten.
                Assert.Equal(4, Array.FindAll(app.Get<PointF[]>("pProtectField"), p => !p.IsEmpty).Length);
            }
            // The first drag after start moves a zone that is selected whole.
            using (App app = new App())
            {
                PictureBox pic = app.Get<PictureBox>("picMain");
                ShowBackView(app);
                app.ClickAndWait("tsbSelect");
                ClickAt(app, 0, 300);
                app.Set("iToolType", 0);
                Point a = Point.Round(app.Get<PointF[]>("pProtectField")[270]);
                Action<string, int, int> mouse = (handler, x, y) => app.Call(handler, pic, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                // The box around the lone point in slot 270 selects the whole zone; the 20-pixel
                // drag then moves it off that slot, which is left empty.
                mouse("picMain_MouseDown", a.X - 10, a.Y - 10);
                mouse("picMain_MouseMove", a.X + 10, a.Y + 10);
                mouse("picMain_MouseUp", a.X + 10, a.Y + 10);
                mouse("picMain_MouseDown", a.X, a.Y);
                mouse("picMain_MouseMove", a.X + 20, a.Y);
                mouse("picMain_MouseUp", a.X + 20, a.Y);
                Assert.True(app.Get<PointF[]>("pProtectField")[270].IsEmpty);
            }
        }

        [Fact]
        public void ScreenAndPhysicsAgreeForEachRotation()
        {
            using (App app = new App())
            {
                ShowBackView(app);
                // Each rotation must carry (300,-120) to the screen and back within the AssertNear
                // tolerance.
                foreach (int angle in new[] { 0, -90, 90, 180 })
                {
                    app.Set("iRotateAngle", angle);
                    PointF s = (PointF)app.Call("PhysicsToScreen", new PointF(300, -120));
                    AssertNear(new PointF(300, -120), (PointF)app.Call("ScreenToPhysics", s));
                }
                app.Set("iRotateAngle", 90);
                // At 90 degrees physical +X points down the screen.
                Assert.True(((PointF)app.Call("PhysicsToScreen", new PointF(400, 0))).Y > app.Get<float>("iCenterY"));
            }
        }

        [Fact]
        public void AllPhysicsPointsFillGapsOnlyBetweenNeighbours()
        {
            using (App app = new App())
            {
                // The array is sized from the program's point count, 541 here, so slots 90 and 270
                // are 0° and 90°.
                PointF[] v = new PointF[App.Program<int>("iPointCount")];
                v[90] = new PointF(1000, 0);   // 0 degrees
                v[270] = new PointF(0, 1000);  // 90 degrees
                PointF[] all = (PointF[])app.Call("GetAllPhysicsPoints", v);
                // Slot 180 lies halfway between the two set slots, and the filled point is the
                // chord midpoint (500,500), not the arc point (707,707).
                AssertNear(new PointF(500, 500), all[180]);
                Assert.Equal(v[90], all[90]);
                // Slots before the first point (50) and after the last (300) lack a neighbour on
                // one side and stay empty.
                Assert.True(all[50].IsEmpty);
                Assert.True(all[300].IsEmpty);
            }
        }

        [Fact]
        public void UndoStepsAreCopies()
        {
            using (App app = new App())
            {
                // The first step is saved with slot 10 empty and the edit comes after it, so steps
                // sharing one array would both show (1,2).
                app.Call("saveRedoOrUndoStep");
                Zone1(app)[10] = new PointF(1, 2);
                app.Call("saveRedoOrUndoStep");
                ArrayList steps = app.Get<ArrayList>("alEdit1");
                Assert.Equal(2, steps.Count);
                Assert.True(((frmMain.EditStep)steps[0]).pProtect[10].IsEmpty);
                Assert.Equal(new PointF(1, 2), ((frmMain.EditStep)steps[1]).pProtect[10]);
            }
        }
    }
}
