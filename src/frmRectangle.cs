/*
 * Lets the user define a rectangle by a length and a left and right width in centimetres, and
 * shows it as a schematic in picView with the left/right split marked. Field, device type and
 * operating mode are set only by the constructors, and they choose both the fill colour and the
 * reach that limits the entries. Entering a text box sets iCurrentPart so the next paint
 * highlights the matching edges in green. Typing updates the width fields live, and leaving a box
 * validates the value, caps it against the reach and writes it back rounded. The width handlers
 * read the length from txtLength and the length handler reads the width fields, so each cap uses
 * the other boxes' current values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LaserProtect
{
    public partial class frmRectangle : Form, IWin32Window
    {
        /// <summary>
        /// Field index set by the constructors, 0 by default; together with iOperateMode it picks
        /// the fill colour and the reach used by the Leave handlers.
        /// </summary>
        private int iCurrentField = 0;
        /// <summary>
        /// Device type: 170 selects the reach table built on Program.dLaserZone1Distance, 2000 and
        /// 3000; any other value selects the table of 300 and 600.
        /// </summary>
        private int iDeviceType = 0;
        /// <summary>
        /// Length in the text boxes' units, refreshed from txtLength only by the two width Leave
        /// handlers; the drawing never reads it.
        /// </summary>
        private double iLength = 200;
        /// <summary>
        /// iX and iY are the pixel offset of the drawn rectangle's top-left corner; the rectangle
        /// is picView shrunk by 100 in each direction, so with both at 50 it leaves a 50 pixel
        /// margin on every side.
        /// </summary>
        private double iX = 50;
        private double iY = 50;
        /// <summary>
        /// The two widths set the position of the split line in the drawing, and each one limits
        /// the length in txtLength_Leave; the TextChanged and Leave handlers parse straight into
        /// them.
        /// </summary>
        private double iLeftWidth = 50;
        private double iRightWidth = 50;
        /// <summary>
        /// Operating mode, set only by the three-argument constructor and 0 otherwise.
        /// </summary>
        private int iOperateMode = 0;
        /// <summary>
        /// Part that paint highlights: 0 none, 1 the length edges, 2 the left part, 3 the right
        /// part.
        /// </summary>
        private int iCurrentPart = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmRectangle( int iField )
        {
            // Builds the controls before any field is set; this form leaves device type and mode
            // at 0.
            InitializeComponent();

            iCurrentField = iField;
        }
        public frmRectangle(int iField,int iDevType)
        {
            // Operating mode stays 0 with this constructor.
            InitializeComponent();

            iCurrentField = iField;
            iDeviceType = iDevType;
        }
        public frmRectangle(int iField, int iDevType,int iOpeMode)
        {
            InitializeComponent();

            iOperateMode = iOpeMode;
            iCurrentField = iField;
            iDeviceType = iDevType;
        }
        #region IWin32Window Members

        /// <summary>
        /// Hides Control.Handle with a read-only property that returns the base handle unchanged.
        /// </summary>
        public new IntPtr Handle
        {
            get
            {
                return base.Handle;
            }
        }

        #endregion
        /// <summary>
        /// 绘制矩形
        /// </summary>
        private void DrawRectangle(Graphics g)
        {
            // Draws the fill, border, six dots, dashed split line and green highlight, all from
            // picView's size and the two widths. Example with picView 229×385: rect3 is
            // (50,50,129,285), and widths 50/50 put the split at 50 + (int)(129·50/100) = 50 + 64
            // = 114.
            try
            {
                //绘制3D效果
                Rectangle rect3 = new Rectangle((int)iX, (int)iY, picView.Width - 100, picView.Height - 100);
                // Order of p: top-left, top split, top-right, then bottom-left, bottom split,
                // bottom-right; the highlight switch indexes them in this order.
                Point[] p = new Point[6];

                p[0].X = rect3.Left;
                p[0].Y = rect3.Top;
                p[1].X = p[0].X + (int)(rect3.Width * iLeftWidth / (iLeftWidth + iRightWidth));
                p[1].Y = rect3.Top;
                p[2].X = rect3.Right;
                p[2].Y = rect3.Top;
                p[3].X = rect3.Left;
                p[3].Y = rect3.Bottom;
                p[4].X = p[0].X + (int)(rect3.Width * iLeftWidth / (iLeftWidth + iRightWidth));
                p[4].Y = rect3.Bottom;
                p[5].X = rect3.Right;
                p[5].Y = rect3.Bottom;
                // Both widths 0 make the split above 0/0, so it is then drawn in the middle.
                if (iLeftWidth + iRightWidth == 0) p[1].X = p[4].X = p[0].X + rect3.Width / 2;
                Color clr = System.Drawing.Color.Red;
                // The listed cases use a half-transparent colour (alpha 128); field 2 with a mode
                // other than 2 or 3, and any field value other than 0, 1 or 2, keep the opaque red
                // set above.
                if (iCurrentField == 0)
                {
                    clr = Color.FromArgb(128, Color.DarkRed);
                }
                else if (iCurrentField == 1)
                {
                    if (iOperateMode == 0 || iOperateMode == 2)
                        clr = Color.FromArgb(128, Color.DarkOrange);
                    else
                        clr = Color.FromArgb(128, Color.DarkRed);
                }
                else if (iCurrentField == 2)
                {
                    if (iOperateMode == 2)
                        clr = Color.FromArgb(128, Color.Yellow);
                    else if (iOperateMode == 3)
                    {
                        clr = Color.FromArgb(128, Color.DarkRed);
                    }
                }
                //绘制矩形的颜色
                SolidBrush MyBrush = new SolidBrush(clr);
                // The fill is drawn first so the border, dots and lines appear over it.
                g.FillRectangle(MyBrush, rect3);
                MyBrush.Dispose();
                //绘制矩形的边框
                g.DrawRectangle(Pens.Black, rect3);
                for (int i = 0; i < 6; i++)
                {
                    // Each dot is an 8 pixel circle centred on its point.
                    Rectangle rect1 = new Rectangle(p[i].X - 4, p[i].Y - 4, 8, 8);
                    g.FillEllipse(Brushes.Black, rect1);
                }
                // A custom dash pattern of {1, 4} is scaled by the pen width 2, giving 2 pixel
                // dashes and 8 pixel gaps; the line runs 20 pixels past the top and bottom edges.
                Pen pe = new Pen(Brushes.Black, 2);
                pe.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                pe.DashPattern = new float[] { 1, 4 };
                g.DrawLine(pe, new Point(p[1].X, p[1].Y - 20), new Point(p[4].X, p[4].Y + 20));
                pe.Dispose();
                Pen pe2 = new Pen(Brushes.Green, 4);
                Rectangle rect2 = new Rectangle(p[0].X - 4, p[0].Y - 4, 8, 8);
                // Case 1 marks both vertical edges and all four corners, case 2 the top and bottom
                // edges left of the split, and case 3 those right of it; the 10 pixel green dots
                // cover the 8 pixel black ones. Case 0, or any other value, adds nothing.
                switch (iCurrentPart)
                {
                    case 0:
                        break;
                    case 1:
                        {
                            g.DrawLine(pe2, p[0], p[3]);
                            g.DrawLine(pe2, p[2], p[5]);
                            rect2 = new Rectangle(p[0].X - 5, p[0].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[3].X - 5, p[3].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[2].X - 5, p[2].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[5].X - 5, p[5].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);

                        }
                        break;
                    case 2:
                        {
                            g.DrawLine(pe2, p[0], p[1]);
                            g.DrawLine(pe2, p[3], p[4]);
                            rect2 = new Rectangle(p[0].X - 5, p[0].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[4].X - 5, p[4].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[3].X - 5, p[3].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[1].X - 5, p[1].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                        }
                        break;
                    case 3:
                        {
                            g.DrawLine(pe2, p[1], p[2]);
                            g.DrawLine(pe2, p[4], p[5]);
                            rect2 = new Rectangle(p[1].X - 5, p[1].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[2].X - 5, p[2].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[4].X - 5, p[4].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                            rect2 = new Rectangle(p[5].X - 5, p[5].Y - 5, 10, 10);
                            g.FillEllipse(Brushes.Green, rect2);
                        }
                        break;
                }
                pe2.Dispose();


            }
            catch (Exception )
            {
                // Any exception while painting is reported in a message box and is not rethrown to
                // the paint handler.
                MessageBox.Show("矩形绘制错误！");
            }
        }
        /// <summary>
        /// 绘制矩形
        /// </summary>
        private void picView_Paint(object sender, PaintEventArgs e)
        {
            // Every picView.Invalidate in this form ends up here on the next paint.
            DrawRectangle(e.Graphics);
        }
        /// <summary>
        /// 获得焦点
        /// </summary>
        private void txtLength_Enter(object sender, EventArgs e)
        {
            // Highlights the vertical edges for the length box; Invalidate only queues the
            // repaint.
            iCurrentPart = 1;
            picView.Invalidate();
        }
        private void txtLeft_Enter(object sender, EventArgs e)
        {
            iCurrentPart = 2;
            picView.Invalidate();

        }
        private void txtRight_Enter(object sender, EventArgs e)
        {
            iCurrentPart = 3;
            picView.Invalidate();

        }
        /// <summary>
        /// 检查边界
        /// </summary>
        private void btCheck_Click(object sender, EventArgs e)
        {
            // Clears the highlight so the rectangle is shown without green marks.
            iCurrentPart = 0;
            picView.Invalidate();
        }

        private void frmRectangle_Load(object sender, EventArgs e)
        {
            // Setting each text raises its TextChanged in this order, so iLeftWidth and
            // iRightWidth are parsed to 50 and iCurrentPart ends at 3.
            txtLength.Text = "200";
            txtLeft.Text = "50";
            txtRight.Text = "50";
        }
        /// <summary>
        /// 输入
        /// </summary>
        private void txtLength_Leave(object sender, EventArgs e)
        {

            // On leaving the box: unparsable text shows a message and returns focus, zero returns
            // focus without a message, and any other value is capped by the reach chosen below and
            // written back rounded to two places.
            double dLr = Program.dLaserZone1Distance;
            try
            {
                double dLength = 0;
                if (!double.TryParse(txtLength.Text, out dLength))
                {
                    MessageBox.Show(this, "输入字符串错误，请重新输入！");
                    txtLength.Focus();
                    return;
                }
                
                if (dLength == 0)
                {
                    txtLength.Focus();
                    return;
                }
                double dLaser = dLr;

                // For device 170: mode 0 uses dLr for field 0 and 2000 otherwise; modes 1 and 3
                // use dLr; any other mode uses dLr, 2000 or 3000 for field 0, field 1 and any
                // other field. Example: type 170, mode 2, field 2 gives 3000.
                if (iDeviceType == 170)
                {
                    if (iOperateMode == 0)
                    {
                        if (iCurrentField == 0)
                        {
                            dLaser = dLr;
                        }
                        else
                        {
                            dLaser = 2000;
                        }
                    }
                    else if (iOperateMode == 1 || iOperateMode == 3)
                    {
                        dLaser = dLr;
                    }
                    else
                    {
                        if (iCurrentField == 0)
                        {
                            dLaser = dLr;
                        }
                        else if (iCurrentField == 1)
                        {
                            dLaser = 2000;
                        }
                        else
                        {
                            dLaser = 3000;
                        }
                    }
                }
                else   //lorrenex
                {
                    // Any other device uses 600 for mode 0 with a field other than 0, and 300 in
                    // every other case.
                    if (iOperateMode == 0)
                    {
                        if (iCurrentField == 0)
                        {
                            dLaser = 300;
                        }
                        else
                        {
                            dLaser = 600;
                        }
                    }
                    else
                    {
                        dLaser = 300;
                    }
                }
                // The length is capped so that both far corners stay within reach: dMax is the
                // smaller of sqrt(R² − left²) and sqrt(R² − right²). With R = 300 and widths
                // 50/50, each gives sqrt(90000 − 2500) ≈ 295.80. If a width is larger than R, the
                // root is NaN, the comparison at the dLength check is false, and the typed length is
                // kept.
                double dmax1 = Math.Sqrt(dLaser * dLaser - iLeftWidth * iLeftWidth);
                double dmax2 = Math.Sqrt(dLaser * dLaser - iRightWidth * iRightWidth);
                double dMax = dmax1;
                if (dmax1 >= dmax2)
                    dMax = dmax2;
                if (dLength > dMax)
                {
                    dLength = dMax;

                }
                // Writing the rounded text raises txtLength_TextChanged, which highlights the
                // length edges and repaints; iLength is not updated here.
                txtLength.Text = Math.Round(dLength, 2).ToString();

            }
            catch (Exception )
            {
                MessageBox.Show("长度数据输入错误，请重新输入！");
                txtLength.Focus();
            }
        }
        /// <summary>
        /// 左边界
        /// </summary>
        private void txtLeft_Leave(object sender, EventArgs e)
        {
            // The right width is parsed into a local only for the both-zero test, while the left
            // width goes straight into iLeftWidth, so after a failed parse the field is 0 when the
            // message is shown.
            double dLr = Program.dLaserZone1Distance;

            try
            {
                double dRightWidth = 0;
                double.TryParse(txtRight.Text, out dRightWidth);
                if (!double.TryParse(txtLeft.Text, out iLeftWidth))
                {
                    MessageBox.Show(this, "左边长度输入错误，请重新输入！");
                    txtLeft.Focus();
                    return;
                }
                if (iLeftWidth == 0 && dRightWidth == 0)
                {
                    txtLeft.Focus();
                    return;
                }
                iLength = Convert.ToDouble( txtLength.Text);
                
                double dReach = dLr;
                // Same reach table as in txtLength_Leave.
                if (iDeviceType == 170)
                {

                    if (iOperateMode == 0)
                    {
                        if (iCurrentField == 0)
                        {
                            dReach = dLr;
                        }
                        else
                        {
                            dReach = 2000;
                        }
                    }
                    else if (iOperateMode == 1 || iOperateMode == 3)
                    {
                        dReach = dLr;
                    }
                    else
                    {
                        if (iCurrentField == 0)
                        {
                            dReach = dLr;
                        }
                        else if (iCurrentField == 1)
                        {
                            dReach = 2000;
                        }
                        else
                        {
                            dReach = 3000;
                        }
                    }
                }
                else   //lorrenex
                {
                    if (iOperateMode == 0)
                    {
                        if (iCurrentField == 0)
                        {
                            dReach = 300;
                        }
                        else
                        {
                            dReach = 600;
                        }
                    }
                    else
                    {
                        dReach = 300;
                    }
                }
                // A width is capped at sqrt(dReach² − length²), so the corner at that length stays
                // within reach. With dReach = 300 and length 200, that is sqrt(90000 − 40000) ≈
                // 223.61. If the length is larger than dReach, the result is NaN and the typed width
                // is kept.
                double dMaxWidth = Math.Sqrt(dReach * dReach - iLength * iLength);
                if (iLeftWidth > dMaxWidth)
                {
                    iLeftWidth = dMaxWidth;
                }
             
                // The write-back raises txtLeft_TextChanged, which parses the rounded value into
                // iLeftWidth again before the repaint.
                txtLeft.Text = Math.Round(iLeftWidth, 2).ToString();
                picView.Invalidate();
            }
            catch ( Exception )
            {
                MessageBox.Show("左边长度输入错误！");
                txtLeft.Focus();
            }
        }
        /// <summary>
        /// 右边界
        /// </summary>
        private void txtRight_Leave(object sender, EventArgs e)
        {
            // Reads the length and the left width first, then parses the right width into
            // iRightWidth; if both widths are zero, focus returns without a message.
            double dLr = Program.dLaserZone1Distance;
            try
            {
                iLength = Convert.ToDouble( txtLength.Text);
                double.TryParse(txtLeft.Text, out iLeftWidth);
                if (!double.TryParse(txtRight.Text, out iRightWidth))
                {
                    // This message has no owner window, unlike the parse messages in the other two
                    // Leave handlers.
                    MessageBox.Show("右边长度输入错误，请重新输入！");
                    txtRight.Focus();
                    return;
                }
                if ( iLeftWidth==0 && iRightWidth == 0)
                {
                    txtRight.Focus();
                    return;
                }
                double dReach = dLr;
                // Unlike the other two handlers, the 170 branch sets a reach only for modes 0 to
                // 3; any other mode keeps dLr.
                if (iDeviceType == 170)
                {
                    if (iOperateMode == 0)
                    {
                        if (iCurrentField == 0)
                        {
                            dReach = dLr;
                        }
                        else
                        {
                            dReach = 2000;
                        }
                    }
                    else if (iOperateMode == 1 || iOperateMode == 3)
                    {
                        dReach = dLr;
                    }
                    else if (iOperateMode == 2)
                    {

                        if (iCurrentField == 0)
                        {
                            dReach = dLr;
                        }
                        else if (iCurrentField == 1)
                        {
                            dReach = 2000;
                        }
                        else
                        {
                            dReach = 3000;
                        }
                    }
                }
                else   //lorrenex
                {
                    if (iOperateMode == 0)
                    {
                        if (iCurrentField == 0)
                        {
                            dReach = 300;
                        }
                        else
                        {
                            dReach = 600;
                        }
                    }
                    else
                    {
                        dReach = 300;
                    }
                }
                // Cap example: dReach 600 and length 200 give sqrt(360000 − 40000) ≈ 565.69, so a
                // typed 600 becomes 565.69.
                double dMaxWidth = Math.Sqrt(dReach * dReach - iLength * iLength);
                if (iRightWidth > dMaxWidth)
                {
                    iRightWidth = dMaxWidth;
                    
                }
                txtRight.Text = Math.Round(iRightWidth,2).ToString();
                picView.Invalidate();
            }
            catch ( Exception )
            {
                MessageBox.Show("右边长度输入错误，请重新输入！");
                txtRight.Focus();
            }

        }
        private void txtLength_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts codes 46 to 57, which are '.', '/' and the digits, plus backspace (8) and
            // 127; anything else, including '-' (45), is swallowed, so a negative value cannot be
            // typed.
            if ((e.KeyChar > 45 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 127)
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }
        private void txtLeft_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as txtLength_KeyPress.
            if ((e.KeyChar > 45 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 127)
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }
        private void txtRight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as txtLength_KeyPress.
            if ((e.KeyChar > 45 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 127)
                e.Handled = false;
            else
                e.Handled = true;
        }
        private void txtLength_TextChanged(object sender, EventArgs e)
        {
           
            // The length is parsed into a local only, so typing changes the highlight but neither
            // iLength nor the drawn shape.
            double dTemp = 0;
            if (txtLength.Text != "" && double.TryParse(txtLength.Text, out dTemp))
            {
                iCurrentPart = 1;
                picView.Invalidate();
            }
       

        }
        private void txtLeft_TextChanged(object sender, EventArgs e)
        {
            // Parsing straight into iLeftWidth moves the split line while typing. An empty box
            // skips the parse and keeps the last width, and unparsable text leaves the width at 0
            // without a repaint.
            if (txtLeft.Text != "" && double.TryParse(txtLeft.Text, out iLeftWidth))
            {
                iCurrentPart = 2;
                picView.Invalidate();
            }

        }
        private void txtRight_TextChanged(object sender, EventArgs e)
        {
            // Works like the left box, but for iRightWidth and the right-part highlight.
            if (txtRight.Text != "" && double.TryParse(txtRight.Text, out iRightWidth))
            {
                iCurrentPart = 3;
                picView.Invalidate();
            }
        }
    }
}
