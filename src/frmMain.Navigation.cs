/*
 * Draws a scaled preview of a stored field set, and handles panning, zooming, selection marks and
 * toolbar states for frmMain's main view. The main view keeps three screen-space point arrays
 * (pProtectField, pAlarmField, pProtectZone3). RebuildPoints builds them from the physical zones
 * of fsCurrent, and the zoom and setup handlers call it. The four arrow handlers instead shift
 * those arrays in place, together with ps.iX0 or ps.iY0, the centre, the copied points and the
 * line tool's anchors. After a change, the handlers call picMain.Invalidate so the paint code
 * redraws from the updated arrays. InitTools maps the tool types, display modes and the two
 * communication mode numbers onto cursors and onto the enabled state and captions of toolbar
 * items.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO.Ports;

namespace LaserProtect
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class frmMain : Form
#pragma warning restore IDE1006 // Naming Styles
    {
        #region draw preview
        /// <summary>
        /// Paints the field set at index iCur of ps.alFieldSets into g as a thumbnail whose sensor
        /// origin is the pixel (iCtx, iCty). It picks a scale dRadio that makes the zones' bounding
        /// box fit. It then splits each zone's points into up to two polygons closed through the
        /// origin and fills them semi-transparently, with colours chosen by iOperateMode.
        /// </summary>
        private void DrawPreview(Graphics g, double dS, int iCur, int iCtx, int iCty)
        {
            try
            {
#pragma warning disable IDE1006 // Naming Styles
                // Throws if iCur is outside ps.alFieldSets or the item is not a FieldSet; the
                // catch at the end reports it.
                FieldSet fsCurrentSub = (FieldSet)ps.alFieldSets[iCur];
#pragma warning restore IDE1006 // Naming Styles
                PointF[] pPreAlarm = null;
                System.Drawing.Color cl;
                // Bounding box in physical coordinates of all non-empty points of the three zones.
                // Top is the smallest Y and Bottom the largest, and the box is RectangleF.Empty
                // when every point is empty.
                RectangleF recFiled = GetMaxRectangle(fsCurrentSub.pfProtectZone1, fsCurrentSub.pfProtectZone2, fsCurrentSub.pfProtectZone3);
                // The origin sits at iCtx horizontally, so the side farther from zero sets the
                // width; for Left -2500 and Right 1800 the value is 2500.
                double dMaxWidth = Math.Abs(recFiled.Left) > Math.Abs(recFiled.Right) ? Math.Abs(recFiled.Left) : Math.Abs(recFiled.Right);
                // Sets the preview scale from the widest horizontal extent of the three zones:
                // physical units per screen pixel, times 100. For example, a 3000 extent with iCtx
                // - 20 = 150 gives dRadio = 2000.
                double dRadio = dMaxWidth * 100.0 / (iCtx - 20);
                // Each branch only ever raises dRadio, so the final scale is the largest ratio any
                // direction needs and the whole box fits. Here the box lies at or below Y = 0, so
                // only Top matters; for Top -900, 900 * 100 / 18 = 5000 replaces any smaller
                // dRadio.
                if (recFiled.Bottom <= 0 && recFiled.Top < 0)
                {
                    // The Top extent must fit in the 18 pixels below the origin, the Bottom
                    // extent in the iCty - 5 pixels above it.
                    if (dRadio < (Math.Abs(recFiled.Top) * 100 / 18))
                        dRadio = (Math.Abs(recFiled.Top) * 100 / 18);
                }
                else if (recFiled.Bottom > 0 && recFiled.Top >= 0)
                {
                    // Box lies at or above Y = 0, so only Bottom limits the scale; for Bottom 2000
                    // and iCty 105, 2000 * 100 / 100 = 2000.
                    if (dRadio < (Math.Abs(recFiled.Bottom) * 100 / (iCty - 5)))
                        dRadio = Math.Abs(recFiled.Bottom) * 100 / (iCty - 5);
                }
                else
                {
                    // Box straddles Y = 0, so the Bottom limit and then the Top limit are both
                    // applied.
                    if (dRadio < (Math.Abs(recFiled.Bottom) * 100 / (iCty - 5)))
                        dRadio = Math.Abs(recFiled.Bottom) * 100 / (iCty - 5);
                    if (dRadio < (Math.Abs(recFiled.Top) * 100 / 18))
                        dRadio = Math.Abs(recFiled.Top) * 100 / 18;
                }
                
                // Two lists per zone: the first run of points, then the points after a large index
                // gap. Zone 1 uses alPointsProtect then alPointsNonZone3, zone 2 uses
                // alPointsAlarm then alPointsIn, and zone 3 uses alPointsZone3 then alPointsOut.
                ArrayList alPointsOut = new ArrayList();
                ArrayList alPointsAlarm = new ArrayList();
                ArrayList alPointsProtect = new ArrayList();
                ArrayList alPointsIn = new ArrayList();
                ArrayList alPointsZone3 = new ArrayList();
                ArrayList alPointsNonZone3 = new ArrayList();

                // Every list starts with the origin pixel, so each polygon is closed through the
                // sensor origin, and a list holding only this point has a count of 1.
                alPointsOut.Add(new PointF(iCtx, iCty));
                alPointsAlarm.Add(new PointF(iCtx, iCty));
                alPointsProtect.Add(new PointF(iCtx, iCty));
                alPointsIn.Add(new PointF(iCtx, iCty));
                alPointsZone3.Add(new PointF(iCtx, iCty));
                alPointsNonZone3.Add(new PointF(iCtx, iCty));

                // Index of the last point added to each zone's first list; it stays -1 until the
                // zone's first non-empty point is seen.
                int iProtectIndex = -1;
                int iAlarmIndex = -1;
                int iZone3Index = -1;
                // Set once a zone shows a gap; from then on, all of that zone's remaining points
                // go to its second list.
                bool bProtectStart = false;
                bool bAlarmStart = false;
                bool bZone3Start = false;

                // Reads every slot of the three zone arrays, which must each hold at least
                // Program.iPointCount entries.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    // A non-empty point joins the first list while it lies fewer than 180.0 /
                    // Program.dAngleResolution indices after the previous one; the first point at
                    // or beyond that distance starts the second list. For a resolution of 0.5 the
                    // limit is 360, so points at indices 10 and 365 stay together (gap 355) while
                    // 10 and 375 split (gap 365). Points with both coordinates zero count as empty
                    // and are skipped.
                    if (!fsCurrentSub.pfProtectZone1[i].IsEmpty)//两个区
                    {
                        if (!bProtectStart)
                        {
                            if (iProtectIndex == -1 || i - iProtectIndex < (180.0 / Program.dAngleResolution))
                            {
                                iProtectIndex = i;
                                alPointsProtect.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone1[i], dRadio, iCtx, iCty));
                            }
                            else
                            {
                                bProtectStart = true;
                                alPointsNonZone3.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone1[i], dRadio, iCtx, iCty));
                            }
                        }
                        else
                        {
                            alPointsNonZone3.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone1[i], dRadio, iCtx, iCty));
                        }
                    }
                    // Zone 2 follows the same gap rule, filling alPointsAlarm and then alPointsIn.
                    if (!fsCurrentSub.pfProtectZone2[i].IsEmpty)
                    {
                        if (!bAlarmStart)
                        {
                            if (iAlarmIndex == -1 || i - iAlarmIndex < (180.0 / Program.dAngleResolution))
                            {
                                iAlarmIndex = i;
                                alPointsAlarm.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone2[i], dRadio, iCtx, iCty));
                            }
                            else
                            {
                                bAlarmStart = true;
                                alPointsIn.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone2[i], dRadio, iCtx, iCty));
                            }
                        }
                        else
                        {
                            alPointsIn.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone2[i], dRadio, iCtx, iCty));
                        }
                    }

                    // Zone 3 follows the same gap rule, filling alPointsZone3 and then
                    // alPointsOut.
                    if (!fsCurrentSub.pfProtectZone3[i].IsEmpty)//三个区
                    {
                        if (!bZone3Start)
                        {
                            if (iZone3Index == -1 || i - iZone3Index < (180.0 / Program.dAngleResolution))
                            {
                                iZone3Index = i;
                                alPointsZone3.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone3[i], dRadio, iCtx, iCty));
                            }
                            else
                            {
                                bZone3Start = true;
                                alPointsOut.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone3[i], dRadio, iCtx, iCty));
                            }
                        }
                        else
                        {
                            alPointsOut.Add(PhysicsToScreen(fsCurrentSub.pfProtectZone3[i], dRadio, iCtx, iCty));
                        }
                    }
                }

                // Each count includes the seeded origin point.
                int iAlarmCount = alPointsAlarm.Count;
                int iProtectCount = alPointsProtect.Count;
                int iZone3Count = alPointsZone3.Count;
                int iNonZone3Count = alPointsNonZone3.Count;
                int iInCount = alPointsIn.Count;
                int iOutCount = alPointsOut.Count;

                // DrawPolygon and FillPolygon take PointF arrays, so each ArrayList is unboxed
                // into an array of its own.
                pPreAlarm = new PointF[iAlarmCount];
                PointF[] pPreProtect = new PointF[iProtectCount];
                PointF[] pPreZone3 = new PointF[iZone3Count];
                PointF[] pPreNonZone3 = new PointF[iNonZone3Count];
                PointF[] pPreIn = new PointF[iInCount];
                PointF[] pPreOut = new PointF[iOutCount];

                for (int i = 0; i < iAlarmCount; i++)
                {
                    pPreAlarm[i] = (PointF)alPointsAlarm[i];
                }
                for (int i = 0; i < iNonZone3Count; i++)
                {
                    pPreNonZone3[i] = (PointF)alPointsNonZone3[i];
                }
                for (int i = 0; i < iProtectCount; i++)
                {
                    pPreProtect[i] = (PointF)alPointsProtect[i];
                }
                for (int i = 0; i < iInCount; i++)
                {
                    pPreIn[i] = (PointF)alPointsIn[i];
                }
                for (int i = 0; i < iZone3Count; i++)
                {
                    pPreZone3[i] = (PointF)alPointsZone3[i];
                }
                for (int i = 0; i < iOutCount; i++)
                {
                    pPreOut[i] = (PointF)alPointsOut[i];
                }


                // A count above 1 means the list holds at least one zone point besides the origin.
                // Zone 3 is painted only when iOperateMode is 2 (yellow) or 3 (dark red); in other
                // modes it is not drawn.
                if (iZone3Count > 1)
                {
                    if (iOperateMode == 2)
                    {
                        g.DrawPolygon(Pens.DarkGray, pPreZone3);
                        // The smoothing mode is set after the outline, so the first outline in a
                        // call uses whatever mode g already had. The setting then stays on g for
                        // every later draw, including the caller's.
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        // Alpha 128 makes the fill half transparent, so earlier drawing shows
                        // through it.
                        cl = Color.FromArgb(128, Color.Yellow);
                        SolidBrush brush = new SolidBrush(cl);
                        g.FillPolygon(brush, pPreZone3);
                        brush.Dispose();
                    }
                    else if (iOperateMode == 3)
                    {
                        g.DrawPolygon(Pens.DarkGray, pPreZone3);
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        cl = Color.FromArgb(128, Color.DarkRed);
                        SolidBrush brush = new SolidBrush(cl);
                        g.FillPolygon(brush, pPreZone3);
                        brush.Dispose();
                    }
                }
                
                // Second part of zone 3, painted under the same mode rule and colours.
                if (iOutCount > 1)
                {
                    if (iOperateMode == 2)
                    {
                        g.DrawPolygon(Pens.DarkGray, pPreOut);
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        cl = Color.FromArgb(128, Color.Yellow);
                        SolidBrush brush = new SolidBrush(cl);
                        g.FillPolygon(brush, pPreOut);
                        brush.Dispose();
                    }
                    else if (iOperateMode == 3)
                    {
                        g.DrawPolygon(Pens.DarkGray, pPreOut);
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        cl = Color.FromArgb(128, Color.DarkRed);
                        SolidBrush brush = new SolidBrush(cl);
                        g.FillPolygon(brush, pPreOut);
                        brush.Dispose();
                    }
                }

                // Zone 2 is drawn after zone 3, and zone 1 comes last, so where fills overlap the
                // later ones tint over the earlier ones.
                if (iAlarmCount > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, pPreAlarm);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // Dark orange in modes 0 and 2, dark red in every other mode.
                    if (iOperateMode == 0 || iOperateMode == 2)
                        cl = Color.FromArgb(128, Color.DarkOrange);
                    else
                        cl = Color.FromArgb(128, Color.DarkRed);
                    SolidBrush brush = new SolidBrush(cl);
                    g.FillPolygon(brush, pPreAlarm);
                    brush.Dispose();
                }

                // Second part of zone 2, coloured by the same rule.
                if (iInCount > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, pPreIn);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    if(iOperateMode==0 || iOperateMode == 2)
                        cl = Color.FromArgb(128, Color.DarkOrange);
                    else
                        cl = Color.FromArgb(128, Color.DarkRed);
                    SolidBrush brush = new SolidBrush(cl);
                    g.FillPolygon(brush, pPreIn);
                    brush.Dispose();
                }

                // Both parts of zone 1 are always filled dark red, whatever iOperateMode is.
                if (iProtectCount > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, pPreProtect);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    cl = Color.FromArgb(128, Color.DarkRed);
                    SolidBrush brush = new SolidBrush(cl);
                    g.FillPolygon(brush, pPreProtect);
                    brush.Dispose();
                }
                if (iNonZone3Count > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, pPreNonZone3);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    cl = Color.FromArgb(128, Color.DarkRed);
                    SolidBrush brush = new SolidBrush(cl);
                    g.FillPolygon(brush, pPreNonZone3);
                    brush.Dispose();
                }
            }
            catch (Exception)
            {
                // Any failure, such as a bad iCur or zone arrays shorter than Program.iPointCount,
                // stops the drawing where it happened; polygons already painted stay on g.
                MessageBox.Show("绘制缩略图错误！");
            }
        }

        /// <summary>
        /// 三个防护区所有非空点的外接矩形（物理坐标）；没有点时返回空矩形。
        /// </summary>
        private RectangleF GetMaxRectangle(PointF[] pZone1, PointF[] pZone2, PointF[] pZone3)
        {
            // The start values are the opposite extremes, so the first non-empty point sets all
            // four bounds.
            float fLeft = float.MaxValue, fTop = float.MaxValue, fRight = float.MinValue, fBottom = float.MinValue;
            foreach (PointF[] pts in new PointF[][] { pZone1, pZone2, pZone3 })
            {
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    // PointF.IsEmpty is true when X and Y are both 0, so a point exactly at the
                    // physical origin is treated as absent.
                    if (pts[i].IsEmpty) continue;
                    fLeft = Math.Min(fLeft, pts[i].X);
                    fRight = Math.Max(fRight, pts[i].X);
                    fTop = Math.Min(fTop, pts[i].Y);
                    fBottom = Math.Max(fBottom, pts[i].Y);
                }
            }
            // fLeft can only exceed fRight when no point was read; the result is then an all-zero
            // rectangle.
            if (fLeft > fRight) return RectangleF.Empty;
            return RectangleF.FromLTRB(fLeft, fTop, fRight, fBottom);
        }
        #endregion

        #region adjust picbox

        /// <summary>
        /// Pans the view so the content moves up one grid cell, revealing what lies below, but
        /// never past -Program.iMaxDistance. The same shift goes into the offset, the centre and
        /// every cached screen point, so they stay aligned without a rebuild.
        /// </summary>
        private void btUp_Click(object sender, EventArgs e)
        {
            // Selection marks hold screen positions that are not shifted here, so they are
            // dropped.
            alSelected.Clear();
            // Probes one grid cell below picMain's bottom edge, the place that would scroll into
            // view; only its Y is used.
            PointF pProbe = new PointF(10, picMain.Height + ps.iGridWidth);
            double dShift;
            //锁死滚动范围
            if (Math.Abs(ScreenToPhysics(pProbe).Y) > Program.iMaxDistance)
            {
                //系统坐标转为屏幕坐标不随放大倍数而变
                PointF pLimit = new PointF(10, -Program.iMaxDistance);
                // Screen position of the lower limit, -Program.iMaxDistance.
                PointF pLimitScreen = PhysicsToScreen(pLimit);
                // This shift puts the limit's screen Y at picMain.Height, the bottom edge. If the
                // limit is already above that edge (pLimitScreen.Y < picMain.Height), dShift is
                // positive and pulls the content back down.
                dShift = picMain.Height - pLimitScreen.Y;
            }
            else
            {
                // Normal step: content moves up by ps.iGridWidth pixels.
                dShift = -ps.iGridWidth;
            }

            // ps.iY0 takes the shift truncated to an integer, while iCenterY and the points take
            // the float value.
            ps.iY0 += (int)dShift;
            iCenterY += (float)dShift;

            for (int i = 0; i < Program.iPointCount; i++)
            {
                // Empty entries mark absent points and stay at (0,0), so they remain recognisable
                // as absent.
                if (!pAlarmField[i].IsEmpty) pAlarmField[i].Y += (float)dShift;
                if (!pProtectField[i].IsEmpty) pProtectField[i].Y += (float)dShift;
                if (!pProtectZone3[i].IsEmpty) pProtectZone3[i].Y += (float)dShift;
            }
            if (alCopied.Count > 0)
            {
                Selectedpoint temp;
                for (int i = 0; i < alCopied.Count; i++)
                {
                    // Each item is read, changed and stored back. If Selectedpoint is a value
                    // type, the cast yields a copy, so the write-back is what updates the list.
                    temp = (Selectedpoint)alCopied[i];
                    {
                        temp.p.Y += (float)dShift;
                        alCopied[i] = temp;
                    }
                }
            }
            // The anchors of a line begun with the Line tool move with the content they were
            // placed on.
            if (iToolType == (int)enumToolType.Line && !pStart.IsEmpty)
            {
                pStart.Y += (float)dShift;
                pNext.Y += (float)dShift;
            }
            // Requests a repaint from the shifted points.
            picMain.Invalidate();
        }

        /// <summary>
        /// Mirror of btUp_Click: content moves down one cell to reveal what lies above, clamped so
        /// the view does not pass +Program.iMaxDistance.
        /// </summary>
        private void btDown_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            // Probes one grid cell above picMain's top edge; only its Y is used.
            PointF pProbe = new PointF(10, -ps.iGridWidth);

            double dShift;
            //锁死滚动范围
            if (Math.Abs(ScreenToPhysics(pProbe).Y) > Program.iMaxDistance)
            {
                //系统坐标转为屏幕坐标不随放大倍数而变
                PointF pLimit = new PointF(10, Program.iMaxDistance);
                PointF pLimitScreen = PhysicsToScreen(pLimit);
                // This shift brings the limit's screen Y to 0, the top edge.
                dShift = -pLimitScreen.Y;
            }
            else
            {
                // Normal step: content moves down by ps.iGridWidth pixels.
                dShift = ps.iGridWidth;
            }

            ps.iY0 += (int)dShift;
            iCenterY += (float)dShift;
            for (int i = 0; i < Program.iPointCount; i++)
            {
                if (!pAlarmField[i].IsEmpty) pAlarmField[i].Y += (float)dShift;
                if (!pProtectField[i].IsEmpty) pProtectField[i].Y += (float)dShift;
                if (!pProtectZone3[i].IsEmpty) pProtectZone3[i].Y += (float)dShift;
            }
            if (alCopied.Count > 0)
            {
                Selectedpoint temp;
                for (int i = 0; i < alCopied.Count; i++)
                {
                    temp = (Selectedpoint)alCopied[i];
                    {
                        temp.p.Y += (float)dShift;
                        alCopied[i] = temp;
                    }
                }
            }
            if (iToolType == (int)enumToolType.Line && !pStart.IsEmpty)
            {
                pStart.Y += (float)dShift;
                pNext.Y += (float)dShift;
            }
            // Refreshes pProtectAll and pAlarmAll through GetAllPoints from the shifted zone 1 and
            // zone 2 screen arrays.
            pProtectAll = GetAllPoints(pProtectField);
            pAlarmAll = GetAllPoints(pAlarmField);
            picMain.Invalidate();
        }

        /// <summary>
        /// Moves content right one cell to reveal what lies left of the view, clamped at
        /// -Program.iMaxDistance in X. The same shift is applied to ps.iX0, iCenterX and all cached
        /// screen points.
        /// </summary>
        private void btRight_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            // Probes one grid cell left of picMain's left edge; only its X is used.
            PointF pProbe = new PointF(-ps.iGridWidth, 10);
            double dShift;
            if (Math.Abs(ScreenToPhysics(pProbe).X) > Program.iMaxDistance)
            {
                PointF pLimit = new PointF(-Program.iMaxDistance, 10);
                PointF pLimitScreen = PhysicsToScreen(pLimit);
                // This shift brings the limit's screen X to 0, the left edge.
                dShift = -pLimitScreen.X;
            }
            else
            {
                // Normal step: content moves right by ps.iGridWidth pixels.
                dShift = ps.iGridWidth;
            }

            ps.iX0 += (int)dShift;
            iCenterX += (float)dShift;
            for (int i = 0; i < Program.iPointCount; i++)
            {
                if (!pAlarmField[i].IsEmpty) pAlarmField[i].X += (float)dShift;
                if (!pProtectField[i].IsEmpty) pProtectField[i].X += (float)dShift;
                if (!pProtectZone3[i].IsEmpty) pProtectZone3[i].X += (float)dShift;
            }
            if (alCopied.Count > 0)
            {
                Selectedpoint temp;
                for (int i = 0; i < alCopied.Count; i++)
                {
                    temp = (Selectedpoint)alCopied[i];
                    {
                        temp.p.X += (float)dShift;
                        alCopied[i] = temp;
                    }
                }
            }
            if (iToolType == (int)enumToolType.Line && !pStart.IsEmpty)
            {
                pStart.X += (float)dShift;
                pNext.X += (float)dShift;
            }
            picMain.Invalidate();
        }

        /// <summary>
        /// Moves content left one cell to reveal what lies right of the view, clamped at
        /// +Program.iMaxDistance in X.
        /// </summary>
        private void btLeft_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            // Probes one grid cell past picMain's right edge.
            PointF pProbe = new PointF(picMain.Width + ps.iGridWidth, 10);

            double dShift;
            if (Math.Abs(ScreenToPhysics(pProbe).X) > Program.iMaxDistance)
            {
                PointF pLimit = new PointF(Program.iMaxDistance, 10);
                PointF pLimitScreen = PhysicsToScreen(pLimit);
                // This shift brings the limit's screen X to picMain.Width, the right edge.
                dShift = picMain.Width - pLimitScreen.X;
            }
            else
            {
                dShift = -ps.iGridWidth;
            }

            // Same bookkeeping as the other arrow handlers, on the X axis.
            ps.iX0 += (int)dShift;
            iCenterX += (float)dShift;
            for (int i = 0; i < Program.iPointCount; i++)
            {
                if (!pAlarmField[i].IsEmpty) pAlarmField[i].X += (float)dShift;
                if (!pProtectField[i].IsEmpty) pProtectField[i].X += (float)dShift;
                if (!pProtectZone3[i].IsEmpty) pProtectZone3[i].X += (float)dShift;
            }
            if (alCopied.Count > 0)
            {
                Selectedpoint temp;
                for (int i = 0; i < alCopied.Count; i++)
                {
                    temp = (Selectedpoint)alCopied[i];
                    {
                        temp.p.X += (float)dShift;
                        alCopied[i] = temp;
                    }
                }
            }
            if (iToolType == (int)enumToolType.Line && !pStart.IsEmpty)
            {
                pStart.X += (float)dShift;
                pNext.X += (float)dShift;
            }
            picMain.Invalidate();
        }

        /// <summary>
        /// Recomputes the screen centre from picMain's size and ps.iX0 and ps.iY0, then moves the
        /// cached zone points by the change, so they follow a new offset or a resized picture
        /// without a rebuild.
        /// </summary>
        private void CenterChanged()
        {
            try
            {
                // The deltas must be taken before iCenterX and iCenterY are overwritten.
                // picMain.Width / 2 is integer division; for Width 800, iX0 30 and an old iCenterX
                // of 400, dx = 430 - 400 = 30.
                float dx = picMain.Width / 2 + ps.iX0 - iCenterX, dy = picMain.Height - ps.iY0 - iCenterY;
                // The centre sits at the middle of picMain shifted by ps.iX0 horizontally, and
                // ps.iY0 pixels up from the bottom edge.
                iCenterX = picMain.Width / 2 + ps.iX0;  //中心点X坐标
                iCenterY = picMain.Height - ps.iY0;     //中心点Y坐标
                // Moves the cached points of all three zones by the same step as the centre.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    if (!pAlarmField[i].IsEmpty)
                    {
                        pAlarmField[i].X += dx;
                        pAlarmField[i].Y += dy;
                    }
                    if (!pProtectField[i].IsEmpty)
                    {
                        pProtectField[i].X += dx;
                        pProtectField[i].Y += dy;
                    }
                    if (!pProtectZone3[i].IsEmpty)
                    {
                        pProtectZone3[i].X += dx;
                        pProtectZone3[i].Y += dy;
                    }
                }
                picMain.Invalidate();
            }
            catch (Exception)
            {
                // On failure the points may be only partly moved; the message is shown and no
                // repaint is requested.
                System.Windows.Forms.MessageBox.Show("中心点偏移计算错误");
            }
        }
        #endregion

        /// <summary>
        /// Zooms in by halving the physical length of one grid cell.
        /// </summary>
        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            ps.iGridWidthReal /= 2;
            // Integer halving followed by rounding down to a multiple of 5: 75 becomes 37, then
            // 35. The floor of 5 stops the cell from shrinking further.
            ps.iGridWidthReal = ps.iGridWidthReal / 5 * 5;  //向下取整，方便放大时取到整数
            if (ps.iGridWidthReal < 5)
                ps.iGridWidthReal = 5;
            // Physical units per pixel, times 100; a cell of 35 units over 50 pixels gives 3500 /
            // 50 = 70. RebuildPoints recomputes the same value.
            dScale = ps.iGridWidthReal * 100 / ps.iGridWidth;
            // Screen points depend on the scale, so they are rebuilt from physical coordinates
            // rather than shifted.
            RebuildPoints();
            picMain.Invalidate();
        }

        /// <summary>
        /// Zooms out by doubling the cell's physical length, capped at 1000; for example, 600
        /// doubles to 1200 and is clipped to 1000.
        /// </summary>
        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            ps.iGridWidthReal *= 2;
            if (ps.iGridWidthReal > 1000)
                ps.iGridWidthReal = 1000;
            dScale = ps.iGridWidthReal * 100 / ps.iGridWidth;
            RebuildPoints();
            picMain.Invalidate();
        }

        /// <summary>
        /// Switches to the Move tool; InitTools then gives picMain the hand cursor.
        /// </summary>
        private void tsbMove_Click(object sender, EventArgs e)
        {
            iToolType = (int)enumToolType.Move;
            InitTools();
            picMain.Invalidate();
        }

        /// <summary>
        /// Opens the setup dialog with the current rotation. Only on OK does it store the new
        /// rotation, reset the zero point and rebuild the screen points; the view is repainted
        /// either way.
        /// </summary>
        private void tsbSetting_Click(object sender, EventArgs e)
        {
            frmSetup dlg = new frmSetup(iRotateAngle);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                iRotateAngle = dlg.iRotation;
                ResetZeroPoint();
                // The zones' screen points follow the new rotation and zero point.
                RebuildPoints();
            }
            picMain.Invalidate();
        }

        /// <summary>
        /// Allocates fresh screen arrays of Program.iPointCount entries, mapping fsCurrent's zone 1
        /// to pProtectField, zone 2 to pAlarmField and zone 3 to pProtectZone3. It does not
        /// repaint; callers invalidate picMain afterwards. Selections are cleared because their
        /// stored screen positions no longer match.
        /// </summary>
        private void RebuildPoints()
        {
            //捕捉ToolStrip2的变化
            this.alSelected.Clear();

            // Same formula as in the zoom handlers, so the mapping below uses the current grid
            // setting.
            dScale = ps.iGridWidthReal * 100 / ps.iGridWidth;//缩放比例
            pAlarmField = new PointF[Program.iPointCount];
            pProtectField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            for (int i = 0; i < Program.iPointCount; i++)
            {
                //近场围栏
                pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
                pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
            }
        }

        /// <summary>
        /// Outlines the selection rectangle recSelected with a 1-pixel dashed blue pen; drawing
        /// errors are ignored so painting can continue.
        /// </summary>
        private void DrawSelectedRectangle(Graphics g)
        {
            try
            {
                Pen myPen = new Pen(Color.Blue, 1);
                myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawRectangle(myPen, recSelected.X, recSelected.Y, recSelected.Width, recSelected.Height);
                myPen.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks each entry of alSelected with a green square of side 6 centred on its stored
        /// screen position.
        /// </summary>
        private void DrawSelectedPoints(Graphics g)
        {
            try
            {
                for (int i = 0; i < alSelected.Count; i++)
                {
                    Selectedpoint temp = (Selectedpoint)alSelected[i];
                    PointF p = temp.p;
                    // For a point at (100, 50) the square spans 97 to 103 by 47 to 53.
                    RectangleF r = new RectangleF(p.X - 3, p.Y - 3, 6, 6);//以当前Point为圆心，画点区分
                    using (Pen pen = new Pen(Color.Green, 3)) g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends to alSelected every point of pts whose screen position lies inside recSelected,
        /// edges included, recording its index as id. alSelected is not cleared first, so calls for
        /// several arrays accumulate, and the return value is the total count rather than the
        /// number added by this call.
        /// </summary>
        private int GetSelectedPoints(PointF[] pts)
        {
            try
            {
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    if ((pts[i].X >= recSelected.Left && pts[i].X <= recSelected.Right) &&
                            (pts[i].Y >= recSelected.Top && pts[i].Y <= recSelected.Bottom))
                    {
                        Selectedpoint temp = new Selectedpoint();
                        temp.id = i;
                        temp.p = pts[i];
                        alSelected.Add(temp);
                    }
                }
                return alSelected.Count;
            }
            catch (Exception)
            {
                // If pts has fewer than Program.iPointCount entries the loop throws; entries added
                // before that stay in alSelected while 0 is returned.
                return 0;
            }
        }

        /// <summary>
        /// Syncs the toolbar with the form's mode fields. The tool types set the cursors, the
        /// coordinate and scan-draw modes set check states, and the front and main communication
        /// modes set enabled states and captions. A mode value outside the handled range leaves the
        /// related controls as they were.
        /// </summary>
        private void InitTools()
        {
            try
            {
                #region 激光测距仪指针方式
                // Hand cursor only for the Move tool; picMain and picMainFront are set
                // independently from their own tool types.
                if (iToolType == (int)enumToolType.Move)
                {
                    picMain.Cursor = System.Windows.Forms.Cursors.Hand;
                }
                else
                {
                    picMain.Cursor = System.Windows.Forms.Cursors.Arrow;
                }

                if (iToolTypeFront == (int)enumToolType.Move)
                {
                    picMainFront.Cursor = System.Windows.Forms.Cursors.Hand;
                }
                else
                {
                    picMainFront.Cursor = System.Windows.Forms.Cursors.Arrow;
                }
                #endregion

                // Checked only for mode 0; any other value unchecks it.
                if (iCoordinateMode == 0)//直角坐标
                {
                    tsbCoordinateMode.Checked = true;
                }
                else
                {
                    tsbCoordinateMode.Checked = false;
                }

                #region 区域设置模式
                // Same rule for the scan-draw mode.
                if (iScanDrawMode == 0)
                {
                    tsbScanDrawMode.Checked = true;
                }
                else
                {
                    tsbScanDrawMode.Checked = false;
                }
                #endregion

                #region 正面通讯模式
                // Front modes 0 and 1 set identical states: only connecting is possible, and the
                // scan caption returns to its start text.
                if (iCommunictionModeFront == 0)//未连接
                {
                    tsbConnectFront.Enabled = true;
                    tsbDisconnectFront.Enabled = false;
                    tspScanContourFront.Enabled = false;
                    tsbReadAngle.Enabled = false;
                    tsbRecoverDefaultAngle.Enabled = false;
                    tsbClear94.Enabled = false;
                    tspScanContourFront.Text = "开始扫描";
                    tsbAngleLeftFront.Enabled = false;
                    tsbAngleRightFront.Enabled = false;
                }
                else if (iCommunictionModeFront == 1)//获取设备信息
                {
                    tsbConnectFront.Enabled = true;
                    tsbDisconnectFront.Enabled = false;
                    tspScanContourFront.Enabled = false;
                    tsbReadAngle.Enabled = false;
                    tsbRecoverDefaultAngle.Enabled = false;
                    tsbClear94.Enabled = false;
                    tspScanContourFront.Text = "开始扫描";
                    tsbAngleLeftFront.Enabled = false;
                    tsbAngleRightFront.Enabled = false;
                }
                else if (iCommunictionModeFront == 2)//通讯连接成功
                {
                    tsbConnectFront.Enabled = false;
                    tsbDisconnectFront.Enabled = true;
                    tspScanContourFront.Enabled = true;
                    tsbReadAngle.Enabled = true;
                    tsbRecoverDefaultAngle.Enabled = true;
                    tsbClear94.Enabled = true;
                    tspScanContourFront.Text = "开始扫描";
                    tsbAngleLeftFront.Enabled = true;
                    tsbAngleRightFront.Enabled = true;
                }
                else if (iCommunictionModeFront == 3)
                {
                    // Front mode 3 keeps the scan button enabled with its stop caption and the
                    // angle buttons usable. Connecting, disconnecting and the read, restore and
                    // clear buttons are all off.
                    tsbConnectFront.Enabled = false;
                    tsbDisconnectFront.Enabled = false;
                    tspScanContourFront.Enabled = true;
                    tsbReadAngle.Enabled = false;
                    tsbRecoverDefaultAngle.Enabled = false;
                    tsbClear94.Enabled = false;
                    tspScanContourFront.Text = "停止扫描";
                    tsbAngleLeftFront.Enabled = true;
                    tsbAngleRightFront.Enabled = true;
                }
                else if (iCommunictionModeFront == 4)
                {
                    // Front mode 4 leaves only disconnecting enabled.
                    tsbConnectFront.Enabled = false;
                    tsbDisconnectFront.Enabled = true;
                    tspScanContourFront.Enabled = false;
                    tsbReadAngle.Enabled = false;
                    tsbRecoverDefaultAngle.Enabled = false;
                    tsbClear94.Enabled = false;
                    tspScanContourFront.Text = "开始扫描";
                    tsbAngleLeftFront.Enabled = false;
                    tsbAngleRightFront.Enabled = false;
                }
                #endregion

                #region 通讯模式
                // Modes 0 and 1 reset all four scan captions and the connection label. The other
                // modes change only the caption of the scan they run, so returning to 0 or 1
                // restores the start texts.
                if (iCommunictionMode == 0)//未连接
                {
                    tsbConnect.Enabled = true;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = false;
                    tspScanContour.Text = "单次扫描轮廓线";
                    tspScanContourAndEcho.Text = "单次扫描轮廓、回波";
                    tsbScanProfileLoop.Text = "周期扫描轮廓线";
                    tsbScanProfileEchoLoop.Text = "周期扫描轮廓、回波";
                    tslConnection.Text = "设备离线！";
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    tsbAngleLeft.Enabled = false;
                    tsbAngleRight.Enabled = false;
                }
                else if (iCommunictionMode == 1)//获取设备信息
                {
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = true;
                    btReadRidarPara.Enabled = true;
                    btWriteLidarPara.Enabled = true;
                    btReadDeviceInfor.Enabled = true;
                    tspScanContour.Enabled = true;
                    tspScanContourAndEcho.Enabled = true;
                    tsbScanProfileLoop.Enabled = true;
                    tsbScanProfileEchoLoop.Enabled = true;
                    tspScanContour.Text = "单次扫描轮廓线";
                    tspScanContourAndEcho.Text = "单次扫描轮廓、回波";
                    tsbScanProfileLoop.Text = "周期扫描轮廓线";
                    tsbScanProfileEchoLoop.Text = "周期扫描轮廓、回波";
                    tslConnection.Text = "设备在线！";
                    // In mode 1 the four angle buttons follow enableBackCalibrate.
                    if(enableBackCalibrate)
                    {
                        bnAngleLeft.Enabled = true;
                        bnAngleRight.Enabled = true;
                        tsbAngleLeft.Enabled = true;
                        tsbAngleRight.Enabled = true;
                    }
                    else
                    {
                        bnAngleLeft.Enabled = false;
                        bnAngleRight.Enabled = false;
                        tsbAngleLeft.Enabled = false;
                        tsbAngleRight.Enabled = false;
                    }
                    
                }
                else if (iCommunictionMode == 2)//参数下载
                {
                    // Mode 2 leaves only the parameter read button enabled.
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = true;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = false;
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    tsbAngleLeft.Enabled = false;
                    tsbAngleRight.Enabled = false;
                }
                else if (iCommunictionMode == 3)//网络通信
                {
                    // Modes 3 and 4 disable every button they list.
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = false;
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    tsbAngleLeft.Enabled = false;
                    tsbAngleRight.Enabled = false;
                }
                else if (iCommunictionMode == 4)//参数读取
                {
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = false;
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    tsbAngleLeft.Enabled = false;
                    tsbAngleRight.Enabled = false;
                }
                else if (iCommunictionMode == 5)//点动扫描
                {
                    // Modes 5 to 8 each keep a single scan button enabled, captioned as its stop
                    // action, and disable the other scan buttons.
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = true;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = false;
                    tspScanContour.Text = "停止扫描";
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    tsbAngleLeft.Enabled = false;
                    tsbAngleRight.Enabled = false;
                }
                else if (iCommunictionMode == 6)//点动扫描，回波
                {
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = true;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = false;
                    tspScanContourAndEcho.Text = "停止扫描";
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    tsbAngleLeft.Enabled = false;
                    tsbAngleRight.Enabled = false;
                }
                else if (iCommunictionMode == 7)//周期扫描区域
                {
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = true;
                    tsbScanProfileEchoLoop.Enabled = false;
                    tsbScanProfileLoop.Text = "停止扫描";
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    // During periodic scans only tsbAngleLeft and tsbAngleRight follow
                    // enableBackCalibrate; bnAngleLeft and bnAngleRight stay off.
                    if (enableBackCalibrate)
                    {
                        tsbAngleLeft.Enabled = true;
                        tsbAngleRight.Enabled = true;
                    }
                    else
                    {
                        tsbAngleLeft.Enabled = false;
                        tsbAngleRight.Enabled = false;
                    }

                }
                else if (iCommunictionMode == 8)//周期扫描区域
                {
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = true;
                    tsbScanProfileEchoLoop.Text = "停止扫描";
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;
                    if (enableBackCalibrate)
                    {
                        tsbAngleLeft.Enabled = true;
                        tsbAngleRight.Enabled = true;
                    }
                    else
                    {
                        tsbAngleLeft.Enabled = false;
                        tsbAngleRight.Enabled = false;
                    }

                }
                else if (iCommunictionMode == 9)//等待参数返回
                {
                    // Mode 9 disables the listed buttons but does not set tsbAngleLeft and
                    // tsbAngleRight, which keep their previous state.
                    tsbConnect.Enabled = false;
                    tsbDisconnect.Enabled = false;
                    btReadRidarPara.Enabled = false;
                    btWriteLidarPara.Enabled = false;
                    btReadDeviceInfor.Enabled = false;
                    tspScanContour.Enabled = false;
                    tspScanContourAndEcho.Enabled = false;
                    tsbScanProfileLoop.Enabled = false;
                    tsbScanProfileEchoLoop.Enabled = false;
                    bnAngleLeft.Enabled = false;
                    bnAngleRight.Enabled = false;

                }
                #endregion
                // The precision selector is shown only while DisplaySwitch is true.
                if (DisplaySwitch)
                {
                    tscbPrecisionVersion.Visible = true;
                }
                else
                {
                    tscbPrecisionVersion.Visible = false;
                }
                if (Program.bHighResolution)
                {
                    // Index 1 for the high-resolution variant, 0 otherwise; assigning a different
                    // SelectedIndex raises the combo box's SelectedIndexChanged event.
                    tscbPrecisionVersion.SelectedIndex = 1;
                    tbRadarVersion.Text = "高精型";
                }
                else
                {
                    tscbPrecisionVersion.SelectedIndex = 0;
                    tbRadarVersion.Text = "标准型";
                }
            }
            catch (Exception ex)
            {
                // Any exception while updating controls is shown as its message; controls set
                // before it keep their new state.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
