/*
 * Edits the scanner field outlines drawn on picMain, where each field is a PointF array with one
 * slot per scan angle: slot i sits at i * Program.dAngleResolution - 45 degrees, and PointF.Empty
 * marks a slot with no point. The mouse-up handler finishes the active tool. The pie tool turns a
 * drag into a sector through SetPieEnd and then InsertPie, the select tool picks points in a
 * rectangle or commits a point move, and freehand strokes are committed. Each commit here sets
 * bPointsEdited, calls SerializeNow, then saveRedoOrUndoStep to push copies of the current field
 * set's three zones onto its undo list, and finally clears bSaved. The remaining helpers fill
 * empty slots by intersecting each slot's ray with the line between neighbouring points. They also
 * convert between screen pixels and physical coordinates, where physical = pixel offset * dScale /
 * 100, with screen Y flipped and the view turned by iRotateAngle.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Drawing;
using System.Windows.Forms;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        #region   全局变量定义
        /// <summary>
        /// Turns the mouse-up point into the pie's end. It finds the angle slot under the cursor,
        /// cuts the drag radius back to the field's range limit, and places pPieEnd 1000 pixels out
        /// along that slot's angle for the preview line. It records the slot in iNoEnd and returns
        /// the radius in pixels, or NaN after an error; pPoints is not read here.
        /// </summary>
        private double SetPieEnd(Point p, PointF[] pPoints)
        {
            try
            {
                dAngel = getAngel(p.X, p.Y);
                // getAngleID maps the angle to a slot index; indices past the last slot are folded
                // by the two checks below.
                int iNoTmp = getAngleID(dAngel);

                // Slots past the end of the field up to the 315 degree mark snap to the last slot,
                // and anything past 315 wraps to slot 0, so a drag beyond either end lands on the
                // nearest edge. Example: with resolution 0.5 the mark is index 630; with, say, 541
                // slots, 600 becomes 540 and 650 becomes 0.
                if (iNoTmp >= Program.iPointCount && iNoTmp <= (int)(315 / Program.dAngleResolution))
                {
                    iNoTmp = Program.iPointCount - 1;
                    dAngel = 225;
                }
                if (iNoTmp > (int)(315 / Program.dAngleResolution))
                    iNoTmp = 0;

                // Pixel distance from the screen center; multiplied by dScale / 100 it becomes the
                // physical distance compared with the limits below.
                double rTmp = Math.Sqrt(Math.Pow(p.X - iCenterX, 2) + Math.Pow(p.Y - iCenterY, 2));

                // Device type, mode and field select a limit, and a longer drag is cut back to it,
                // converted to pixels. Example: with dScale 50, a 5000 pixel drag is 2500
                // physically, over the 2000 limit of field 1, so rTmp becomes 200000 / 50 = 4000
                // pixels.
                if (iDeviceType == 170)
                {
                    if (iOperateMode == 0)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (rTmp * dScale / 100 > Program.dLaserZone1Distance)
                            {
                                rTmp = Program.dLaserZone1Distance * 100 / dScale;
                                iRadiusTmp = (int)(Program.dLaserZone1Distance * 100 / dScale);
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (rTmp * dScale / 100 > 2000)
                            {
                                rTmp = 200000 / dScale;
                                iRadiusTmp = (int)(200000 / dScale);
                            }
                        }
                    }
                    else if (iOperateMode == 1)
                    {
                        if (rTmp * dScale / 100 > Program.dLaserZone1Distance)
                        {
                            rTmp = Program.dLaserZone1Distance * 100 / dScale;
                            iRadiusTmp = (int)(Program.dLaserZone1Distance * 100 / dScale);
                        }
                    }
                    else if (iOperateMode == 2)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (rTmp * dScale / 100 > Program.dLaserZone1Distance)
                            {
                                rTmp = Program.dLaserZone1Distance * 100 / dScale;
                                iRadiusTmp = (int)(Program.dLaserZone1Distance * 100 / dScale);
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (rTmp * dScale / 100 > 2000)
                            {
                                rTmp = 200000 / dScale;
                                iRadiusTmp = (int)(200000 / dScale);
                            }
                        }
                        else if (iFieldSelected == 2)
                        {
                            if (rTmp * dScale / 100 > 3000)
                            {
                                rTmp = 300000 / dScale;
                                iRadiusTmp = (int)(300000 / dScale);
                            }
                        }

                    }
                    else
                    {
                        // Modes other than 0, 1 and 2 use the zone 1 distance for every field.
                        if (rTmp * dScale / 100 > Program.dLaserZone1Distance)
                        {
                            rTmp = Program.dLaserZone1Distance * 100 / dScale;
                            iRadiusTmp = (int)(Program.dLaserZone1Distance * 100 / dScale);
                        }
                    }

                }
                else if (iDeviceType == 58)
                {
                    // Mode 0 limits field 0 to 300 and field 1 to 600; other modes use 300 for
                    // every field. Unlisted fields and device types other than 170 and 58 get no
                    // limit.
                    if (iOperateMode == 0)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (rTmp * dScale / 100 > 300)
                            {
                                rTmp = 30000 / dScale;
                                iRadiusTmp = (int)(30000 / dScale);
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (rTmp * dScale / 100 > 600)
                            {
                                rTmp = 60000 / dScale;
                                iRadiusTmp = (int)(60000 / dScale);
                            }
                        }
                    }
                    else
                    {
                        if (rTmp * dScale / 100 > 300)
                        {
                            rTmp = 30000 / dScale;
                            iRadiusTmp = (int)(30000 / dScale);
                        }
                    }
                }

                // The angle is recomputed from the snapped slot, so the end line points at that
                // slot's exact angle rather than at the cursor.
                dAngel = iNoTmp * Program.dAngleResolution - 45;

                // Rotation mapping shared with InsertPie: at 0 angles run counterclockwise from
                // the right with Y flipped, -90 puts angle 0 straight up, 90 straight down and 180
                // to the left. Any other iRotateAngle leaves pPieEnd unchanged.
                switch (iRotateAngle)
                {
                    case 0:
                        pPieEnd.X = (float)(1000 * Math.Cos(dAngel * Math.PI / 180)) + iCenterX;
                        pPieEnd.Y = iCenterY - (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        break;
                    case -90:
                        pPieEnd.X = iCenterX - (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        pPieEnd.Y = iCenterY - (float)(1000 * Math.Cos(dAngel * Math.PI / 180));
                        break;
                    case 90:
                        pPieEnd.X = iCenterX + (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        pPieEnd.Y = iCenterY + (float)(1000 * Math.Cos(dAngel * Math.PI / 180));
                        break;
                    case 180:
                        pPieEnd.X = -(float)(1000 * Math.Cos(dAngel * Math.PI / 180)) + iCenterX;
                        pPieEnd.Y = iCenterY + (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        break;
                }

                // InsertPie and DrawTmpArc read iNoEnd together with iNoStart to know which slots
                // the pie covers.
                iNoEnd = iNoTmp;

                return rTmp;
            }
            catch (System.Exception)
            {
                MessageBox.Show("设置扇区终止点错误！");
                return Double.NaN;
            }
        }

        /// <summary>
        /// Writes a point at radius r, in screen coordinates around iCenterX and iCenterY, into
        /// each slot from iNoStart to iNoEnd of pPoints, so the sector's arc replaces the outline
        /// over that span. It relies on SetPieEnd having set iNoEnd and pPieEnd. An empty end or
        /// equal start and end slots leave the field untouched.
        /// </summary>
        private void InsertPie(double r,PointF[] pPoints)
        {
            try
            {
                if (pPieStart.IsEmpty || pPieEnd.IsEmpty || Math.Abs(iNoEnd - iNoStart) < 1) return;

                PointF ptTmp = new PointF();
                double dAngleTmp = 0;
                // With start below end the span is one inclusive run, e.g. start 100 and end 200
                // write 101 slots.
                if (iNoStart < iNoEnd)
                {
                    for (int i = iNoStart; i <= iNoEnd; i++)
                    {
                        dAngleTmp = i * Program.dAngleResolution - 45;
                        switch (iRotateAngle)
                        {
                            case 0:
                                ptTmp.X = (float)(r * Math.Cos(dAngleTmp * Math.PI / 180)) + iCenterX;
                                ptTmp.Y = iCenterY - (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));

                                break;
                            case -90:
                                ptTmp.X = iCenterX - (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                ptTmp.Y = iCenterY - (float)(r * Math.Cos(dAngleTmp * Math.PI / 180));
                                break;
                            case 90:
                                ptTmp.X = iCenterX + (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                ptTmp.Y = iCenterY + (float)(r * Math.Cos(dAngleTmp * Math.PI / 180));
                                break;
                            case 180:
                                ptTmp.X = -(float)(r * Math.Cos(dAngleTmp * Math.PI / 180)) + iCenterX;
                                ptTmp.Y = iCenterY + (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                break;
                        }
                        pPoints[i] = ptTmp;
                    }
                }
                else
                {
                    // A start slot above the end means the pie crosses slot 0, so two runs are
                    // written: 0 to iNoEnd, and iNoStart to the last slot. Example: start 500, end
                    // 20 and 541 slots write 0..20 and 500..540.
                    for (int i = 0; i <= iNoEnd; i++)
                    {
                        dAngleTmp = i * Program.dAngleResolution - 45;
                        switch (iRotateAngle)
                        {
                            case 0:
                                ptTmp.X = (float)(r * Math.Cos(dAngleTmp * Math.PI / 180)) + iCenterX;
                                ptTmp.Y = iCenterY - (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                break;
                            case -90:
                                ptTmp.X = iCenterX - (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                ptTmp.Y = iCenterY - (float)(r * Math.Cos(dAngleTmp * Math.PI / 180));
                                break;
                            case 90:
                                ptTmp.X = iCenterX + (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                ptTmp.Y = iCenterY + (float)(r * Math.Cos(dAngleTmp * Math.PI / 180));
                                break;
                            case 180:
                                ptTmp.X = -(float)(r * Math.Cos(dAngleTmp * Math.PI / 180)) + iCenterX;
                                ptTmp.Y = iCenterY + (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                break;
                        }
                        pPoints[i] = ptTmp;
                    }
                    for (int i = iNoStart; i < Program.iPointCount; i++)
                    {
                        dAngleTmp = i * Program.dAngleResolution - 45;
                        switch (iRotateAngle)
                        {
                            case 0:
                                ptTmp.X = (float)(r * Math.Cos(dAngleTmp * Math.PI / 180)) + iCenterX;
                                ptTmp.Y = iCenterY - (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                break;
                            case -90:
                                ptTmp.X = iCenterX - (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                ptTmp.Y = iCenterY - (float)(r * Math.Cos(dAngleTmp * Math.PI / 180));
                                break;
                            case 90:
                                ptTmp.X = iCenterX + (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                ptTmp.Y = iCenterY + (float)(r * Math.Cos(dAngleTmp * Math.PI / 180));
                                break;
                            case 180:
                                ptTmp.X = -(float)(r * Math.Cos(dAngleTmp * Math.PI / 180)) + iCenterX;
                                ptTmp.Y = iCenterY + (float)(r * Math.Sin(dAngleTmp * Math.PI / 180));
                                break;
                        }
                        pPoints[i] = ptTmp;
                    }
                }
                // Without a selected field set the points stay changed, but no serialization, undo
                // step or unsaved flag is recorded.
                if (iCurrentFieldSet == -1) return;
                bPointsEdited = true;
                SerializeNow();
                saveRedoOrUndoStep();
                bSaved = false;
            }
            catch (System.Exception)
            {
                MessageBox.Show("插入扇区数据错误！");
            }
        }

        /// <summary>
        /// Stores the current freehand end point pEnd in the slot of its own angle and then hands
        /// pStart and pEnd to InsertLine. The angle comes from pEnd, while p is only checked for
        /// being non-empty.
        /// </summary>
        private void InsertFreehandPoint(PointF p,PointF[] pPoints)
        {
            try
            {
                dAngel = getAngel(pEnd.X, pEnd.Y);
                int iNoTmp = getAngleID(dAngel);
                // Same folding as in SetPieEnd: past the end up to 315 degrees snaps to the last
                // slot, and beyond that wraps to 0.
                if (iNoTmp >= Program.iPointCount && iNoTmp <= (int)(315 / Program.dAngleResolution))
                    iNoTmp = Program.iPointCount - 1;
                if (iNoTmp > (int)(315 / Program.dAngleResolution))
                    iNoTmp = 0;

                // With no start point there is no segment to pass to InsertLine, so nothing is
                // stored.
                if (!p.IsEmpty && !pStart.IsEmpty)
                {
                    pPoints[iNoTmp] = pEnd;
                    InsertLine(pStart, pEnd,pPoints);
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show("插入自由画笔数据错误！");
            }
        }
        #endregion
        private void tsbProtectField_Click(object sender, EventArgs e)
        {
        }

        private void tsbAlarmField_Click(object sender, EventArgs e)
        {
        }

        #region 图像区域鼠标响应函数
        /// <summary>
        /// Finishes what the left button started for the active tool; other buttons, and tools not
        /// listed, do nothing here.
        /// </summary>
        private void picMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Select)
            {
                // A point drag ends here. bFirstMove is re-armed, and iRight and iLeft are reset
                // to -1 and iPointCount, values outside the slot range 0 to iPointCount - 1,
                // before the move is committed.
                if (bMovePoint)
                {
                    bFirstMove = true;
                    iRight = -1;
                    iLeft = Program.iPointCount;
                    bPointsEdited = true;
                    SerializeNow();
                    saveRedoOrUndoStep();
                    bSaved = false;

                    bMovePoint = false;
                }
                else
                {
                    // Builds the rectangle from the press anchor pSelRectLeft. If the drag went up
                    // or left, the origin moves to the release point, otherwise it is the anchor,
                    // so the width and height stay positive.
                    recSelected.Width = Math.Abs(e.X - pSelRectLeft.X);
                    recSelected.Height = Math.Abs(e.Y - pSelRectLeft.Y);
                    if (e.X < pSelRectLeft.X) recSelected.X = e.X; else recSelected.X = pSelRectLeft.X;
                    if (e.Y < pSelRectLeft.Y) recSelected.Y = e.Y; else recSelected.Y = pSelRectLeft.Y;

                    // Selection runs on the array chosen by iFieldSelected: 0 the protect field, 1
                    // the alarm field, 2 zone 3; other values select nothing.
                    if (iFieldSelected == 0)
                    {
                        GetSelectedPoints(pProtectField);
                    }
                    else if (iFieldSelected == 1)
                    {
                        GetSelectedPoints(pAlarmField);
                    }
                    else if (iFieldSelected == 2)
                    {
                        GetSelectedPoints(pProtectZone3);
                    }
                }

                // The rectangle is cleared after both branches, so the next paint no longer draws
                // it.
                recSelected = new RectangleF();
                picMain.Invalidate();
            }
            else if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Line)
            {
                return;
            }
            else if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Move)
            {
                // Clearing pMoveStart ends the move drag.
                pMoveStart = PointF.Empty;
            }
            else if (e.Button == MouseButtons.Left && (iToolType == (int)enumToolType.Pie || iToolType == (int)enumToolType.Black))
            {
                // Only the pie tool with a started pie commits; the Black tool shares this branch
                // but does nothing on release.
                if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Pie && !pPieStart.IsEmpty)
                {
                    if (iFieldSelected == 1)
                    {
                        // SetPieEnd runs first as the argument, so iNoEnd and pPieEnd are set
                        // before InsertPie checks them.
                        InsertPie(SetPieEnd(e.Location, pAlarmField), pAlarmField);
                    }
                    else if (iFieldSelected == 0)
                    {
                        InsertPie(SetPieEnd(e.Location, pProtectField), pProtectField);
                    }
                    else
                    {
                        // Any field other than 0 and 1 goes to zone 3.
                        InsertPie(SetPieEnd(e.Location, pProtectZone3), pProtectZone3);
                    }


                    // With pPieStart empty again, DrawTmpArc returns at once and no longer draws
                    // the finished pie as a preview.
                    iNoStart = 0; iNoEnd = 0;
                    pPieStart = PointF.Empty; pPieEnd = PointF.Empty;
                    picMain.Invalidate();
                }
            }
            else if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Freehand)
            {
                // Clearing pStart and pEnd makes InsertFreehandPoint skip until a new start point
                // is set.
                pStart = PointF.Empty;
                pEnd = PointF.Empty;

                // The stroke is committed on release, but only when a field set is selected.
                if (iCurrentFieldSet == -1) return;
                bPointsEdited = true;
                SerializeNow();
                saveRedoOrUndoStep();
                bSaved = false;
                picMain.Invalidate();
            }
        }
        #endregion
        /// <summary>
        /// 保存一个编辑步骤：把当前区域组三个防护区的副本加入该区域组的撤销恢复记录，
        /// 当前步骤之后的记录先被删除。
        /// </summary>
        private void saveRedoOrUndoStep()
        {
            EditStep es = new EditStep();
            // Copies, not references, so later edits do not change the saved step.
            es.pProtect = (PointF[])fsCurrent.pfProtectZone1.Clone();
            es.pAlarm = (PointF[])fsCurrent.pfProtectZone2.Clone();
            es.pProtect3 = (PointF[])fsCurrent.pfProtectZone3.Clone();
            es.iCurrentField = iCurrentFieldSet;
            es.iFieldSelected = iFieldSelected;
            // Each field set 0 to 15 keeps its own list and current step index. Any other
            // iCurrentFieldSet, such as -1, builds the step but stores it nowhere.
            switch (iCurrentFieldSet)
            {
                case 0: iCurrentStep1 = AddEditStep(alEdit1, iCurrentStep1, es); break;
                case 1: iCurrentStep2 = AddEditStep(alEdit2, iCurrentStep2, es); break;
                case 2: iCurrentStep3 = AddEditStep(alEdit3, iCurrentStep3, es); break;
                case 3: iCurrentStep4 = AddEditStep(alEdit4, iCurrentStep4, es); break;
                case 4: iCurrentStep5 = AddEditStep(alEdit5, iCurrentStep5, es); break;
                case 5: iCurrentStep6 = AddEditStep(alEdit6, iCurrentStep6, es); break;
                case 6: iCurrentStep7 = AddEditStep(alEdit7, iCurrentStep7, es); break;
                case 7: iCurrentStep8 = AddEditStep(alEdit8, iCurrentStep8, es); break;
                case 8: iCurrentStep9 = AddEditStep(alEdit9, iCurrentStep9, es); break;
                case 9: iCurrentStep10 = AddEditStep(alEdit10, iCurrentStep10, es); break;
                case 10: iCurrentStep11 = AddEditStep(alEdit11, iCurrentStep11, es); break;
                case 11: iCurrentStep12 = AddEditStep(alEdit12, iCurrentStep12, es); break;
                case 12: iCurrentStep13 = AddEditStep(alEdit13, iCurrentStep13, es); break;
                case 13: iCurrentStep14 = AddEditStep(alEdit14, iCurrentStep14, es); break;
                case 14: iCurrentStep15 = AddEditStep(alEdit15, iCurrentStep15, es); break;
                case 15: iCurrentStep16 = AddEditStep(alEdit16, iCurrentStep16, es); break;
            }
        }
        /// <summary>
        /// 删除iStep之后的记录（撤销后再编辑时丢弃恢复分支），加入es，返回新的当前步骤。
        /// </summary>
        private int AddEditStep(ArrayList alEdit, int iStep, EditStep es)
        {
            // Removes from the end down to iStep + 1. Example: five steps with iStep 2 drop
            // indexes 4 and 3. An iStep of -1 empties the list, and an iStep at or past the last
            // index removes nothing.
            for (int i = alEdit.Count - 1; i > iStep; i--)
            {
                alEdit.RemoveAt(i);
            }
            // ArrayList.Add returns the new element's index, which becomes the current step: 3 in
            // the example above.
            return alEdit.Add(es);
        }
        #region 主图像绘制函数
        /// <summary>
        /// Paints the gray preview of a pie being dragged: a line from the screen center to
        /// pPieStart and one to pPieEnd, and, once both exist, the sector of radius r between them.
        /// The sector uses GDI+ angles, which run clockwise from the positive X axis.
        /// </summary>
        private void DrawTmpArc(Graphics g, int r)
        {
            try
            {
                if (pPieStart.IsEmpty) return;

                if (!pPieStart.IsEmpty)
                {
                    g.DrawLine(Pens.Gray, new PointF(iCenterX, iCenterY), pPieStart);
                }
                if (!pPieEnd.IsEmpty)
                    g.DrawLine(Pens.Gray, new PointF(iCenterX, iCenterY), pPieEnd);

                if (!pPieStart.IsEmpty && !pPieEnd.IsEmpty)
                {
                    // Square bounds of side 2r centered on the screen center, so DrawPie draws a
                    // circular sector.
                    RectangleF rec = new RectangleF(iCenterX - r, iCenterY - r, 2 * r, 2 * r);
                    // Slot i lies at screen angle 45 + iRotateAngle - i * dAngleResolution,
                    // because slot angles grow counterclockwise while DrawPie measures clockwise.
                    if (iNoStart > iNoEnd)
                    {
                        // A sector crossing slot 0 is drawn in two parts. The first runs from
                        // screen angle 135, the 225 degree end SetPieEnd gives the last slot,
                        // clockwise back to iNoStart. The second runs from slot 0 at 45
                        // counterclockwise, hence the negative sweep, up to iNoEnd.
                        g.DrawPie(Pens.Gray, rec, (float)(135 + iRotateAngle), (float)((Program.iPointCount - iNoStart - 1) * Program.dAngleResolution));
                        g.DrawPie(Pens.Gray, rec, (float)(45 + iRotateAngle), (float)(-iNoEnd * Program.dAngleResolution));
                    }
                    else
                    {
                        // One sector starts at the end slot's screen angle and sweeps clockwise to
                        // the start slot. Example: resolution 0.5, start 100, end 200, rotation 0
                        // give start angle 45 - 100 = -55 and a sweep of 50, ending at -5, which
                        // is slot 100.
                        g.DrawPie(Pens.Gray, rec, (float)(45 + iRotateAngle - iNoEnd * Program.dAngleResolution), (float)((iNoEnd - iNoStart) * Program.dAngleResolution));
                    }
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show("绘制临时弧错误！");
            }
        }
        #endregion

        /// <summary>
        /// Returns where the infinite line through p1 and p2 crosses the line through p3 and p4,
        /// solving X and Y each from its own closed form; the crossing need not lie on either
        /// segment. GetAllPoints passes a ray's origin and far point as p1 and p2, and the
        /// neighbouring outline points as p3 and p4.
        /// </summary>
        private PointF GetIntersectPoint(PointF p1, PointF p2, PointF p3, PointF p4)
        {
            try
            {
                // An empty neighbour means there is no edge to intersect, so the caller's slot
                // stays empty.
                if (p3.IsEmpty || p4.IsEmpty) return PointF.Empty;

                PointF ptTmp = new PointF();
                double dDenominator = (p2.Y - p1.Y) * (p4.X - p3.X) - (p4.Y - p3.Y) * (p2.X - p1.X);
                double dNumerator = (p3.Y - p1.Y) * (p2.X - p1.X) * (p4.X - p3.X) + (p2.Y - p1.Y) * (p4.X - p3.X) * p1.X - (p4.Y - p3.Y) * (p2.X - p1.X) * p3.X;
                ptTmp.X = (float)(dNumerator / dDenominator);

                dDenominator = (p2.X - p1.X) * (p4.Y - p3.Y) - (p4.X - p3.X) * (p2.Y - p1.Y);
                dNumerator = (p3.X - p1.X) * (p2.Y - p1.Y) * (p4.Y - p3.Y) + (p1.Y) * (p2.X - p1.X) * (p4.Y - p3.Y) - p3.Y * (p4.X - p3.X) * (p2.Y - p1.Y);
                ptTmp.Y = (float)(dNumerator / dDenominator);

                // Crossings beyond 200000 on either axis count as no intersection. This includes
                // the infinite result of parallel lines with a nonzero numerator.
                if (ptTmp.X > 200000 || ptTmp.X < -200000 || ptTmp.Y > 200000 || ptTmp.Y < -200000)
                    ptTmp = PointF.Empty;

                return ptTmp;
            }
            catch (System.Exception)
            {
                MessageBox.Show("直线段交点计算错误！");
                return Point.Empty;
            }
        }
        /// <summary>
        /// Scans from iNo down to 0, iNo included, and returns the first non-empty point, or an
        /// empty PointF when there is none. An iNo outside the array ends in the catch.
        /// </summary>
        private PointF GetPreviousPoint(int iNo, PointF[] pts)
        {
            try
            {
                PointF pPrevious = new PointF();
                for (int i = iNo; i >= 0; i--)
                {
                    if (!pts[i].IsEmpty)
                    {
                        pPrevious = pts[i];
                        break;
                    }
                }
                return pPrevious;
            }
            catch (System.Exception)
            {
                MessageBox.Show("寻找前一个像素点错误！");
                return Point.Empty;
            }
        }
        /// <summary>
        /// Mirror of GetPreviousPoint: scans from iNo up to the last slot and returns the first
        /// non-empty point, or an empty PointF.
        /// </summary>
        private PointF GetNextPoint(int iNo, PointF[] pts)
        {
            try
            {
                PointF pNext = new PointF();
                for (int i = iNo; i < Program.iPointCount; i++)
                {
                    if (!pts[i].IsEmpty)
                    {
                        pNext = pts[i];
                        break;
                    }
                }
                return pNext;
            }
            catch (System.Exception)
            {
                MessageBox.Show("寻找前一个像素点错误！");
                return Point.Empty;
            }
        }
        /// <summary>
        /// 求每个扫描角度上的区域轮廓点（物理坐标）：已有的点保留，空位取该角度射线与前后两个已有点
        /// 连线的交点；前后任一侧没有点时该位仍为空。
        /// </summary>
        private PointF[] GetAllPhysicsPoints(PointF[] vertices)
        {
            return GetAllPoints(vertices, new PointF(0, 0), p => p);
        }
        /// <summary>
        /// 同GetAllPhysicsPoints，用于屏幕点：射线从屏幕中心出发。
        /// </summary>
        private PointF[] GetAllPoints(PointF[] vertices)
        {
            return GetAllPoints(vertices, new PointF(iCenterX, iCenterY), PhysicsToScreen);
        }
        /// <summary>
        /// 射线从pOrigin出发，经过toView换到vertices所在坐标的getPoint(i, 1000)。
        /// </summary>
        private PointF[] GetAllPoints(PointF[] vertices, PointF pOrigin, Func<PointF, PointF> toView)
        {
            // A new array is built, so vertices itself is not changed.
            PointF[] pAll = new PointF[Program.iPointCount];
            for (int i = 0; i < Program.iPointCount; i++)
            {
                // Slot i is empty here, so both searches start on it but land on the nearest
                // filled slot on each side. Example: with slots 10 and 14 filled and 11 to 13
                // empty, each empty slot gets the crossing of its ray with the line from slot 10
                // to slot 14.
                if (!vertices[i].IsEmpty)
                    pAll[i] = vertices[i];
                else
                    pAll[i] = GetIntersectPoint(pOrigin, toView(getPoint(i, 1000)), GetPreviousPoint(i, vertices), GetNextPoint(i, vertices));
            }
            return pAll;
        }
        #region 物理点和屏幕像素点转换
        /// <summary>
        /// Converts a pixel on picMain to physical coordinates: the offset from the screen center
        /// times dScale / 100, with Y flipped because screen Y grows downward, then turned back by
        /// iRotateAngle. PhysicsToScreen is its inverse.
        /// </summary>
        public PointF ScreenToPhysics(PointF p)
        {
            try
            {
                // A point with X or Y equal to zero counts as empty, so a pixel on the left or top
                // edge also yields Empty.
                if (p.IsEmpty || p.X == 0 || p.Y == 0) return PointF.Empty;
                PointF ptTmp = new PointF();

                // Example: center (400, 300), dScale 10, pixel (450, 280). Rotation 0 gives (5,
                // 2); at -90 the axes swap to (2, -5), and PhysicsToScreen at -90 maps (2, -5)
                // back to (450, 280). Other iRotateAngle values leave (0, 0), which is Empty.
                switch (iRotateAngle)
                {
                    case 0:
                        ptTmp.X = (float)((p.X - iCenterX) * dScale / 100);
                        ptTmp.Y = (float)((iCenterY - p.Y) * dScale / 100);
                        break;
                    case -90:
                        ptTmp.Y = -(float)((p.X - iCenterX) * dScale / 100);
                        ptTmp.X = (float)((iCenterY - p.Y) * dScale / 100);
                        break;
                    case 90:
                        ptTmp.Y = (float)((p.X - iCenterX) * dScale / 100);
                        ptTmp.X = -(float)((iCenterY - p.Y) * dScale / 100);
                        break;
                    case 180:
                        ptTmp.X = -(float)((p.X - iCenterX) * dScale / 100);
                        ptTmp.Y = -(float)((iCenterY - p.Y) * dScale / 100);
                        break;
                }

                return ptTmp;
            }
            catch (System.Exception)
            {
                MessageBox.Show("像素点转换物理位置错误！");
                return Point.Empty;
            }
        }
        /// <summary>
        /// Same conversion as ScreenToPhysics, driven by the separate Front center, scale and
        /// rotation, so the two views convert independently.
        /// </summary>
        public PointF ScreenToPhysicsFront(PointF p)
        {
            try
            {
                if (p.IsEmpty || p.X == 0 || p.Y == 0) return PointF.Empty;
                PointF ptTmp = new PointF();

                switch (iRotateAngleFront)
                {
                    case 0:
                        ptTmp.X = (float)((p.X - iCenterXFront) * dScaleFront / 100);
                        ptTmp.Y = (float)((iCenterYFront - p.Y) * dScaleFront / 100);
                        break;
                    case -90:
                        ptTmp.Y = -(float)((p.X - iCenterXFront) * dScaleFront / 100);
                        ptTmp.X = (float)((iCenterYFront - p.Y) * dScaleFront / 100);
                        break;
                    case 90:
                        ptTmp.Y = (float)((p.X - iCenterXFront) * dScaleFront / 100);
                        ptTmp.X = -(float)((iCenterYFront - p.Y) * dScaleFront / 100);
                        break;
                    case 180:
                        ptTmp.X = -(float)((p.X - iCenterXFront) * dScaleFront / 100);
                        ptTmp.Y = -(float)((iCenterYFront - p.Y) * dScaleFront / 100);
                        break;
                }

                return ptTmp;
            }
            catch (System.Exception)
            {
                MessageBox.Show("像素点转换物理位置错误！");
                return Point.Empty;
            }
        }

        /// <summary>
        /// Divides by dScale / 100 and adds the screen center, flipping Y, per iRotateAngle.
        /// Example at 0: dScale 10, center (400, 300), physical (5, 2) gives (450, 280).
        /// </summary>
        public PointF PhysicsToScreen(PointF pf)
        {
            try
            {
                // Physical (0, 0) is PointF.Empty, so the origin itself maps to Empty rather than
                // to the screen center.
                if (pf.IsEmpty) return PointF.Empty;
                PointF ptTmp = new PointF();
                switch (iRotateAngle)
                {
                    case 0:
                        ptTmp.X = (float)(pf.X * 100 / dScale + iCenterX);
                        ptTmp.Y = (float)(iCenterY - pf.Y * 100 / dScale);
                        break;
                    case -90:
                        ptTmp.Y = (float)(iCenterY - pf.X * 100 / dScale);
                        ptTmp.X = (float)(iCenterX - pf.Y * 100 / dScale);
                        break;
                    case 90:
                        ptTmp.Y = (float)(iCenterY + pf.X * 100 / dScale);
                        ptTmp.X = (float)(iCenterX + pf.Y * 100 / dScale);
                        break;
                    case 180:
                        ptTmp.X = (float)(iCenterX - pf.X * 100 / dScale);
                        ptTmp.Y = (float)(iCenterY + pf.Y * 100 / dScale);
                        break;
                }


                return ptTmp;
            }
            catch (System.Exception)
            {
                MessageBox.Show("物理位置转换像素点错误！");
                return Point.Empty;
            }
        }
        /// <summary>
        /// Inverse of ScreenToPhysicsFront, using the Front center, scale and rotation.
        /// </summary>
        public PointF PhysicsToScreenFront(PointF pf)
        {
            try
            {
                if (pf.IsEmpty) return PointF.Empty;
                PointF ptTmp = new PointF();
                switch (iRotateAngleFront)
                {
                    case 0:
                        ptTmp.X = (float)(pf.X * 100 / dScaleFront + iCenterXFront);
                        ptTmp.Y = (float)(iCenterYFront - pf.Y * 100 / dScaleFront);
                        break;
                    case -90:
                        ptTmp.Y = (float)(iCenterYFront - pf.X * 100 / dScaleFront);
                        ptTmp.X = (float)(iCenterXFront - pf.Y * 100 / dScaleFront);
                        break;
                    case 90:
                        ptTmp.Y = (float)(iCenterYFront + pf.X * 100 / dScaleFront);
                        ptTmp.X = (float)(iCenterXFront + pf.Y * 100 / dScaleFront);
                        break;
                    case 180:
                        ptTmp.X = (float)(iCenterXFront - pf.X * 100 / dScaleFront);
                        ptTmp.Y = (float)(iCenterYFront + pf.Y * 100 / dScaleFront);
                        break;
                }


                return ptTmp;
            }
            catch (System.Exception)
            {
                MessageBox.Show("物理位置转换像素点错误！");
                return Point.Empty;
            }
        }

        /// <summary>
        /// Rotation-free form with a scale and center chosen by the caller, matching the 0 case of
        /// PhysicsToScreen. Example: dSl 20 and center (100, 100) put physical (10, -4) at (150,
        /// 120).
        /// </summary>
        private PointF PhysicsToScreen(PointF pf, double dSl, int iCenterx, int iCentery)
        {
            try
            {
                if (pf.IsEmpty) return PointF.Empty;
                PointF ptTmp = new PointF();
                ptTmp.X = (float)(pf.X * 100 / dSl + iCenterx);
                ptTmp.Y = (float)(iCentery - pf.Y * 100 / dSl);

                return ptTmp;
            }
            catch (System.Exception)
            {
                MessageBox.Show("物理位置转换像素点错误！");
                return Point.Empty;
            }
        }
        #endregion
    }
}
