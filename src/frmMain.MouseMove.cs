/*
 * Handles mouse movement over picMain and a few form-level events for an editor of up to three
 * point fields (pProtectField, pAlarmField, pProtectZone3). Each field is an array indexed by
 * angle slot, and an empty slot holds PointF.Empty. A cursor position becomes an angle through
 * getAngel and a slot through getAngleID, and the active tool (iToolType) and field
 * (iFieldSelected) decide which array is edited. Pixel distances become physical ones through
 * dScale, which GetConfiguration sets from the project grid, so the radius limits only make sense
 * after it has run. Drag handlers share pMoveStart, alSelected and iCurrentSelectPointId between
 * successive move events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Runs on every pointer move. It first updates the status bar, then checks the pressed
        /// button and iToolType in turn: a Select drag moves points or grows the selection
        /// rectangle, Line with no button previews the segment to the neighbouring stored point,
        /// Pie and Freehand edit the selected field, and Move pans everything. Several branches
        /// return early, which skips both the repaint and any pMoveStart update.
        /// </summary>
        private void picMain_MouseMove(object sender, MouseEventArgs e)
        {
            // x and y come from ScreenToPhysics, but R is computed directly as the pixel distance
            // to iCenterX/iCenterY times dScale/100. Since dScale is
            // iGridWidthReal*100/iGridWidth, a grid of 25 px per 50 units gives dScale 200, so a
            // cursor 30 px from the centre shows R:60.
            PointF p = ScreenToPhysics(e.Location);

            // The pixel radius from the centre is truncated to an int and kept unscaled in
            // iRadiusTmp. The next line recomputes the same distance in physical units.
            iRadiusTmp = (int)(Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2)));
            double r = Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2)) * dScale / 100;
            // The cursor angle around the centre, as returned by getAngel. It is shown in the
            // status bar and is also the input to getAngleID for the slot lookups in the Select
            // branch.
            double angel = getAngel(e.X, e.Y);
            // Only the unit suffix switches between cm and mm. The numbers are printed as
            // computed: R and the angle rounded to two places, x and y unrounded.
            if (Program.bHighResolution == false)
            {
                tsslStatus.Text = "x:" + p.X + "cm,y:" + p.Y + "cm,R:" + Math.Round(r, 2) + "cm,θ:" + Math.Round(angel, 2).ToString("F2");
            }
            else
            {
                tsslStatus.Text = "x:" + p.X + "mm,y:" + p.Y + "mm,R:" + Math.Round(r, 2) + "mm,θ:" + Math.Round(angel, 2).ToString("F2");
            }
            //画面
            if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Select)
            {
                // bMovePoint chooses between dragging the selected points and stretching the
                // selection rectangle in the else branch. Both paths reach the repaint at the end
                // of this block unless the angle check below returns first.
                if (bMovePoint)
                {
                    // findTwoBoundsNumber runs only on the first move event of a drag, before any
                    // of the comparisons with iRight and iLeft that follow.
                    if (bFirstMove)
                    {
                        bFirstMove = false;
                        findTwoBoundsNumber();
                    }
                    // A cursor angle strictly between 225 and 315 degrees is ignored, leaving 270
                    // degrees of usable sweep. Returning here also skips the pMoveStart update, so
                    // the next accepted event's offset covers all movement since the last accepted
                    // one.
                    if (angel > 225 && angel < 315)
                        return;
                    // curId is the slot the cursor angle falls into. xOffset and yOffset are the
                    // pixel movement since the previously handled event, and they are applied
                    // unchanged to every other selected point.
                    Selectedpoint sp;
                    int curId = getAngleID(angel);
                    // dCursorRadius repeats r from above in physical units. It is the value
                    // compared against each field's radius limit to decide whether the grabbed
                    // point itself may move.
                    double dCursorRadius = Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2)) * dScale / 100;
                    float xOffset = e.X - pMoveStart.X;
                    float yOffset = e.Y - pMoveStart.Y;
                    int tmpId = 0;
                    int pid = 0;
                    // Every branch below follows one pattern and differs only in the target array
                    // and the radius limit. If the cursor is within the limit and curId lies
                    // strictly between iRight and iLeft, the grabbed point snaps to getPoint's
                    // result and moves to slot curId, while the other selected points shift by the
                    // offset. Otherwise the grabbed point stays and only the others shift. A point
                    // whose shifted radius or slot fails the same checks keeps its old position.
                    if (iFieldSelected == 0)
                    {
                        //===================================修改防护区域中的一点将防护区的所有点转动===================
                        if (iDeviceType == 170)
                        {
                            //超出范围或者在中间区域范围内
                            if (dCursorRadius <= Program.dLaserZone1Distance && curId > iRight && curId < iLeft)
                            {
                                // getPoint turns the cursor into the stored point for this angle.
                                // The old slot is cleared before the new one is written, so when
                                // curId equals iCurrentSelectPointId the point stays in its slot
                                // with the new position instead of being erased.
                                pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                pProtectField[iCurrentSelectPointId] = PointF.Empty;
                                pProtectField[curId] = pCurrentSelectPoint;
                                // The grabbed point is recognised in alSelected by its id still
                                // matching iCurrentSelectPointId. Each entry is read out, changed,
                                // and stored back at the same index.
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    //只修改当前id的那个点
                                    if (sp.id == iCurrentSelectPointId)
                                    {
                                        // The grabbed entry takes the snapped position rather than
                                        // its old position plus the offset, so it follows the
                                        // cursor exactly while the others move by the raw pixel
                                        // offset.
                                        sp.p = pCurrentSelectPoint;
                                        sp.id = curId;
                                        alSelected[iSelIndex] = sp;
                                    }
                                    //其它点在板内的转动
                                    else
                                    {
                                        // Radius of the shifted point, in physical units, using
                                        // the same scaling as dCursorRadius.
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                        {
                                            // The slot the shifted point would land in. The point
                                            // moves only if this slot also lies strictly between
                                            // iRight and iLeft; otherwise it keeps both its old
                                            // position and its old slot.
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                pid = sp.id;
                                                sp.id = tmpId;
                                                // The old slot is cleared before the new one is
                                                // written, unless the grabbed point or a point
                                                // moved earlier in this pass already holds it
                                                // (IsSlotTaken). If two selected points
                                                // land in the same slot, the later one in
                                                // alSelected overwrites the earlier one.
                                                if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pProtectField[pid] = PointF.Empty;
                                                pProtectField[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                                // Recording curId lets the next move event match the grabbed point
                                // again, because its sp.id was just set to curId in alSelected.
                                iCurrentSelectPointId = curId;
                            }
                            //不终于在板内的转动
                            else
                            {
                                // The cursor is outside the limit or outside the iRight..iLeft
                                // range. The grabbed point is skipped and keeps its slot, while
                                // the other selected points still follow the offset under the same
                                // radius and slot checks.
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    if (sp.id == iCurrentSelectPointId)
                                        continue;
                                    if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                    {
                                        tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                        if (tmpId > iRight && tmpId < iLeft)
                                        {
                                            pid = sp.id;
                                            sp.p.X += xOffset;
                                            sp.p.Y += yOffset;
                                            sp.id = tmpId;
                                            // This branch has no pid != curId test, because no
                                            // slot is written for the grabbed point during this
                                            // pass.
                                            if (!IsSlotTaken(pid, iSelIndex)) pProtectField[pid] = PointF.Empty;
                                            pProtectField[tmpId] = sp.p;
                                            alSelected[iSelIndex] = sp;
                                        }
                                    }
                                }
                            }
                        }
                        else if (iDeviceType == 58)
                        {
                            // Device type 58 uses a fixed limit of 300 for the protection field in
                            // place of Program.dLaserZone1Distance. The move logic is otherwise
                            // the same as for type 170.
                            if (dCursorRadius <= 300 && curId > iRight && curId < iLeft)
                            {
                                pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                pProtectField[iCurrentSelectPointId] = PointF.Empty;
                                pProtectField[curId] = pCurrentSelectPoint;
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    //只修改当前id的那个点
                                    if (sp.id == iCurrentSelectPointId)
                                    {
                                        sp.p = pCurrentSelectPoint;
                                        sp.id = curId;
                                        alSelected[iSelIndex] = sp;
                                    }
                                    //其它点在板内的转动
                                    else
                                    {
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 300)
                                        {
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                pid = sp.id;
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                sp.id = tmpId;
                                                if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pProtectField[pid] = PointF.Empty;
                                                pProtectField[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                                iCurrentSelectPointId = curId;
                            }
                            else
                            {
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    if (sp.id == iCurrentSelectPointId)
                                        continue;
                                    if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 300)
                                    {
                                        tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                        if (tmpId > iRight && tmpId < iLeft)
                                        {
                                            pid = sp.id;
                                            sp.p.X += xOffset;
                                            sp.p.Y += yOffset;
                                            sp.id = tmpId;
                                            if (!IsSlotTaken(pid, iSelIndex)) pProtectField[pid] = PointF.Empty;
                                            pProtectField[tmpId] = sp.p;
                                            alSelected[iSelIndex] = sp;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (iFieldSelected == 1)
                    {
                        // For the alarm field on device type 170, the limit depends on
                        // iOperateMode: 2000 in modes 0 and 2, and Program.dLaserZone1Distance in
                        // modes 1 and 3. Any other mode moves nothing, though pMoveStart is still
                        // advanced below.
                        if (iDeviceType == 170)
                        {
                            if (iOperateMode == 0 || iOperateMode == 2)
                            {
                                if (dCursorRadius <= 2000 && curId > iRight && curId < iLeft)
                                {
                                    pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                    // The same move as in the protection field, applied to
                                    // pAlarmField: clear the grabbed point's old slot first, then
                                    // write the snapped point at curId.
                                    pAlarmField[iCurrentSelectPointId] = PointF.Empty;
                                    pAlarmField[curId] = pCurrentSelectPoint;
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                        {
                                            sp.p = pCurrentSelectPoint;
                                            sp.id = curId;
                                            alSelected[iSelIndex] = sp;
                                        }
                                        else
                                        {
                                            if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 2000)
                                            {
                                                tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                                if (tmpId > iRight && tmpId < iLeft)
                                                {
                                                    pid = sp.id;
                                                    sp.p.X += xOffset;
                                                    sp.p.Y += yOffset;
                                                    sp.id = tmpId;
                                                    if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                    pAlarmField[tmpId] = sp.p;
                                                    alSelected[iSelIndex] = sp;
                                                }
                                            }
                                        }
                                    }
                                    iCurrentSelectPointId = curId;
                                }
                                else
                                {
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                            continue;
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 2000)
                                        {
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                pid = sp.id;
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                sp.id = tmpId;
                                                if (!IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                pAlarmField[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (iOperateMode == 1 || iOperateMode == 3)
                            {
                                // Modes 1 and 3 apply the same alarm-field move with
                                // Program.dLaserZone1Distance as the limit.
                                if (dCursorRadius <= Program.dLaserZone1Distance && curId > iRight && curId < iLeft)
                                {
                                    pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                    pAlarmField[iCurrentSelectPointId] = PointF.Empty;
                                    pAlarmField[curId] = pCurrentSelectPoint;
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                        {
                                            sp.p = pCurrentSelectPoint;
                                            sp.id = curId;
                                            alSelected[iSelIndex] = sp;
                                        }
                                        else
                                        {
                                            if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                            {
                                                tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                                if (tmpId > iRight && tmpId < iLeft)
                                                {
                                                    pid = sp.id;
                                                    sp.p.X += xOffset;
                                                    sp.p.Y += yOffset;
                                                    sp.id = tmpId;
                                                    if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                    pAlarmField[tmpId] = sp.p;
                                                    alSelected[iSelIndex] = sp;
                                                }
                                            }
                                        }
                                    }
                                    iCurrentSelectPointId = curId;
                                }
                                else
                                {
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                            continue;
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                        {
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                pid = sp.id;
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                sp.id = tmpId;
                                                if (!IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                pAlarmField[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (iDeviceType == 58)
                        {
                            // Alarm field on device type 58: the limit is 600 in mode 0 and 300 in
                            // mode 1. Other modes leave the points unchanged.
                            if (iOperateMode == 0)
                            {
                                if (dCursorRadius <= 600 && curId > iRight && curId < iLeft)
                                {
                                    pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                    pAlarmField[iCurrentSelectPointId] = PointF.Empty;
                                    pAlarmField[curId] = pCurrentSelectPoint;
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                        {
                                            sp.p = pCurrentSelectPoint;
                                            sp.id = curId;
                                            alSelected[iSelIndex] = sp;
                                        }
                                        else
                                        {
                                            if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 600)
                                            {
                                                tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                                if (tmpId > iRight && tmpId < iLeft)
                                                {
                                                    pid = sp.id;
                                                    sp.p.X += xOffset;
                                                    sp.p.Y += yOffset;
                                                    sp.id = tmpId;
                                                    if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                    pAlarmField[tmpId] = sp.p;
                                                    alSelected[iSelIndex] = sp;
                                                }
                                            }
                                        }
                                    }
                                    iCurrentSelectPointId = curId;
                                }
                                else
                                {
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                            continue;
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 600)
                                        {
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                pid = sp.id;
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                sp.id = tmpId;
                                                if (!IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                pAlarmField[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (iOperateMode == 1)
                            {
                                // Mode 1 narrows the alarm-field limit on device type 58 to 300.
                                // The steps are the same as in mode 0.
                                if (dCursorRadius <= 300 && curId > iRight && curId < iLeft)
                                {
                                    pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                    pAlarmField[iCurrentSelectPointId] = PointF.Empty;
                                    pAlarmField[curId] = pCurrentSelectPoint;
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                        {
                                            sp.p = pCurrentSelectPoint;
                                            sp.id = curId;
                                            alSelected[iSelIndex] = sp;
                                        }
                                        else
                                        {
                                            if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 300)
                                            {
                                                tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                                if (tmpId > iRight && tmpId < iLeft)
                                                {
                                                    pid = sp.id;
                                                    sp.p.X += xOffset;
                                                    sp.p.Y += yOffset;
                                                    sp.id = tmpId;
                                                    if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                    pAlarmField[tmpId] = sp.p;
                                                    alSelected[iSelIndex] = sp;
                                                }
                                            }
                                        }
                                    }
                                    iCurrentSelectPointId = curId;
                                }
                                else
                                {
                                    for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                    {
                                        sp = (Selectedpoint)alSelected[iSelIndex];
                                        if (sp.id == iCurrentSelectPointId)
                                            continue;
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 300)
                                        {
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                pid = sp.id;
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                sp.id = tmpId;
                                                if (!IsSlotTaken(pid, iSelIndex)) pAlarmField[pid] = PointF.Empty;
                                                pAlarmField[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (iFieldSelected == 2)
                    {
                        // The third zone checks only iOperateMode, not iDeviceType. The limit is
                        // 3000 in mode 2 and Program.dLaserZone1Distance in mode 3, and any other
                        // mode moves nothing.
                        if (iOperateMode == 2)
                        {
                            if (dCursorRadius <= 3000 && curId > iRight && curId < iLeft)
                            {
                                pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                // The same clear-then-write order as in the other fields, here on
                                // pProtectZone3.
                                pProtectZone3[iCurrentSelectPointId] = PointF.Empty;
                                pProtectZone3[curId] = pCurrentSelectPoint;
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    if (sp.id == iCurrentSelectPointId)
                                    {
                                        sp.p = pCurrentSelectPoint;
                                        sp.id = curId;
                                        alSelected[iSelIndex] = sp;
                                    }
                                    else
                                    {
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 3000)
                                        {
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                pid = sp.id;
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                sp.id = tmpId;
                                                if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pProtectZone3[pid] = PointF.Empty;
                                                pProtectZone3[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                                iCurrentSelectPointId = curId;
                            }
                            else
                            {
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    if (sp.id == iCurrentSelectPointId)
                                        continue;
                                    if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= 3000)
                                    {
                                        // pid is taken before the slot test here, but it is used
                                        // only once the test passes, so the outcome matches the
                                        // other branches.
                                        pid = sp.id;
                                        tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                        if (tmpId > iRight && tmpId < iLeft)
                                        {
                                            sp.p.X += xOffset;
                                            sp.p.Y += yOffset;
                                            sp.id = tmpId;
                                            if (!IsSlotTaken(pid, iSelIndex)) pProtectZone3[pid] = PointF.Empty;
                                            pProtectZone3[tmpId] = sp.p;
                                            alSelected[iSelIndex] = sp;
                                        }
                                    }
                                }
                            }
                        }
                        else if (iOperateMode == 3)
                        {
                            // Mode 3 edits pProtectZone3 with Program.dLaserZone1Distance as the
                            // limit.
                            if (dCursorRadius <= Program.dLaserZone1Distance && curId > iRight && curId < iLeft)
                            {
                                pCurrentSelectPoint = getPoint(angel, e.X, e.Y);
                                pProtectZone3[iCurrentSelectPointId] = PointF.Empty;
                                pProtectZone3[curId] = pCurrentSelectPoint;
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    if (sp.id == iCurrentSelectPointId)
                                    {
                                        sp.p = pCurrentSelectPoint;
                                        sp.id = curId;
                                        alSelected[iSelIndex] = sp;
                                    }
                                    else
                                    {
                                        if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                        {
                                            tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                            if (tmpId > iRight && tmpId < iLeft)
                                            {
                                                pid = sp.id;
                                                sp.p.X += xOffset;
                                                sp.p.Y += yOffset;
                                                sp.id = tmpId;
                                                if (pid != curId && !IsSlotTaken(pid, iSelIndex)) pProtectZone3[pid] = PointF.Empty;
                                                pProtectZone3[tmpId] = sp.p;
                                                alSelected[iSelIndex] = sp;
                                            }
                                        }
                                    }
                                }
                                iCurrentSelectPointId = curId;
                            }
                            else
                            {
                                for (int iSelIndex = 0; iSelIndex < alSelected.Count; iSelIndex++)
                                {
                                    sp = (Selectedpoint)alSelected[iSelIndex];
                                    if (sp.id == iCurrentSelectPointId)
                                        continue;
                                    if (Math.Sqrt(Math.Pow(sp.p.X + xOffset - iCenterX, 2) + Math.Pow(sp.p.Y + yOffset - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                    {
                                        tmpId = getAngleID(getAngel(sp.p.X + xOffset, sp.p.Y + yOffset));
                                        if (tmpId > iRight && tmpId < iLeft)
                                        {
                                            pid = sp.id;
                                            sp.p.X += xOffset;
                                            sp.p.Y += yOffset;
                                            sp.id = tmpId;
                                            if (!IsSlotTaken(pid, iSelIndex)) pProtectZone3[pid] = PointF.Empty;
                                            pProtectZone3[tmpId] = sp.p;
                                            alSelected[iSelIndex] = sp;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Advancing pMoveStart keeps xOffset and yOffset incremental per event.
                    // Without it, each event would re-apply the whole distance from the start of
                    // the drag to all selected points.
                    pMoveStart.X = e.X;
                    pMoveStart.Y = e.Y;
                }
                else
                {
                    // The width and height come from the anchor corner pSelRectLeft. The origin
                    // is the cursor when the drag goes left or up and the anchor otherwise, so the
                    // rectangle stays normalised with positive size.
                    recSelected.Width = Math.Abs(e.X - pSelRectLeft.X);
                    recSelected.Height = Math.Abs(e.Y - pSelRectLeft.Y);
                    if (e.X < pSelRectLeft.X)
                        recSelected.X = e.X;
                    else
                        recSelected.X = pSelRectLeft.X;
                    if (e.Y < pSelRectLeft.Y)
                        recSelected.Y = e.Y;
                    else
                        recSelected.Y = pSelRectLeft.Y;
                }
                // Repaint after either a point drag or a rectangle change.
                picMain.Invalidate();
            }
            // The line preview runs only with no button pressed and after pStart has been set. It
            // finds the nearest stored point on the far side of the cursor: above cid when cid is
            // past iNoStart, below it otherwise.
            if (iToolType == (int)enumToolType.Line && e.Button == MouseButtons.None)
            {
                if (pStart != PointF.Empty)
                {
                    dAngel = getAngel(e.X, e.Y);
                    int cid = getAngleID(dAngel);
                    // Clamps the cursor slot. Ids from Program.iPointCount up to
                    // 315/dAngleResolution become the last slot, and ids beyond that become 0. If
                    // iPointCount were 271 and dAngleResolution 1, cid 300 would become 270 and
                    // cid 320 would become 0.
                    if (cid >= Program.iPointCount && cid <= (315 / Program.dAngleResolution))
                        cid = Program.iPointCount - 1;
                    if (cid > (315 / Program.dAngleResolution))
                        cid = 0;
                    // Past iNoStart the search walks upward from cid+1 for the first non-empty
                    // slot in the selected field; otherwise it walks downward from cid-1.
                    // iFieldSelected 0 and 1 pick the protection and alarm arrays, and any other
                    // value picks the third zone.
                    if (cid > iNoStart)
                    {
                        // iSlot is declared outside the loops so its final value shows whether a
                        // point was found. It reaches Program.iPointCount only when every slot
                        // above cid is empty.
                        int iSlot;
                        if (iFieldSelected == 0)
                        {
                            iSlot = cid + 1;
                            for (; iSlot < Program.iPointCount; iSlot++)
                            {
                                if (pProtectField[iSlot] != PointF.Empty)
                                {
                                    pNext = pProtectField[iSlot];
                                    iNext = iSlot;
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            iSlot = cid + 1;
                            for (; iSlot < Program.iPointCount; iSlot++)
                            {
                                if (pAlarmField[iSlot] != PointF.Empty)
                                {
                                    pNext = pAlarmField[iSlot];
                                    iNext = iSlot;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            iSlot = cid + 1;
                            for (; iSlot < Program.iPointCount; iSlot++)
                            {
                                if (pProtectZone3[iSlot] != PointF.Empty)
                                {
                                    pNext = pProtectZone3[iSlot];
                                    iNext = iSlot;
                                    break;
                                }
                            }
                        }
                        // No stored point above the cursor: the preview target falls back to the
                        // centre, and iNext -1 marks that no slot was found.
                        if (iSlot == Program.iPointCount)
                        {
                            pNext = new PointF(iCenterX, iCenterY);
                            iNext = -1;
                        }
                    }
                    else
                    {
                        int iSlot;
                        if (iFieldSelected == 0)
                        {
                            iSlot = cid - 1;
                            for (; iSlot >= 0; iSlot--)
                            {
                                if (pProtectField[iSlot] != PointF.Empty)
                                {
                                    pNext = pProtectField[iSlot];
                                    iNext = iSlot;
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            iSlot = cid - 1;
                            for (; iSlot >= 0; iSlot--)
                            {
                                if (pAlarmField[iSlot] != PointF.Empty)
                                {
                                    pNext = pAlarmField[iSlot];
                                    iNext = iSlot;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            iSlot = cid - 1;
                            for (; iSlot >= 0; iSlot--)
                            {
                                if (pProtectZone3[iSlot] != PointF.Empty)
                                {
                                    pNext = pProtectZone3[iSlot];
                                    iNext = iSlot;
                                    break;
                                }
                            }
                        }
                        // The same fallback for the downward search, which ends with iSlot at -1
                        // when every slot below cid is empty.
                        if (iSlot == -1)
                        {
                            pNext = new PointF(iCenterX, iCenterY);
                            iNext = -1;
                        }
                    }
                    // pNow keeps the raw, unsnapped cursor position. A repaint is requested on
                    // every move while a line is in progress.
                    pNow = e.Location;
                    picMain.Invalidate();
                }
            }
            // Pie drags pass the cursor position and the selected field's array to SetPieEnd. An
            // iFieldSelected outside 0 to 2 only repaints.
            if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Pie)
            {
                if (iFieldSelected == 0)
                {
                    SetPieEnd(e.Location, pProtectField);
                }
                else if (iFieldSelected == 1)
                {
                    SetPieEnd(e.Location, pAlarmField);
                }
                else if (iFieldSelected == 2)
                {
                    SetPieEnd(e.Location, pProtectZone3);
                }
                picMain.Invalidate();
            }
            // Freehand strokes add points while the left button is held. If getPoint returns an
            // empty point for the cursor, pStart and pEnd are reset so the next valid position
            // starts a new stroke, and no repaint is requested.
            if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Freehand)
            {
                double dAngel = getAngel(e.X, e.Y);
                PointF point = getPoint(dAngel, e.X, e.Y);
                if (point.IsEmpty)
                {
                    pStart = PointF.Empty;
                    pEnd = PointF.Empty;
                    return;
                }
                // The first point of a stroke is stored directly in the slot for its angle,
                // without InsertFreehandPoint, and the handler returns without repainting.
                if (pStart.IsEmpty)
                {
                    pStart = point;
                    int id = getAngleID(dAngel);
                    if (iFieldSelected == 0)
                        pProtectField[id] = pStart;
                    else if (iFieldSelected == 1)
                        pAlarmField[id] = pStart;
                    else if (iFieldSelected == 2)
                    {
                        pProtectZone3[id] = pStart;
                    }
                    return;
                }
                // Once a segment exists, the previous end becomes the new start, so pStart and
                // pEnd always hold the last two accepted points. Only pEnd is passed to
                // InsertFreehandPoint.
                if (pEnd.IsEmpty)
                {
                    pEnd = point;
                }
                else
                {
                    pStart = pEnd;
                    pEnd = point;
                }
                if (iFieldSelected == 0)
                {
                    InsertFreehandPoint(pEnd, pProtectField);
                }
                else if (iFieldSelected == 1)
                {
                    InsertFreehandPoint(pEnd, pAlarmField);
                }
                else if (iFieldSelected == 2)
                {
                    InsertFreehandPoint(pEnd, pProtectZone3);
                }
                picMain.Invalidate();
            }
            //移动整个板面
            if (e.Button == MouseButtons.Left && iToolType == (int)enumToolType.Move)
            {
                // The first event of a pan only records pMoveStart; later events move everything
                // by the offset since the last event. A PointF at (0,0) compares equal to
                // PointF.Empty, so a start recorded at the top-left pixel counts as unset.
                if (pMoveStart != PointF.Empty)
                {
                    //屏幕中心移动的像素距离
                    float xOffset = e.X - pMoveStart.X;
                    float yOffset = e.Y - pMoveStart.Y;

                    //四个方向判断不超界
                    if (((iCenterX + xOffset) * ps.iGridWidthReal / ps.iGridWidth) > Program.iMaxDistance)
                    {
                        // Each check turns the pixel distance from the shifted centre to one edge
                        // of picMain into real units with iGridWidthReal/iGridWidth, and rejects
                        // the pan if it exceeds Program.iMaxDistance. The checks cover the left
                        // edge here, then the right, bottom and top. With 10 units per 2 px, a
                        // centre 300 px from the left edge is 1500 units away.
                        return;
                    }
                    else if (((-iCenterX - xOffset + picMain.Width) * ps.iGridWidthReal / ps.iGridWidth) > Program.iMaxDistance)
                    {
                        // The same ratio iGridWidthReal/iGridWidth is used for the vertical checks
                        // as well as the horizontal ones.
                        return;
                    }
                    else if (((-iCenterY - yOffset + picMain.Height) * ps.iGridWidthReal / ps.iGridWidth) > Program.iMaxDistance)
                    {
                        return;
                    }
                    else if (((iCenterY + yOffset) * ps.iGridWidthReal / ps.iGridWidth) > Program.iMaxDistance)
                    {
                        return;
                    }

                    //整体各个区域移动
                    iCenterX += xOffset;
                    iCenterY += yOffset;
                    // pMoveStart advances only after all four checks pass, so a rejected event's
                    // offset carries over into the next one.
                    pMoveStart.X = e.X;
                    pMoveStart.Y = e.Y;
                    Selectedpoint sp;
                    // Only non-empty slots are shifted, since shifting an empty slot would turn
                    // PointF.Empty into a real point at the offset. All three fields move together
                    // whatever iFieldSelected is, which keeps them aligned with the moved centre.
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        if (pProtectField[i] != PointF.Empty)
                        {
                            pProtectField[i].X += xOffset;
                            pProtectField[i].Y += yOffset;
                        }
                        if (pAlarmField[i] != PointF.Empty)
                        {
                            pAlarmField[i].X += xOffset;
                            pAlarmField[i].Y += yOffset;
                        }
                        if (pProtectZone3[i] != PointF.Empty)
                        {
                            pProtectZone3[i].X += xOffset;
                            pProtectZone3[i].Y += yOffset;
                        }
                    }
                    // Points held in alCopied shift by the same offset, so they keep their
                    // position relative to the centre.
                    if (alCopied.Count > 0)//整组数据移动
                    {
                        for (int i = 0; i < alCopied.Count; i++)
                        {
                            sp = (Selectedpoint)alCopied[i];
                            sp.p.X += xOffset;
                            sp.p.Y += yOffset;
                            alCopied[i] = sp;
                        }
                    }
                    picMain.Invalidate();
                }
                else
                {
                    // First event of a pan: only the start position is recorded, and nothing
                    // moves.
                    pMoveStart.X = e.X;
                    pMoveStart.Y = e.Y;
                }
            }
        }

        /// <summary>
        /// Clicking the picture box gives it input focus, so keyboard events go to it.
        /// </summary>
        private void picMain_Click(object sender, EventArgs e)
        {
            picMain.Focus();
        }

        //=============================软件整体运行部分=================================
        private bool GetConfiguration(ProjectSerialize ps)
        {
            // Copies the operating mode and device type from ps, shows the device description,
            // sets the mode radio buttons and derives dScale. If any step throws, a message box is
            // shown and false is returned.
            try
            {
                bool ret = false;
                iOperateMode = ps.iOperateMode;

                iDeviceType = ps.iDeviceType;

                treeView.ExpandAll();

                // Only device types 170 and 58 have descriptions. Any other value leaves the
                // previous strings in place, and the labels below show them.
                switch (ps.iDeviceType)
                {

                    case 170:
                        strCurDevName = "设备名称：LS型激光雷达";
                        strCurDevType = "当前设备类型：LS-1027";
                        strCurDevDescription = "当前设备描述：实现半径10米、16区域组、角度270度二维区域防护";

                        break;

                    case 58:

                        strCurDevName = "设备名称：LS型LED雷达";
                        strCurDevType = "当前设备类型：LSPD-LED";
                        strCurDevDescription = "当前设备描述：实现半径4米、16区域组、角度270度二维区域防护";
                        break;
                    default:
                        break;
                }

                label6.Text = strCurDevName;
                label7.Text = strCurDevType;
                label15.Text = strCurDevDescription;
                // Modes 1, 2 and 3 check rbOperateMode2, 3 and 4. Mode 0 unchecks all three.
                rbOperateMode2.Checked = iOperateMode == 1;
                rbOperateMode3.Checked = iOperateMode == 2;
                rbOperateMode4.Checked = iOperateMode == 3;

                //按实际尺寸缩放
                dScale = ((double)ps.iGridWidthReal) * 100 / ((double)ps.iGridWidth);

                // dScale, set just above, is real units per pixel times 100: iGridWidthReal 50
                // over iGridWidth 25 gives 200, and the mouse code multiplies pixel distances by
                // dScale/100. The division is done in double, so an iGridWidth of 0 gives Infinity
                // instead of an exception, and the catch below does not see it.
                return ret;
            }
            catch (Exception)
            {
                MessageBox.Show("系统配置错误！");
                return false;
            }
        }

        /// <summary>
        /// Copies strDeviceName into the group box caption, so the string must be set before this
        /// is called.
        /// </summary>
        private void ChangeDeviceName()
        {
            gbDeviceName.Text = strDeviceName;
        }

        //=============================子对话框=============================
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Selects the tree node whose trimmed text matches the selected tab's title. The
            // search covers the root's children, then the children of its first child, then those
            // of its second child. Each loop stops at its own first match, but a later loop that
            // also matches overwrites SelectedNode. treeView.Nodes[0] must have at least two
            // children, or the indexing throws.
            foreach (TreeNode tn in this.treeView.Nodes[0].Nodes)
            {
                if (tn.Text.Trim() == e.TabPage.Text.Trim())
                {
                    this.treeView.SelectedNode = tn;
                    break;
                }
            }
            foreach (TreeNode tn in this.treeView.Nodes[0].Nodes[0].Nodes)
            {
                if (tn.Text.Trim() == e.TabPage.Text.Trim())
                {
                    this.treeView.SelectedNode = tn;
                    break;
                }
            }
            foreach (TreeNode tn in this.treeView.Nodes[0].Nodes[1].Nodes)
            {
                if (tn.Text.Trim() == e.TabPage.Text.Trim())
                {
                    this.treeView.SelectedNode = tn;
                    break;
                }
            }
        }

        /// <summary>
        /// When bSaved is false, the user is asked to confirm leaving without saving. Any answer
        /// other than OK sets e.Cancel and keeps the form open, and a saved state closes with no
        /// prompt.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!bSaved)
            {
                if (MessageBox.Show(this, @"当前编辑没有保存，是否不保存退出！", "警告！", MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
