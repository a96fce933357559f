/*
 * Checks frmMain's confirmation questions and layout controls through App: operate-mode radio
 * buttons that change only on Yes, paired menu items and toolbar buttons that show or hide panels,
 * the tree kept in step with the tabs, the unsaved-close question, and cfg.bin read at start-up.
 * Each test starts its own App; the cfg.bin test writes the file before that start and deletes it
 * after.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace LaserProtect.Tests
{
    /// <summary>
    /// The operate mode, the window's panels, tree and closing, and the start-up file, through
    /// frmMain.
    /// </summary>
    public class WindowTests
    {
        [Fact]
        public void OperateModeChangesOnlyWhenConfirmed()
        {
            using (App app = new App())
            {
                ViewTests.ShowBackView(app);
                app.ClickAndWait("tsbSelect");
                // A point in slot 270 is set first so the mode change can be seen keeping or
                // clearing the zone.
                ViewTests.ClickAt(app, 0, 300);
                RadioButton rb3 = app.Get<RadioButton>("rbOperateMode3");

                app.Click("rbOperateMode3");
                Assert.StartsWith("改变工作模式", app.Message(DialogResult.No));
                // No leaves the project mode at 0, the radio button unchecked and the point in
                // place.
                Assert.Equal(0, app.Get<ProjectSerialize>("ps").iOperateMode);
                Assert.False(rb3.Checked);
                Assert.False(ViewTests.Zone1(app)[270].IsEmpty);

                app.Click("rbOperateMode3");
                app.Message(DialogResult.Yes);
                // Yes stores mode 2 for the third radio button and clears the zone.
                App.WaitUntil(() => app.Get<ProjectSerialize>("ps").iOperateMode == 2);
                Assert.Equal(2, app.Get<int>("iOperateMode"));
                Assert.True(rb3.Checked);
                Assert.True(ViewTests.Zone1(app)[270].IsEmpty);

                app.Click("rbOperateMode4");
                app.Message(DialogResult.No);
                // A refused switch to the fourth button keeps mode 2 and the third button checked;
                // Yes then sets mode 3.
                Assert.Equal(2, app.Get<int>("iOperateMode"));
                Assert.True(rb3.Checked);
                Assert.False(app.Get<RadioButton>("rbOperateMode4").Checked);
                app.Click("rbOperateMode4");
                app.Message(DialogResult.Yes);
                Assert.Equal(3, app.Get<int>("iOperateMode"));
                Assert.False(rb3.Checked);
            }
        }

        [Fact]
        public void PanelsTreeAndClosing()
        {
            using (App app = new App())
            {
                app.ClickAndWait("tsbInfor");
                // Each panel has a toolbar button and a menu item, and toggling either one updates
                // the checks of both.
                Assert.False(app.Get<Panel>("panelDevice").Visible);
                Assert.False(app.Get<ToolStripMenuItem>("tsmInformation").Checked);
                app.ClickAndWait("tsmInformation");
                Assert.True(app.Get<Panel>("panelDevice").Visible);
                Assert.True(app.Get<ToolStripButton>("tsbInfor").Checked);

                app.ClickAndWait("tsmTreeView");
                Assert.True(app.Get<SplitContainer>("splitContainer1").Panel1Collapsed);
                Assert.False(app.Get<ToolStripButton>("tsbTreeview").Checked);
                Assert.False(app.Get<ToolStripMenuItem>("tsmTreeView").Checked);
                app.ClickAndWait("tsbTreeview");
                Assert.True(app.Get<ToolStripButton>("tsbTreeview").Checked);

                app.ClickAndWait("tsmStatus");
                Assert.False(app.Get<StatusStrip>("statusSystem").Visible);
                Assert.False(app.Get<ToolStripButton>("tsbStatus").Checked);

                TreeView tree = app.Get<TreeView>("treeView");
                TabControl tabs = app.Get<TabControl>("tabControl1");
                app.OnUi(() => tree.SelectedNode = tree.Nodes[0].Nodes[1]);
                // Selecting the second child of the first tree node shows tab 2; selecting tab 1
                // selects the node named 后置串口.
                Assert.Equal(2, tabs.SelectedIndex);
                app.OnUi(() => tabs.SelectedIndex = 1);
                Assert.Equal("后置串口", tree.SelectedNode.Text);

                // Unsaved edits: closing asks first, and Cancel keeps the window.
                app.Set("bSaved", false);
                app.Click("退出ToolStripMenuItem");
                Assert.Equal("当前编辑没有保存，是否不保存退出！", app.Message(DialogResult.Cancel));
                // Cancel leaves the form shown; OK after the toolbar close button then disposes
                // it.
                Assert.True(app.Form.Visible);
                app.Click("tsbClose");
                app.Message(DialogResult.OK);
                App.WaitUntil(() => app.Form.IsDisposed);
            }
        }

        [Fact]
        public void CfgBinIsReadOnEveryStart()
        {
            // StartupTests sees it written on the first start.
            string cfg = Path.Combine(Application.StartupPath, "cfg.bin");
            // A user name is serialized into cfg.bin before the App starts, so the name read from
            // aduser can only come from this file.
            frmMain.Adminuser user = new frmMain.Adminuser();
            user.User = "操作员";
            using (FileStream f = File.Create(cfg))
            {
                new BinaryFormatter().Serialize(f, user);
            }
            using (App app = new App())
            {
                Assert.Equal("操作员", app.Get<frmMain.Adminuser>("aduser").User);
            }
            // Removing the file lets the next start take the no-file path again.
            File.Delete(cfg);
        }
    }
}
