/*
 * Drives frmMain's project menu and device type switch as a user would, then checks what is shown
 * and the fields behind it. Project files come from WriteProject, which serializes a
 * ProjectSerialize with BinaryFormatter before the App starts. Open and AnswerFileDialog then pick
 * such a file through the real menu item and the dialog it brings up. Each test runs its own App,
 * and the order of calls inside a test is the order of user actions.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace LaserProtect.Tests
{
    /// <summary>The project menu items and the device type switch, through frmMain.</summary>
    public class ProjectTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Waits for Mono's open or save file dialog (a form of its own), types the file name
        /// and presses its open/save button.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            Form form = App.WaitFor(() => App.OpenForms().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible));
            // The dialog form holds its FileDialog in a private owner field; the name box and the
            // open/save button are fields of that FileDialog, not of the form.
            object dlg = form.GetType().GetField("owner", Any).GetValue(form);
            // The text change and the click run through Invoke on the dialog's own thread, not on
            // the thread that waited for it here.
            form.Invoke((Action)(() =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dlg)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dlg)).PerformClick();
            }));
        }

        /// <summary>A project file as another program would write it, made before the App starts.</summary>
        private static string WriteProject(string name, Action<ProjectSerialize> change, int iPointCount = 541)
        {
            // The static point count is set before the ProjectSerialize is built, so a project for
            // another device (136 points for the LED file) is made with that count in force rather
            // than the 541 default.
            App.ProgramType.GetField("iPointCount").SetValue(null, iPointCount);
            ProjectSerialize p = new ProjectSerialize();
            change(p);
            string file = Path.Combine(Path.GetTempPath(), name);
            using (FileStream f = File.Create(file))
            {
                new BinaryFormatter().Serialize(f, p);
            }
            return file;
        }

        private static void Open(App app, string file)
        {
            app.Click("tsmOpen");
            AnswerFileDialog(file);
        }

        [Fact]
        public void ExportedProjectOpensAsSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "lp-exported.bin");
            // Deleting the file first means File.Exists below can only pass if the export wrote
            // it.
            File.Delete(file);
            using (App app = new App())
            {
                ViewTests.ShowBackView(app);
                app.ClickAndWait("tsbSelect");
                // A point at physical (0,300) lies at 90 degrees and lands in slot 270, the slot
                // read back after reopening.
                ViewTests.ClickAt(app, 0, 300);
                app.Click("tsmExport");
                AnswerFileDialog(file);
                App.WaitUntil(() => app.Get<bool>("bSaved"));
                Assert.True(File.Exists(file));

                // The zone is edited to 600 before reopening, so reading 300 afterwards can only
                // come from the exported file.
                ViewTests.ClickAt(app, 0, 600);
                Open(app, file);
                App.WaitUntil(() => app.Get<bool>("bSaved"));
                Assert.Equal(300, ViewTests.Zone1(app)[270].Y, 0);
                Assert.Equal(300, app.Get<FieldSet>("fsCurrent").pfProtectZone1[270].Y, 0);
                Assert.Equal(file, app.Get<string>("strfile"));
            }
        }

        [Fact]
        public void OpenRefusesAnotherProductOrForeignObjectsAndAsksBeforeAnotherDeviceType()
        {
            // Three bad inputs: a different device description, a device type other than the
            // running one with a 136-point zone, and a field set list holding a Version where
            // FieldSet objects belong.
            string other = WriteProject("lp-other.bin", p => p.sDeviceDescription = "OTHER");
            string led = WriteProject("lp-led.bin", p => p.iDeviceType = 58, 136);
            string foreign = WriteProject("lp-foreign.bin", p => p.alFieldSets.Add(new Version(1, 0)));
            using (App app = new App())
            {
                // The current project object is kept so Assert.Same can show that a refused open
                // leaves ps as the very same instance.
                ProjectSerialize before = app.Get<ProjectSerialize>("ps");
                Open(app, other);
                Assert.Equal("文件类型错误！", app.Message());
                // An object of a type that no project holds refuses the file, and the file is
                // not left open.
                Open(app, foreign);
                Assert.Equal("项目数据加载错误！", app.Message());
                Assert.Same(before, app.Get<ProjectSerialize>("ps"));
                File.WriteAllBytes(foreign, new byte[0]);
                Open(app, led);
                // Cancel on the switch question refuses the file: ps stays the same object and the
                // device type stays 170.
                Assert.Equal("当前设备类型：LS-1027，是否要切换到LSPD-LED？", app.Message(DialogResult.Cancel));
                Assert.Same(before, app.Get<ProjectSerialize>("ps"));
                Assert.Equal(170, app.Get<int>("iDeviceType"));

                // Opening again and answering OK switches the device and loads the file; the
                // program-wide resolution and point count follow the new type.
                Open(app, led);
                app.Message(DialogResult.OK);
                App.WaitUntil(() => app.Get<int>("iDeviceType") == 58);
                Assert.Equal(2.0, App.Program<double>("dAngleResolution"));
                Assert.Equal(136, App.Program<int>("iPointCount"));
                Assert.Equal("当前设备类型：LSPD-LED", app.Get<Label>("label7").Text);
                Assert.Equal(136, app.Get<PointF[]>("pProtectField").Length);
            }
        }

        [Fact]
        public void ImportReplacesTheBoundariesOnly()
        {
            // The file changes both a boundary point and the grid width, so the result tells
            // boundaries apart from other project settings.
            string file = WriteProject("lp-boundary.bin", p =>
            {
                ((FieldSet)p.alFieldSets[0]).pfProtectZone1[100] = new PointF(500, 100);
                p.iGridWidthReal = 400;
            });
            using (App app = new App())
            {
                app.Click("tsmImport");
                AnswerFileDialog(file);
                // Import marks the project unsaved, so waiting for bSaved to drop means the import
                // has finished.
                App.WaitUntil(() => !app.Get<bool>("bSaved"));
                Assert.Equal(new PointF(500, 100), ViewTests.Zone1(app)[100]);
                Assert.Equal(new PointF(500, 100), app.Get<FieldSet>("fsCurrent").pfProtectZone1[100]);
                Assert.False(app.Get<PointF[]>("pProtectField")[100].IsEmpty);
                // The grid width stays 200 although the file holds 400: only the boundaries are
                // taken over.
                Assert.Equal(200, app.Get<ProjectSerialize>("ps").iGridWidthReal);
            }
        }

        [Fact]
        public void NewProjectAndDeviceTypeSwitch()
        {
            using (App app = new App())
            {
                ViewTests.ShowBackView(app);
                app.ClickAndWait("tsbSelect");
                ViewTests.ClickAt(app, 0, 300);
                app.ClickAndWait("tsmNew");
                Assert.True(ViewTests.Zone1(app)[270].IsEmpty);
                Assert.True(app.Get<bool>("bSaved"));

                app.Click("changeDeviceType");
                Assert.Equal("当前设备类型：LS-1027，是否要切换到LSPD-LED？", app.Message(DialogResult.Cancel));
                Assert.Equal(170, app.Get<int>("iDeviceType"));
                app.Click("changeDeviceType");
                app.Message(DialogResult.OK);
                App.WaitUntil(() => app.Get<int>("iDeviceType") == 58);
                Assert.Equal(58, app.Get<ProjectSerialize>("ps").iDeviceType);
                Assert.Equal(136, ViewTests.Zone1(app).Length);
                Assert.Equal(2.0, App.Program<double>("dAngleResolution"));
                Assert.Equal("当前设备类型：LSPD-LED", app.Get<Label>("label7").Text);

                // An edit on the new type lands at its own angle step: 90 degrees is point 67.
                ViewTests.ClickAt(app, 0, 200);
                Assert.Equal(200, ViewTests.Zone1(app)[67].Y, 0);
            }
        }

        [Fact]
        public void PreviewDrawsEachFieldSetInItsCell()
        {
            using (App app = new App())
            {
                // A zone taller than it is wide, in field set 5: row 1, column 1 of the preview.
                PointF[] zone = ViewTests.Zone1(app, 5);
                // Slots 240, 270 and 300 are set directly in the stored array; no other set has a
                // zone here, so any reddish pixel must belong to set 5.
                zone[240] = new PointF(-300, 800);
                zone[270] = new PointF(0, 900);
                zone[300] = new PointF(300, 800);
                app.Click("tsmPreview");
                Form preview = App.WaitFor(() => App.OpenForms().FirstOrDefault(f => f.Text == "打印预览" && f.Visible));
                // Capture and Close run in one Invoke on the preview's thread, so the bitmap is
                // drawn while the form is still open.
                Bitmap bmp = (Bitmap)preview.Invoke((Func<Bitmap>)(() =>
                {
                    Bitmap b = new Bitmap(preview.ClientSize.Width, preview.ClientSize.Height);
                    preview.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
                    preview.Close();
                    return b;
                }));
                int inCell = 0, outside = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        // A pixel counts as zone colour only when red exceeds green by more than
                        // 40; grey and black have R equal to G and are not counted.
                        if (c.R > c.G + 40)
                        {
                            // Preview cells here are 200 by 100 pixels, so row 1, column 1 spans x
                            // 200–399 and y 100–199.
                            if (x >= 200 && x < 400 && y >= 100 && y < 200) inCell++;
                            else outside++;
                        }
                    }
                Assert.True(inCell > 500, "zone pixels in its cell: " + inCell);
                Assert.Equal(0, outside);
            }
        }
    }
}
