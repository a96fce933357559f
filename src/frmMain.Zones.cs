/*
 * Draws the scanner views and edits per-angle field arrays. Screen positions become angles through
 * getAngel, which undoes the display rotation in iRotateAngle and snaps to
 * Program.dAngleResolution, and angles become array indices through getAngleID; getPoint goes back
 * from an angle and a mouse distance to a capped screen point. InsertLine with a mouse position
 * works over two calls that share pStart, iNoStart and related fields: the first stores a start
 * point, the second an end point, clears the entries between them and resets that state.
 * DrawAllField fans the arrays pProtectField, pAlarmField and pProtectZone3 into translucent
 * polygons from the centre (iCenterX, iCenterY). Errors inside the drawing, angle and editing
 * methods are caught, shown in a message box and end the call.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Drawing.Design;
using System.Windows.Forms;
namespace LaserProtect
{
    /// <summary>
    /// 主窗体。
    /// </summary>
    public partial class frmMain : Form
    {
        #region "前视扫描数据显示"
        /// <summary>
        /// Draws the front scan either as one outline or as dots, chosen by iScanDrawModeFront: 0
        /// gives the outline, any other value the dots. Both modes read the first
        /// Program.iPointCountFront entries of pts and map each through PhysicsToScreenFront. If
        /// pts is shorter than that count, the index error ends the call in the message box.
        /// </summary>
        void DrawScanDataFront(PointF[] pts, Graphics g)
        {
            try
            {
                if (iScanDrawModeFront == 0)
                {
                    // One slot longer than the point count. The extra last slot holds the centre,
                    // so the polygon closes through the sensor position.
                    PointF[] pFront = new PointF[Program.iPointCountFront + 1];
                    for (int i = 0; i < Program.iPointCountFront; i++)
                    {
                        // In outline mode the screen position is also kept in ptsScanScreenFront
                        // at the same index. The dot mode does not update that array.
                        ptsScanScreenFront[i] = PhysicsToScreenFront(pts[i]);
                        // An empty screen point (PointF.IsEmpty, both coordinates zero) is drawn
                        // at the centre. A missing reading therefore pulls the outline in to the
                        // sensor instead of joining its two neighbours with a chord.
                        if (ptsScanScreenFront[i].IsEmpty)
                            pFront[i] = new PointF(iCenterXFront, iCenterYFront);
                        else pFront[i] = ptsScanScreenFront[i];
                    }
                    // DrawPolygon joins the last point back to the first, so the outline runs
                    // centre, first reading, ..., last reading, centre. With three readings the
                    // polygon has four vertices.
                    pFront[Program.iPointCountFront] = new PointF(iCenterXFront, iCenterYFront);
                    // Pens.Cyan is a shared system pen, so it is used here without being created
                    // or disposed.
                    g.DrawPolygon(Pens.Cyan, pFront);
                }
                else
                {
                    // Dot mode: each reading becomes a small filled square, and empty readings are
                    // skipped rather than drawn at the centre.
                    for (int i = 0; i < Program.iPointCountFront; i++)
                    {
                        PointF pScreen = PhysicsToScreenFront(pts[i]);

                        if (pScreen.IsEmpty) continue;
                        // A 4 by 4 square whose top-left corner is offset by 2 in each axis, so it
                        // is centred on the point. A point at (100, 50) fills 98..102 by 48..52.
                        RectangleF rect = new RectangleF(pScreen.X - 2, pScreen.Y - 2, 4, 4);

                        g.FillRectangle(Brushes.Cyan, rect);
                    }

                }
            }
            catch (Exception)
            {
                // Any exception, including an out-of-range index, stops drawing at that point.
                // Whatever was already drawn stays on g.
                MessageBox.Show("选择点绘制错误！");
                return;
            }
        }
        #endregion
        #region "已选点绘制已有大小兼容问题"
        /// <summary>
        /// Outlines every selected point in pSelected with a blue square. It walks
        /// Program.iPointCount entries, the main scan count rather than the front one, so pSelected
        /// must be at least that long.
        /// </summary>
        void DrawAllSelected(PointF[] pSelected, Graphics g)
        {
            int i = 0;

            try
            {
                for (i = 0; i < Program.iPointCount; i++)
                {
                    // Empty entries mark angles with no selection and are skipped.
                    if (pSelected[i].IsEmpty) continue;

                    // A point exactly on the centre (iCenterX, iCenterY) is also skipped, so
                    // entries that collapse to the sensor position leave no marker over it.
                    if (pSelected[i].X - iCenterX == 0 && pSelected[i].Y - iCenterY == 0) continue;
                    // A 6 by 6 square centred on the point, one pixel larger on each side than the
                    // front scan dots.
                    RectangleF rect = new RectangleF(pSelected[i].X - 3, pSelected[i].Y - 3, 6, 6);
                    g.DrawRectangle(Pens.Blue, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("选择点绘制错误！");
                return;
            }
        }
        #endregion
        #region "绘制已选区域(分段已兼容)"
        /// <summary>
        /// Builds polygons for three per-angle arrays (pProtectField, pAlarmField, pProtectZone3)
        /// and fills them with half-transparent colours. Each array is walked in index order, and
        /// its points join a main list until a gap of 360 or more indices appears; from then on
        /// every later point goes to a second Rest list. Both lists start at the centre, so each
        /// becomes a fan from the sensor. iFieldSelected and iOperateMode pick the colours and
        /// which zones are drawn, and the highlighted field is painted last so it lies on top.
        /// </summary>
        void DrawAllField(Graphics g)
        {

            try
            {
                //正常情况下生成的区域都是封闭区域，未封闭的认为是下位机处理防护区域产生的开口区域，避免连接生成几条直线的错误
                ArrayList alProtect = new ArrayList();
                // Points from pProtectField go into alProtect and points from pAlarmField go into
                // alAlarm.
                ArrayList alAlarm = new ArrayList();
                ArrayList alZone3 = new ArrayList(); //Zone3柔性区域


                //初始化
                ArrayList alProtectRest = new ArrayList();
                // alProtectRest, alAlarmRest and alZone3Rest take the points after a split for
                // alProtect, alAlarm and alZone3 in the same order.
                ArrayList alAlarmRest = new ArrayList();
                ArrayList alZone3Rest = new ArrayList();
                // -1 means no point has been taken into the main list yet. Otherwise the value is
                // the index of the last point added there, used to measure the gap to the next
                // one.
                int iLastProtect = -1;
                int iLastAlarm = -1;
                int iLastZone3 = -1;
                
                // Each main list begins with the centre, so its polygon fans out from the sensor
                // and closes back to it.
                alProtect.Add(new PointF(iCenterX, iCenterY));
                alAlarm.Add(new PointF(iCenterX, iCenterY));
                alZone3.Add(new PointF(iCenterX, iCenterY));

                // The Rest lists also begin with the centre, which makes Count > 1 the test for
                // whether a split has already happened.
                alProtectRest.Add(new PointF(iCenterX, iCenterY));
                alAlarmRest.Add(new PointF(iCenterX, iCenterY));
                alZone3Rest.Add(new PointF(iCenterX, iCenterY));
                for (int i = 0 ; i < Program.iPointCount; i++)
                {
                    if (!(pProtectField[i].IsEmpty))
                    {
                        #region "区域判断"

                        // While no split has happened, a point joins the main list if it is the
                        // first one or lies fewer than 360 indices after the last one added.
                        // Example: with points at indices 0..100 and 500..600, the main list is
                        // the centre plus 0..100. Because 500 - 100 = 400 is not below 360, index
                        // 500 starts the Rest list instead.
                        if (!(alProtectRest.Count > 1))
                        {
                            if (iLastProtect == -1)
                            {
                                iLastProtect = i;
                                alProtect.Add(pProtectField[i]);
                            }
                            else if (i - iLastProtect < 360)
                            {
                                iLastProtect = i;
                                alProtect.Add(pProtectField[i]);
                            }
                            else
                            {
                                // The first point after a large gap opens the Rest list. From here
                                // on Count > 1 sends every later protect point there as well, so
                                // in the 0..100 / 500..600 example, 501..600 follow 500 into Rest,
                                // and any third group would join Rest too.
                                alProtectRest.Add(pProtectField[i]);
                            }
                        }
                        else
                        {
                            alProtectRest.Add(pProtectField[i]);
                        }
                        #endregion
                    }
                    // Alarm points follow the same main/Rest split, tracked separately through
                    // iLastAlarm.
                    if (!(pAlarmField[i].IsEmpty))
                    {
                        #region "区域判断"
                        if (!(alAlarmRest.Count > 1))
                        {
                            if (iLastAlarm == -1)
                            {
                                iLastAlarm = i;
                                alAlarm.Add(pAlarmField[i]);
                            }
                            else if (i - iLastAlarm < 360)
                            {
                                iLastAlarm = i;
                                alAlarm.Add(pAlarmField[i]);
                            }
                            else
                            {
                                alAlarmRest.Add(pAlarmField[i]);
                            }
                        }
                        else
                        {
                            alAlarmRest.Add(pAlarmField[i]);
                        }
                        #endregion
                    }
                    // Zone3 points follow the same split through iLastZone3. They are collected in
                    // every mode but drawn only in some modes below.
                    if(!(pProtectZone3[i].IsEmpty))
                    {
                        #region "区域判断"
                        if (!(alZone3Rest.Count > 1))
                        {
                            if (iLastZone3 == -1)
                            {
                                iLastZone3 = i;
                                alZone3.Add(pProtectZone3[i]);
                            }
                            else if (i - iLastZone3 < 360)
                            {
                                iLastZone3 = i;
                                alZone3.Add(pProtectZone3[i]);
                            }
                            else
                            {
                                alZone3Rest.Add(pProtectZone3[i]);
                            }
                        }
                        else
                        {
                            alZone3Rest.Add(pProtectZone3[i]);
                        }
                        #endregion
                    }
                }

                // The lists are copied to arrays because DrawPolygon and FillPolygon take
                // PointF[]. The six copies are independent of each other, so their order does not
                // matter.
                int iCountProtect = alProtect.Count;
                int iCountAlarm = alAlarm.Count;
                int iCountZone3 = alZone3.Count;
                int iCountProtectRest = alProtectRest.Count;
                int iCountAlarmRest = alAlarmRest.Count;
                int iCountZone3Rest = alZone3Rest.Count;
                PointF[] ptsProtect = new PointF[iCountProtect];
                PointF[] ptsAlarm = new PointF[iCountAlarm];
                PointF[] ptsZone3 = new PointF[iCountZone3];
                PointF[] ptsProtectRest = new PointF[iCountProtectRest];
                PointF[] ptsAlarmRest = new PointF[iCountAlarmRest];
                PointF[] ptsZone3Rest = new PointF[iCountZone3Rest];
                for (int i = 0; i < iCountProtect; i++)
                {
                    ptsProtect[i] = (PointF)(alProtect[i]);
                }
                for (int i = 0; i < iCountProtectRest; i++)
                {
                    ptsProtectRest[i] = (PointF)(alProtectRest[i]);
                }
                for (int i = 0; i < iCountAlarm; i++)
                {
                    ptsAlarm[i] = (PointF)(alAlarm[i]);
                }
                for (int i = 0; i < iCountZone3Rest; i++)
                {
                    ptsZone3Rest[i] = (PointF)(alZone3Rest[i]);
                }
                for (int i = 0; i < iCountZone3; i++)
                {
                    ptsZone3[i] = (PointF)(alZone3[i]);
                }
                for (int i = 0; i < iCountAlarmRest; i++)
                {
                    ptsAlarmRest[i] = (PointF)(alAlarmRest[i]);
                }
                
                // Anti-aliasing is set on the caller's Graphics and stays set after this method
                // returns.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                Color color;
                SolidBrush brush;


                // Field 0 selected: zone3 (modes 2 and 3 only) and alarm are painted grey first,
                // so the protect polygons drawn after them overlap them.
                if (iFieldSelected == 0)
                {
                    if (iOperateMode == 2 || iOperateMode == 3)
                    {
                        // A list holding only the centre (Count 1) means the array had no points,
                        // so nothing is drawn for it.
                        if (iCountZone3 > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsZone3);
                            // An alpha of 128 out of 255 makes each fill about half transparent,
                            // so overlapping zones show through one another.
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3);
                            brush.Dispose();
                        }
                        if (iCountZone3Rest > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray,ptsZone3Rest);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3Rest);
                            brush.Dispose();
                        }
                    }
                    if (iCountAlarm > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsAlarm);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsAlarm);
                        brush.Dispose();
                    }
                    if (iCountAlarmRest > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsAlarmRest);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsAlarmRest);
                        brush.Dispose();
                    }
                    // With field 0 selected, the alProtect lists are the ones drawn in dark
                    // red.
                    if (iCountProtect > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsProtect);
                        color = Color.FromArgb(128, Color.DarkRed);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsProtect);
                        brush.Dispose();
                    }
                    if (iCountProtectRest > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsProtectRest);
                        color = Color.FromArgb(128, Color.DarkRed);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsProtectRest);
                        brush.Dispose();
                    }
                }
                else if (iFieldSelected == 1)
                {
                    // Field 1 selected: protect and, in modes 2 and 3, zone3 are painted grey, and
                    // the alarm polygons come last so they lie on top.
                    if (iCountProtect > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsProtect);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsProtect);
                        brush.Dispose();
                    }

                    if (iCountProtectRest > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsProtectRest);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsProtectRest);
                        brush.Dispose();
                    }

                    // Zone3 is again painted only in modes 2 and 3, here before the alarm
                    // polygons.
                    if (iOperateMode == 2 || iOperateMode == 3)
                    {
                        if (iCountZone3 > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray,ptsZone3);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3);
                            brush.Dispose();
                        }
                        if (iCountZone3Rest > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray,ptsZone3Rest);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3Rest);
                            brush.Dispose();
                        }
                    }

                    // With field 1 selected, the alAlarm lists are orange in modes 0 and 2
                    // and dark red otherwise.
                    if (iCountAlarm > 1)
                    {
                        if (iOperateMode == 0 || iOperateMode == 2)
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsAlarm);
                            color = Color.FromArgb(128, Color.DarkOrange);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsAlarm);
                            brush.Dispose();
                        }
                        else
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsAlarm);
                            color = Color.FromArgb(128, Color.DarkRed);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsAlarm);
                            brush.Dispose();
                        }
                    }
                    if (iCountAlarmRest > 1)
                    {
                        if (iOperateMode == 0 || iOperateMode == 2)
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsAlarmRest);
                            color = Color.FromArgb(128, Color.DarkOrange);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsAlarmRest);
                            brush.Dispose();
                        }
                        else
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsAlarmRest);
                            color = Color.FromArgb(128, Color.DarkRed);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsAlarmRest);
                            brush.Dispose();
                        }
                    }
                }
                else if (iFieldSelected == 2)
                {
                    // Field 2 selected: protect and alarm are grey. Zone3 is drawn last and is
                    // coloured only for mode 2 (yellow) or mode 3 (dark red).
                    if (iCountProtect > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsProtect);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsProtect);
                        brush.Dispose();
                    }
                    if (iCountProtectRest > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsProtectRest);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsProtectRest);
                        brush.Dispose();
                    }
                    if (iCountAlarm > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, ptsAlarm);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsAlarm);
                        brush.Dispose();
                    }
                    if (iCountAlarmRest > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray,ptsAlarmRest);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, ptsAlarmRest);
                        brush.Dispose();
                    }
                    if (iCountZone3 > 1)
                    {
                    
                        // In any mode other than 2 or 3 neither branch matches, so zone3 is not
                        // drawn at all when field 2 is selected. A value of iFieldSelected outside
                        // 0..2 draws no polygons either.
                        if (iOperateMode == 2)
                        {
                            g.DrawPolygon(Pens.DarkGray,ptsZone3);
                            color = Color.FromArgb(128, Color.Yellow);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3);
                            brush.Dispose();
                        }
                        else if (iOperateMode == 3)
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsZone3);
                            color = Color.FromArgb(128, Color.DarkRed);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3);
                            brush.Dispose();
                        }
                    }
                    if (iCountZone3Rest > 1)
                    {
                        
                        if (iOperateMode == 2)
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsZone3Rest);
                            color = Color.FromArgb(128, Color.Yellow);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3Rest);
                            brush.Dispose();
                        }
                        else if (iOperateMode == 3)
                        {
                            g.DrawPolygon(Pens.DarkGray, ptsZone3Rest);
                            color = Color.FromArgb(128, Color.DarkRed);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, ptsZone3Rest);
                            brush.Dispose();
                        }
                    }
                }
            }

            catch (Exception)
            {
                // Any exception stops the remaining polygons; those already drawn stay on g.
                MessageBox.Show("绘制所有区域错误！");
                return;
            }
        }
        #endregion
        #region "Private Functions"

        #region "计算角度(旋转已兼容)"
        /// <summary>
        /// Turns an angle in degrees, measured from -45, into the nearest index on the
        /// Program.dAngleResolution grid, so index 0 is -45 degrees. The int cast truncates, then
        /// the remainder test rounds up when the remainder is more than half a step; exactly half a
        /// step rounds down. Example with a resolution of 0.5: 10.3 degrees gives 55.3 / 0.5 =
        /// 110.6, which casts to 110. The remainder 55.3 - 55 = 0.3 is above 0.25, so the index is
        /// 111.
        /// </summary>
        int getAngleID(double dAngle)
        {
            int iID = 0;

            iID = (int)((dAngle + 45) / Program.dAngleResolution);
            if ((dAngle + 45) - iID * Program.dAngleResolution > Program.dAngleResolution / 2.0) iID += 1;
            return iID;
        }
        #endregion

        #region "计算角度(旋转已兼容)"
        /// <summary>
        /// Returns the angle of screen point (x, y) around the centre in degrees, undoing the
        /// display rotation in iRotateAngle. The result is normalised to [-45, 315) and snapped to
        /// the nearest Program.dAngleResolution step. For each rotation, getPoint uses the inverse
        /// formula, so a point it builds at angle a gives back a here.
        /// </summary>
        double getAngel(float x, float y)
        {
            try
            {
                double dAngle = 0;
                int iID;
                switch (iRotateAngle)
                {
                    case 0:
                        // Screen y grows downward, so centre minus y makes upward positive. With
                        // no rotation, a point 10 right of and 10 above the centre gives Atan2(10,
                        // 10) = 45 degrees, and a point straight below the centre gives -90.
                        dAngle = (180.0 * System.Math.Atan2(iCenterY - y, x - iCenterX)) / System.Math.PI;
                        break;
                    case -90:
                        dAngle = (180.0 * System.Math.Atan2(iCenterX - x, iCenterY - y)) / System.Math.PI;
                        break;
                    // Each rotated case swaps or negates the two offsets. For 90, a point straight
                    // below the centre (same x, larger y) gives Atan2(0, dy) = 0.
                    case 90:
                        dAngle = (180.0 * System.Math.Atan2(-iCenterX + x, -iCenterY + y)) / System.Math.PI;
                        break;
                    case 180:
                        dAngle = (180.0 * System.Math.Atan2(-iCenterY + y, -x + iCenterX)) / System.Math.PI;
                        break;
                    // Any other rotation value leaves the raw angle at 0 before snapping.
                    default:
                        break;
                }

                // Atan2 returns -180..180; adding 360 to negative results moves the angle to
                // 0..360.
                if (dAngle < 0) dAngle = dAngle + 360;
                // Angles from 315 up are moved down by 360, giving the range [-45, 315). An angle
                // of -30 comes out as 330 at the previous step and back to -30 here.
                if (dAngle >= 315) dAngle = dAngle - 360;

                // Same rounding as getAngleID, but using Floor. dAngle + 45 is not negative here,
                // so Floor and the int cast agree.
                iID = (int)System.Math.Floor((dAngle + 45) / Program.dAngleResolution);
                if ((dAngle + 45) - iID * Program.dAngleResolution > Program.dAngleResolution / 2.0) iID += 1;
                // The index is turned back into an angle, so the normal result lies on the
                // resolution grid rather than at the exact mouse angle.
                dAngle = iID * Program.dAngleResolution - 45;
                // Rounding up near the top can land on 315, which is the same direction as -45.
                // Example with a resolution of 0.5: 314.8 gives 359.8 / 0.5 = 719.6, which rounds
                // to 720 and maps back to 315; it then wraps to -45, which keeps the range.
                if (dAngle == 315)
                {
                    dAngle = -45;
                }
                return dAngle;
            }
            catch (Exception)
            {
                MessageBox.Show("角度计算错误！");
                return 0;
            }
        }
        #endregion

        #region "获取当前输入点"
        PointF getCurrentSelectedPointF(Point p)
        {
            PointF pReturn = new PointF();


            return pReturn;
        }
        #endregion

        #region "计算前视角度(旋转已兼容)"
        /// <summary>
        /// The front-view counterpart of getAngel. It runs the same steps with the front centre
        /// (iCenterXFront, iCenterYFront) and the front rotation iRotateAngleFront, and returns a
        /// front angle in [-45, 315).
        /// </summary>
        double getAngelFront(float x, float y)
        {
            try
            {
                double dAngle = 0;
                int iID;
                switch (iRotateAngleFront)
                {
                    case 0:
                        dAngle = (180.0 * System.Math.Atan2(iCenterYFront - y, x - iCenterXFront)) / System.Math.PI;
                        break;
                    case -90:
                        dAngle = (180.0 * System.Math.Atan2(iCenterXFront - x, iCenterYFront - y)) / System.Math.PI;
                        break;
                    case 90:
                        dAngle = (180.0 * System.Math.Atan2(-iCenterXFront + x, -iCenterYFront + y)) / System.Math.PI;
                        break;
                    case 180:
                        dAngle = (180.0 * System.Math.Atan2(-iCenterYFront + y, -x + iCenterXFront)) / System.Math.PI;
                        break;
                    default:
                        break;
                }

                // Same normalisation to [-45, 315) as getAngel.
                if (dAngle < 0) dAngle = dAngle + 360;
                if (dAngle >= 315) dAngle = dAngle - 360;

                // Snapping uses Program.dAngleResolutionFront instead of the main resolution, and
                // the 315 to -45 wrap below works as in getAngel.
                iID = (int)System.Math.Floor((dAngle + 45) / Program.dAngleResolutionFront);
                if ((dAngle + 45) - iID * Program.dAngleResolutionFront > Program.dAngleResolutionFront / 2.0) iID += 1;
                dAngle = iID * Program.dAngleResolutionFront - 45;
                if (dAngle == 315)
                {
                    dAngle = -45;
                }
                return dAngle;
            }
            catch (Exception)
            {
                MessageBox.Show("角度计算错误！");
                return 0;
            }
        }
        #endregion

        #region "根据鼠标位置和角度来计算相关终点(旋转已兼容)"
        //*************************************************************
        /// <summary>
        /// 方法名称：getPoint
        /// 功    能：根据鼠标位移计算物理点坐标，依据当前角分辨率计算坐标
        /// 入口参数：
        ///        angel--角度，
        ///        (x,y)--位置
        /// 出口参数：无
        /// 返 回 值：该点的坐标（PointF类型）
        /// </summary>
        ///*************************************************************
        PointF getPoint(double angel, float x, float y)
        {
            try
            {
                PointF p = PointF.Empty;
                // r is the straight-line pixel distance from the centre to the mouse. Only its
                // length is used; the direction comes from angel.
                double r = System.Math.Sqrt(System.Math.Pow(x - iCenterX, 2) + System.Math.Pow(y - iCenterY, 2));
                // The second device branch is device type 58, the LED model.
                if (iDeviceType == 170)
                {
                    // Each cap converts r with r * dScale / 100, compares it with a limit in the
                    // same units and, when it is over, sets r back to limit * 100 / dScale.
                    // Example with dScale 50: r = 5000 gives 2500, which is over the 2000 cap for
                    // field 1, so r becomes 200000 / 50 = 4000 pixels.
                    if (iOperateMode == 0)
                    {
                        // In mode 0, field 0 is capped by Program.dLaserZone1Distance and field 1
                        // by a fixed 2000. Other field values are not capped.
                        if (iFieldSelected == 0)
                        {
                            if (r * this.dScale / 100 > Program.dLaserZone1Distance) r = Program.dLaserZone1Distance * 100 / this.dScale;
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (r * this.dScale / 100 > 2000) r = 2000 * 100 / this.dScale;
                        }
                    }
                    else if (iOperateMode == 1)
                    {
                        // Mode 1 uses the Program.dLaserZone1Distance cap for every field.
                        if (r * this.dScale / 100 > Program.dLaserZone1Distance) r = Program.dLaserZone1Distance * 100 / this.dScale;
                    }
                    else if (iOperateMode == 2)
                    {
                        // Mode 2 has three tiers: field 0 is capped by
                        // Program.dLaserZone1Distance, field 1 by 2000 and field 2 by 3000.
                        if (iFieldSelected == 0)
                        {
                            if (r * this.dScale / 100 > Program.dLaserZone1Distance) r = Program.dLaserZone1Distance * 100 / this.dScale;
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (r * this.dScale / 100 > 2000) r = 2000 * 100 / this.dScale;
                        }
                        else if (iFieldSelected == 2)
                        {
                            if (r * this.dScale / 100 > 3000) r = 3000 * 100 / this.dScale;
                        }
                    }
                    else //默认此为防护模式
                    {
                        // Any mode other than 0, 1 or 2 falls back to the
                        // Program.dLaserZone1Distance cap.
                        if (r * this.dScale / 100 > Program.dLaserZone1Distance) r = Program.dLaserZone1Distance * 100 / this.dScale;
                    }
                }
                else if (iDeviceType == 58)
                {
                    // For device type 58 the caps are fixed numbers: 300 for field 0 and 600 for
                    // field 1 in mode 0, and 300 in mode 1. Other modes on this device, and device
                    // types other than 170 and 58, leave r uncapped.
                    if (iOperateMode == 0)
                    {
                        if (iFieldSelected == 0)
                        {
                            if (r * this.dScale / 100 > 300) r = 300 * 100 / this.dScale;
                        }
                        else if (iFieldSelected == 1)
                        {
                            if (r * this.dScale / 100 > 600) r = 600 * 100 / this.dScale;
                        }
                    }
                    else if (iOperateMode == 1)
                    {
                        if (r * this.dScale / 100 > 300) r = 300 * 100 / this.dScale;
                    }
                }
                //检测中心盲点区域
                double dDeadTemp = ps.dRadiusDead * 100 / this.dScale;
                // The blind radius ps.dRadiusDead is converted to pixels the same way. A capped r
                // shorter than it gives PointF.Empty, which InsertLine treats as no click.
                if (r < dDeadTemp) return PointF.Empty;
                // Each rotation case here is the inverse of the matching formula in getAngel. For
                // example, with rotation 90, x = centre + r sin a and y = centre + r cos a, and
                // getAngel's Atan2(x - cx, y - cy) gives a back. A rotation other than 0, 90, -90
                // or 180 leaves p empty.
                switch (iRotateAngle)
                {
                    // No rotation: angle 0 points right and 90 points up, because y is subtracted
                    // on a downward screen axis.
                    case 0:
                        {
                            // From 275 up to but not including 315, the point is placed on the -45
                            // direction, which is the same direction as 315, for line, pie and
                            // select. Freehand gets no point, and any other tool leaves p empty.
                            if (angel >= 275 && angel < 315)
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        // At -45 with no rotation, cos is 0.707 and sin is -0.707,
                                        // so a point with r = 100 lands about 71 right of and 71
                                        // below the centre.
                                        p.X = (float)(r * System.Math.Cos(-45 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY - (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = (float)(r * System.Math.Cos(-45 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY - (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else if (angel > 225 && angel < 275)
                            {
                                // Strictly between 225 and 275, the point is placed on the 225
                                // direction. An angle of exactly 225 goes to the normal branch,
                                // which gives the same direction.
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = (float)(r * System.Math.Cos(225 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY - (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = (float)(r * System.Math.Cos(225 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY - (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else
                            {
                                // Outside that band the point lies at distance r along angel for
                                // every tool. The default arm uses the same formula as the listed
                                // tools.
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = (float)(r * System.Math.Cos(angel * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY - (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        break;
                                    default:
                                        p.X = (float)(r * System.Math.Cos(angel * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY - (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        break;
                                }
                            }
                        }
                        break;
                    // Rotation 90 uses sin for x and cos for y, both added, so angle 0 points
                    // straight down the screen and 90 points straight right.
                    case 90:
                        {
                            if (angel >= 275 && angel < 315)
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = iCenterX + (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        p.Y = iCenterY + (float)(r * System.Math.Cos(-45 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = iCenterX + (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        p.Y = iCenterY + (float)(r * System.Math.Cos(-45 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else if (angel > 225 && angel < 275)
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = iCenterX + (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        p.Y = iCenterY + (float)(r * System.Math.Cos(225 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = iCenterX + (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        p.Y = iCenterY + (float)(r * System.Math.Cos(225 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = iCenterX + (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        p.Y = iCenterY + (float)(r * System.Math.Cos(angel * System.Math.PI / 180));
                                        break;
                                    default:
                                        p.X = iCenterX + (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        p.Y = iCenterY + (float)(r * System.Math.Cos(angel * System.Math.PI / 180));
                                        break;
                                }
                            }
                        }
                        break;
                    // Rotation -90 subtracts both terms, so angle 0 points straight up and 90
                    // points straight left.
                    case -90:
                        {
                            if (angel >= 275 && angel < 315)
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = iCenterX - (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        p.Y = iCenterY - (float)(r * System.Math.Cos(-45 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = iCenterX - (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        p.Y = iCenterY - (float)(r * System.Math.Cos(-45 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else if (angel > 225 && angel < 275)
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = iCenterX - (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        p.Y = iCenterY - (float)(r * System.Math.Cos(225 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = iCenterX - (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        p.Y = iCenterY - (float)(r * System.Math.Cos(225 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = iCenterX - (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        p.Y = iCenterY - (float)(r * System.Math.Cos(angel * System.Math.PI / 180));
                                        break;
                                    default:
                                        p.X = iCenterX - (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        p.Y = iCenterY - (float)(r * System.Math.Cos(angel * System.Math.PI / 180));
                                        break;
                                }
                            }
                        }
                        break;
                    // Rotation 180 mirrors the unrotated case, so angle 0 points left and 90
                    // points down.
                    case 180:
                        {
                            if (angel >= 275 && angel < 315)
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = -(float)(r * System.Math.Cos(-45 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY + (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = -(float)(r * System.Math.Cos(-45 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY + (float)(r * System.Math.Sin(-45 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else if (angel > 225 && angel < 275)
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                        p = PointF.Empty;
                                        break;
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = -(float)(r * System.Math.Cos(225 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY + (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        break;
                                    case (int)enumToolType.Select:
                                        p.X = -(float)(r * System.Math.Cos(225 * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY + (float)(r * System.Math.Sin(225 * System.Math.PI / 180));
                                        break;
                                }
                            }
                            else
                            {
                                switch (iToolType)
                                {
                                    case (int)enumToolType.Freehand:
                                    case (int)enumToolType.Line:
                                    case (int)enumToolType.Pie:
                                        p.X = -(float)(r * System.Math.Cos(angel * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY + (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        break;
                                    default:
                                        p.X = -(float)(r * System.Math.Cos(angel * System.Math.PI / 180)) + iCenterX;
                                        p.Y = iCenterY + (float)(r * System.Math.Sin(angel * System.Math.PI / 180));
                                        break;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                return p;
            }
            catch (Exception)
            {
                MessageBox.Show("计算点坐标错误！");
                // Point.Empty converts implicitly to an empty PointF, so a failure also looks like
                // no point to callers.
                return Point.Empty;
            }

        }
        #endregion

        #region "绘制临时直线"
        /// <summary>
        /// Draws the grey rubber-band segment between two integer points. It does nothing when
        /// either point is empty, and that includes a point at (0, 0).
        /// </summary>
        void DrawTempLine(Point pS, Point pE, Graphics g)
        {
            try
            {
                if (!(pS.IsEmpty) && !(pE.IsEmpty))
                    g.DrawLine(Pens.DarkGray, pS, pE);
            }
            catch (Exception)
            {
                MessageBox.Show("绘制临时线错误！");
                return;
            }
        }
        #endregion

        #region "直线模式下插入一条线段"
        /// <summary>
        /// Clears the entries of pPoints strictly between the indices of two screen points, leaving
        /// both end entries untouched; it does not store the points themselves. The range always
        /// runs from the lower index to the higher one and never wraps past -45.
        /// </summary>
        void InsertLine(PointF pS, PointF pE, PointF[] pPoints)
        {
            try
            {
                // If either end is missing there is no segment, so the array is left as it is.
                if (pS.IsEmpty || pE.IsEmpty) return;
                // getAngel's result is kept in the shared field dAngel, so this call overwrites
                // whatever an earlier call left there.
                dAngel = getAngel(pS.X, pS.Y);
                int iNoStart = getAngleID(dAngel);
                // An index at or past Program.iPointCount is pulled back to the last entry, so the
                // loops below stay inside the array.
                if (!(iNoStart < Program.iPointCount)) //点数量少于360时可能出问题
                    iNoStart = Program.iPointCount - 1;
                dAngel = getAngel(pE.X, pE.Y);
                int iNoEnd = getAngleID(dAngel);
                if (!(iNoEnd < Program.iPointCount))
                    iNoEnd = Program.iPointCount - 1;
                // Indices that are equal or adjacent have nothing between them. For start 10 and
                // end 14, entries 11, 12 and 13 are emptied.
                if (System.Math.Abs(iNoStart - iNoEnd) > 1)
                {
                    if (iNoEnd > iNoStart)
                    {
                        for (int i = iNoStart + 1; i < iNoEnd; i++)
                            pPoints[i] = PointF.Empty;
                    }
                    else
                    {
                        for (int i = iNoEnd + 1; i < iNoStart; i++)
                            pPoints[i] = PointF.Empty;
                    }
                }

            }
            catch (Exception)
            {
                MessageBox.Show("插入直线段数据错误！");
                return;
            }

        }
        #endregion

        #region "直线模式下插入一条线段"
        /// <summary>
        /// Handles one click of the line tool. The first click stores a start point and its index.
        /// The second click stores the end point, empties the entries between the two when they are
        /// less than 180 degrees apart, and resets the shared start/end state. When a field set is
        /// chosen, it also saves the change and records an undo step.
        /// </summary>
        void InsertLine(float x, float y, PointF[] pPoints)
        {
            try
            {
                dAngel = getAngel(x, y);
                // The mouse position is first clamped by getPoint, and the angle is taken again
                // from the clamped point, so the stored index matches the stored point. A click in
                // the blind radius gives no point and is ignored.
                PointF pTemp = getPoint(dAngel, x, y);
                if (pTemp.IsEmpty) return;
                dAngel = getAngel(pTemp.X, pTemp.Y);
                int iIdTemp = getAngleID(dAngel);
                // Clamps indices that fall outside the array. With a resolution of 0.5 and 541
                // points, indices 541..630 (angles 225.5..270) go to the last entry, 540. Indices
                // above 630 (angles over 270) go to 0, the first entry.
                if (iIdTemp >= Program.iPointCount && iIdTemp <= 315 / Program.dAngleResolution)
                    iIdTemp = Program.iPointCount - 1;
                else if (iIdTemp > 315 / Program.dAngleResolution)//315度以上的角度分为0，最后位置两部分。
                    iIdTemp = 0;
                // An empty pStart means no line is in progress, so this click becomes the start.
                if (pStart.IsEmpty)
                {
                    //此标志每次与文件关联操作后都需要震动为假
                    this.bPointsEdited = true;
                    pStart = pTemp;
                    iNoStart = iIdTemp;
                    // The start point is written into the array at once, before the end is known.
                    pPoints[iIdTemp] = pStart;
                }

                else
                {
                    // Second click: the end point is written at its own index even if the span
                    // check below fails.
                    pEnd = pTemp;
                    pPoints[iIdTemp] = pEnd;
                    iNoEnd = iIdTemp;
                    // The gap must be under 180 degrees counted in index steps, which is 360 steps
                    // at a resolution of 0.5. A wider span keeps both end points but clears
                    // nothing between them.
                    if (System.Math.Abs(iNoEnd - iNoStart) < 180 / Program.dAngleResolution)
                    {
                        if (iNoStart < iNoEnd)
                        {
                            for (int i = iNoStart + 1; i < iNoEnd; i++)
                            {
                                pPoints[i] = PointF.Empty;
                            }
                        }
                        else
                        {
                            for (int i = iNoEnd + 1; i < iNoStart; i++)
                            {
                                // Point.Empty converts to PointF(0, 0), the same value as the
                                // PointF.Empty used in the other branch.
                                pPoints[i] = Point.Empty;
                            }
                        }
                    }
                    // All line state is cleared, including pNow and pNext, so the next click
                    // starts a new segment.
                    iNoStart = 0;
                    pNow = PointF.Empty;
                    pNext = PointF.Empty;
                    pStart = PointF.Empty;
                    pEnd = PointF.Empty;
                    iNoEnd = 0;
                    // With no field set chosen (-1), the edit stays in pPoints only. It is not
                    // serialized, not added to the undo history, and bSaved is not cleared.
                    if (iCurrentFieldSet == -1) return;
                    bPointsEdited = true;
                    SerializeNow();
                    saveRedoOrUndoStep();
                    bSaved = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("插入直线段数据错误！");
                return;
            }
        }
        #endregion

        #region "设置扇区起点(旋转已兼容)"
        /// <summary>
        /// Fixes the start of a pie selection. The mouse angle becomes an index, clamped as in
        /// InsertLine and saved in iNoStart. A marker point, pPieStart, is then placed 1000 pixels
        /// from the centre along the grid angle of that index.
        /// </summary>
        void SetPieStart(Point p, PointF[] pPoints)
        {
            try
            {
                dAngel = getAngel(p.X, p.Y);
                int iIdTemp = getAngleID(dAngel);

                // Same clamping as InsertLine: indices past the array but up to the 270-degree
                // index go to the last entry, and higher ones go to 0.
                if (iIdTemp >= Program.iPointCount && iIdTemp <= 315 / Program.dAngleResolution)
                {
                    iIdTemp = Program.iPointCount - 1;
                }
                else if (iIdTemp > 315 / Program.dAngleResolution)
                {
                    iIdTemp = 0;
                }
                iNoStart = iIdTemp;
                // The angle is rebuilt from the clamped index. When the index was clamped, the
                // marker therefore lies on the direction of the last or first entry rather than
                // under the mouse.
                dAngel = iIdTemp*Program.dAngleResolution-45 ;
                // The four cases use the same rotation formulas as getPoint, with r fixed at 1000.
                // Any other rotation leaves pPieStart as it was.
                switch (iRotateAngle)
                    {
                        case 0:
                            pPieStart.X = (float)(1000 * System.Math.Cos(dAngel * System.Math.PI / 180)) + iCenterX;
                            pPieStart.Y = iCenterY - (float)(1000 * System.Math.Sin(dAngel * System.Math.PI / 180));
                            break;
                        case 90:
                            pPieStart.X = iCenterX + (float)(1000 * System.Math.Sin(dAngel * System.Math.PI / 180));
                            pPieStart.Y = iCenterY + (float)(1000 * System.Math.Cos(dAngel * System.Math.PI / 180));
                            break;
                        case -90:
                            pPieStart.X = iCenterX - (float)(1000 * System.Math.Sin(dAngel * System.Math.PI / 180));
                            pPieStart.Y = iCenterY - (float)(1000 * System.Math.Cos(dAngel * System.Math.PI / 180));
                            break;
                        case 180:
                            pPieStart.X = -(float)(1000 * System.Math.Cos(dAngel * System.Math.PI / 180)) + iCenterX;
                            pPieStart.Y = iCenterY + (float)(1000 * System.Math.Sin(dAngel * System.Math.PI / 180));
                            break;
                        default:
                            break;
                    }
                }
            catch (Exception)
            {
                MessageBox.Show("设置扇区起始点错误！");
                return;

            }
        }
        #endregion

        #endregion

    }
}
