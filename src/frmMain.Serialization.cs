/*
 * Part of the main form that moves field edits between the screen and the project model, loads a
 * project file, and paints the picture box background. SerializeNow converts the selected zone's
 * screen points to physical coordinates and stores the current field set back into ps.alFieldSets.
 * It then invalidates picMain so the next paint shows the committed points. DeSerializeNow reads a
 * binary project file named by strfile into psOpenFile. DrawBackground reads grid settings from
 * ps, sets dScale and the grid-line index fields, and draws either a rectangular grid or polar
 * rings and spokes around iCenterX/iCenterY. Both modes draw a dead-zone pie and the zone-1
 * circle, and both finish with a shaded 90° wedge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.IO.Ports;
using System.IO;
using System.Xml.Serialization;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Commits pending point edits only: it does nothing when ps is null, when iCurrentFieldSet
        /// is out of range or when bPointsEdited is false, so repeated calls without new edits have
        /// no effect.
        /// </summary>
        public void SerializeNow()
        {
            if (ps != null)
            {
                // Valid indices are 0 to Count-1; any other value skips the commit and leaves
                // bPointsEdited set, so the edits stay pending.
                if (iCurrentFieldSet < ps.alFieldSets.Count && iCurrentFieldSet > -1)
                {
                    if (bPointsEdited)
                    {
                        // Only the zone picked by iFieldSelected is converted: 0 copies
                        // pProtectField into zone 1, 1 copies pAlarmField into zone 2, and any
                        // other value copies pProtectZone3 into zone 3. The source and target
                        // arrays must each hold at least Program.iPointCount entries, or indexing
                        // throws.
                        for (int i = 0; i < Program.iPointCount; i++)
                        {
                            if (iFieldSelected == 0)
                            {
                                fsCurrent.pfProtectZone1[i] = ScreenToPhysics(this.pProtectField[i]);
                            }
                            else if (iFieldSelected == 1)
                            {
                                fsCurrent.pfProtectZone2[i] = ScreenToPhysics(this.pAlarmField[i]);
                            }
                            else
                                fsCurrent.pfProtectZone3[i] = ScreenToPhysics(this.pProtectZone3[i]);
                        }
                        // All three derived point lists are rebuilt, not just the edited zone's,
                        // so each stays consistent with its vertex array.
                        fsCurrent.pfAllProtectZone1 = GetAllPhysicsPoints(fsCurrent.pfProtectZone1);
                        fsCurrent.pfAllProtectZone2 = GetAllPhysicsPoints(fsCurrent.pfProtectZone2);
                        fsCurrent.pfAllProtectZone3 = GetAllPhysicsPoints(fsCurrent.pfProtectZone3);
                        // Stores fsCurrent into the current field set's slot, so ps holds the
                        // edited set whether or not fsCurrent was already that slot's object.
                        ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
                        // The flag is cleared before repainting, so a second call does nothing
                        // until points are edited again; Invalidate only queues a repaint of
                        // picMain.
                        bPointsEdited = false;
                        picMain.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// 打开文件后进行反序列化。
        /// </summary>
        public bool DeSerializeNow()
        {
            // Returns false only when the file is missing. An existing but empty file still
            // returns true and leaves psOpenFile unchanged, so the return value does not show
            // whether anything was loaded.
            if (File.Exists(strfile))
            {
                // Opened read-only with FileShare.Read: other readers may open the file at the
                // same time, but writers may not.
                using (FileStream FStream = new FileStream(strfile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (FStream.Length > 0)
                    {
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter BFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // ProjectBinder is set as the formatter's binder, which resolves the type
                        // names stored in the stream while the object graph is rebuilt.
                        BFormatter.Binder = new ProjectBinder();
                        // Exceptions from Deserialize or from the cast, such as a corrupt stream
                        // or a different root type, are not caught here and reach the caller; the
                        // using block still closes the stream.
                        psOpenFile = (ProjectSerialize)BFormatter.Deserialize(FStream);
                    }
                    FStream.Close();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 画背景。
        /// </summary>
        private void DrawBackground(Graphics g, PictureBox pic)
        {
            // Any exception while drawing, including one from a null ps, is caught at the end and
            // reported in a message box instead of breaking the paint.
            try
            {
                // Zero grid sizes are replaced with defaults and written back into ps, which also
                // keeps the divisions below from dividing by zero.
                if (ps.iGridWidth == 0)
                    ps.iGridWidth = 50;
                if (ps.iGridWidthReal == 0)
                    ps.iGridWidthReal = 200;
                // dScale is physical units per 100 pixels. With the defaults, 200*100/50 = 400, so
                // a distance d becomes d*100/dScale pixels: 800 becomes 200 pixels, the same as
                // 800*50/200.
                dScale = ps.iGridWidthReal * 100d / ps.iGridWidth;
                Pen drawPen = new Pen(ps.colorGrid);
                drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                System.Drawing.RectangleF rec;

                // A square centred on the origin whose half-side is Program.iMaxDistance in
                // pixels; only the final wedge fill uses it.
                rec = new System.Drawing.RectangleF(iCenterX - ((Program.iMaxDistance * ps.iGridWidth) / ps.iGridWidthReal),
                    iCenterY - ((Program.iMaxDistance * ps.iGridWidth) / ps.iGridWidthReal),
                    2 * Program.iMaxDistance * ps.iGridWidth / ps.iGridWidthReal,
                    2 * Program.iMaxDistance * ps.iGridWidth / ps.iGridWidthReal);
                // These form fields hold the range of grid-line indices that fall inside the
                // picture, counted from the origin, with division truncating toward zero. Example:
                // iCenterY 230, height 400 and grid 50 give UpLine 4 and BottomLine -170/50 = -3,
                // so horizontal lines land at y 30 through 380.
                UpLine = (int)(iCenterY) / ps.iGridWidth;
                BottomLine = (int)(iCenterY - pic.Height) / ps.iGridWidth;
                LeftLine = (int)(-iCenterX) / ps.iGridWidth;
                RightLine = (int)(pic.Width - iCenterX) / ps.iGridWidth;
                // Mode 0 draws a rectangular grid; any other iCoordinateMode draws polar rings and
                // spokes.
                if (iCoordinateMode == 0)
                {
                    // The four angle branches draw identical lines and differ only in label signs.
                    // At 0 both axes are positive, at 90 the horizontal-line labels are negated,
                    // at 180 both are negated, and any other angle negates only the vertical-line
                    // labels.
                    if (iRotateAngle == 0)
                    {
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            // Horizontal line i sits i grid steps above the origin (below it for
                            // negative i), labelled at the origin's x.
                            g.DrawLine(drawPen, 0, iCenterY - (i * ps.iGridWidth), pic.Width, iCenterY - (i * ps.iGridWidth));
                            g.DrawString((i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray, iCenterX, iCenterY - (i * ps.iGridWidth));
                        }
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(drawPen, iCenterX + (i * ps.iGridWidth),
                                0, iCenterX + (i * ps.iGridWidth), pic.Height);
                            // The i = 0 vertical label is skipped because the horizontal loop
                            // already wrote a label at the origin, two pixels above where this one
                            // would go.
                            if (i != 0)
                            {
                                g.DrawString((i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray,
                                    iCenterX + (i * ps.iGridWidth), iCenterY + 2);
                            }

                        }
                    }
                    else if (iRotateAngle == 90)
                    {
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            g.DrawLine(drawPen, 0, iCenterY - (i * ps.iGridWidth), pic.Width, iCenterY - (i * ps.iGridWidth));
                            g.DrawString((-i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray, iCenterX, iCenterY - (i * ps.iGridWidth));
                        }
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(drawPen, iCenterX + (i * ps.iGridWidth),
                                0, iCenterX + (i * ps.iGridWidth), pic.Height);
                            if (i != 0)
                            {
                                g.DrawString((i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray,
                                    iCenterX + (i * ps.iGridWidth), iCenterY + 2);
                            }
                        }
                    }
                    else if (iRotateAngle == 180)
                    {
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            g.DrawLine(drawPen, 0, iCenterY - (i * ps.iGridWidth), pic.Width, iCenterY - (i * ps.iGridWidth));
                            g.DrawString((-i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray, iCenterX, iCenterY - (i * ps.iGridWidth));
                        }
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(drawPen, iCenterX + (i * ps.iGridWidth),
                                0, iCenterX + (i * ps.iGridWidth), pic.Height);
                            if (i != 0)
                            {
                                g.DrawString((-i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray,
                                    iCenterX + (i * ps.iGridWidth), iCenterY + 2);
                            }
                        }
                    }
                    else
                    {
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            g.DrawLine(drawPen, 0, iCenterY - (i * ps.iGridWidth), pic.Width, iCenterY - (i * ps.iGridWidth));
                            g.DrawString((i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray, iCenterX, iCenterY - (i * ps.iGridWidth));
                        }
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(drawPen, iCenterX + (i * ps.iGridWidth),
                                0, iCenterX + (i * ps.iGridWidth), pic.Height);
                            if (i != 0)
                            {
                                g.DrawString((-i * ps.iGridWidthReal).ToString(), Font, Brushes.Gray,
                                    iCenterX + (i * ps.iGridWidth), iCenterY + 2);
                            }
                        }
                    }

                    // Dead-zone radius in pixels, using the same ratio as the grid: dRadiusDead
                    // 100 with the defaults gives 100*50/200 = 25 pixels.
                    float radiusDead = (float)(ps.dRadiusDead * ps.iGridWidth / ps.iGridWidthReal);
                    RectangleF rectDead = new RectangleF(iCenterX - radiusDead, iCenterY - radiusDead, radiusDead * 2, radiusDead * 2);
                    Color color = Color.FromArgb(128, ps.colorGrid);
                    SolidBrush sBrush = new SolidBrush(color);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    if (radiusDead > 0)
                    {
                        // GDI+ angles run clockwise from the positive x axis, so a pie from 135°
                        // sweeping 270° covers everything except the 45–135° wedge, which points
                        // down on screen at rotation 0. That gap is exactly the wedge the last
                        // FillPie shades, and both turn with iRotateAngle.
                        g.FillPie(sBrush, rectDead.X, rectDead.Y, rectDead.Width, rectDead.Height, 135 + iRotateAngle, 270);
                    }
                    sBrush.Dispose();
                    color = Color.FromArgb(128, Color.LightGray);
                    sBrush = new SolidBrush(color);
                    // The zone-1 radius uses the dScale conversion: with dScale 400, a
                    // dLaserZone1Distance of 800 gives a 200-pixel red circle.
                    RectangleF rectZone1 = new RectangleF((float)(iCenterX - (Program.dLaserZone1Distance * 100 / dScale)), (float)(iCenterY - (Program.dLaserZone1Distance * 100 / dScale)), (float)(Program.dLaserZone1Distance * 2 * 100 / dScale), (float)(Program.dLaserZone1Distance * 2 * 100 / dScale));
                    g.DrawEllipse(Pens.Red, rectZone1);
                    sBrush.Dispose();
                }
                else
                {
                    float radiusDead = (float)(ps.dRadiusDead * ps.iGridWidth / ps.iGridWidthReal);
                    RectangleF rectDead = new RectangleF(iCenterX - radiusDead, iCenterY - radiusDead, radiusDead * 2, radiusDead * 2);
                    Color color = Color.FromArgb(128, ps.colorGrid);
                    SolidBrush sBrush = new SolidBrush(color);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    g.FillPie(sBrush, rectDead.X, rectDead.Y, rectDead.Width, rectDead.Height, 135 + iRotateAngle, 270);

                    if (radiusDead > 0)
                    {
                        g.FillPie(sBrush, rectDead.X, rectDead.Y, rectDead.Width, rectDead.Height, 135 + iRotateAngle, 270);
                    }
                    sBrush.Dispose();

                    #region 画圆以及十字线。
                    // Distance from the origin to the farthest of the picture's four corners, so
                    // rings out to this radius reach every visible pixel.
                    double maxDistance = Math.Sqrt((iCenterX * iCenterX) + (iCenterY * iCenterY));
                    if (maxDistance < Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY * iCenterY)))
                    {
                        maxDistance = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY * iCenterY));
                    }
                    if (maxDistance < Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY - pic.Height) * (iCenterY - pic.Height)))
                    {
                        maxDistance = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }
                    if (maxDistance < Math.Sqrt(iCenterX * iCenterX + (iCenterY - pic.Height) * (iCenterY - pic.Height)))
                    {
                        maxDistance = Math.Sqrt(iCenterX * iCenterX + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }

                    // Distance from the origin to the nearest point of the picture, chosen by
                    // which of nine regions the origin lies in. Corner regions use the corner
                    // distance, side regions use the gap to that edge, and inside the picture the
                    // distance is zero. Example: an origin at (-100, 50) with height 400 falls in
                    // the left-middle case and gives 100.
                    double minDistance = 0;
                    if (iCenterX <= 0 && iCenterY <= 0)
                    {
                        minDistance = Math.Sqrt((iCenterX * iCenterX) + (iCenterY * iCenterY));
                    }
                    else if (iCenterX <= 0 && iCenterY > 0 && iCenterY <= pic.Height)
                    {
                        minDistance = Math.Abs(iCenterX);
                    }
                    else if (iCenterX <= 0 && iCenterY > pic.Height)
                    {
                        minDistance = Math.Sqrt(iCenterX * iCenterX + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }
                    else if (iCenterX > 0 && iCenterX <= pic.Width && iCenterY <= 0)
                    {
                        minDistance = Math.Abs(iCenterY);
                    }
                    else if (iCenterX > 0 && iCenterX <= pic.Width && iCenterY > 0 && iCenterY <= pic.Height)
                    {
                        minDistance = 0;
                    }
                    else if (iCenterX > 0 && iCenterX <= pic.Width && iCenterY > pic.Height)
                    {
                        minDistance = Math.Abs(iCenterY - pic.Height);
                    }
                    else if (iCenterX > pic.Width && iCenterY <= 0)
                    {
                        minDistance = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + iCenterY * iCenterY);
                    }
                    else if (iCenterX > pic.Width && iCenterY > 0 && iCenterY <= pic.Height)
                    {
                        minDistance = Math.Abs(iCenterX - pic.Width);
                    }
                    else
                    {
                        minDistance = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }
                    SolidBrush sbGrid = new SolidBrush(ps.colorGrid);
                    // Rings smaller than minDistance lie wholly outside the picture, so the loop
                    // starts at that ring index: minDistance 100 with grid 50 starts at i = 2. At
                    // i = 0 the ellipse has zero size and only "0" labels appear at the origin.
                    for (int i = (int)minDistance / ps.iGridWidth; i <= maxDistance / ps.iGridWidth; i++)
                    {
                        RectangleF rect = new RectangleF((int)(iCenterX - ps.iGridWidth * i), (int)(iCenterY - ps.iGridWidth * i), ps.iGridWidth * 2 * i, ps.iGridWidth * 2 * i);
                        g.DrawEllipse(drawPen, rect);
                        // Each ring is labelled with its physical radius where it crosses the four
                        // screen axes through the origin.
                        g.DrawString((i * ps.iGridWidthReal).ToString(), Font, sbGrid, iCenterX, iCenterY + i * ps.iGridWidth);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), Font, sbGrid, iCenterX, iCenterY - i * ps.iGridWidth);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), Font, sbGrid, iCenterX - i * ps.iGridWidth, iCenterY);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), Font, sbGrid, iCenterX + i * ps.iGridWidth, iCenterY);
                    }
                    sbGrid.Dispose();

                    // Spokes run from the origin out to Program.iMaxDistance at physical angles
                    // -45, -30, 0, 30, 60, 90, 120, 150, 180, 210 and 225 degrees, a 270° span.
                    // PhysicsToScreen places their end points on screen.
                    PointF p1 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(-45 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(-45 * Math.PI / 180))));
                    PointF p2 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(-30 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(-30 * Math.PI / 180))));
                    PointF p3 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(0 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(0 * Math.PI / 180))));
                    PointF p4 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(30 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(30 * Math.PI / 180))));
                    PointF p5 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(60 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(60 * Math.PI / 180))));
                    PointF p6 = PhysicsToScreen(new PointF(0, Program.iMaxDistance));
                    PointF p7 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(120 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(120 * Math.PI / 180))));
                    PointF p8 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(150 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(150 * Math.PI / 180))));
                    PointF p9 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(180 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(180 * Math.PI / 180))));
                    PointF p10 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(210 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(210 * Math.PI / 180))));
                    PointF p11 = PhysicsToScreen(new PointF((float)(Program.iMaxDistance * Math.Cos(225 * Math.PI / 180)), (float)(Program.iMaxDistance * Math.Sin(225 * Math.PI / 180))));
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p1);
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p2);
                    // The 0°, 90° and 180° spokes are drawn in solid red as axes; the rest use the
                    // dashed grid pen.
                    g.DrawLine(Pens.Red, new PointF(iCenterX, iCenterY), p3);
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p4);
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p5);
                    g.DrawLine(Pens.Red, new PointF(iCenterX, iCenterY), p6);
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p7);
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p8);
                    g.DrawLine(Pens.Red, new PointF(iCenterX, iCenterY), p9);
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p10);
                    g.DrawLine(drawPen, new PointF(iCenterX, iCenterY), p11);

                    RectangleF rectZone1 = new RectangleF((float)(iCenterX - (Program.dLaserZone1Distance * 100 / dScale)), (float)(iCenterY - (Program.dLaserZone1Distance * 100 / dScale)), (float)(Program.dLaserZone1Distance * 2 * 100 / dScale), (float)(Program.dLaserZone1Distance * 2 * 100 / dScale));
                    g.DrawEllipse(Pens.Red, rectZone1);
                    #endregion
                }
                // Drawn last in both modes, so this light grey wedge of radius
                // Program.iMaxDistance covers the grid lines and labels beneath it. It spans
                // 45+iRotateAngle to 135+iRotateAngle, the part left out of the dead-zone pie.
                g.FillPie(Brushes.LightGray, rec.X, rec.Y, rec.Width, rec.Height, 45 + iRotateAngle, 90);
                drawPen.Dispose();
            }
            catch (Exception)
            {
                // The message says background drawing failed. Drawing stops at the failing call,
                // so the picture may be only partly painted.
                MessageBox.Show("背景绘制出错！");
            }
        }
    }
}
