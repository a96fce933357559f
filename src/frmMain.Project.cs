/*
 * Manages the main form's project lifecycle and its view interaction. On load it makes sure the
 * config file exists, builds a fresh project, fills the angle list and precomputes a colour
 * gradient table, while the menu handlers create, open, import, export and preview projects.
 * Project state lives in the shared ps object and the current field set fsCurrent. Their screen
 * point arrays are sized by Program.iPointCount, so SetDeviceType must run before InitialUserData
 * whenever the device type changes. InitialUserData resets ps, the selection and the undo lists,
 * and is followed by GetConfiguration, InitTools and AllViewWindowsRefresh to bring the controls
 * in line. The mouse wheel handlers double or halve the grid widths, and getOffsetXY turns a mouse
 * position into a drag offset that is limited in both distance and angle.
 */
namespace LaserProtect
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // The config file is written first when it is absent, so loadfromfile has a file
                // to read on first start.
                if (!File.Exists(Application.StartupPath + "\\cfg.bin"))
                {
                    Savefile();
                }
                loadfromfile();

                // InitialUserData replaces ps, so it must run before ps is passed to
                // GetConfiguration.
                InitialUserData();

                GetConfiguration(ps);

                picMain.MouseWheel += new MouseEventHandler(picMain_MouseWheel);
                picMainFront.MouseWheel += new MouseEventHandler(picMainFront_MouseWheel);

                cmbBaud.SelectedIndex = 11;
                cmbResolution.SelectedIndex = 0;
                cmbHZ.SelectedIndex = 15;
                InitTools();

                double dAgl = 0;


                // One list row per scan point, labelled with its angle from -45°. At 0.5°
                // resolution this gives 541 rows, from -45.0 to 225.0; at 2° it gives 136 rows,
                // and the last is again 225.0. Two empty sub-items reserve the later columns, and
                // odd rows are shaded.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    dAgl = -45 + i * Program.dAngleResolution;
                    ListViewItem lstItm = new ListViewItem(dAgl.ToString("0.0"));

                    if (i % 2 == 1) lstItm.BackColor = Color.LightGreen;
                    lstItm.SubItems.Add("");
                    lstItm.SubItems.Add("");
                    listView1.Items.Add(lstItm);
                }

                int iRStart = 0;
                int iGStart = 0;
                int iBStart = 0;

                int iREnd = 0;
                int iGEnd = 0;
                int iBEnd = 0;

                float fDistanceR = 0;
                float fDistanceG = 0;
                float fDistanceB = 0;

                // Each of the 6 segments between the 7 node colours spans 43 steps.
                int iStep = 43;

                int iR = 0;
                int iG = 0;
                int iB = 0;

                clsNodes[0] = Color.Red;
                clsNodes[1] = Color.Orange;
                clsNodes[2] = Color.Yellow;
                clsNodes[3] = Color.Green;
                clsNodes[4] = Color.Blue;
                clsNodes[5] = Color.Indigo;
                clsNodes[6] = Color.Purple;


                // Segment j blends node j into node j+1. Because k runs from 0 to 43 inclusive,
                // index j*43+43 equals (j+1)*43+0, and the next segment overwrites it with the
                // same node colour. The table fills indices 0 to 258, so cls needs at least 259
                // entries.
                for (int j = 0; j < 6; j++)
                {
                    iRStart = clsNodes[j].R;
                    iGStart = clsNodes[j].G;
                    iBStart = clsNodes[j].B;

                    iREnd = clsNodes[j + 1].R;
                    iGEnd = clsNodes[j + 1].G;
                    iBEnd = clsNodes[j + 1].B;

                    fDistanceR = iREnd - iRStart;
                    fDistanceG = iGEnd - iGStart;
                    fDistanceB = iBEnd - iBStart;

                    for (int k = 0; k <= iStep; k++)
                    {
                        // The channel delta is divided by the step count before multiplying, and
                        // the cast truncates toward zero. Red (255,0,0) to Orange (255,165,0) at k
                        // = 10 gives green 165/43*10 ≈ 38.37, stored as 38. A falling channel such
                        // as red from Yellow to Green gives -255/43 ≈ -5.93 at k = 1, which
                        // truncates to -5, so red is 250.
                        iR = iRStart + (int)(fDistanceR / iStep * k);
                        iG = iGStart + (int)(fDistanceG / iStep * k);
                        iB = iBStart + (int)(fDistanceB / iStep * k);

                        cls[j * iStep + k] = Color.FromArgb(iR, iG, iB);
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure at any step only shows its message, and every step after the failing
                // one is skipped.
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Zooms the main view by doubling or halving ps.iGridWidthReal, then rebuilds the screen
        /// points and repaints.
        /// </summary>
        private void picMain_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel up doubles the width and caps it at 500, or at 5000 in high resolution mode.
            // For example, 320 becomes 640 and is then cut to 500.
            if (e.Delta > 0)
            {
                ps.iGridWidthReal *= 2;
                if (!Program.bHighResolution)
                {
                    if (ps.iGridWidthReal > 500) ps.iGridWidthReal = 500;
                }
                else
                {
                    if (ps.iGridWidthReal > 5000) ps.iGridWidthReal = 5000;
                }
            }
            else if (e.Delta < 0)
            {
                // Halving followed by the integer /5*5 rounds down to a multiple of 5, with a
                // floor of 5. Example: 30 gives 15; 15 gives 7, which rounds to 5; 5 gives 2,
                // which rounds to 0 and is raised to 5. A delta of 0 leaves the width unchanged
                // but still rebuilds and repaints.
                ps.iGridWidthReal /= 2;
                ps.iGridWidthReal = ps.iGridWidthReal / 5 * 5;
                if (ps.iGridWidthReal < 5) ps.iGridWidthReal = 5;
            }
            // The screen points depend on the grid width, so they are recomputed before the
            // repaint.
            RebuildPoints();
            picMain.Invalidate();
        }


        /// <summary>
        /// Uses the same zoom steps as the main view, but on the form field iGridWidthRealFront,
        /// which is not part of ps. It repaints without rebuilding points.
        /// </summary>
        private void picMainFront_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                iGridWidthRealFront *= 2;
                if (!Program.bHighResolution)
                {
                    if (iGridWidthRealFront > 500) iGridWidthRealFront = 500;
                }
                else
                {
                    if (iGridWidthRealFront > 5000) iGridWidthRealFront = 5000;
                }
            }
            else if (e.Delta < 0)
            {
                iGridWidthRealFront /= 2;
                iGridWidthRealFront = iGridWidthRealFront / 5 * 5;
                if (iGridWidthRealFront < 5) iGridWidthRealFront = 5;
            }
            picMainFront.Invalidate();
        }

        /// <summary>
        /// Uses the same halving and doubling for psScan, with a single cap of 1000 whatever the
        /// resolution. This handler only updates the value.
        /// </summary>
        private void picScan_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                psScan.iGridWidthReal *= 2;
                if (psScan.iGridWidthReal > 1000) psScan.iGridWidthReal = 1000;
            }
            else if (e.Delta < 0)
            {
                psScan.iGridWidthReal /= 2;
                psScan.iGridWidthReal = psScan.iGridWidthReal / 5 * 5;
                if (psScan.iGridWidthReal < 5) psScan.iGridWidthReal = 5;
            }
        }

        /// <summary>
        /// Starts an empty project under the name Project.bin while keeping the current
        /// communication mode, operate mode and device type.
        /// </summary>
        private void NewProject()
        {
            try
            {
                // This is a relative path, so it resolves against the working directory, unlike
                // cfg.bin, which is built from the startup path.
                if (File.Exists("Project.bin")) File.Delete("Project.bin");
                strfile = "Project.bin";

                // InitialUserData sets iCommunictionMode to 0 and rebuilds ps, so these three
                // values are captured first and restored afterward. Mode and type are restored
                // into ps, not into the form fields.
                int iSavedCommMode = iCommunictionMode;
                int iSavedOperateMode = iOperateMode;
                int iSavedDeviceType = iDeviceType;

                InitialUserData();
                AllViewWindowsRefresh();

                iCommunictionMode = iSavedCommMode;
                ps.iOperateMode = iSavedOperateMode;
                ps.iDeviceType = iSavedDeviceType;


                // Once ps is final, GetConfiguration and InitTools bring the controls in line with
                // it.
                GetConfiguration(ps);

                InitTools();
            }
            catch (Exception)
            {
                MessageBox.Show("新建项目数据错误！");
            }
        }

        /// <summary>
        /// Loads a project via DeSerializeNow into psOpenFile, checks its description string, asks
        /// before switching device type, then makes it the current project.
        /// </summary>
        private void LoadProject()
        {

            try
            {
                psOpenFile = new ProjectSerialize();


                // A false result returns quietly, leaving the current project untouched.
                if (!DeSerializeNow()) return;

                // A file with any other description is rejected before any current state changes.
                if (psOpenFile.sDeviceDescription != "LSPD-LS")
                {
                    MessageBox.Show("文件类型错误！");
                    return;
                }


                string strPrompt = "";

                // 0xaa is 170 and 0x3a is 58, the two types changeDeviceType_Click switches
                // between. For any other type the prompt stays empty, so the warning shows only
                // strCurDevType and the separator.
                switch (psOpenFile.iDeviceType)
                {
                    case 0xaa:
                        strPrompt = "是否要切换到LSPD-LASER？";
                        break;
                    case 0x3a:
                        strPrompt = "是否要切换到LSPD-LED？";
                        break;
                    default: break;
                }



                // A type change needs confirmation. SetDeviceType runs before InitialUserData so
                // that the screen arrays get the file's point count. Cancel returns with nothing
                // changed. In this branch iCommunictionMode keeps the 0 that InitialUserData sets.
                if (ps.iDeviceType != psOpenFile.iDeviceType)
                {
                    string strMessage = strCurDevType + "，" + strPrompt;

                    if (MessageBox.Show(this, strMessage, "设备类型改变告警", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        SetDeviceType(psOpenFile.iDeviceType);
                        InitialUserData();
                        // The fresh ps from InitialUserData is replaced at once; that call serves
                        // to reset the selection, the undo lists and the screen arrays.
                        ps = psOpenFile;
                    }
                    else return;
                }
                else
                {
                    int iSavedCommMode = iCommunictionMode;
                    InitialUserData();
                    iCommunictionMode = iSavedCommMode;
                    ps = psOpenFile;
                }

                InitTools();

                GetConfiguration(ps);

                // The view opens on the lowest enabled field set. Zone 2 fills pAlarmField and
                // zone 1 fills pProtectField.
                iCurrentFieldSet = getMinEnableFieldSetNumber();
                if (iCurrentFieldSet != -1)
                {
                    fsCurrent = (FieldSet)(ps.alFieldSets[iCurrentFieldSet]);
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                        pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
                        pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
                    }
                }
                else
                {
                    // With no enabled set, iCurrentFieldSet stays -1 and the screen arrays are
                    // emptied. A blank FieldSet is built that is not stored in ps.alFieldSets.
                    pProtectField = new PointF[Program.iPointCount];
                    pProtectAll = new PointF[Program.iPointCount];

                    pAlarmField = new PointF[Program.iPointCount];
                    pAlarmAll = new PointF[Program.iPointCount];

                    pProtectZone3 = new PointF[Program.iPointCount];
                    pProtectZone3All = new PointF[Program.iPointCount];

                    fsCurrent = new FieldSet();
                    fsCurrent.field_Name = "Filed 0";
                    fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
                    fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
                    fsCurrent.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fsCurrent.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
                    fsCurrent.pfAllProtectZone3 = new PointF[Program.iPointCount];
                }

                AllViewWindowsRefresh();
            }
            catch (Exception)
            {
                MessageBox.Show("项目数据加载错误！");
            }
        }

        /// <summary>
        /// 设置设备类型及其角分辨率和点数：170为0.5°，其他为2°。
        /// </summary>
        private void SetDeviceType(int iDvType)
        {
            iDeviceType = iDvType;
            if (iDeviceType == 170)
            {
                Program.dAngleResolution = 0.5;
            }
            else
            {
                Program.dAngleResolution = 2d;
            }
            // The point count covers 270° including both ends: 270/0.5+1 = 541 and 270/2+1 = 136.
            Program.iPointCount = (int)(270d / Program.dAngleResolution + 1d);
        }

        /// <summary>
        /// 在设备类型170和58之间切换：确认后按新设备类型新建项目。
        /// </summary>
        private void changeDeviceType_Click(object sender, EventArgs e)
        {
            // Any current type other than 170, including 58, switches to 170.
            int iNewDeviceType = iDeviceType == 170 ? 58 : 170;
            string strPrompt = iNewDeviceType == 170 ? "是否要切换到LSPD-LASER？" : "是否要切换到LSPD-LED？";
            if (MessageBox.Show(this, strCurDevType + "，" + strPrompt, "设备类型改变告警", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) return;
            // SetDeviceType must come first so that InitialUserData inside NewProject sizes the
            // arrays with the new point count. NewProject then keeps this iDeviceType through
            // iSavedDeviceType.
            SetDeviceType(iNewDeviceType);
            NewProject();
        }

        private void tsmNew_Click(object sender, EventArgs e)
        {
            NewProject();
        }

        private void tsmOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // strfile is updated before the load and keeps the new name even when the load
                // fails, is rejected or is cancelled.
                strfile = dlg.FileName;
                LoadProject();
            }
        }

        private void tsmExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // SerializeNow runs while strfile still holds the previous name. SaveToFile then
                // gets the chosen name, which becomes the current file.
                SerializeNow();
                strfile = dlg.FileName;
                SaveToFile(strfile);
            }
        }

        /// <summary>
        /// 导入另一个项目文件的区域组边界，替换当前项目的区域组。
        /// </summary>
        private void tsmImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() != DialogResult.OK) return;
            try
            {
                using (FileStream FStream = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    psImportBoundary = (ProjectSerialize)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ProjectBinder() }.Deserialize(FStream);
                    FStream.Close();
                }
                // Only the field set list is replaced; device type, operate mode and the other
                // settings of ps are kept. fsCurrent is read again because it is a copy of the old
                // list entry, and iCurrentFieldSet must exist in the imported list. bSaved set to
                // false marks the project as changed.
                ps.alFieldSets = psImportBoundary.alFieldSets;
                if (iCurrentFieldSet != -1) fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];
                bSaved = false;
                AllViewWindowsRefresh();
            }
            catch (Exception)
            {
                MessageBox.Show("导入边界数据错误！");
            }
        }

        /// <summary>
        /// 预览16个区域组，每组一格，由DrawPreview绘制。
        /// </summary>
        private void tsmPreview_Click(object sender, EventArgs e)
        {
            Form frm = new Form();
            frm.Text = "打印预览";
            frm.ClientSize = new Size(800, 400);
            frm.BackColor = Color.White;
            // Draws 16 cells of 200×100 in a 4×4 grid that fills the 800×400 client area. Cell i
            // sits at column i%4 and row i/4, so i = 6 is drawn at (400,100). ResetTransform comes
            // first so the translations do not add up. ps.alFieldSets needs at least 16 entries.
            frm.Paint += delegate (object s, PaintEventArgs pe)
            {
                for (int i = 0; i < 16; i++)
                {
                    pe.Graphics.ResetTransform();
                    pe.Graphics.TranslateTransform(i % 4 * 200, i / 4 * 100);
                    pe.Graphics.DrawRectangle(Pens.Gray, 0, 0, 199, 99);
                    pe.Graphics.DrawString(((FieldSet)ps.alFieldSets[i]).field_Name, Font, Brushes.Black, 2, 2);
                    DrawPreview(pe.Graphics, dScale, i, 100, 80);
                }
            };
            frm.ShowDialog(this);
        }

        /// <summary>
        /// 初始化用户数据：按当前设备类型和工作模式新建项目，当前区域组为0，
        /// 清空屏幕点、选择点和撤销恢复记录。
        /// </summary>
        private void InitialUserData()
        {
            // The new project takes the device type and operate mode from the form fields.
            ps = new ProjectSerialize();
            ps.iDeviceType = iDeviceType;
            ps.iOperateMode = iOperateMode;
            // Callers that want to keep the communication mode save it before this call.
            iCommunictionMode = 0;

            iCurrentFieldSet = 0;
            // This depends on a new ProjectSerialize already holding an entry 0 in alFieldSets.
            fsCurrent = (FieldSet)ps.alFieldSets[0];

            // These arrays are sized by the current Program.iPointCount.
            pProtectField = new PointF[Program.iPointCount];
            pProtectAll = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pAlarmAll = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            pProtectZone3All = new PointF[Program.iPointCount];

            alSelected.Clear();
            ClearEditSteps();
            // A freshly reset project counts as unchanged.
            bSaved = true;
        }

        /// <summary>
        /// 按当前区域组重建屏幕点，并重绘主视图和前视图。
        /// </summary>
        private void AllViewWindowsRefresh()
        {
            RebuildPoints();
            picMain.Invalidate();
            picMainFront.Invalidate();
        }

        /// <summary>
        /// 返回第一个启用的区域组编号，没有启用的区域组时返回-1。
        /// </summary>
        private int getMinEnableFieldSetNumber()
        {
            // Scans caseset 0 to 15 in order, so the lowest enabled index wins.
            for (int i = 0; i < 16; i++)
            {
                if (ps.caseset[i].bEnabled) return i;
            }
            return -1;
        }

        /// <summary>
        /// 改变工作模式后清空16个区域组的防护区（保留区域组名称）、屏幕点、选择点和撤销恢复记录，并重绘。
        /// </summary>
        private void afterChangeOperateModeProtectZoneInitial()
        {
            for (int i = 0; i < 16; i++)
            {
                // FieldSet is a struct, so the changed copy must be stored back.
                FieldSet fs = (FieldSet)ps.alFieldSets[i];
                fs.pfProtectZone1 = new PointF[Program.iPointCount];
                fs.pfProtectZone2 = new PointF[Program.iPointCount];
                fs.pfProtectZone3 = new PointF[Program.iPointCount];
                fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
                fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
                fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
                ps.alFieldSets[i] = fs;
            }
            // fsCurrent still holds the old arrays, so it is taken again from ps.
            if (iCurrentFieldSet != -1) fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];

            pProtectAll = new PointF[Program.iPointCount];
            pAlarmAll = new PointF[Program.iPointCount];
            pProtectZone3All = new PointF[Program.iPointCount];
            ClearEditSteps();
            // RebuildPoints also clears the selection and rebuilds the zone screen points.
            AllViewWindowsRefresh();
        }

        /// <summary>
        /// 清空16个区域组的撤销恢复记录。
        /// </summary>
        private void ClearEditSteps()
        {
            // All 16 undo lists and their step counters are reset in the same call, so no counter
            // is left pointing into a cleared list.
            foreach (ArrayList al in new ArrayList[] { alEdit1, alEdit2, alEdit3, alEdit4, alEdit5, alEdit6, alEdit7, alEdit8,
                alEdit9, alEdit10, alEdit11, alEdit12, alEdit13, alEdit14, alEdit15, alEdit16 })
            {
                al.Clear();
            }
            iCurrentStep1 = iCurrentStep2 = iCurrentStep3 = iCurrentStep4 = iCurrentStep5 = iCurrentStep6 = iCurrentStep7 = iCurrentStep8 = 0;
            iCurrentStep9 = iCurrentStep10 = iCurrentStep11 = iCurrentStep12 = iCurrentStep13 = iCurrentStep14 = iCurrentStep15 = iCurrentStep16 = 0;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;

            // The node text selects the tab; a node that matches none of these leaves the current
            // tab showing.
            switch (node.Text)
            {
                case "后置串口参数配置":
                    tabControl1.SelectedIndex = 0;
                    break;
                case "前置USB":
                    tabControl1.SelectedIndex = 2;
                    break;
                case "后置串口":
                    tabControl1.SelectedIndex = 1;
                    break;
                case "前置串口读取角度信息":
                    tabControl1.SelectedIndex = 3;
                    break;
            }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsbInfor_Click(object sender, EventArgs e)
        {
            // The toolbar button and the menu item both follow the panel's visibility, and the
            // menu handlers below forward here, so both check marks stay in step.
            panelDevice.Visible = !panelDevice.Visible;
            tsmInformation.Checked = panelDevice.Visible;
            tsbInfor.Checked = panelDevice.Visible;
        }

        private void tsbTreeview_Click(object sender, EventArgs e)
        {
            // The menu check shows whether the tree panel is expanded.
            splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
            tsmTreeView.Checked = !splitContainer1.Panel1Collapsed;
            tsbTreeview.Checked = treeView.Visible;
        }

        private void tsbStatus_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button both take the status bar's new visibility.
            statusSystem.Visible = !statusSystem.Visible;
            tsmStatus.Checked = statusSystem.Visible;
            tsbStatus.Checked = statusSystem.Visible;
        }

        private void tsmInformation_Click(object sender, EventArgs e)
        {
            tsbInfor_Click(sender, e);
        }

        private void tsmTreeView_Click(object sender, EventArgs e)
        {
            tsbTreeview_Click(sender, e);
        }

        private void tsmStatus_Click(object sender, EventArgs e)
        {
            tsbStatus_Click(sender, e);
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbClose_Click(sender, e);
        }

        /// <summary>
        /// Turns the mouse position (x, y) into an offset from pMoveStart toward the matching point
        /// on a ray from the centre. The ray keeps the mouse distance after clamping and the mouse
        /// angle, or an edge angle for angles inside the 225° to 315° range. The result also
        /// depends on iRotateAngle.
        /// </summary>
        private void getOffsetXY(int x, int y, out float xOffset, out float yOffset)
        {
            PointF newOffsetP = PointF.Empty;


            double angle = getAngel(x, y);
            try
            {
                // The distance is measured in screen pixels from the centre (iCenterX, iCenterY).
                double dDistance = Math.Sqrt(
                    Math.Pow((x - iCenterX), 2) +
                    Math.Pow((y - iCenterY), 2));
                if (iFieldSelected == 0)
                {
                    // The distance in physical units is dDistance*dScale/100. It is limited to 400 for
                    // field 0 and 1500 for the other fields. For example, with dScale 200, dDistance is
                    // cut to 200 pixels.
                    if (dDistance * dScale / 100 > 400) dDistance = 40000 / dScale;

                }
                else
                {
                    // For fields other than 0 the limit is 1500 physical units; with dScale 100
                    // that is 1500 pixels.
                    if (dDistance * dScale / 100 > 1500) dDistance = 150000 / dScale;
                }

                // Angles from 275 up to 315 snap to -45°, the same direction as 315°. Example:
                // with angle 300, case 0 and distance 100, the point is about (iCenterX+70.7,
                // iCenterY+70.7).
                if (angle >= 275 && angle < 315)
                {
                    // A rotation other than 0, -90, 90 or 180 leaves newOffsetP at (0,0), so the
                    // offsets become the negated pMoveStart.
                    switch (iRotateAngle)
                    {
                        case 0:
                            newOffsetP.X =
                                (float)(dDistance
                                * Math.Cos(-Math.PI / 180 * 45))
                                + iCenterX;
                            newOffsetP.Y =
                                iCenterY
                                - (float)(dDistance
                                * Math.Sin(-Math.PI / 180 * 45));
                            break;
                        case -90:
                            newOffsetP.X =
                                iCenterX
                               - (float)(dDistance
                              * Math.Sin(-Math.PI / 180 * 45));
                            newOffsetP.Y =
                                iCenterY
                                - (float)(dDistance
                                * Math.Cos(-Math.PI / 180 * 45));
                            break;
                        case 90:
                            newOffsetP.X =
                                iCenterX
                             + (float)(dDistance
                               * Math.Sin(-Math.PI / 180 * 45));
                            newOffsetP.Y =
                                iCenterY
                                + (float)(dDistance
                                * Math.Cos(-Math.PI / 180 * 45));
                            break;
                        case 180:
                            newOffsetP.X =
                                -(float)(dDistance
                              * Math.Cos(-Math.PI / 180 * 45))
                              + iCenterX;
                            newOffsetP.Y =
                                iCenterY
                                + (float)(dDistance
                                * Math.Sin(-Math.PI / 180 * 45));
                            break;
                    }
                }
                else if (angle > 225 && angle < 275)
                {
                    switch (iRotateAngle)
                    {
                        case 0:
                            newOffsetP.X =
                                (float)(dDistance
                                * Math.Cos(Math.PI / 180 * 225))
                                + iCenterX;
                            newOffsetP.Y =
                                iCenterY
                                - (float)(dDistance
                                * Math.Sin(Math.PI / 180 * 225));
                            break;
                        case -90:
                            newOffsetP.X =
                                iCenterX
                               - (float)(dDistance
                              * Math.Sin(Math.PI / 180 * 225));
                            newOffsetP.Y =
                                iCenterY
                                - (float)(dDistance
                                * Math.Cos(Math.PI / 180 * 225));
                            break;
                        case 90:
                            newOffsetP.X =
                                iCenterX
                                + (float)(dDistance
                                * Math.Sin(Math.PI / 180 * 225));
                            newOffsetP.Y =
                                iCenterY
                                + (float)(dDistance
                                * Math.Cos(Math.PI / 180 * 225));
                            break;
                        case 180:
                            newOffsetP.X =
                                -(float)(dDistance
                                * Math.Cos(Math.PI / 180 * 225))
                                + iCenterX;
                            newOffsetP.Y =
                                iCenterY
                                + (float)(dDistance
                                * Math.Sin(Math.PI / 180 * 225));
                            break;
                    }
                }
                else
                {

                    // Case 0 maps the angle to screen coordinates with y pointing down, so angle
                    // 90 at distance 100 gives (iCenterX, iCenterY-100). With angle 0 and distance
                    // 100, -90 gives (iCenterX, iCenterY-100), 90 gives (iCenterX, iCenterY+100)
                    // and 180 gives (iCenterX-100, iCenterY).
                    switch (iRotateAngle)
                    {
                        case 0:
                            newOffsetP.X =
                                (float)(dDistance
                                * Math.Cos(angle * Math.PI / 180))
                                + iCenterX;
                            newOffsetP.Y =
                                iCenterY
                                - (float)(dDistance
                                * Math.Sin(angle * Math.PI / 180));
                            break;
                        case -90:
                            newOffsetP.X =
                                iCenterX
                                - (float)(dDistance
                                * Math.Sin(angle * Math.PI / 180));
                            newOffsetP.Y =
                                iCenterY
                                - (float)(dDistance
                                * Math.Cos(angle * Math.PI / 180));
                            break;
                        case 90:
                            newOffsetP.X =
                                iCenterX
                               + (float)(dDistance
                               * Math.Sin(angle * Math.PI / 180));
                            newOffsetP.Y =
                                iCenterY
                                + (float)(dDistance
                                * Math.Cos(angle * Math.PI / 180));
                            break;
                        case 180:
                            newOffsetP.X =
                                -(float)(dDistance
                                * Math.Cos(angle * Math.PI / 180))
                                + iCenterX;
                            newOffsetP.Y =
                                iCenterY
                                + (float)(dDistance
                                * Math.Sin(angle * Math.PI / 180));
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // After the message the offsets are still computed from whatever newOffsetP holds.
                MessageBox.Show("计算点坐标错误！");
            }

            // The outputs are the screen-pixel move from pMoveStart to the clamped point.
            xOffset = (newOffsetP.X - pMoveStart.X);
            yOffset = (newOffsetP.Y - pMoveStart.Y);

        }

        private void moveBoundaryPoint(PointF[] pBoundary, Point pCurrentPoint, double dMaxDistance, int iAngleID)
        {


        }
    }
}
