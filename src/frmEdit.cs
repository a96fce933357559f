/*
 * Edits one zone's outline as a list of points, where each point sits at an index that stands for
 * a scan ray at index × Program.dAngleResolution − 45 degrees. The constructor takes the parent
 * frmMain's physical and screen point arrays and works on them directly, and the ListView shows
 * every non-empty slot as id, X, Y, radius and angle. Values typed or stepped on the XY tab or the
 * polar tab reach btSave_Click. It checks them against distance limits that depend on device type,
 * field and mode, snaps the point to an index, writes both arrays and the list, and asks the
 * parent to redraw. Each save or delete pushes a snapshot of all three zones onto alEdit, and the
 * two toolbar arrows move iCurstep through it, falling back to the values captured in
 * frmEdit_Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using LaserProtect.Properties;


namespace LaserProtect
{
    /// <summary>
    /// Holds no point data of its own: the arrays, the selection list alSelected, the canvas
    /// picMain and both coordinate conversions belong to frmMain, and the constructor reads from
    /// the parent at once, so the form needs a live parent.
    /// </summary>
    public class frmEdit : Form
    {
        private ToolStrip toolStrip1;
        private ToolStripButton tsbAdd;
        private Panel panel1;
        private ListView lvPoints;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private GroupBox groupBox1;
        private Button btExit;
        private GroupBox groupBox2;
        private Label label1;
        private Label label2;
        private Button btSubY;
        private Button btAddY;
        private Button btSubX;
        private Button btAddX;
        private TextBox txtY;
        private TextBox txtX;
        private Button btSave;
        private Button btCancel;
        private ColumnHeader columnHeader0;
        private ToolStripButton tsbDelete;
        private ToolStripButton tsbExit;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private GroupBox groupBox3;
        private Button btSubR;
        private Button btAddR;
        private Button btSubAgl;
        private Button btAddAgl;
        private TextBox txtR;
        private TextBox txtAgl;
        private Label label3;
        private Label label4;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// Undo button. Its handler decrements iCurstep. It starts disabled and is enabled by every
        /// save or delete.
        /// </summary>
        private ToolStripButton toolStripButton1;
        /// <summary>
        /// Redo button. Its handler increments iCurstep. It starts disabled, and saves and deletes
        /// disable it again because they drop any later history.
        /// </summary>
        private ToolStripButton toolStripButton2;

        /// <summary>
        /// Physical coordinates by point index, where an entry equal to PointF.Empty counts as no
        /// point. The constructor replaces this array with the caller's array, so writes here reach
        /// the parent's data. btExit_Click later swaps in a fresh array built from the list.
        /// </summary>
        public PointF[] ptPhysics = new PointF[Program.iPointCount];
        /// <summary>
        /// Screen positions matching ptPhysics index by index, produced by
        /// frmParent.PhysicsToScreen and also kept in each row's Tag.
        /// </summary>
        public PointF[] ptScreen = new PointF[Program.iPointCount];
        /// <summary>
        /// Copy of every non-empty ptPhysics slot taken in frmEdit_Load. Undo copies it back when
        /// iCurstep reaches -1, the state before any save in this dialog.
        /// </summary>
        public PointF[] ptpOrigin = new PointF[Program.iPointCount];
        /// <summary>
        /// Screen counterpart of ptpOrigin, restored together with it.
        /// </summary>
        public PointF[] ptsOrigin = new PointF[Program.iPointCount];


        /// <summary>
        /// Set after each successful save or delete. This form only writes it, so it reports to
        /// whoever opened the dialog that something changed.
        /// </summary>
        public bool bEdited = false;
        /// <summary>
        /// Parent form that supplies the conversions, the selection list and the canvas. It is
        /// assigned once in the constructor.
        /// </summary>
        frmMain frmParent = null;
        /// <summary>
        /// Set by every step button and every accepted keypress, and cleared by a selection change
        /// or a save. tabControl1_SelectedIndexChanged converts values between the tabs only while
        /// it is true.
        /// </summary>
        public bool bEdit = false;//某些情况下不允许修改坐标值
        /// <summary>
        /// While true, btSave_Click returns at once without saving. Steps and keypresses clear it,
        /// and selecting a row or saving sets it again.
        /// </summary>
        public bool bSaved = true;//判断坐标值是否保存过，如果没有则不能切换选项
        /// <summary>
        /// Index in alEdit of the snapshot that matches the current points, with -1 meaning the
        /// state captured at load. It starts at 0 while alEdit is empty, so the first save trims
        /// nothing and Add returns 0.
        /// </summary>
        public int iCurstep = 0;//当前编辑操作，可以用来撤销恢复
        /// <summary>
        /// Entries after iCurstep are redo history, and the next save or delete removes them before
        /// appending its own snapshot.
        /// </summary>
        public ArrayList alEdit = new ArrayList();//定义一个用于撤销恢复操作的集合，元素类型是"编辑的一个操作"，"编辑的一个操作"由保护区域和警戒区域及3区坐标数组构成
        /// <summary>
        /// Gets freshly allocated arrays before each push, so a new snapshot never shares arrays
        /// with one already stored in alEdit.
        /// </summary>
        public frmMain.EditStep es = new frmMain.EditStep();//定义一个"编辑的一个操作"的变量，用于添加到集合中

        /// <summary>
        /// Device type, operating mode and selected field are copied from the parent once, here in
        /// the constructor's path, and are not refreshed. btSave_Click picks its distance limits
        /// from these three values.
        /// </summary>
        private int iDeviceType = 0;
        private int iOperateMode = 0;
        /// <summary>
        /// In undo and redo, 0 restores pProtect, 1 restores pAlarm and any other value restores
        /// pProtect3 from a snapshot.
        /// </summary>
        private int iFieldSelected = 0;

        /// <summary>
        /// Designer container; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first so the controls exist before any field is used. The
        /// point arrays are stored as references, not copied, so each write in this form lands in
        /// the arrays the caller passed.
        /// </summary>
        public frmEdit(ref PointF[] ptP, ref PointF[] ptS, frmMain main)
        {
            InitializeComponent();
            frmParent = main;
            ptPhysics = ptP; ptScreen = ptS;
            iDeviceType = frmParent.iDeviceType;
            iOperateMode = frmParent.iOperateMode;
            iFieldSelected = frmParent.iFieldSelected;
        }

        /// <summary>
        /// Rebuilds ptPhysics instead of writing into the shared array. A new array is allocated,
        /// each row's id column picks the slot, and its X and Y text fill it, so after closing the
        /// public field holds exactly the listed points and every unlisted slot is empty. Convert
        /// throws on text that does not parse. The button's DialogResult of OK also ends a
        /// ShowDialog call.
        /// </summary>
        private void btExit_Click(object sender, EventArgs e)
        {
            ptPhysics = new PointF[Program.iPointCount];
            for (int i = 0; i < lvPoints.Items.Count; i++)
            {
                ListViewItem lvItem = lvPoints.Items[i];
                int id = Convert.ToInt32(lvItem.SubItems[0].Text);
                double lvx = Convert.ToDouble(lvItem.SubItems[1].Text);
                double lvy = Convert.ToDouble(lvItem.SubItems[2].Text);
                ptPhysics[id].X = (float)lvx;
                ptPhysics[id].Y = (float)lvy;
            }
            this.Close();
        }

        /// <summary>
        /// Fills the list from each non-empty slot and snapshots those slots into ptpOrigin and
        /// ptsOrigin for undo. The angle column comes from the index, not from the point. With a
        /// resolution of 0.5, slot 0 shows -45.00 and slot 90 shows 0.00. The radius column is the
        /// Euclidean distance, so (30, 40) shows 50.
        /// </summary>
        private void frmEdit_Load(object sender, EventArgs e)
        {
            lvPoints.Items.Clear();
            for (int i = 0; i < Program.iPointCount; i++)
            {
                // PointF.Empty is (0, 0), so a point exactly at the origin cannot be told apart
                // from an unused slot and gets no row.
                if (ptPhysics[i] == PointF.Empty)
                {
                }
                else
                {
                    ptpOrigin[i] = ptPhysics[i];
                    ptsOrigin[i] = ptScreen[i];
                    ListViewItem lvItem = new ListViewItem(((UInt16)i).ToString());
                    lvItem.SubItems.Add(Math.Round(ptPhysics[i].X, 2).ToString());
                    lvItem.SubItems.Add(Math.Round(ptPhysics[i].Y, 2).ToString());
                    float dis = (float)Math.Sqrt(Math.Pow(ptPhysics[i].X, 2) + Math.Pow(ptPhysics[i].Y, 2));
                    lvItem.SubItems.Add(Math.Round(dis, 2).ToString());
                    lvItem.SubItems.Add(Math.Round(-45 + i * Program.dAngleResolution, 2).ToString("F2"));
                    // The screen position travels in Tag so a later selection can hand it to the
                    // parent without converting again.
                    lvItem.Tag = ptScreen[i];
                    lvPoints.Items.Add(lvItem);
                }
            }
            //排序
            lvPoints.ListViewItemSorter = new ListViewItemComparer(0);
            // The comparer installed just above stays on the ListView, so later Sort calls, such
            // as the one in undo, reuse it.
            lvPoints.Sort();
            // Zeroed boxes match the all-zero input that btSave_Click treats as nothing to save.
            txtX.Text = "0"; txtY.Text = "0"; txtAgl.Text = "0"; txtR.Text = "0";
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Any selection change marks the boxes as matching the data (bSaved true, bEdit false),
        /// which abandons a pending unsaved edit. With exactly one row selected, the row's four
        /// value columns fill the boxes and frmParent.alSelected is rebuilt so the parent canvas
        /// can highlight the point. Otherwise Delete is disabled and alSelected is left as it was.
        /// </summary>
        private void lvPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvPoints.Cursor = Cursors.Arrow;
            bSaved = true;
            bEdit = false;
            if (lvPoints.SelectedItems.Count == 1)
            {

                tsbDelete.Enabled = true;
                tsbDelete.Image = Resources.删除;
                ListViewItem selectedLVI = lvPoints.SelectedItems[0];
                txtX.Text = selectedLVI.SubItems[1].Text;
                txtY.Text = selectedLVI.SubItems[2].Text;
                txtR.Text = selectedLVI.SubItems[3].Text;
                txtAgl.Text = selectedLVI.SubItems[4].Text;

                frmMain.Selectedpoint sp = new frmMain.Selectedpoint();
                frmParent.alSelected.Clear();
                // MultiSelect is false, so this loop runs once. If the row text is not an integer,
                // a message is shown and the handler returns before the redraw, leaving alSelected
                // cleared.
                for (int i = 0; i < lvPoints.SelectedItems.Count; i++)
                {
                    sp.p = (PointF)lvPoints.SelectedItems[i].Tag;
                    int id = 0; bool bSucc = false;
                    bSucc = int.TryParse(lvPoints.SelectedItems[i].Text, out id);
                    if (bSucc)
                    {
                        sp.id = id;
                        frmParent.alSelected.Add(sp);
                    }
                    else
                    {
                        MessageBox.Show("选中列表项错误！");
                        return;
                    }
                }

                // Invalidate makes the parent repaint with the new highlight.
                frmParent.picMain.Invalidate();
            }
            else
            {
                tsbDelete.Enabled = false;
                tsbDelete.Image = Resources.删除禁;
            }
        }

        /// <summary>
        /// Raises X by one unit and refreshes the radius and angle boxes. The angle box shows the
        /// snapped ray from GetId, not the exact atan2. With a resolution of 0.5, the point (10,
        /// 10.5) is about 46.4°, GetId returns 183, and the box shows 46.50. If the text does not
        /// parse, Convert throws and the catch shows a message, with bEdit and bSaved already
        /// changed.
        /// </summary>
        private void btAddX_Click(object sender, EventArgs e)
        {
            try
            {
                bEdit = true;
                bSaved = false;
                double x = Convert.ToDouble(txtX.Text);
                double y = Convert.ToDouble(txtY.Text);
                x += 1;
                
                txtX.Text = x.ToString("F2");

                double dis = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                double agl = GetId(new PointF((float)x, (float)y)) * Program.dAngleResolution - 45;

                txtR.Text = Math.Round(dis, 2).ToString("F2");
                txtAgl.Text = Math.Round(agl, 2).ToString("F2");
            }
            catch (Exception)
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }

        /// <summary>
        /// Same flow as btAddX_Click with X lowered by one. Nothing here keeps the radius above the
        /// 5 minimum; only btSave_Click checks that.
        /// </summary>
        private void btSubX_Click(object sender, EventArgs e)
        {
            try
            {
                bEdit = true;
                bSaved = false;
                double x = Convert.ToDouble(txtX.Text);
                double y = Convert.ToDouble(txtY.Text);
                x -= 1;
                
                txtX.Text = x.ToString("F2");

                double dis = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                double agl = GetId(new PointF((float)x, (float)y)) * Program.dAngleResolution - 45;

                txtR.Text = Math.Round(dis, 2).ToString("F2");
                txtAgl.Text = Math.Round(agl, 2).ToString("F2");
            }
            catch (Exception)
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }

        /// <summary>
        /// Same flow as btAddX_Click, applied to the Y box.
        /// </summary>
        private void btAddY_Click(object sender, EventArgs e)
        {
            try
            {
                bEdit = true;
                bSaved = false;
                double x = Convert.ToDouble(txtX.Text);
                double y = Convert.ToDouble(txtY.Text);
                y += 1;
                
                txtY.Text = y.ToString("F2");

                double dis = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                double agl = GetId(new PointF((float)x, (float)y)) * Program.dAngleResolution - 45;

                txtR.Text = Math.Round(dis, 2).ToString("F2");
                txtAgl.Text = Math.Round(agl, 2).ToString("F2");
            }
            catch (Exception)
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }

        /// <summary>
        /// Same flow with Y lowered by one. Here the three boxes are written with plain ToString,
        /// so they show only the digits the value needs, such as 3 instead of 3.00.
        /// </summary>
        private void btSubY_Click(object sender, EventArgs e)
        {
            try
            {
                bEdit = true;
                bSaved = false;
                double x = Convert.ToDouble(txtX.Text);
                double y = Convert.ToDouble(txtY.Text);
                y -= 1;
                
                txtY.Text = y.ToString();

                double dis = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                double agl = GetId(new PointF((float)x, (float)y)) * Program.dAngleResolution - 45;

                txtR.Text = Math.Round(dis, 2).ToString();
                txtAgl.Text = Math.Round(agl, 2).ToString();
            }
            catch (Exception)
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }

        /// <summary>
        /// Maps a point to the index of the nearest scan ray, where index i is the ray at i ×
        /// dAngleResolution − 45 degrees. The atan2 angle is moved into [-45, 315), offset by 45,
        /// divided by the resolution and rounded. Angles between 225° and 315° give indexes past
        /// the last slot, which callers clamp. With a resolution of 0.5, (0, 10) is 90°, and 135 /
        /// 0.5 gives index 270.
        /// </summary>
        private int GetId(PointF p)
        {
            try
            {
                int id = 0;
                double angle = 180 * Math.Atan2(p.Y, p.X) / Math.PI;
                // Two steps share this line. The first turns atan2's (-180, 180] into [0, 360),
                // and the second folds [315, 360) down to [-45, 0). For (10, -10), -45 becomes 315
                // and then -45 again, which gives index 0.
                if (angle < 0) angle += 360; if (angle >= 315) angle -= 360;
                id = (int)((angle + 45) / Program.dAngleResolution);
                // Rounds to the nearer ray, with an exact half rounding down. With a resolution of
                // 0.5 and 46.4°, 91.4 / 0.5 truncates to 182, and the 0.4 remainder exceeds 0.25,
                // so the index becomes 183.
                if (angle + 45 - id * Program.dAngleResolution > Program.dAngleResolution / 2) id++;
                // Reached when rounding carries the top of the range to 360°. With a resolution of
                // 0.5, 314.9° gives 359.9 / 0.5, which truncates to 719 with a 0.4 remainder and
                // rounds to 720. That wraps to 0, the -45° ray.
                if (id >= 360 / Program.dAngleResolution) id = 0;
                return id;
            }
            catch (Exception)
            {

                // On any exception the caller gets index 0 after the message.
                MessageBox.Show("坐标点角度计算错误！");
                return 0;
            }
        }

        /// <summary>
        /// Discards edits in the boxes by reloading them from the selected row; the arrays and the
        /// flags are not touched. The designer gives this button DialogResult.Cancel and makes it
        /// the form's CancelButton, so a click or the Esc key also closes the form when it is shown
        /// with ShowDialog.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            if (lvPoints.SelectedItems.Count == 1)
            {
                ListViewItem selectedLVI = lvPoints.SelectedItems[0];
                txtX.Text = selectedLVI.SubItems[1].Text;
                txtY.Text = selectedLVI.SubItems[2].Text;
                txtR.Text = selectedLVI.SubItems[3].Text;
                txtAgl.Text = selectedLVI.SubItems[4].Text;
            }
        }

        /// <summary>
        /// Commits the boxes as one point. With one row selected, that row is moved or changed.
        /// With none, a new point is added, or it replaces the row that already holds its index.
        /// The active tab decides whether X/Y or radius/angle is read. Each path validates, snaps
        /// to an index, and writes ptPhysics, ptScreen and the list. The shared tail then snapshots
        /// all three zones into alEdit, trims redo history and reselects the point on the parent.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            // Nothing has been typed or stepped since the last selection or save, so no snapshot
            // is pushed.
            if (bSaved) return;
            ListViewItem lvItem;
            int id = 0;
            PointF pTemp = new PointF();
            if (lvPoints.SelectedItems.Count == 1)
            {
                frmParent.alSelected.Clear();
                double dOldId = 0;
                double lvx, lvy;
                int iEditedIndex;
                // XY tab: parse both values, skip the origin, check the maximum and minimum
                // distance, then snap to an index.
                if (tabControl1.SelectedIndex == 0)
                {
                    //输入的x坐标处理
                    double _x = 0.0;
                    if (!double.TryParse(txtX.Text, out _x))
                    {
                        MessageBox.Show("X坐标输入错误，请重新输入！");
                        txtX.Focus(); return;
                    }

                    double _y = 0; 
                    if (!double.TryParse(txtY.Text, out _y))
                    {
                        MessageBox.Show("Y坐标输入错误，请重新输入！");
                        txtY.Focus(); return;
                    }

                    // Both zero counts as empty input and returns silently, leaving bSaved false.
                    if (_x == 0 && _y == 0)
                    {
                        return;
                    }

                    double _p = Math.Sqrt(Math.Pow(_x, 2) + Math.Pow(_y, 2));

                    // Distance limits. Type 170 allows dLaserZone1Distance in field 0. In field 1
                    // it allows 2000 under modes 0 and 2 and dLaserZone1Distance under other
                    // modes. In any higher field it allows 3000 under mode 2, dLaserZone1Distance
                    // under mode 3, and no limit under other modes. Other types allow 300 in field
                    // 0, 600 in field 1 under mode 0, 300 in field 1 under mode 1, and no limit
                    // otherwise.
                    if (iDeviceType == 170)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (_p > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0 || iOperateMode == 2)
                            {
                                if (_p > 2000)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else
                            {
                                if (_p > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (iOperateMode == 2)
                            {
                                if (_p > 3000)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else if (iOperateMode == 3)
                            {
                                if (_p > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (iFieldSelected == 0)
                        {
                            if (_p > 300)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0)
                            {
                                if (_p > 600)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else if (iOperateMode == 1)
                            {
                                if (_p > 300)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                    }

                    // The minimum is checked after the maximum, so a value that fails both reports
                    // the range message.
                    if (_p < 5)
                    {
                        MessageBox.Show("边界距离必须大于5CM！");
                        return;
                    }

                    //根据输入的X和Y值计算出点的编号
                    id = GetId(new PointF((float)_x, (float)_y));
                    // Indexes past the last slot come from angles between 225° and 315°. The gap
                    // is split at 270°, which is index 315 / resolution. Angles up to 270° are
                    // rotated onto the 225° ray at the last index, and larger ones onto the -45°
                    // ray at index 0, each keeping the typed radius. With a resolution of 0.5, (0,
                    // -10) is 270°, index 630, and lands on the 225° ray with radius 10.
                    if (id > Program.iPointCount - 1 && id <= 360 / Program.dAngleResolution)
                    {
                        if (id > Program.iPointCount - 1 && id <= 315 / Program.dAngleResolution)
                        {
                            _x = _p * Math.Cos(225 * Math.PI / 180);
                            _y = _p * Math.Sin(225 * Math.PI / 180);
                            id = Program.iPointCount - 1;
                        }
                        else if (id > 315 / Program.dAngleResolution && id <= 360 / Program.dAngleResolution)
                        {
                            _x = _p * Math.Cos(-45 * Math.PI / 180);
                            _y = _p * Math.Sin(-45 * Math.PI / 180);
                            id = 0;
                        }

                        // The boxes are rewritten from the radius and the ray angle, so a clamped
                        // point is shown exactly on its ray.
                        double _ang = id * Program.dAngleResolution - 45;

                        txtX.Text = Math.Round((_p * Math.Cos(0.017453292519943295 * _ang)), 2).ToString("F2");
                        txtY.Text = Math.Round((_p * Math.Sin(0.017453292519943295 * _ang)), 2).ToString("F2");
                        txtR.Text = Math.Round(_p, 2).ToString("F2");
                        txtAgl.Text = Math.Round(_ang, 2).ToString("F2");
                    }
                    else
                    {
                        // Within the scan range, the typed X and Y are kept as they are. Only the
                        // index and the angle box come from the nearest ray, so the stored point
                        // may lie slightly off its ray.
                        txtX.Text = Math.Round(_x, 2).ToString("F2");
                        txtY.Text = Math.Round(_y, 2).ToString("F2");
                        txtR.Text = Math.Round(_p, 2).ToString("F2");
                        txtAgl.Text = Math.Round((id * Program.dAngleResolution - 45), 2).ToString("F2");
                    }
                }
                else
                {
                    // Polar tab: same checks on the radius, but here the angle is snapped and the
                    // point is rebuilt exactly on its ray.
                    double _p = 0.0;
                    if (!double.TryParse(txtR.Text, out _p))
                    {
                        MessageBox.Show("半径输入错误，请重新输入");
                        txtR.Focus(); return;
                    }

                    double _a = 0.0;
                    if (!double.TryParse(txtAgl.Text, out _a))
                    {
                        MessageBox.Show("角度输入错误，请重新输入");
                        txtAgl.Focus(); return;
                    }
                    // A zero radius with a zero angle counts as empty input. A zero radius with
                    // any other angle fails the 5 minimum below.
                    if (_a == 0 && _p == 0)
                    {
                        return;
                    }

                    if (_p < 5)
                    {
                        MessageBox.Show("边界距离必须大于5CM！");
                        return;
                    }

                    // Same limits as the XY branch, with two differences: type 170 applies the
                    // last group to field 2 only, and the smaller limits apply only to type 58, so
                    // other types have no limit here.
                    if (iDeviceType == 170)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (_p > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入错误，请重新输入!");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0 || iOperateMode == 2)
                            {
                                if (_p > 2000)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                            else
                            {
                                if (_p > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                        }
                        else if (iFieldSelected == 2)
                        {
                            if (iOperateMode == 2)
                            {
                                if (_p > 3000)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                            else if (iOperateMode == 3)
                            {
                                if (_p > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                        }
                    }
                    else if (iDeviceType == 58)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (_p > 300)
                            {
                                MessageBox.Show("坐标输入错误，请重新输入!");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0)
                            {
                                if (_p > 600)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                            else if (iOperateMode == 1)
                            {
                                if (_p > 300)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                        }
                    }
                    // The angle is handled as an integer in hundredths of a degree, so digits past
                    // the second decimal are truncated toward zero. The loop then wraps the value
                    // into [0, 36000).
                    int iA = (int)(_a * 100);
                    while (true)
                    {
                        if (iA >= 36000)
                            iA -= 36000;
                        else if (iA < 0)
                            iA += 36000;
                        else break;
                    }
                    // Folds into the scan range: [315°, 360°) becomes [-45°, 0), (225°, 270°] is
                    // clamped to 225°, and (270°, 315°) is clamped to -45°. For -100°, adding 360
                    // gives 260°, which is clamped to 225°.
                    if (iA >= 315 * 100)
                        iA -= 360 * 100;
                    else if (iA > 225 * 100 && iA <= 270 * 100)
                        iA = 225 * 100;
                    else if (iA > 270 * 100 && iA < 315 * 100)
                        iA = -45 * 100;
                    // Index = (angle + 45) / resolution, rounded with an exact half going down, as
                    // in GetId. With a resolution of 0.5, 40.3° gives 8530 / 50 = 170.6, which
                    // truncates to 170. The remainder of 30 exceeds 25, so the index is 171 and
                    // the angle becomes 40.5.
                    id = (int)((iA + 4500) / (Program.dAngleResolution * 100));
                    if (iA + 4500 - id * Program.dAngleResolution * 100 > Program.dAngleResolution * 100 / 2) id++;
                    if (id == 360 / Program.dAngleResolution) id = 0;

                    // The angle box is overwritten with the ray angle and X and Y are derived from
                    // it, so the saved point lies on the ray.
                    _a = id * Program.dAngleResolution - 45;

                    txtAgl.Text = Math.Round(_a, 2).ToString("F2");
                    txtR.Text = Math.Round(_p, 2).ToString("F2");
                    txtX.Text = Math.Round(_p * Math.Cos(_a * Math.PI / 180), 2).ToString("F2");
                    txtY.Text = Math.Round(_p * Math.Sin(_a * Math.PI / 180), 2).ToString("F2");
                }

                // From here the selected row is updated in place. lvx and lvy are read back from
                // the boxes just written, so the stored point carries their two-decimal rounding.
                lvItem = lvPoints.SelectedItems[0];
                // dOldId receives the point's previous id from the item text and is used below as the
                // index of the slots to clear.
                double.TryParse(lvItem.Text, out dOldId);
                lvItem.SubItems[1].Text = txtX.Text;
                lvItem.SubItems[2].Text = txtY.Text;
                lvItem.SubItems[3].Text = txtR.Text;
                lvx = Convert.ToDouble(txtX.Text);
                lvy = Convert.ToDouble(txtY.Text);
                // Sends any index past the last slot to 0 before it is written into the row and
                // the arrays.
                if (id > Program.iPointCount - 1)
                {
                    id = 0;
                }
                lvItem.SubItems[0].Text = id.ToString();
                lvItem.SubItems[4].Text = Math.Round((id * Program.dAngleResolution - 45), 2).ToString("F2");
                // The same screen position goes to the row's Tag and to ptScreen, so the canvas
                // and later selections agree.
                pTemp = frmParent.PhysicsToScreen(new PointF((float)lvx, (float)lvy));
                lvItem.Tag = pTemp;
                // The old slots are cleared before the new id is written, so when the id did not
                // change, the new point is kept.
                ptScreen[(int)dOldId] = PointF.Empty;
                ptScreen[id] = pTemp;
                ptPhysics[(int)dOldId] = PointF.Empty;
                ptPhysics[id] = new PointF((float)lvx, (float)lvy);
                // Moving a point onto an angle that another item already holds drops that other
                // item. iEditedIndex skips the item just edited, and only the first match is removed.
                iEditedIndex = lvPoints.Items.IndexOf(lvItem);
                for (int i = 0; i < lvPoints.Items.Count; i++)
                {
                    if (i == iEditedIndex)
                        continue;
                    else if (lvPoints.Items[i].Text == lvItem.SubItems[0].Text)
                    {
                        lvPoints.Items.Remove(lvPoints.Items[i]);
                        break;
                    }
                }
            }
            else
            {
                // No row selected, so a new point is built. If a row with the same index already
                // exists, the new row replaces it instead of adding a second one.
                double x, y, a, r;
                bool bGetX, bGetY, bGetR;
                if (tabControl1.SelectedIndex == 0)
                {
                    bGetX = double.TryParse(txtX.Text, out x);
                    bGetY = double.TryParse(txtY.Text, out y);
                    // Reports an error when X or Y does not parse.
                    if (!bGetX || !bGetY)
                    {
                        MessageBox.Show("坐标输入错误请重行输入");
                        return;
                    }
                    // All-zero input returns silently, as in the edit path.
                    if (x == 0 && y == 0)
                    {
                        return;
                    }

                    double p = Math.Sqrt(x * x + y * y);

                    if (iDeviceType == 170)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (p > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0 || iOperateMode == 2)
                            {
                                if (p > 2000)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else
                            {
                                if (p > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (iOperateMode == 2)
                            {
                                if (p > 3000)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else if (iOperateMode == 3)
                            {
                                if (p > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (iFieldSelected == 0)
                        {
                            if (p > 300)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0)
                            {
                                if (p > 600)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else if (iOperateMode == 1)
                            {
                                if (p > 300)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                    }
                    // Same gap handling as the edit path. Here the 5 minimum is checked after
                    // clamping, on the possibly rotated X and Y.
                    id = GetId(new PointF((float)x, (float)y));
                    if (id > Program.iPointCount - 1 && id <= 315 / Program.dAngleResolution)
                    {
                        x = p * Math.Cos(225 * Math.PI / 180);
                        y = p * Math.Sin(225 * Math.PI / 180);
                        id = Program.iPointCount - 1;
                    }
                    else if (id > 315 / Program.dAngleResolution && id <= 360 / Program.dAngleResolution)
                    {
                        x = p * Math.Cos(-45 * Math.PI / 180);
                        y = p * Math.Sin(-45 * Math.PI / 180);
                        id = 0;
                    }

                    if (Math.Sqrt(x * x + y * y) < 5)
                    {
                        MessageBox.Show("距离原点的距离必须大于5CM");
                        return;
                    }

                    // Only the X and Y boxes are rewritten; the radius and angle boxes on the
                    // other tab keep their old text.
                    txtX.Text = Math.Round(x, 2).ToString("F2");
                    txtY.Text = Math.Round(y, 2).ToString("F2");

                    double agl = id * Program.dAngleResolution - 45;

                    // Row columns are id, X, Y, radius and angle. ptPhysics gets the unrounded X
                    // and Y, while the row shows them rounded to two decimals.
                    lvItem = new ListViewItem();
                    lvItem.Text = id.ToString();
                    lvItem.SubItems.Add(Math.Round(x, 2).ToString("F2"));
                    lvItem.SubItems.Add(Math.Round(y, 2).ToString("F2"));
                    lvItem.SubItems.Add(Math.Round(Math.Sqrt(x * x + y * y), 2).ToString("F2"));
                    lvItem.SubItems.Add(Math.Round(agl, 2).ToString("F2"));
                    pTemp = frmParent.PhysicsToScreen(new PointF((float)x, (float)y));
                    lvItem.Tag = pTemp;
                    ptScreen[id] = pTemp;
                    ptPhysics[id] = new PointF((float)x, (float)y);
                    bool bAdd = false;
                    // A row with the same id is removed and the new one appended. The Sort in the
                    // shared tail restores the id order.
                    for (int i = 0; i < lvPoints.Items.Count; i++)
                    {
                        if (lvItem.Text == lvPoints.Items[i].Text)
                        {
                            bAdd = true;
                            lvPoints.Items.RemoveAt(i);
                            lvPoints.Items.Add(lvItem);
                            break;
                        }
                    }
                    if (!bAdd)
                    {
                        lvPoints.Items.Add(lvItem);
                    }
                }
                else
                {
                    bGetR = double.TryParse(txtR.Text, out r);
                    if (double.TryParse(txtAgl.Text, out a) && !bGetR)
                    {
                        MessageBox.Show("坐标输入错误，请重新输入");
                        return;
                    }

                    if (r == 0 && a == 0)
                    {
                        return;
                    }

                    if (r < 5)
                    {
                        MessageBox.Show("距离原点距离必须大于5CM！");
                        return;
                    }

                    if (iDeviceType == 170)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (r > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入错误，请重新输入!");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0 || iOperateMode == 2)
                            {
                                if (r > 2000)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                            else
                            {
                                if (r > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                        }
                        else if (iFieldSelected == 2)
                        {
                            if (iOperateMode == 2)
                            {
                                if (r > 3000)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                            else if (iOperateMode == 3)
                            {
                                if (r > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                        }
                    }
                    else if (iDeviceType == 58)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (r > 300)
                            {
                                MessageBox.Show("坐标输入错误，请重新输入!");
                                return;
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (iOperateMode == 0)
                            {
                                if (r > 600)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                            else if (iOperateMode == 1)
                            {
                                if (r > 300)
                                {
                                    MessageBox.Show("坐标输入错误，请重新输入!");
                                    return;
                                }
                            }
                        }
                    }

                    //根据极坐标点计算角度值，并将角度值转换为距离原点最近的编号角度值
                    int iA = (int)(a * 100);
                    // Same wrap into [0, 36000) as the edit branch, ended by a flag instead of
                    // break.
                    bool bGet = true;
                    while (bGet)
                    {
                        if (iA >= 36000)//角度余
                            iA -= 36000;
                        else if (iA < 0)
                            iA += 36000;
                        else bGet = false;
                    }
                    // Same folding as the edit branch: the gap between 225° and 315° is split at
                    // 270° between the two ends of the range.
                    if (iA >= 315 * 100)
                        iA -= 360 * 100;
                    else if (iA > 225 * 100 && iA <= 270 * 100)
                        iA = 225 * 100;
                    else if (iA > 270 * 100 && iA < 315 * 100)
                        iA = -45 * 100;
                    id = (int)((iA + 4500) / (Program.dAngleResolution * 100));
                    if (4500 + iA - id * Program.dAngleResolution * 100 > Program.dAngleResolution * 100 / 2) id++;
                    if (id >= 360 / Program.dAngleResolution) id = 0;

                    a = id * Program.dAngleResolution - 45;

                    txtAgl.Text = Math.Round(a, 2).ToString("F2");
                    txtR.Text = Math.Round(r, 2).ToString("F2");
                    // X and Y are rounded before they are stored, so ptPhysics matches the row
                    // text exactly.
                    x = Math.Round((r * Math.Cos(a * Math.PI / 180)), 2);
                    y = Math.Round((r * Math.Sin(a * Math.PI / 180)), 2);

                    lvItem = new ListViewItem();
                    lvItem.Text = id.ToString();
                    lvItem.SubItems.Add(Math.Round(x, 2).ToString("F2"));
                    lvItem.SubItems.Add(Math.Round(y, 2).ToString("F2"));
                    lvItem.SubItems.Add(Math.Round(r, 2).ToString("F2"));
                    lvItem.SubItems.Add(Math.Round(a, 2).ToString("F2"));
                    pTemp = frmParent.PhysicsToScreen(new PointF((float)x, (float)y));
                    lvItem.Tag = pTemp;
                    ptScreen[id] = pTemp;
                    ptPhysics[id] = new PointF((float)x, (float)y);
                    bool bAdd = false;
                    for (int i = 0; i < lvPoints.Items.Count; i++)
                    {
                        if (lvItem.Text == lvPoints.Items[i].Text)
                        {
                            bAdd = true;
                            lvPoints.Items.RemoveAt(i);
                            lvPoints.Items.Add(lvItem);
                            break;
                        }
                    }
                    if (!bAdd)
                    {
                        lvPoints.Items.Add(lvItem);
                    }
                }
            }
            // Snapshot of all three zones after the change. When the parent's iCurrentFieldSet is
            // not -1, the parent is marked edited, serialized, and the snapshot is copied from
            // fsCurrent. Otherwise each zone's screen points are converted back with
            // ScreenToPhysics.
            es = new frmMain.EditStep();
            es.pProtect = new PointF[Program.iPointCount];
            es.pAlarm = new PointF[Program.iPointCount];
            es.pProtect3 = new PointF[Program.iPointCount];
            if (frmParent.iCurrentFieldSet != -1)//非默认第一组
            {
                frmParent.bPointsEdited = true;
                frmParent.SerializeNow();
                frmParent.fsCurrent.pfProtectZone1.CopyTo(es.pProtect, 0); //保存编辑的一个步骤
                frmParent.fsCurrent.pfProtectZone2.CopyTo(es.pAlarm, 0);
                frmParent.fsCurrent.pfProtectZone3.CopyTo(es.pProtect3, 0);
            }
            else
            {
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    es.pProtect[i] = frmParent.ScreenToPhysics(frmParent.pProtectField[i]);
                    es.pAlarm[i] = frmParent.ScreenToPhysics(frmParent.pAlarmField[i]);
                    es.pProtect3[i] = frmParent.ScreenToPhysics(frmParent.pProtectZone3[i]);
                }
            }
            // Selecting a newly added row can raise lvPoints_SelectedIndexChanged, which reloads
            // the boxes from the row, resets bEdit and bSaved, and rebuilds the parent's
            // alSelected.
            lvItem.Selected = true;
            lvPoints.Sort();
            // ResetSelect receives the final index and screen position so the parent can mark the
            // saved point.
            frmParent.ResetSelect(id, pTemp);
            // Drops redo entries past iCurstep. With three snapshots and iCurstep at 0 after two
            // undos, indexes 2 and 1 are removed and the new snapshot becomes index 1. After
            // undoing to -1, the loop empties the list and the new snapshot becomes index 0.
            for (int i = alEdit.Count - 1; i > iCurstep; i--)
            {
                alEdit.RemoveAt(i);//清空多余编辑记录
            }
            bEdited = true;
            bEdit = false;
            bSaved = true;
            // ArrayList.Add returns the new index, so after a save iCurstep points at the newest
            // snapshot and there is nothing left to redo.
            iCurstep = alEdit.Add(es);
            // Undo is turned on and redo off, since the new snapshot is now the last entry.
            toolStripButton1.Enabled = true; toolStripButton1.Image = Resources.撤销;
            toolStripButton2.Enabled = false; toolStripButton2.Image = Resources.恢复禁;
        }

        /// <summary>
        /// Every header click re-sorts by column 0, whichever column was clicked.
        /// </summary>
        private void lvPoints_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            lvPoints.ListViewItemSorter = new ListViewItemComparer(0);
            lvPoints.Sort();
        }

        /// <summary>
        /// Closes without rebuilding ptPhysics from the list, unlike btExit_Click. The shared
        /// arrays already hold every saved change.
        /// </summary>
        private void tsbExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Starts an add. Clearing the selection makes btSave_Click take the new-point path, Delete
        /// is disabled, the parent's selection is emptied and the four boxes are zeroed.
        /// </summary>
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            bEdit = true;
            bSaved = false;
            frmParent.alSelected.Clear();
            lvPoints.SelectedItems.Clear();
            tsbDelete.Enabled = false;
            tsbDelete.Image = Resources.删除禁;
            txtX.Text = "0";
            txtY.Text = "0";
            txtR.Text = "0";
            txtAgl.Text = "0";
        }

        /// <summary>
        /// Delete is enabled only while one row is selected, so SelectedItems[0] exists. The row's
        /// id empties both slots, then the parent is marked edited and serialized and a snapshot is
        /// pushed just as a save does, trimming redo history first. Unlike btSave_Click, this
        /// snapshot always comes from fsCurrent, whatever iCurrentFieldSet is.
        /// </summary>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            int id = 0;
            int.TryParse(lvPoints.SelectedItems[0].Text, out id);
            ptScreen[id] = PointF.Empty;
            ptPhysics[id] = PointF.Empty;
            lvPoints.Items.Remove(lvPoints.SelectedItems[0]);
            lvPoints.Sort();
            frmParent.alSelected.Clear();


            frmParent.bPointsEdited = true;
            frmParent.SerializeNow();
            es = new frmMain.EditStep();
            es.pProtect = new PointF[Program.iPointCount];
            es.pAlarm = new PointF[Program.iPointCount];
            es.pProtect3 = new PointF[Program.iPointCount];
            frmParent.fsCurrent.pfProtectZone1.CopyTo(es.pProtect, 0);
            frmParent.fsCurrent.pfProtectZone2.CopyTo(es.pAlarm, 0);
            frmParent.fsCurrent.pfProtectZone3.CopyTo(es.pProtect3, 0);

            for (int i = alEdit.Count - 1; i > iCurstep; i--)
            {
                alEdit.RemoveAt(i);//清空多余编辑记录
            }
            iCurstep = alEdit.Add(es);
            toolStripButton1.Enabled = true; toolStripButton1.Image = Resources.撤销;
            toolStripButton2.Enabled = false; toolStripButton2.Image = Resources.恢复禁;
            bEdited = true;
            // Repaints the parent so the removed point disappears from the canvas.
            frmParent.picMain.Invalidate();
        }

        /// <summary>
        /// Raises the angle by one resolution step, clamps it at 225° and disables + there,
        /// re-enables -, and recomputes X and Y from the radius box. Text that does not parse
        /// counts as 0. With a resolution of 0.5, 224.8 becomes 225.3 and is clamped to 225.00.
        /// </summary>
        private void btAddAgl_Click(object sender, EventArgs e)
        {
            bEdit = true;
            bSaved = false;
            double a = 0;
            double.TryParse(txtAgl.Text, out a);
            a += Program.dAngleResolution;
            if (!btSubAgl.Enabled)
            {
                btSubAgl.Enabled = true;
            }
            if (a >= 225)
            {
                a = 225;
                btAddAgl.Enabled = false;
            }
            else
            {
                btAddAgl.Enabled = true;
            }
            txtAgl.Text = a.ToString("F2");
            double r = 0;
            double.TryParse(txtR.Text, out r);
            txtY.Text = Math.Round((r * Math.Sin(a * Math.PI / 180)), 2).ToString("F2");
            txtX.Text = Math.Round((r * Math.Cos(a * Math.PI / 180)), 2).ToString("F2");
        }

        /// <summary>
        /// Clamps at -45° and disables - there. Stepping down re-enables +.
        /// </summary>
        private void btSubAgl_Click(object sender, EventArgs e)
        {
            // The stepped value is not snapped to a ray. With a resolution of 0.5, 10.3 becomes
            // 9.80, and only btSave_Click moves it onto a ray.
            bEdit = true;
            bSaved = false;
            double a = 0;
            double.TryParse(txtAgl.Text, out a);
            a -= Program.dAngleResolution;
            if (!btAddAgl.Enabled)
            {
                btAddAgl.Enabled = true;
            }
            if (a <= -45)
            {
                a = -45;
                btSubAgl.Enabled = false;
            }
            else
            {
                btSubAgl.Enabled = true;
            }
            txtAgl.Text = a.ToString("F2");
            double r = 0;
            double.TryParse(txtR.Text, out r);
            txtY.Text = Math.Round((r * Math.Sin(a * Math.PI / 180)), 2).ToString("F2");
            txtX.Text = Math.Round((r * Math.Cos(a * Math.PI / 180)), 2).ToString("F2");
        }

        /// <summary>
        /// Raises the radius by one unit with no upper bound here; the range check happens on save.
        /// It re-enables -, which btSubR_Click disables at the minimum.
        /// </summary>
        private void btAddR_Click(object sender, EventArgs e)
        {
            bEdit = true;
            bSaved = false;
            double r = 0;
            double.TryParse(txtR.Text, out r);
            r += 1;
            txtR.Text = r.ToString("F2");
            if (!btSubR.Enabled)
            {
                btSubR.Enabled = true;
            }
            double a = 0;
            double.TryParse(txtAgl.Text, out a);
            txtY.Text = Math.Round((r * Math.Sin(a * Math.PI / 180)), 2).ToString("F2");
            txtX.Text = Math.Round((r * Math.Cos(a * Math.PI / 180)), 2).ToString("F2");
        }

        /// <summary>
        /// Lowers the radius by one unit but holds it at 5, the minimum btSave_Click enforces. For
        /// example, 5.5 drops to 4.5, is raised to 5.00, and disables the - button.
        /// </summary>
        private void btSubR_Click(object sender, EventArgs e)
        {
            bEdit = true;
            bSaved = false;
            double r = 0;
            double.TryParse(txtR.Text, out r);
            r -= 1;
            if (r < 5)
            {
                r = 5;
                btSubR.Enabled = false;
            }
            else
            {
                btSubR.Enabled = true;
            }
            txtR.Text = Math.Round(r, 2).ToString("F2");
            double a = 0;
            double.TryParse(txtAgl.Text, out a);
            txtY.Text = Math.Round((r * Math.Sin(a * Math.PI / 180)), 2).ToString("F2");
            txtX.Text = Math.Round((r * Math.Cos(a * Math.PI / 180)), 2).ToString("F2");
        }

        /// <summary>
        /// Restores the arrow cursor whenever the pointer enters the form.
        /// </summary>
        private void frmEdit_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Carries an unsaved value across a tab switch, so the newly shown boxes describe the same
        /// point; when bEdit is false nothing happens. Moving to XY, the angle is rounded to the
        /// nearest ray with no wrap or clamp, and X and Y come from it. Moving to polar, the radius
        /// is the distance and the angle comes from GetId. Clearing bEdit at the end means
        /// switching back without a further change converts nothing.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bEdit) return;

            double x, y, p, a;
            if (tabControl1.SelectedIndex == 0)
            {
                bool gR = double.TryParse(txtR.Text, out p);
                bool gA = double.TryParse(txtAgl.Text, out a);
                if (gR && !gA)
                {
                    txtR.Text = "0"; txtAgl.Text = "0";
                    txtX.Text = "0"; txtY.Text = "0";
                }
                else
                {
                    // With a resolution of 0.5, 30.3° gives 75.3 / 0.5 = 150.6, which truncates to
                    // 150. The 0.3 remainder exceeds 0.25, so the index is 151 and the box shows
                    // 30.5.
                    int id = (int)((a + 45) / Program.dAngleResolution);
                    if (a + 45 - id * Program.dAngleResolution > Program.dAngleResolution / 2)
                    {
                        id++;
                    }
                    a = Math.Round(id * Program.dAngleResolution - 45, 2);
                    txtAgl.Text = a.ToString(); txtR.Text = Math.Round(p, 2).ToString();
                    x = p * Math.Cos(a * Math.PI / 180);
                    y = p * Math.Sin(a * Math.PI / 180);
                    txtX.Text = Math.Round(x, 2).ToString();
                    txtY.Text = Math.Round(y, 2).ToString();
                }

            }
            else
            {
                bool gX = double.TryParse(txtX.Text, out x);
                bool gY = double.TryParse(txtY.Text, out y);
                if (gX && !gY)
                {
                    txtR.Text = "0"; txtAgl.Text = "0";
                    txtX.Text = "0"; txtY.Text = "0";
                }
                else
                {
                    p = Math.Sqrt(x * x + y * y);
                    // The 225°–315° gap is not clamped here. A point at 270° shows 270 in the
                    // angle box until save folds it.
                    int id = GetId(new PointF((float)x, (float)y));
                    a = Program.dAngleResolution * id - 45;
                    txtR.Text = Math.Round(p, 2).ToString();
                    txtAgl.Text = Math.Round(a, 2).ToString();
                }
            }
            bEdit = false;
        }

        /// <summary>
        /// Steps iCurstep back one. It loads that snapshot's zone, chosen by iFieldSelected, into
        /// ptPhysics and recomputes ptScreen through PhysicsToScreen. At -1 there is no earlier
        /// snapshot, so the values captured in frmEdit_Load come back and undo is disabled. The
        /// list is then rebuilt from the arrays as at load, the boxes are zeroed and the parent is
        /// redrawn. Redo is enabled in every case.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            iCurstep--;
            frmParent.alSelected.Clear();
            toolStripButton2.Enabled = true; toolStripButton2.Image = Resources.恢复;
            if (iCurstep > -1)
            {
                es = (frmMain.EditStep)alEdit[iCurstep];
                toolStripButton1.Enabled = true; toolStripButton1.Image = Resources.撤销;
                if (iFieldSelected == 0)
                {
                    // CopyTo writes into the caller's array instead of replacing it, so the parent
                    // sees the restored points.
                    es.pProtect.CopyTo(ptPhysics, 0);
                }
                else if (iFieldSelected == 1)
                {
                    es.pAlarm.CopyTo(ptPhysics, 0);
                }
                else es.pProtect3.CopyTo(ptPhysics, 0);
                for (int id = 0; id < Program.iPointCount; id++)
                {
                    ptScreen[id] = frmParent.PhysicsToScreen(ptPhysics[id]);
                }
            }
            else
            {
                toolStripButton1.Enabled = false; toolStripButton1.Image = Resources.撤销禁;
                ptpOrigin.CopyTo(ptPhysics, 0);
                ptsOrigin.CopyTo(ptScreen, 0);
            }

            // Rows are rebuilt rather than patched. The id-order comparer installed at load stays
            // in effect for the Sort below.
            lvPoints.Items.Clear();
            for (int i = 0; i < Program.iPointCount; i++)
            {
                if (ptPhysics[i] == PointF.Empty)
                {
                }
                else
                {
                    ListViewItem lvItem = new ListViewItem(((UInt16)i).ToString());
                    lvItem.SubItems.Add(Math.Round(ptPhysics[i].X, 2).ToString());
                    lvItem.SubItems.Add(Math.Round(ptPhysics[i].Y, 2).ToString());
                    float dis = (float)Math.Sqrt(Math.Pow(ptPhysics[i].X, 2) + Math.Pow(ptPhysics[i].Y, 2));
                    lvItem.SubItems.Add(Math.Round(dis, 2).ToString());
                    lvItem.SubItems.Add(Math.Round(i * Program.dAngleResolution - 45, 2).ToString());
                    lvItem.Tag = ptScreen[i];
                    lvPoints.Items.Add(lvItem);
                }
            }
            lvPoints.Sort();
            txtX.Text = "0"; txtY.Text = "0"; txtAgl.Text = "0"; txtR.Text = "0";
            frmParent.picMain.Invalidate();
        }

        /// <summary>
        /// Moves iCurstep forward and loads that snapshot the way undo does, turning redo off on
        /// reaching the last entry. It depends on the button being enabled only after an undo,
        /// since saves and deletes disable it.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            iCurstep++; frmParent.alSelected.Clear();
            toolStripButton1.Enabled = true; toolStripButton1.Image = Resources.撤销;
            if (iCurstep == alEdit.Count - 1)
            {
                toolStripButton2.Enabled = false; toolStripButton2.Image = Resources.恢复禁;
            }
            else
            {
                toolStripButton2.Enabled = true; toolStripButton2.Image = Resources.恢复;
            }

            es = (frmMain.EditStep)alEdit[iCurstep];
            if (iFieldSelected == 0)
            {
                es.pProtect.CopyTo(ptPhysics, 0);
            }
            else if (iFieldSelected == 1)
            {
                es.pAlarm.CopyTo(ptPhysics, 0);
            }
            else
            {
                es.pProtect3.CopyTo(ptPhysics, 0);
            }
            for (int id = 0; id < Program.iPointCount; id++)
            {
                ptScreen[id] = frmParent.PhysicsToScreen(ptPhysics[id]);
            }
            lvPoints.Items.Clear();
            for (int i = 0; i < Program.iPointCount; i++)
            {
                if (ptPhysics[i] == PointF.Empty)
                {
                }
                else
                {
                    ListViewItem lvItem = new ListViewItem(((UInt16)i).ToString());
                    lvItem.SubItems.Add(Math.Round(ptPhysics[i].X, 2).ToString());
                    lvItem.SubItems.Add(Math.Round(ptPhysics[i].Y, 2).ToString());
                    float dis = (float)Math.Sqrt(Math.Pow(ptPhysics[i].X, 2) + Math.Pow(ptPhysics[i].Y, 2));
                    lvItem.SubItems.Add(Math.Round(dis, 2).ToString());
                    lvItem.SubItems.Add(Math.Round(i * Program.dAngleResolution - 45, 2).ToString());
                    lvItem.Tag = ptScreen[i];
                    lvPoints.Items.Add(lvItem);
                }
            }
            //排序
            lvPoints.ListViewItemSorter = new ListViewItemComparer(0);
            lvPoints.Sort();
            txtX.Text = "0"; txtY.Text = "0"; txtAgl.Text = "0"; txtR.Text = "0";
            frmParent.picMain.Invalidate();
        }

        /// <summary>
        /// Lets through digits, backspace (char 8), minus and the dot, swallowing every other typed
        /// character, and accepted keys mark the boxes as edited. Only characters are filtered, so
        /// text such as 1-.2 can still be entered. btSave_Click rejects it through TryParse, and
        /// the step buttons reject it through Convert.
        /// </summary>
        private void txtX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                bEdit = true;
                bSaved = false;
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Same filter as txtX_KeyPress, for the Y box.
        /// </summary>
        private void txtY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                bEdit = true;
                bSaved = false;
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Same filter as txtX_KeyPress, for the angle box.
        /// </summary>
        private void txtAgl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                bEdit = true;
                bSaved = false;
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Same filter as txtX_KeyPress, for the radius box.
        /// </summary>
        private void txtR_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                bEdit = true;
                bSaved = false;
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Releases the designer components when disposing, then lets the base form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every handler. The list is single-select,
        /// keeps its selection visible and sorts ascending. Delete, undo and redo start disabled.
        /// Enter triggers btSave as the AcceptButton, and Esc triggers btCancel as the
        /// CancelButton. btExit carries DialogResult.OK and btCancel carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEdit));
            this.toolStrip1 = new ToolStrip();
            this.tsbAdd = new ToolStripButton();
            this.tsbDelete = new ToolStripButton();
            this.tsbExit = new ToolStripButton();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.panel1 = new Panel();
            this.lvPoints = new ListView();
            this.columnHeader0 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.groupBox1 = new GroupBox();
            this.btExit = new Button();
            this.groupBox2 = new GroupBox();
            this.btSubY = new Button();
            this.btAddY = new Button();
            this.btSubX = new Button();
            this.btAddX = new Button();
            this.txtY = new TextBox();
            this.txtX = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.btSave = new Button();
            this.btCancel = new Button();
            this.groupBox3 = new GroupBox();
            this.btSubR = new Button();
            this.btAddR = new Button();
            this.btSubAgl = new Button();
            this.btAddAgl = new Button();
            this.txtR = new TextBox();
            this.txtAgl = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbAdd,
            this.tsbDelete,
            this.tsbExit,
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(619, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = ((Image)(resources.GetObject("tsbAdd.Image")));
            this.tsbAdd.ImageTransparentColor = Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new Size(23, 22);
            this.tsbAdd.Text = "增加";
            this.tsbAdd.Click += new EventHandler(this.tsbAdd_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Enabled = false;
            this.tsbDelete.Image = Resources.删除禁;
            this.tsbDelete.ImageTransparentColor = Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new Size(23, 22);
            this.tsbDelete.Text = "删除";
            this.tsbDelete.Click += new EventHandler(this.tsbDelete_Click);
            // 
            // tsbExit
            // 
            this.tsbExit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbExit.Image = Resources.Exit;
            this.tsbExit.ImageTransparentColor = Color.Magenta;
            this.tsbExit.Name = "tsbExit";
            this.tsbExit.Size = new Size(23, 22);
            this.tsbExit.Text = "退出";
            this.tsbExit.Click += new EventHandler(this.tsbExit_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Enabled = false;
            this.toolStripButton1.Image = Resources.撤销禁;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.ToolTipText = "撤销";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Enabled = false;
            this.toolStripButton2.Image = Resources.恢复禁;
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "恢复";
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lvPoints);
            this.panel1.Location = new Point(9, 22);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(312, 255);
            this.panel1.TabIndex = 1;
            // 
            // lvPoints
            // 
            this.lvPoints.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader0,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvPoints.Cursor = Cursors.Arrow;
            this.lvPoints.Dock = DockStyle.Fill;
            this.lvPoints.FullRowSelect = true;
            this.lvPoints.GridLines = true;
            this.lvPoints.HideSelection = false;
            this.lvPoints.Location = new Point(0, 0);
            this.lvPoints.Margin = new Padding(2);
            this.lvPoints.MultiSelect = false;
            this.lvPoints.Name = "lvPoints";
            this.lvPoints.Size = new Size(308, 251);
            this.lvPoints.Sorting = SortOrder.Ascending;
            this.lvPoints.TabIndex = 0;
            this.lvPoints.UseCompatibleStateImageBehavior = false;
            this.lvPoints.View = View.Details;
            this.lvPoints.ColumnClick += new ColumnClickEventHandler(this.lvPoints_ColumnClick);
            this.lvPoints.SelectedIndexChanged += new EventHandler(this.lvPoints_SelectedIndexChanged);
            // 
            // columnHeader0
            // 
            this.columnHeader0.Text = "序号";
            this.columnHeader0.Width = 40;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "X坐标";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Y坐标";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "半径";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "角度";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new Point(4, 282);
            this.groupBox1.Margin = new Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(2);
            this.groupBox1.Size = new Size(450, 10);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // btExit
            // 
            this.btExit.DialogResult = DialogResult.OK;
            this.btExit.Location = new Point(308, 302);
            this.btExit.Margin = new Padding(2);
            this.btExit.Name = "btExit";
            this.btExit.Size = new Size(56, 24);
            this.btExit.TabIndex = 2;
            this.btExit.Text = "关闭";
            this.btExit.UseVisualStyleBackColor = true;
            this.btExit.Click += new EventHandler(this.btExit_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btSubY);
            this.groupBox2.Controls.Add(this.btAddY);
            this.groupBox2.Controls.Add(this.btSubX);
            this.groupBox2.Controls.Add(this.btAddX);
            this.groupBox2.Controls.Add(this.txtY);
            this.groupBox2.Controls.Add(this.txtX);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new Point(5, 18);
            this.groupBox2.Margin = new Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(2);
            this.groupBox2.Size = new Size(221, 139);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "输入坐标值";
            // 
            // btSubY
            // 
            this.btSubY.Location = new Point(159, 78);
            this.btSubY.Margin = new Padding(2);
            this.btSubY.Name = "btSubY";
            this.btSubY.Size = new Size(23, 18);
            this.btSubY.TabIndex = 7;
            this.btSubY.Text = "-";
            this.btSubY.UseVisualStyleBackColor = true;
            this.btSubY.Click += new EventHandler(this.btSubY_Click);
            // 
            // btAddY
            // 
            this.btAddY.Location = new Point(62, 78);
            this.btAddY.Margin = new Padding(2);
            this.btAddY.Name = "btAddY";
            this.btAddY.Size = new Size(23, 18);
            this.btAddY.TabIndex = 6;
            this.btAddY.Text = "+";
            this.btAddY.UseVisualStyleBackColor = true;
            this.btAddY.Click += new EventHandler(this.btAddY_Click);
            // 
            // btSubX
            // 
            this.btSubX.Location = new Point(159, 41);
            this.btSubX.Margin = new Padding(2);
            this.btSubX.Name = "btSubX";
            this.btSubX.Size = new Size(23, 18);
            this.btSubX.TabIndex = 5;
            this.btSubX.Text = "-";
            this.btSubX.UseVisualStyleBackColor = true;
            this.btSubX.Click += new EventHandler(this.btSubX_Click);
            // 
            // btAddX
            // 
            this.btAddX.Location = new Point(62, 41);
            this.btAddX.Margin = new Padding(2);
            this.btAddX.Name = "btAddX";
            this.btAddX.Size = new Size(23, 18);
            this.btAddX.TabIndex = 4;
            this.btAddX.Text = "+";
            this.btAddX.UseVisualStyleBackColor = true;
            this.btAddX.Click += new EventHandler(this.btAddX_Click);
            // 
            // txtY
            // 
            this.txtY.Location = new Point(85, 78);
            this.txtY.Margin = new Padding(2);
            this.txtY.Name = "txtY";
            this.txtY.Size = new Size(76, 21);
            this.txtY.TabIndex = 3;
            this.txtY.KeyPress += new KeyPressEventHandler(this.txtY_KeyPress);
            // 
            // txtX
            // 
            this.txtX.Location = new Point(85, 38);
            this.txtX.Margin = new Padding(2);
            this.txtX.Name = "txtX";
            this.txtX.Size = new Size(76, 21);
            this.txtX.TabIndex = 2;
            this.txtX.KeyPress += new KeyPressEventHandler(this.txtX_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(17, 86);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(23, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "Y值";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(17, 40);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(23, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "X值";
            // 
            // btSave
            // 
            this.btSave.Location = new Point(388, 245);
            this.btSave.Margin = new Padding(2);
            this.btSave.Name = "btSave";
            this.btSave.Size = new Size(56, 30);
            this.btSave.TabIndex = 0;
            this.btSave.Text = "保存";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new EventHandler(this.btSave_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(448, 245);
            this.btCancel.Margin = new Padding(2);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(56, 30);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btSubR);
            this.groupBox3.Controls.Add(this.btAddR);
            this.groupBox3.Controls.Add(this.btSubAgl);
            this.groupBox3.Controls.Add(this.btAddAgl);
            this.groupBox3.Controls.Add(this.txtR);
            this.groupBox3.Controls.Add(this.txtAgl);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new Point(5, 19);
            this.groupBox3.Margin = new Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new Padding(2);
            this.groupBox3.Size = new Size(223, 128);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "输入极坐标值";
            // 
            // btSubR
            // 
            this.btSubR.Location = new Point(159, 78);
            this.btSubR.Margin = new Padding(2);
            this.btSubR.Name = "btSubR";
            this.btSubR.Size = new Size(23, 18);
            this.btSubR.TabIndex = 7;
            this.btSubR.Text = "-";
            this.btSubR.UseVisualStyleBackColor = true;
            this.btSubR.Click += new EventHandler(this.btSubR_Click);
            // 
            // btAddR
            // 
            this.btAddR.Location = new Point(62, 78);
            this.btAddR.Margin = new Padding(2);
            this.btAddR.Name = "btAddR";
            this.btAddR.Size = new Size(23, 18);
            this.btAddR.TabIndex = 6;
            this.btAddR.Text = "+";
            this.btAddR.UseVisualStyleBackColor = true;
            this.btAddR.Click += new EventHandler(this.btAddR_Click);
            // 
            // btSubAgl
            // 
            this.btSubAgl.Location = new Point(159, 41);
            this.btSubAgl.Margin = new Padding(2);
            this.btSubAgl.Name = "btSubAgl";
            this.btSubAgl.Size = new Size(23, 18);
            this.btSubAgl.TabIndex = 5;
            this.btSubAgl.Text = "-";
            this.btSubAgl.UseVisualStyleBackColor = true;
            this.btSubAgl.Click += new EventHandler(this.btSubAgl_Click);
            // 
            // btAddAgl
            // 
            this.btAddAgl.Location = new Point(62, 41);
            this.btAddAgl.Margin = new Padding(2);
            this.btAddAgl.Name = "btAddAgl";
            this.btAddAgl.Size = new Size(23, 18);
            this.btAddAgl.TabIndex = 4;
            this.btAddAgl.Text = "+";
            this.btAddAgl.UseVisualStyleBackColor = true;
            this.btAddAgl.Click += new EventHandler(this.btAddAgl_Click);
            // 
            // txtR
            // 
            this.txtR.Location = new Point(85, 78);
            this.txtR.Margin = new Padding(2);
            this.txtR.Name = "txtR";
            this.txtR.Size = new Size(76, 21);
            this.txtR.TabIndex = 3;
            this.txtR.KeyPress += new KeyPressEventHandler(this.txtR_KeyPress);
            // 
            // txtAgl
            // 
            this.txtAgl.Location = new Point(85, 38);
            this.txtAgl.Margin = new Padding(2);
            this.txtAgl.Name = "txtAgl";
            this.txtAgl.Size = new Size(76, 21);
            this.txtAgl.TabIndex = 2;
            this.txtAgl.KeyPress += new KeyPressEventHandler(this.txtAgl_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(17, 82);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "半径";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(17, 40);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "角度";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(334, 28);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(273, 187);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(265, 161);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "XY坐标";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(265, 161);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "极坐标";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // frmEdit
            // 
            this.AcceptButton = this.btSave;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(619, 332);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btExit);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Cursor = Cursors.Arrow;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Margin = new Padding(2);
            this.Name = "frmEdit";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "修改";
            this.Load += new EventHandler(this.frmEdit_Load);
            this.MouseEnter += new EventHandler(this.frmEdit_MouseEnter);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
