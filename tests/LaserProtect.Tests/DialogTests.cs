/*
 * Exercises frmEdit and frmRectangle through their private controls, which Field reads by
 * reflection. OpenEdit first places two points in zone 1 through the back view. It then builds
 * frmEdit on the UI thread over that zone's array and pProtectField, so edits can be checked in
 * the zone afterwards. Every control access goes through dlg.Invoke because the dialogs live on
 * the UI thread. frmRectangle's limits are triggered by moving focus out of a box after typing in
 * it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LaserProtect.Tests
{
    /// <summary>frmEdit and frmRectangle, created and shown as a caller would.</summary>
    public class DialogTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Reads an instance field by name, private ones included. GetField returns null for an
        /// unknown name, so a misspelt name fails here with a NullReferenceException.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>Sets points at 90° and 0° in zone 1 and opens frmEdit on them, as a caller would.</summary>
        private static frmEdit OpenEdit(App app)
        {
            ViewTests.ShowBackView(app);
            app.ClickAndWait("tsbSelect");
            ViewTests.ClickAt(app, 0, 300);
            ViewTests.ClickAt(app, 300, 0);
            // The dialog is built and shown modelessly on the UI thread, so the test keeps running
            // while it is open.
            return (frmEdit)app.OnUi(() =>
            {
                PointF[] ptP = app.Get<FieldSet>("fsCurrent").pfProtectZone1;
                PointF[] ptS = app.Get<PointF[]>("pProtectField");
                frmEdit f = new frmEdit(ref ptP, ref ptS, app.Form);
                f.Show(app.Form);
                return f;
            });
        }

        [Fact]
        public void EditDeletesUndoesAndRedoesAPoint()
        {
            using (App app = new App())
            {
                frmEdit dlg = OpenEdit(app);
                ListView list = Field<ListView>(dlg, "lvPoints");
                // count and press wrap the Invoke calls, so list reads and button clicks run on
                // the dialog's thread.
                Func<int> count = () => (int)dlg.Invoke((Func<int>)(() => list.Items.Count));
                Action<string> press = b => dlg.Invoke((Action)(() => Field<ToolStripButton>(dlg, b).PerformClick()));
                Assert.Equal(2, count());

                // Deleting the row for 90 empties slot 90 of zone 1. toolStripButton1 undoes that
                // and puts back X 300, and toolStripButton2 deletes it again.
                dlg.Invoke((Action)(() => list.Items.Cast<ListViewItem>().First(i => i.Text == "90").Selected = true));
                press("tsbDelete");
                Assert.Equal(1, count());
                Assert.True(ViewTests.Zone1(app)[90].IsEmpty);
                press("toolStripButton1");
                Assert.Equal(2, count());
                Assert.Equal(300, ViewTests.Zone1(app)[90].X, 0);
                press("toolStripButton2");
                Assert.Equal(1, count());
                Assert.True(ViewTests.Zone1(app)[90].IsEmpty);

                // A save after an undo leaves nothing to redo.
                press("toolStripButton1");
                // After the undo, redo is enabled. A fresh edit saved with btSave must then
                // disable it.
                Func<bool> redo = () => (bool)dlg.Invoke((Func<bool>)(() => Field<ToolStripButton>(dlg, "toolStripButton2").Enabled));
                Assert.True(redo());
                dlg.Invoke((Action)(() =>
                {
                    list.Items.Cast<ListViewItem>().First(i => i.Text == "90").Selected = true;
                    Field<Button>(dlg, "btSubX").PerformClick();
                    Field<Button>(dlg, "btSave").PerformClick();
                }));
                Assert.False(redo());
                dlg.Invoke((Action)dlg.Close);
            }
        }

        [Fact]
        public void EditMovesAPointToTheSlotOfItsNewAngle()
        {
            using (App app = new App())
            {
                frmEdit dlg = OpenEdit(app);
                // With no field set enabled, the dialog's physics points are the only copy.
                app.Set("iCurrentFieldSet", -1);
                ListView list = Field<ListView>(dlg, "lvPoints");
                dlg.Invoke((Action)(() =>
                {
                    list.Items.Cast<ListViewItem>().First(i => i.Text == "90").Selected = true;
                    Field<Button>(dlg, "btSubX").PerformClick();
                    Field<TextBox>(dlg, "txtX").Text = "200";
                    Field<TextBox>(dlg, "txtY").Text = "200";
                    Field<Button>(dlg, "btSave").PerformClick();
                }));
                // Reads the dialog's own copy back: the point edited to (200, 200) has left slot
                // 90 and now sits in slot 180.
                PointF[] physics = (PointF[])dlg.Invoke((Func<PointF[]>)(() => dlg.ptPhysics));
                Assert.True(physics[90].IsEmpty);
                Assert.Equal(new PointF(200, 200), physics[180]);
                dlg.Invoke((Action)dlg.Close);
            }
        }

        [Fact]
        public void RectangleRefusesALengthPastTheReach()
        {
            using (App app = new App())
            {
                frmRectangle dlg = (frmRectangle)app.OnUi(() =>
                {
                    frmRectangle f = new frmRectangle(0, 170, 0);
                    f.Show(app.Form);
                    return f;
                });
                string length = (string)dlg.Invoke((Func<string>)(() =>
                {
                    // Focus moves into txtLength and then out of it, so the box's limit runs on
                    // leaving; the typed 2000 is cut back to the reach.
                    dlg.txtLength.Focus();
                    dlg.txtLength.Text = "2000";
                    dlg.txtLeft.Focus();
                    return dlg.txtLength.Text;
                }));
                // The far corners stay within the 1000 of zone 1: sqrt(1000² - 50²).
                Assert.Equal("998.75", length);
                // With the length at 998.75, a left of L keeps the far corner within 1000 only
                // while sqrt(L² + 998.75²) ≤ 1000, which gives L ≤ sqrt(2498.44) ≈ 49.98. So 900
                // is cut to 49.98.
                string left = (string)dlg.Invoke((Func<string>)(() =>
                {
                    dlg.txtLeft.Text = "900";
                    dlg.txtRight.Focus();
                    return dlg.txtLeft.Text;
                }));
                Assert.Equal("49.98", left);
                dlg.Invoke((Action)dlg.Close);

                // Field 2 of another device type in mode 0 reaches 600: sqrt(600² - 200²).
                dlg = (frmRectangle)app.OnUi(() =>
                {
                    frmRectangle f = new frmRectangle(2, 58, 0);
                    f.Show(app.Form);
                    return f;
                });
                left = (string)dlg.Invoke((Func<string>)(() =>
                {
                    // Here txtLeft gets the 900 with txtLength untouched, and the limit again runs
                    // when focus moves on to txtRight.
                    dlg.txtLeft.Focus();
                    dlg.txtLeft.Text = "900";
                    dlg.txtRight.Focus();
                    return dlg.txtLeft.Text;
                }));
                Assert.Equal("565.69", left);
                dlg.Invoke((Action)dlg.Close);
            }
        }
    }
}
