/*
 * Paints the scanner display and handles the first mouse press of the field-editing tools.
 * DrawBackgroundFront lays a scaled Cartesian or polar grid around the front view's centre, adds a
 * dead-zone sector and a zone circle, and ends with an opaque sector out to the maximum range.
 * picMain_Paint draws a background first and then the latest scan on top of it. Field outlines
 * live in three screen-point arrays indexed by angle slot: pProtectField, pAlarmField and
 * pProtectZone3, chosen by iFieldSelected. MouseDown writes a start point or a selection into
 * them, DrawTempLine previews the dotted edge from the cursor, and findTwoBoundsNumber finds the
 * nearest occupied slots on either side of a selection, with PointF.Empty marking an unused slot.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Draws the front view's background, with grid spacing of iGridWidthFront pixels per
        /// iGridWidthRealFront real units. An iCoordinateModeFront of 0 gives horizontal and
        /// vertical lines; any other value gives rings and spokes. Both branches draw the dead-zone
        /// sector, a zone circle and, last of all, an opaque sector out to Program.iMaxDistance. It
        /// also stores dScaleFront and the four line counts as fields. Any exception is caught and
        /// shown in a message box, so a failed draw leaves a partial background rather than ending
        /// the paint.
        /// </summary>
        private void DrawBackgroundFront(Graphics g, PictureBox pic)
        {
            try
            {
                // Zero widths fall back to 50 pixels per 200 units, because both widths are used
                // as divisors further down.
                if (this.iGridWidthFront == 0) iGridWidthFront = 50;
                if (this.iGridWidthRealFront == 0) iGridWidthRealFront = 200;

                // dScaleFront is real units per 100 pixels. With the defaults, 200 / 50 * 100 =
                // 400, so a distance d becomes d * 100 / 400 pixels in the zone circles below.
                dScaleFront = (this.iGridWidthRealFront * 1.0 / this.iGridWidthFront) * 100;
                // Dashed grey pen shared by the grid lines, the rings and the spokes that are not
                // on an axis.
                Pen pen = new Pen(Color.Gray);
                pen.DashStyle = DashStyle.Dash;
                // Square bounding the circle of radius Program.iMaxDistance converted to pixels
                // (iMaxDistance * grid / real), centred on the view centre. Only the final FillPie
                // uses it. With iMaxDistance 4000 and the defaults, the radius is 1000 pixels.
                RectangleF rect = new RectangleF(this.iCenterXFront - Program.iMaxDistance * this.iGridWidthFront/iGridWidthRealFront, this.iCenterYFront - Program.iMaxDistance * this.iGridWidthFront / iGridWidthRealFront
                , 2 * Program.iMaxDistance * this.iGridWidthFront / iGridWidthRealFront, 2 * Program.iMaxDistance * this.iGridWidthFront / iGridWidthRealFront);
                // Number of whole grid steps from the centre up to the picture's top edge. With
                // centre Y 300 and grid 50, this is 6.
                UpLineF = (int)(this.iCenterYFront) / this.iGridWidthFront;
                // Zero or negative count of steps down to the bottom edge. With centre Y 300,
                // height 600 and grid 50 it is -6, so the horizontal loops below run j from -6 to
                // 6.
                BottomLineF = (int)(this.iCenterYFront - pic.Height) / this.iGridWidthFront;
                // Left and right counts work the same way: centre X 400 in an 800-pixel-wide box
                // gives -8 and 8. As at the top edge, a partial step past an edge is dropped.
                LeftLineF = (int)(-this.iCenterXFront) / this.iGridWidthFront;
                RightLineF = (int)(pic.Width - this.iCenterXFront) / this.iGridWidthFront;
                // Cartesian grid. The four rotation cases draw identical lines and differ only in
                // which axis labels are negated.
                if (iCoordinateModeFront == 0)
                {
                    #region 绘制方形
                    // Rotation 0 keeps labels as j * iGridWidthRealFront on both axes; with the
                    // defaults, the second line above the centre reads 400.
                    if (this.iRotateAngleFront == 0)
                    {
                        // j counts upward, hence centre Y minus j steps. Each label is drawn at
                        // the centre's x, so the labels line the vertical axis.
                        for (int j = BottomLineF; j <= UpLineF; j++)
                        {
                            g.DrawLine(pen, 0, this.iCenterYFront - j * this.iGridWidthFront, pic.Width, this.iCenterYFront - j * this.iGridWidthFront);
                            g.DrawString((j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront, this.iCenterYFront - j * this.iGridWidthFront);
                        }
                        for (int j = LeftLineF; j <= RightLineF; j++)
                        {
                            g.DrawLine(pen, this.iCenterXFront + j * this.iGridWidthFront, 0, this.iCenterXFront + j * this.iGridWidthFront, pic.Height);
                            // Skips the centre line's label, so the origin shows only the single 0
                            // drawn by the horizontal loop. Labels sit 2 pixels below the
                            // horizontal axis.
                            if (j != 0)
                            {
                                g.DrawString((j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront + j * this.iGridWidthFront, this.iCenterYFront + 2);
                            }
                        }
                    }
                    else if (this.iRotateAngleFront == 90)
                    {
                        // Rotation 90 negates only the labels along the vertical axis: with the
                        // defaults, the line two steps up reads -400.
                        for (int j = BottomLineF; j <= UpLineF; j++)
                        {
                            g.DrawLine(pen, 0, this.iCenterYFront - j * this.iGridWidthFront, pic.Width, this.iCenterYFront - j * this.iGridWidthFront);
                            g.DrawString((-j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront, this.iCenterYFront - j * this.iGridWidthFront);
                        }
                        for (int j = LeftLineF; j <= RightLineF; j++)
                        {
                            g.DrawLine(pen, this.iCenterXFront + j * this.iGridWidthFront, 0, this.iCenterXFront + j * this.iGridWidthFront, pic.Height);
                            if (j != 0)
                            {
                                g.DrawString((j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront + j * this.iGridWidthFront, this.iCenterYFront + 2);
                            }
                        }
                    }
                    else if (this.iRotateAngleFront == 180)
                    {
                        // Rotation 180 negates the labels on both axes.
                        for (int j = BottomLineF; j <= UpLineF; j++)
                        {
                            g.DrawLine(pen, 0, this.iCenterYFront - j * this.iGridWidthFront, pic.Width, this.iCenterYFront - j * this.iGridWidthFront);
                            g.DrawString((-j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront, this.iCenterYFront - j * this.iGridWidthFront);
                        }
                        for (int j = LeftLineF; j <= RightLineF; j++)
                        {
                            g.DrawLine(pen, this.iCenterXFront + j * this.iGridWidthFront, 0, this.iCenterXFront + j * this.iGridWidthFront, pic.Height);
                            if (j != 0)
                            {
                                g.DrawString((-j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront + j * this.iGridWidthFront, this.iCenterYFront + 2);
                            }
                        }
                    }
                    else
                    {
                        // Any other angle, such as 270, negates only the labels along the
                        // horizontal axis, mirroring the 90 case.
                        for (int j = BottomLineF; j <= UpLineF; j++)
                        {
                            g.DrawLine(pen, 0, this.iCenterYFront - j * this.iGridWidthFront, pic.Width, this.iCenterYFront - j * this.iGridWidthFront);
                            g.DrawString((j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront, this.iCenterYFront - j * this.iGridWidthFront);
                        }
                        for (int j = LeftLineF; j <= RightLineF; j++)
                        {
                            g.DrawLine(pen, this.iCenterXFront + j * this.iGridWidthFront, 0, this.iCenterXFront + j * this.iGridWidthFront, pic.Height);
                            if (j != 0)
                            {
                                g.DrawString((-j * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront + j * this.iGridWidthFront, this.iCenterYFront + 2);
                            }
                        }
                    }
                    #endregion

                    #region 绘制扇形
                    // Dead-zone radius converted from real units to pixels: ps.dRadiusDead 100
                    // with the defaults gives 100 * 50 / 200 = 25 pixels.
                    float R = (float)(ps.dRadiusDead * this.iGridWidthFront / this.iGridWidthRealFront);
                    RectangleF rectDead = new RectangleF(this.iCenterXFront - R, this.iCenterYFront - R, 2 * R, 2 * R);
                    // Half-transparent grey, so grid lines stay visible through the dead zone.
                    Color colorDead = Color.FromArgb(128, Color.Gray);
                    SolidBrush sbDead = new SolidBrush(colorDead);
                    // Anti-aliasing stays set on g for the rest of this method, including the zone
                    // circle and the final sector.
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // GDI+ pie angles run clockwise from the positive x axis. A 270-degree sweep
                    // from 135 therefore leaves open the 90 degrees from 45 to 135, centred
                    // straight down the screen at rotation 0. iRotateAngleFront turns that gap
                    // with the view, and the method's last FillPie fills exactly the same gap.
                    if (R > 0)
                    {
                        g.FillPie(sbDead, (rectDead.X), (rectDead.Y),
                         rectDead.Width, rectDead.Height, 135 + iRotateAngleFront, 270);
                    }


                    Color color = Color.FromArgb(128, Color.LightGray);               //颜色可以写其它颜色，透明的颜色只能写Color.Transparent
                    SolidBrush sb = new SolidBrush(color);
                    // In this branch only device types 170 and 58 get a zone circle. For 170 the
                    // radius is Program.dLaserZone1Distance * 100 / dScaleFront pixels, the same
                    // conversion as the dead zone: 1000 units with dScaleFront 400 gives 250
                    // pixels.
                    if (iDeviceType == 170)
                    {
                        RectangleF rectZone = new RectangleF((float)(iCenterXFront - Program.dLaserZone1Distance * 100 / dScaleFront), (float)(iCenterYFront - Program.dLaserZone1Distance * 100 / dScaleFront),
                            (float)(Program.dLaserZone1Distance * 200 / dScaleFront), (float)(Program.dLaserZone1Distance * 200 / dScaleFront));
                        g.DrawEllipse(Pens.Red, rectZone);
                    }
                    else if (iDeviceType == 58)
                    {
                        // Device type 58 draws a fixed circle of radius 30000 units, which is
                        // 30000 / 400 = 75 pixels with the defaults; the 60000 / dScaleFront width
                        // is its diameter.
                        RectangleF rectZone = new RectangleF((float)(iCenterXFront - 30000 / dScaleFront), (float)(iCenterYFront  - 30000 / dScaleFront),
                            (float)(60000 / dScaleFront), (float)(60000 / dScaleFront));
                        g.DrawEllipse(Pens.DarkRed, rectZone);
                    }
                    #endregion

                }
                else
                {
                    #region 背景显示

                    #region 绘制扇形
                    // Polar grid. The dead zone is drawn first, then the rings, the spokes and the
                    // zone circle are drawn over it.
                    float fRadiusDead = (float)(ps.dRadiusDead * this.iGridWidthFront / this.iGridWidthRealFront);

                    RectangleF rectDeadCircle = new RectangleF(this.iCenterXFront - fRadiusDead, this.iCenterYFront - fRadiusDead, 2 * fRadiusDead, 2 * fRadiusDead);

                    Color colorDead = Color.FromArgb(128, Color.Gray);
                    SolidBrush sbDead = new SolidBrush(colorDead);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    if (fRadiusDead > 0)
                    {
                        // Offsets the sector by the front view's rotation, as the Cartesian branch
                        // does.
                        g.FillPie(sbDead, (rectDeadCircle.X), (rectDeadCircle.Y),
                        rectDeadCircle.Width, rectDeadCircle.Height, 135 + iRotateAngleFront, 270);
                    }



                    #endregion

                    #region 绘制圆形
                    // dHypotenuse becomes the largest distance from the centre to the picture's
                    // four corners, (0,0), (W,0), (W,H) and (0,H). That bounds the outermost ring
                    // that can still be seen. A centre of (400,300) in an 800x600 box is 500 from
                    // every corner.
                    double dHypotenuse = System.Math.Sqrt(this.iCenterXFront * this.iCenterXFront + this.iCenterYFront * this.iCenterYFront);

                    if (dHypotenuse < System.Math.Sqrt((this.iCenterXFront - pic.Width) * (this.iCenterXFront - pic.Width) + (this.iCenterYFront * this.iCenterYFront)))
                    {
                        dHypotenuse = System.Math.Sqrt((this.iCenterXFront - pic.Width) * (this.iCenterXFront - pic.Width) + (this.iCenterYFront * this.iCenterYFront));
                    }
                    if (dHypotenuse < System.Math.Sqrt((this.iCenterXFront - pic.Width) * (this.iCenterXFront - pic.Width) + (this.iCenterYFront - pic.Height) * (this.iCenterYFront - pic.Height)))
                    {
                        dHypotenuse = System.Math.Sqrt((this.iCenterXFront - pic.Width) * (this.iCenterXFront - pic.Width) + (this.iCenterYFront - pic.Height) * (this.iCenterYFront - pic.Height));
                    }
                    if (dHypotenuse < System.Math.Sqrt(this.iCenterXFront * this.iCenterXFront + (this.iCenterYFront - pic.Height) * (this.iCenterYFront - pic.Height)))
                    {
                        dHypotenuse = System.Math.Sqrt(this.iCenterXFront * this.iCenterXFront + (this.iCenterYFront - pic.Height) * (this.iCenterYFront - pic.Height));
                    }

                    // dMinHypotenuseX is the distance from the centre to the nearest point of the
                    // picture. It is 0 when the centre is inside, the gap to the nearest edge when
                    // the centre lies level with a side, and the distance to the nearest corner
                    // when it lies diagonally outside. The nine cases split the plane along the
                    // picture's left, right, top and bottom edges.
                    double dMinHypotenuseX = 0;
                    if (this.iCenterXFront <= 0 && this.iCenterYFront <= 0)
                    {
                        dMinHypotenuseX = System.Math.Sqrt(this.iCenterXFront * this.iCenterXFront + this.iCenterYFront * this.iCenterYFront);
                    }
                    else if (this.iCenterXFront <= 0 && this.iCenterYFront > 0 && this.iCenterYFront <= pic.Height)
                    {
                        // Left of the box but within its height, so the nearest point is on the
                        // left edge.
                        dMinHypotenuseX = System.Math.Abs(this.iCenterXFront);
                    }
                    else if (this.iCenterXFront <= 0 && this.iCenterYFront > pic.Height)
                    {
                        dMinHypotenuseX = System.Math.Sqrt(this.iCenterXFront * this.iCenterXFront + (this.iCenterYFront - pic.Height) * (this.iCenterYFront - pic.Height));
                    }
                    else if (this.iCenterXFront > 0 && this.iCenterXFront <= pic.Width && this.iCenterYFront <= 0)
                    {
                        dMinHypotenuseX = System.Math.Abs(this.iCenterYFront);

                    }
                    else if (this.iCenterXFront > 0 && this.iCenterXFront <= pic.Width && this.iCenterYFront > 0 && this.iCenterYFront <= pic.Height)
                    {
                        dMinHypotenuseX = 0;
                    }
                    else if (this.iCenterXFront > 0 && this.iCenterXFront <= pic.Width && this.iCenterYFront > pic.Height)
                    {
                        dMinHypotenuseX = System.Math.Abs(this.iCenterYFront - pic.Height);
                    }
                    else if (this.iCenterXFront > pic.Width && this.iCenterYFront <= 0)
                    {
                        dMinHypotenuseX = System.Math.Sqrt((this.iCenterXFront - pic.Width) * (this.iCenterXFront - pic.Width) + (this.iCenterYFront * this.iCenterYFront));
                    }
                    else if (this.iCenterXFront > pic.Width && this.iCenterYFront > 0 && this.iCenterYFront <= pic.Height)
                    {
                        dMinHypotenuseX = System.Math.Abs(this.iCenterXFront - pic.Width);
                    }
                    else
                    {
                        dMinHypotenuseX = System.Math.Sqrt((this.iCenterXFront - pic.Width) * (this.iCenterXFront - pic.Width) + (this.iCenterYFront - pic.Height) * (this.iCenterYFront - pic.Height));
                    }
                    
                    // Runs from the first ring that can reach the picture to the last within
                    // dHypotenuse, so rings wholly outside are never drawn. A centre of (400,300)
                    // in 800x600 with grid 50 gives i from 0 to 10; i = 0 is a zero-size ellipse
                    // whose labels mark the origin. A centre at (-1000,300) starts at i = 20.
                    for (int i = (int)(dMinHypotenuseX / this.iGridWidthFront); i <= dHypotenuse / this.iGridWidthFront; i++)
                    {
                        RectangleF rectRing = new RectangleF((int)(this.iCenterXFront - this.iGridWidthFront * i), (int)(this.iCenterYFront - this.iGridWidthFront * i),
                            this.iGridWidthFront * 2 * i, this.iGridWidthFront * 2 * i);
                        g.DrawEllipse(pen, rectRing);
                        // Each ring is labelled with its real distance at the four screen compass
                        // points around the centre.
                        g.DrawString((i * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront, this.iCenterYFront + i * (this.iGridWidthFront));
                        g.DrawString((i * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront, this.iCenterYFront - i * (this.iGridWidthFront));
                        g.DrawString((i * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront - i * (this.iGridWidthFront), this.iCenterYFront);
                        g.DrawString((i * this.iGridWidthRealFront).ToString(), this.Font, Brushes.Gray, this.iCenterXFront + i * (this.iGridWidthFront), this.iCenterYFront);
                    }

                    // Eleven spoke ends at Program.iMaxDistance in physical coordinates, at -45,
                    // -30, 0, 30, 60, 90, 120, 150, 180, 210 and 225 degrees. The two outer spokes
                    // sit 15 degrees past their neighbours, so the spokes span 270 degrees.
                    // PhysicsToScreenFront maps each end to screen pixels.
                    PointF p1 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(-Math.PI / 4)), (float)(Program.iMaxDistance * System.Math.Sin(-Math.PI / 4)))),
                    p2 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(-Math.PI / 6)), (float)(Program.iMaxDistance * System.Math.Sin(-Math.PI / 6)))),
                    p3 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(0)), (float)(Program.iMaxDistance * System.Math.Sin(0)))),
                    p4 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(Math.PI / 6)), (float)(Program.iMaxDistance * System.Math.Sin(Math.PI / 6)))),
                    p5 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(Math.PI / 3)), (float)(Program.iMaxDistance * System.Math.Sin(Math.PI / 3)))),
                    p6 = PhysicsToScreenFront(new PointF(0, Program.iMaxDistance)),
                    p7 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(2 * Math.PI / 3)), (float)(Program.iMaxDistance * System.Math.Sin(2 * Math.PI / 3)))),
                    p8 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(5 * Math.PI / 6)), (float)(Program.iMaxDistance * System.Math.Sin(5 * Math.PI / 6)))),
                    p9 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(Math.PI)), (float)(Program.iMaxDistance * System.Math.Sin(Math.PI)))),
                    p10 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(7 * Math.PI / 6)), (float)(Program.iMaxDistance * System.Math.Sin(7 * Math.PI / 6)))),
                    p11 = PhysicsToScreenFront(new PointF((float)(Program.iMaxDistance * System.Math.Cos(5 * Math.PI / 4)), (float)(Program.iMaxDistance * System.Math.Sin(5 * Math.PI / 4))));

                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p1);
                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p2);
                    // Spokes at 0, 90 and 180 degrees are drawn in solid red; the rest use the
                    // dashed grey grid pen.
                    g.DrawLine(Pens.Red, new PointF(this.iCenterXFront, this.iCenterYFront), p3);
                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p4);
                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p5);
                    g.DrawLine(Pens.Red, new PointF(this.iCenterXFront, this.iCenterYFront), p6);
                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p7);
                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p8);
                    g.DrawLine(Pens.Red, new PointF(this.iCenterXFront, this.iCenterYFront), p9);
                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p10);
                    g.DrawLine(pen, new PointF(this.iCenterXFront, this.iCenterYFront), p11);
                    // Unlike the Cartesian branch, this branch draws the zone 1 circle for every
                    // device type.
                    RectangleF rectZone = new RectangleF((float)(iCenterXFront - Program.dLaserZone1Distance * 100 / dScaleFront), (float)(iCenterYFront - Program.dLaserZone1Distance * 100 / dScaleFront),
                        (float)(Program.dLaserZone1Distance * 200 / dScaleFront), (float)(Program.dLaserZone1Distance * 200 / dScaleFront));
                    g.DrawEllipse(Pens.Red, rectZone);
                    #endregion
                    #endregion
                }

                // Drawn last with an opaque brush, this sector from 45 + rotation over 90 degrees
                // covers any grid lines, rings or spokes inside the gap left by the dead-zone
                // sector, out to the circle bounded by rect. Drawing it earlier would let the grid
                // show through.
                g.FillPie(Brushes.LightGray, rect.X, rect.Y, rect.Width, rect.Height, 45 + iRotateAngleFront, 90);
                pen.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("背景绘制出错！");
            }
        }

        /// <summary>
        /// Paint handler for picMain. The background goes down first and the ptsScan scan on top of
        /// it, so swapping the two calls would hide the scan. Any exception's message is shown in a
        /// box instead of leaving the paint event.
        /// </summary>
        public void picMain_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                DrawBackground(e.Graphics, this.picMain);
                DrawScanData(ptsScan, e.Graphics);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Previews in a dotted black line how the point under the cursor (pNow) would join the
        /// outline being drawn. iNoStart is the slot of the press point pStart, and iNext, when not
        /// -1, is the slot of pNext. Nothing is drawn while pNow is empty.
        /// </summary>
        private void DrawTempLine(Graphics gf)
        {
            if (pNow.IsEmpty) return;
            PointF center = new PointF(iCenterX, iCenterY);
            Pen pen = new Pen(Brushes.Black);          //颜色可以写其它颜色，透明的颜色只能写Color.Transparent
            pen.DashStyle = DashStyle.Dot;
            // Dash pattern 1, 2: one pen-width dash followed by a two-width gap.
            pen.DashPattern = new float[] { 1, 2 };
            // getAngel gives the cursor's angle, and getAngleID turns it into the slot index that
            // is compared with iNoStart and iNext.
            double dAng = getAngel(pNow.X, pNow.Y);
            int iAngelId = getAngleID(dAng);
            int i = 0;
            PointF p;
            p = default(PointF);
            // Within 360 slots of the start slot, the preview closes on known points. With a next
            // point it draws start to cursor to next, or start to cursor to centre if the next
            // slot is 360 or more away. With iNext -1 it draws centre to cursor to start.
            if (Math.Abs(iAngelId - iNoStart) < 360)
            {
                if (iNext != -1)
                {
                    if (Math.Abs(iAngelId - iNext) < 360)
                    {
                        gf.DrawLine(pen, this.pStart, this.pNow);
                        gf.DrawLine(pen, this.pNow, this.pNext);
                    }
                    else
                    {
                        gf.DrawLine(pen, this.pStart, this.pNow);
                        gf.DrawLine(pen, this.pNow, center);
                    }
                }
                else
                {
                    gf.DrawLine(pen, center, this.pNow);
                    gf.DrawLine(pen, this.pNow, this.pStart);
                }

            }
            else
            {
                // Far from the start, the cursor is first joined to pNext in every case. The code
                // then searches the selected field for the nearest stored point between the
                // cursor's slot and iNoStart. Field 0 reads pProtectField, field 1 reads
                // pAlarmField, and any other value reads pProtectZone3, all with the same search.
                gf.DrawLine(pen, this.pNow, this.pNext);
                if (iFieldSelected == 0)
                {
                    // With no next point, the cursor is joined to a neighbour only if one lies
                    // strictly between the cursor's slot and iNoStart and is under 360 slots away;
                    // otherwise nothing more is drawn.
                    if (iNext == -1)
                    {
                        // Cursor above the start: the search steps down from iAngelId - 1. The
                        // index check skips slots past the end of the array when the cursor's id
                        // exceeds Program.iPointCount - 1. Example: with iNoStart 100 and iAngelId
                        // 500, a first stored point at 450 is 50 slots away and gets a line; a
                        // first stored point at 120 is 380 away and gets none.
                        if (iAngelId > iNoStart)
                        {
                            i = iAngelId - 1;
                            while (i > iNoStart)
                            {
                                if (i <= Program.iPointCount - 1 && !pProtectField[i].IsEmpty)
                                {
                                    p = pProtectField[i];
                                    break;
                                }
                                i--;
                            }
                            // i > iNoStart separates a hit from a search that ran out; p holds a
                            // stored point only in that case.
                            if ((iAngelId - i) < 360 && i > iNoStart)
                            {
                                gf.DrawLine(pen, pNow, p);
                            }
                        }
                        else
                        {
                            // Cursor at or below the start: the search steps up from iAngelId + 1
                            // toward iNoStart instead.
                            i = iAngelId + 1;
                            while (i < iNoStart)
                            {
                                if (!pProtectField[i].IsEmpty)
                                {
                                    p = pProtectField[i];
                                    break;
                                }
                                i++;
                            }
                            if (i < iNoStart && (i - iAngelId < 360))
                            {
                                gf.DrawLine(pen, pNow, p);
                            }
                        }
                    }
                    else
                    {
                        // With a next point, a neighbour that is found and under 360 slots away is
                        // joined to the cursor. A neighbour that is too far, or no neighbour at
                        // all, sends the line to the view centre instead.
                        if (iAngelId <= iNext)
                        {
                            i = iAngelId - 1;
                            while (i > iNoStart)
                            {
                                if (!pProtectField[i].IsEmpty)
                                {
                                    p = pProtectField[i];
                                    break;
                                }
                                i--;
                            }
                            if (i > iNoStart)
                            {
                                if (iAngelId - i < 360)
                                {
                                    gf.DrawLine(pen, pNow, p);
                                }
                                else
                                {
                                    gf.DrawLine(pen, pNow, center);
                                }
                            }
                            else
                            {
                                gf.DrawLine(pen, pNow, center);
                            }
                        }
                        else
                        {
                            // Upward search for this side. The line here runs from the neighbour
                            // to the cursor, which renders the same as the reverse direction.
                            i = iAngelId + 1;
                            while (i < iNoStart)
                            {
                                if (!pProtectField[i].IsEmpty)
                                {
                                    p = pProtectField[i];
                                    break;
                                }
                                i++;
                            }
                            if (i < iNoStart)
                            {
                                if (i - iAngelId < 360)
                                {
                                    gf.DrawLine(pen, p, pNow);
                                }
                                else
                                {
                                    gf.DrawLine(pen, pNow, center);
                                }
                            }
                            else
                            {
                                gf.DrawLine(pen, pNow, center);
                            }
                        }
                    }
                }
                else if (iFieldSelected == 1)
                {
                    // Same searches as above, applied to pAlarmField.
                    if (iNext == -1)
                    {
                        if (iAngelId > iNoStart)
                        {
                            i = iAngelId - 1;
                            while (i > iNoStart)
                            {
                                if (i <= Program.iPointCount - 1 && !pAlarmField[i].IsEmpty)
                                {
                                    p = pAlarmField[i];
                                    break;
                                }
                                i--;
                            }
                            if ((iAngelId - i) < 360 && i > iNoStart)
                            {
                                gf.DrawLine(pen, pNow, p);
                            }
                        }
                        else
                        {
                            i = iAngelId + 1;
                            while (i < iNoStart)
                            {
                                if (!pAlarmField[i].IsEmpty)
                                {
                                    p = pAlarmField[i];
                                    break;
                                }
                                i++;
                            }
                            if (i < iNoStart && (i - iAngelId < 360))
                            {
                                gf.DrawLine(pen, pNow, p);
                            }
                        }
                    }
                    else
                    {
                        if (iAngelId <= iNext)
                        {
                            i = iAngelId - 1;
                            while (i > iNoStart)
                            {
                                if (!pAlarmField[i].IsEmpty)
                                {
                                    p = pAlarmField[i];
                                    break;
                                }
                                i--;
                            }
                            if (i > iNoStart)
                            {
                                if (iAngelId - i < 360)
                                {
                                    gf.DrawLine(pen, pNow, p);
                                }
                                else
                                {
                                    gf.DrawLine(pen, pNow, center);
                                }
                            }
                            else
                            {
                                gf.DrawLine(pen, pNow, center);
                            }
                        }
                        else
                        {
                            i = iAngelId + 1;
                            while (i < iNoStart)
                            {
                                if (!pAlarmField[i].IsEmpty)
                                {
                                    p = pAlarmField[i];
                                    break;
                                }
                                i++;
                            }
                            if (i < iNoStart)
                            {
                                if (i - iAngelId < 360)
                                {
                                    gf.DrawLine(pen, p, pNow);
                                }
                                else
                                {
                                    gf.DrawLine(pen, pNow, center);
                                }
                            }
                            else
                            {
                                gf.DrawLine(pen, pNow, center);
                            }
                        }
                    }
                }
                else
                {
                    // Same searches applied to pProtectZone3, used for every iFieldSelected other
                    // than 0 and 1.
                    if (iNext == -1)
                    {
                        if (iAngelId > iNoStart)
                        {
                            i = iAngelId - 1;
                            while (i > iNoStart)
                            {
                                if (i <= Program.iPointCount - 1 && !pProtectZone3[i].IsEmpty)
                                {
                                    p = pProtectZone3[i];
                                    break;
                                }
                                i--;
                            }
                            if ((iAngelId - i) < 360 && i > iNoStart)
                            {
                                gf.DrawLine(pen, pNow, p);
                            }
                        }
                        else
                        {
                            i = iAngelId + 1;
                            while (i < iNoStart)
                            {
                                if (!pProtectZone3[i].IsEmpty)
                                {
                                    p = pProtectZone3[i];
                                    break;
                                }
                                i++;
                            }
                            if (i < iNoStart && (i - iAngelId < 360))
                            {
                                gf.DrawLine(pen, pNow, p);
                            }
                        }
                    }
                    else
                    {
                        if (iAngelId <= iNext)
                        {
                            i = iAngelId - 1;
                            while (i > iNoStart)
                            {
                                if (!pProtectZone3[i].IsEmpty)
                                {
                                    p = pProtectZone3[i];
                                    break;
                                }
                                i--;
                            }
                            if (i > iNoStart)
                            {
                                if (iAngelId - i < 360)
                                {
                                    gf.DrawLine(pen, pNow, p);
                                }
                                else
                                {
                                    gf.DrawLine(pen, pNow, center);
                                }
                            }
                            else
                            {
                                gf.DrawLine(pen, pNow, center);
                            }
                        }
                        else
                        {
                            i = iAngelId + 1;
                            while (i < iNoStart)
                            {
                                if (!pProtectZone3[i].IsEmpty)
                                {
                                    p = pProtectZone3[i];
                                    break;
                                }
                                i++;
                            }
                            if (i < iNoStart)
                            {
                                if (i - iAngelId < 360)
                                {
                                    gf.DrawLine(pen, p, pNow);
                                }
                                else
                                {
                                    gf.DrawLine(pen, pNow, center);
                                }
                            }
                            else
                            {
                                gf.DrawLine(pen, pNow, center);
                            }
                        }
                    }

                }
            }
            pen.Dispose();
        }

        private void tsbLine_Click(object sender, EventArgs e)
        {
        }

        private void tsbPie_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// True when a selected point other than the one at index self stands in slot id. During a
        /// drag the points already moved in this pass carry their new ids, so a slot one of them
        /// has taken is not cleared as another point's old slot.
        /// </summary>
        private bool IsSlotTaken(int id, int self)
        {
            // Checks every selected entry. An empty list, or one where only index self holds id,
            // gives false.
            for (int i = 0; i < alSelected.Count; i++)
            {
                if (i != self && ((Selectedpoint)alSelected[i]).id == id) return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the nearest occupied slots just outside the current selection in the field picked
        /// by iFieldSelected. iRight gets the first non-empty slot below the lowest selected id,
        /// and iLeft the first above the highest. alSelected must hold at least one entry, because
        /// element 0 is read unconditionally. Example: selected ids 120, 125 and 130, with stored
        /// points at 110 and 140, give iRight 110 and iLeft 140.
        /// </summary>
        private void findTwoBoundsNumber()
        {
            Selectedpoint selectedpoint = (Selectedpoint)alSelected[0];
            // After the loop, iLowestId holds the smallest selected id and iHighestId the
            // largest.
            int iLowestId = selectedpoint.id;
            int iHighestId = selectedpoint.id;
            for (int i = 1; i < alSelected.Count; i++)
            {
                selectedpoint = (Selectedpoint)alSelected[i];
                if (iLowestId > selectedpoint.id) iLowestId = selectedpoint.id;
                if (iHighestId < selectedpoint.id) iHighestId = selectedpoint.id;
            }

            // If a side has no occupied slot, or iFieldSelected is outside 0 to 2, iRight or iLeft
            // keeps its previous value.
            if (iFieldSelected == 0)
            {
                for (int j = iLowestId - 1; j >= 0; j--)
                {
                    // A slot equal to PointF.Empty, (0,0), counts as unused, so a point stored
                    // exactly at the screen origin is passed over.
                    if (pProtectField[j] != PointF.Empty)
                    {
                        iRight = j;
                        break;
                    }
                }
                // The upward search stops at Program.iPointCount - 1, the last slot the other
                // loops here index.
                for (int k = iHighestId + 1; k < Program.iPointCount; k++)
                {
                    if (pProtectField[k] != PointF.Empty)
                    {
                        iLeft = k;
                        break;
                    }
                }
            }
            else if (iFieldSelected == 1)
            {
                for (int j = iLowestId - 1; j >= 0; j--)
                {
                    if (pAlarmField[j] != PointF.Empty)
                    {
                        iRight = j;
                        break;
                    }
                }
                for (int k = iHighestId + 1; k < Program.iPointCount; k++)
                {
                    if (pAlarmField[k] != PointF.Empty)
                    {
                        iLeft = k;
                        break;
                    }
                }

            }
            else if (iFieldSelected == 2)
            {
                for (int j = iLowestId - 1; j >= 0; j--)
                {
                    if (pProtectZone3[j] != PointF.Empty)
                    {
                        iRight = j;
                        break;
                    }
                }
                for (int k = iHighestId + 1; k < Program.iPointCount; k++)
                {
                    if (pProtectZone3[k] != PointF.Empty)
                    {
                        iLeft = k;
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// 判断点p是否落在某个已选择点3像素范围内；若是，记下该点的编号和位置作为当前拖动点。
        /// </summary>
        private bool IsInSelectedPoints(Point p)
        {
            // Tests entries in list order and stops at the first hit. The hit box is 7 by 7 pixels
            // around each stored position, bounds included.
            for (int i = 0; i < alSelected.Count; i++)
            {
                Selectedpoint sp = (Selectedpoint)alSelected[i];
                if (p.X <= sp.p.X + 3 && p.X >= sp.p.X - 3 && p.Y <= sp.p.Y + 3 && p.Y >= sp.p.Y - 3)
                {
                    iCurrentSelectPointId = sp.id;
                    pCurrentSelectPoint = sp.p;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts the current tool's action at the press point. Select responds to any mouse
        /// button; Freehand, Line and Pie act only on the left button.
        /// </summary>
        private void picMain_MouseDown(object sender, MouseEventArgs e)
        {
            switch (iToolType)
            {
                case (int)enumToolType.Select:
                    // Pressing on an already selected point keeps the selection and starts a drag
                    // from the press location.
                    if (IsInSelectedPoints(e.Location))
                    {
                        bMovePoint = true;//在选择点中
                        pMoveStart = e.Location;
                    }
                    else
                    {
                        // Otherwise the selection is cleared and a zero-size rubber-band rectangle
                        // is anchored at the press point. The selected field is then hit-tested
                        // slot by slot, and only the first point within 3 pixels is selected. An
                        // iFieldSelected outside 0 to 2 selects nothing here.
                        bMovePoint = false;
                        pMoveStart = PointF.Empty;
                        alSelected.Clear();
                        this.recSelected = new RectangleF();
                        this.recSelected.X = e.Location.X; this.recSelected.Y = e.Location.Y;
                        pSelRectLeft = e.Location;

                        #region 点击点选择
                        if (iFieldSelected == 0)  //保护场
                        {
                            for (int j = 0; j < Program.iPointCount; j++)
                            {
                                if (e.X <= pProtectField[j].X + 3 && e.X >= pProtectField[j].X - 3 && e.Y <= pProtectField[j].Y + 3 && e.Y >= pProtectField[j].Y - 3)
                                {
                                    Selectedpoint sp = new Selectedpoint();
                                    sp.id = j;
                                    sp.p = pProtectField[j];
                                    pCurrentSelectPoint = sp.p;
                                    iCurrentSelectPointId = sp.id;
                                    alSelected.Add(sp);
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 1)//报警场
                        {
                            for (int j = 0; j < Program.iPointCount; j++)
                            {
                                if (e.X <= pAlarmField[j].X + 3 && e.X >= pAlarmField[j].X - 3 && e.Y <= pAlarmField[j].Y + 3 && e.Y >= pAlarmField[j].Y - 3)
                                {
                                    Selectedpoint sp = new Selectedpoint();
                                    sp.id = j;
                                    sp.p = pAlarmField[j];
                                    pCurrentSelectPoint = sp.p;
                                    iCurrentSelectPointId = sp.id;
                                    alSelected.Add(sp);
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 2)
                        {
                            for (int j = 0; j < Program.iPointCount; j++)
                            {
                                if (e.X <= pProtectZone3[j].X + 3 && e.X >= pProtectZone3[j].X - 3 && e.Y <= pProtectZone3[j].Y + 3 && e.Y >= pProtectZone3[j].Y - 3)
                                {
                                    Selectedpoint sp = new Selectedpoint();
                                    sp.id = j;
                                    sp.p = pProtectZone3[j];
                                    pCurrentSelectPoint = sp.p;
                                    iCurrentSelectPointId = sp.id;
                                    alSelected.Add(sp);
                                    break;
                                }
                            }
                        }
                        #endregion
                    }

                    // Whether the press hit an existing selection or picked a new point, a
                    // non-empty selection puts the form in move mode from this location. An empty
                    // selection clears the move start, leaving only the rectangle anchor.
                    if (alSelected.Count > 0)
                    {
                        bMovePoint = true;
                        pMoveStart = e.Location;
                    }
                    else
                    {
                        pMoveStart = PointF.Empty;
                    }
                    // InitTools runs and the box repaints on every Select press, hit or miss.
                    InitTools();
                    picMain.Invalidate();
                    break;
                case (int)enumToolType.Freehand:
                    if(e.Button == MouseButtons.Left)
                    {
                        // Freehand clears pEnd, and getPoint derives the start point from the
                        // press angle and position. When that point is not empty, its slot id
                        // becomes iNoStart and the point is written straight into the selected
                        // field, so the repaint already shows it. Field values other than 0 and 1
                        // write into pProtectZone3.
                        pEnd = PointF.Empty;
                        dAngel = getAngel(e.X, e.Y);
                        pStart = getPoint(dAngel, e.X, e.Y);
                        if (!pStart.IsEmpty)
                        {
                            iNoStart = getAngleID(dAngel);

                            if (iFieldSelected == 0)
                            {
                                pProtectField[iNoStart] = pStart;
                            }
                            else if (iFieldSelected == 1)
                            {
                                pAlarmField[iNoStart] = pStart;
                            }
                            else
                            {
                                pProtectZone3[iNoStart] = pStart;
                            }
                        }

                        picMain.Invalidate();
                    }
                    break;
                case (int)enumToolType.Line:
                    if (e.Button == MouseButtons.Left)
                    {
                        // Line and Pie pass the press to InsertLine and SetPieStart. The field
                        // array is chosen as in Freehand: 0, 1, or pProtectZone3 for any other
                        // value.
                        if (iFieldSelected == 0)
                        {
                            InsertLine(e.X, e.Y, pProtectField);
                        }
                        else if (iFieldSelected == 1)
                        {
                            InsertLine(e.X, e.Y, pAlarmField);
                        }
                        else
                        {
                            InsertLine(e.X, e.Y, pProtectZone3);
                        }
                    }
                    break;
                case (int)enumToolType.Pie://扇形工具
                    if (e.Button == MouseButtons.Left)
                    {
                        if (iFieldSelected == 0)
                        {
                            SetPieStart(e.Location, pProtectField);
                        }
                        else if (iFieldSelected == 1)
                        {
                            SetPieStart(e.Location, pAlarmField);
                        }
                        else
                            SetPieStart(e.Location, pProtectZone3);
                        picMain.Invalidate();
                    }
                    break;
            }
        }

        /// <summary>
        /// 描画扫描数据
        /// </summary>
        /// <param name="pts">扫描点数据</param>
        private void DrawScanData(PointF[] pts, Graphics g)
        {
            try
            {
                // Mode 0 outlines the scan as a single cyan polygon; any other mode draws each
                // point as a dot.
                if (iScanDrawMode == 0)
                {
                    // One extra vertex holds the centre, so the polygon closes through the sensor
                    // position. Each scan point is converted with PhysicsToScreen and cached in
                    // ptsScanScreen. A point that converts to PointF.Empty is replaced by the
                    // centre, which pulls the outline in to the origin where there is no return.
                    PointF[] p = new PointF[Program.iPointCount + 1];
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        ptsScanScreen[i] = PhysicsToScreen(pts[i]);
                        if (ptsScanScreen[i].IsEmpty) p[i] = new PointF(iCenterX, iCenterY); else p[i] = ptsScanScreen[i];
                    }
                    p[Program.iPointCount] = new PointF(iCenterX, iCenterY);
                    g.DrawPolygon(Pens.Cyan, p);
                }
                else
                {
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        // Dot mode reads the ptsScan field directly, which is what picMain_Paint
                        // passes as pts, and skips points that convert to empty. Each dot is a 4x4
                        // square centred on the point, coloured by looking up the echo value
                        // bEcho[i] in cls, so every echo value must be a valid index into cls.
                        PointF p = PhysicsToScreen(ptsScan[i]);
                        if (p.IsEmpty) continue;
                        RectangleF r = new RectangleF(p.X - 2, p.Y - 2, 4, 4);
                        SolidBrush sb = new SolidBrush(cls[bEcho[i]]);
                        g.FillRectangle(sb, r);
                        sb.Dispose();
                    }

                }
            }
            catch (Exception)
            {
                // Any failure ends scan drawing with a message box; points not yet drawn stay
                // missing until the next repaint.
                MessageBox.Show("选择点绘制错误！");
            }
        }
    }
}
