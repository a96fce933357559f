/*
 * Drives two serial laser scanners from the main form: a back device on serialPort1, using frames
 * that start with 0x02 and end with 0x03 with an additive LRC byte, and a front device on
 * serialPort2, using 8-byte frames that start with 0xAA and end with a two-byte checksum from
 * ps.DoCheckSum. Each request handler follows the same sequence. It resets the retry counters,
 * stores the frame in bsnd or bsndFront, records the expected send and reply sizes, sets
 * iCommunictionMode or iCommunictionModeFront, clears both port buffers and writes. Connecting
 * starts a background receive thread for that port. The front view's pan and zoom state
 * (iCenterXFront, iCenterYFront, iGridWidthRealFront) is changed by the buttons and mouse, and
 * every change ends with picMainFront.Invalidate so the next paint uses it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.Threading;
using System.Drawing.Drawing2D;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        #region  工具栏事件

        private void tspScanContour_Click(object sender, EventArgs e)
        {
            ScanContourOnce(tspScanContour, "单次扫描轮廓线", 0);
        }

        private void tspScanContourAndEcho_Click(object sender, EventArgs e)
        {
            ScanContourOnce(tspScanContourAndEcho, "单次扫描轮廓、回波", 1);
        }

        /// <summary>
        /// Single scan between tbStartAngle and tbEndAngle: iType 0 asks for the contour
        /// (Query_ever, mode 5, two bytes a point), iType 1 for contour and echo (Query_once, mode
        /// 6, three bytes a point).
        /// </summary>
        private void ScanContourOnce(ToolStripButton tsb, string strIdleText, int iType)
        {
            try
            {
                // The button text doubles as the run state. When it equals the idle text, no scan
                // is running and this click starts one. Any other text means a scan is active, and
                // the click stops it.
                if (tsb.Text == strIdleText)
                {
                    // Per-scan state is reset before any validation. bSingleScan marks a one-shot
                    // request, iDataType records whether an echo byte follows each distance, and
                    // both counters restart at zero.
                    bScanBoundary = true;
                    bSingleScan = true;
                    iDataType = iType;
                    iSendCount = 0;
                    iTimesToBreak = 0;

                    // On failure, TryParse also writes 0 into dStartAngle. The handler sets mode
                    // 1, calls InitTools and returns without sending anything.
                    if (!double.TryParse(tbStartAngle.Text, out dStartAngle))                           //起始角度判断
                    {
                        iCommunictionMode = 1;
                        InitTools();
                        MessageBox.Show("起始角度范围异常，停止扫描");
                        return;
                    }

                    if (!double.TryParse(tbEndAngle.Text, out dEndAngle))                               //终止角度范围判断
                    {
                        iCommunictionMode = 1;
                        InitTools();
                        MessageBox.Show("终止角度范围异常，停止扫描");
                        return;
                    }

                    // The angles are swapped so that start is never above end, because the point
                    // count below is end minus start plus one. For example, 180 and 0 become 0 to
                    // 180.
                    if (dEndAngle < dStartAngle)                                                        //将角度值小的赋值给起始角
                    {
                        double dAngle = dStartAngle;
                        dStartAngle = dEndAngle;
                        dEndAngle = dAngle;
                    }

                    // Single scans always clear this flag. The periodic handlers set it only when
                    // the span is 270 degrees or less.
                    enableLostFrameCapture = false;                                                         //一圈不能分多次扫描

                    // A scan frame goes out only after the configuration has been read. Until
                    // then, this click sends the configuration request instead.
                    if (bHaveRead)
                    {
                        iCommunictionMode = 5 + iType;

                        // FindAngle takes both angles by ref and may change them before they are
                        // turned into point indexes.
                        FindAngle(ref dStartAngle);
                        FindAngle(ref dEndAngle);
                        // Index = (angle + 45) / resolution, truncated toward zero. With a
                        // resolution of 0.5, a start of 0 gives 90 and an end of 180 gives 450. An
                        // angle of -45 maps to index 0.
                        Program.iStartNumber = (int)((dStartAngle + 45) / Program.dAngleResolution);
                        Program.iEndNumber = (int)((dEndAngle + 45) / Program.dAngleResolution);

                        //cmd list
                        bsnd[0] = 0x02;
                        // Bytes 1 and 2 hold the count of bytes from index 3 to the end of the
                        // frame. That count is 7 for this 10-byte frame, 6 for the 9-byte
                        // configuration request and 4 for the 7-byte rotate command.
                        bsnd[1] = 0x00;
                        bsnd[2] = 0x07;

                        //data
                        bsnd[4] = (Byte)(iType == 0 ? CommandEnum.Query_ever : CommandEnum.Query_once);
                        // Both indexes are sent high byte first. For example, 450 = 0x01C2 is sent
                        // as 0x01 then 0xC2.
                        bsnd[5] = (Byte)(Program.iStartNumber >> 8);
                        bsnd[6] = (Byte)Program.iStartNumber;
                        bsnd[7] = (Byte)(Program.iEndNumber >> 8);
                        bsnd[8] = (Byte)Program.iEndNumber;
                        // The closing 0x03 is part of the LRC sum at index 3. That sum adds bytes
                        // 4 through 9 and keeps only the low 8 bits, so the start byte and the
                        // length are not included.
                        bsnd[9] = 0x03;

                        //LRC
                        bsnd[3] = (Byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8] + bsnd[9]);

                        // Both buffers are emptied so that bytes left over from an earlier
                        // exchange are not counted toward this reply.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();

                        // The send count must match the 10 bytes written below.
                        iSendBytesCount = 10;
                        // Expected reply: 2 bytes per point, 3 with echo, plus 7 bytes of framing.
                        // For indexes 90 to 450 with echo that is 361 × 3 + 7 = 1090 bytes.
                        iReceiveBytesCount = (Program.iEndNumber - Program.iStartNumber + 1) * (2 + iType) + 7;

                        serialPort1.Write(bsnd, 0, 10);

                    }
                    else
                    {
                        // Without a configuration, a 9-byte read_configure frame is sent with zero
                        // parameters where the index range would go. Mode 2 with a 9-byte reply
                        // replaces the scan mode.
                        bsnd[0] = 0x02;
                        bsnd[1] = 0x00;
                        bsnd[2] = 0x06;

                        bsnd[4] = (Byte)CommandEnum.read_configure;    //data
                        bsnd[5] = 0x00;
                        bsnd[6] = 0x00;
                        bsnd[7] = 0x00;
                        bsnd[8] = 0x03;

                        // The sum covers bytes 4 through 8, one byte fewer than the scan frame's
                        // sum.
                        bsnd[3] = (Byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8]);

                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();

                        iCommunictionMode = 2;
                        iSendBytesCount = 9;
                        iReceiveBytesCount = 9;
                        serialPort1.Write(bsnd, 0, iSendBytesCount);

                    }
                }
                else
                {
                    // Stopping only clears the flag and sets mode 1. No frame is sent to the
                    // device from here.
                    bScanBoundary = false;
                    iCommunictionMode = 1;
                }
                // Both branches reach this call. The early returns on bad angles call InitTools
                // themselves before showing their message.
                InitTools();
            }
            catch
            {
                // Any exception, such as a write to a closed port, lands here. Fields that were
                // already changed keep their new values.
                MessageBox.Show("扫描轮廓线异常！");
            }
        }

        private void tspClearScan_Click(object sender, EventArgs e)    //清除扫描点
        {
            // The replacement array holds all zero points. The repaint then draws from the cleared
            // data.
            ptsScan = new PointF[Program.iPointCount];
            picMain.Invalidate();
        }

        private void timer1_Tick(object sender, EventArgs e)    //显示最近一帧的距离和回波
        {
            // Each row in the range is indexed by point number, so listView1 needs at least
            // iEndNumber + 1 items. In this form, only the periodic echo scan enables the timer.
            for (int i = Program.iStartNumber; i <= Program.iEndNumber; i++)
            {
                listView1.Items[i].SubItems[1].Text = iScanData[i].ToString();
                listView1.Items[i].SubItems[2].Text = bEcho[i].ToString();
            }
        }

        private void tsbScanProfileLoop_Click(object sender, EventArgs e)
        {
            try
            {
                if (tsbScanProfileLoop.Text == "周期扫描轮廓线")
                {
                    // The frame counters, frequency and scanCnt start from zero for every new
                    // periodic run.
                    bStopScan = false;                                          //周期扫描
                    lostFrameCount = 0;
                    recvFrameCount = 0;

                    bStopScan = false;
                    bScanBoundary = true;
                    bSingleScan = false;
                    iDataType = 0;

                    iSendCount = 0;
                    iTimesToBreak = 0;

                    frequency = 0;
                    scanCnt = 0;

                    if (!double.TryParse(tbStartAngle.Text, out dStartAngle))                       //起始角度判断
                    {
                        iCommunictionMode = 1;
                        InitTools();
                        MessageBox.Show("起始角度范围异常，停止扫描");
                        return;
                    }

                    if (!double.TryParse(tbEndAngle.Text, out dEndAngle))                           //终止角度判断
                    {
                        iCommunictionMode = 1;
                        InitTools();
                        MessageBox.Show("终止角度范围异常，停止扫描");
                        return;
                    }

                    if (dEndAngle < dStartAngle)
                    {
                        double dAngle = dStartAngle;
                        dStartAngle = dEndAngle;
                        dEndAngle = dAngle;
                    }

                    // Lost-frame capture is enabled only for spans of 270 degrees or less. For
                    // example, 0 to 180 (span 180) and -45 to 225 (span 270) both enable it.
                    if (dEndAngle - dStartAngle <= 270)
                    {
                        enableLostFrameCapture = true;
                    }
                    else
                    {
                        enableLostFrameCapture = false;
                    }

                    if (bHaveRead)
                    {
                        // Mode 7 is the periodic contour scan, two bytes a point.
                        iCommunictionMode = 7;

                        FindAngle(ref dStartAngle);
                        FindAngle(ref dEndAngle);
                        Program.iStartNumber = (int)((dStartAngle + 45) / Program.dAngleResolution);
                        Program.iEndNumber = (int)((dEndAngle + 45) / Program.dAngleResolution);
                        // The expected reply is 2 bytes a point plus 7, and frameLenth is 3 bytes
                        // less. For 361 points these are 729 and 726.
                        iReceiveBytesCount = (Program.iEndNumber - Program.iStartNumber + 1) * 2 + 7;
                        frameLenth = (Program.iEndNumber - Program.iStartNumber + 1) * 2 + 4;

                        iSendBytesCount = 10;

                        //cmd list
                        bsnd[0] = 0x02;
                        bsnd[1] = 0x00;
                        bsnd[2] = 0x07;

                        //data
                        bsnd[4] = (Byte)CommandEnum.Query_x_times;
                        // Bytes 5 to 9 use the same layout as the single scan: start index, end
                        // index (each high byte first) and then 0x03.
                        bsnd[5] = (Byte)(Program.iStartNumber >> 8);
                        bsnd[6] = (Byte)Program.iStartNumber;
                        bsnd[7] = (Byte)(Program.iEndNumber >> 8);
                        bsnd[8] = (Byte)Program.iEndNumber;
                        bsnd[9] = 0x03;

                        //LRC
                        bsnd[3] = (Byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8] + bsnd[9]);

                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        serialPort1.Write(bsnd, 0, iSendBytesCount);
                    }
                    else
                    {
                        bsnd[0] = 0x02;
                        bsnd[1] = 0x00;
                        bsnd[2] = 0x06;

                        bsnd[4] = (Byte)CommandEnum.read_configure;    //data
                        bsnd[5] = 0x00;
                        bsnd[6] = 0x00;
                        bsnd[7] = 0x00;
                        bsnd[8] = 0x03;

                        bsnd[3] = (Byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8]);

                        // This is the same configuration request as in the single scan. It
                        // switches to mode 2 instead of starting the periodic scan.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();

                        iCommunictionMode = 2;

                        iSendBytesCount = 9;
                        iReceiveBytesCount = 9;
                        serialPort1.Write(bsnd, 0, iSendBytesCount);
                    }
                }
                else
                {
                    // Stopping only sets bStopScan. The mode is left as it is and no frame is sent
                    // from here.
                    bStopScan = true;
                }
                InitTools();
            }
            catch
            {
                // State set before the exception remains, including the cleared counters.
                MessageBox.Show("周期扫描轮廓线异常！");
            }

        }

        private void tsbScanProfileEchoLoop_Click(object sender, EventArgs e)
        {
            try
            {
                if (tsbScanProfileEchoLoop.Text == "周期扫描轮廓、回波")
                {
                    // Apart from the three-byte point size, mode 8, the Query_x_times_echo command
                    // and the list timer, this setup matches the periodic contour scan.
                    bStopScan = false;                                  //周期扫描
                    lostFrameCount = 0;
                    recvFrameCount = 0;

                    bScanBoundary = true;
                    bSingleScan = false;
                    iDataType = 1;

                    iSendCount = 0;
                    iTimesToBreak = 0;

                    frequency = 0;
                    scanCnt = 0;

                    if (!double.TryParse(tbStartAngle.Text, out dStartAngle))                       //起始角度判断
                    {
                        iCommunictionMode = 1;
                        InitTools();
                        MessageBox.Show("起始角度范围异常，停止扫描");
                        return;
                    }

                    if (!double.TryParse(tbEndAngle.Text, out dEndAngle))                           //终止角度判断
                    {
                        iCommunictionMode = 1;
                        InitTools();
                        MessageBox.Show("终止角度范围异常，停止扫描");
                        return;
                    }

                    if (dEndAngle < dStartAngle)                                                    //一圈角度大小交换
                    {
                        double dAngle = dStartAngle;
                        dStartAngle = dEndAngle;
                        dEndAngle = dAngle;
                    }

                    if (dEndAngle - dStartAngle <= 270)
                    {
                        enableLostFrameCapture = true;
                    }
                    else
                    {
                        enableLostFrameCapture = false;
                    }

                    if (bHaveRead)
                    {
                        iCommunictionMode = 8;

                        FindAngle(ref dStartAngle);
                        FindAngle(ref dEndAngle);
                        Program.iStartNumber = (int)((dStartAngle + 45) / Program.dAngleResolution);
                        Program.iEndNumber = (int)((dEndAngle + 45) / Program.dAngleResolution);
                        // With echo, each point takes 3 bytes. For 361 points the reply is 1090
                        // bytes and frameLenth is 1087.
                        iReceiveBytesCount = (Program.iEndNumber - Program.iStartNumber + 1) * 3 + 7;
                        frameLenth = (Program.iEndNumber - Program.iStartNumber + 1) * 3 + 4;

                        iSendBytesCount = 10;

                        //cmd list
                        bsnd[0] = 0x02;
                        bsnd[1] = 0x00;
                        bsnd[2] = 0x07;

                        //data
                        bsnd[4] = (Byte)CommandEnum.Query_x_times_echo;
                        bsnd[5] = (Byte)(Program.iStartNumber >> 8);
                        bsnd[6] = (Byte)Program.iStartNumber;
                        bsnd[7] = (Byte)(Program.iEndNumber >> 8);
                        bsnd[8] = (Byte)Program.iEndNumber;
                        bsnd[9] = 0x03;

                        //LRC
                        bsnd[3] = (Byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8] + bsnd[9]);

                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        serialPort1.Write(bsnd, 0, iSendBytesCount);

                        // The timer starts only on the path that actually sends a scan frame, and
                        // stops again when the scan is stopped.
                        timer1.Enabled = true;

                    }
                    else
                    {
                        bsnd[0] = 0x02;
                        bsnd[1] = 0x00;
                        bsnd[2] = 0x06;

                        bsnd[4] = (Byte)CommandEnum.read_configure;    //data
                        bsnd[5] = 0x00;
                        bsnd[6] = 0x00;
                        bsnd[7] = 0x00;
                        bsnd[8] = 0x03;

                        bsnd[3] = (Byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8]);

                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();

                        iCommunictionMode = 2;
                        // InitTools runs here and again after the branch.
                        InitTools();

                        iSendBytesCount = 9;
                        iReceiveBytesCount = 9;
                        serialPort1.Write(bsnd, 0, iSendBytesCount);
                    }
                }
                else
                {
                    bStopScan = true;
                    // The list refresh stops together with the scan.
                    timer1.Enabled = false;
                }
                InitTools();

            }
            catch
            {
                MessageBox.Show("周期扫描轮廓、回波异常！");
            }

        }


        #endregion


        #region 前置盘中画图面板

        private void picMainFront_Paint(object sender, PaintEventArgs e)            //绘制网格等背景
        {
            try
            {
                // The background is drawn first so the scan points appear on top of it. An
                // exception in either step is shown in a message box during that paint.
                DrawBackgroundFront(e.Graphics, picMainFront);
                DrawScanDataFront(ptsScanFront, e.Graphics);                    //绘制扫描数据前
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region 前置盘中工具栏事件

        private void tsbConnectFront_Click(object sender, EventArgs e) //连接设备
        {

            // The baud list and its label are hidden, so serialPort2 keeps the baud rate it
            // already has.
            frmConnect dlg = new frmConnect();
            dlg.cmbBaud.Visible = false;
            dlg.label2.Visible = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The port is closed first because a SerialPort's PortName cannot be changed while
                // it is open. This also means the port stays closed when the name is rejected
                // below.
                if (serialPort2.IsOpen) serialPort2.Close();

                // A port already used by the back device is refused.
                if (dlg.cmbPort.Text == strBackSerialPortName)
                {
                    MessageBox.Show("该端口已占用！");
                }
                else
                {
                    serialPort2.PortName = dlg.cmbPort.Text;
                    strFrontSerialPortName = dlg.cmbPort.Text;
                    serialPort2.Open();
                    // Counters are reset and mode 1 is set before the AA BB handshake frame is
                    // sent with an 8-byte reply expected.
                    bUsbOutFront = false;
                    iSendCountFront = 0;
                    iTimesToBreakFront = 0;
                    iCommunictionModeFront = 1;
                    CommunicationEstablished();                 //串口连接，发送设备型别帧
                    InitTools();

                    // The thread is marked as a background thread, so it does not keep the process
                    // running when the form closes.
                    threadReceiveAndSendFront = new Thread(ReceiveAndSendThreadFront);
                    threadReceiveAndSendFront.IsBackground = true;
                    threadReceiveAndSendFront.Start();
                }

            }

        }

        private void tsbConnect_Click(object sender, EventArgs e) //连接设备
        {
            frmConnect dlg = new frmConnect();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The back port is checked against the front port's name in the same way.
                if (serialPort1.IsOpen) serialPort1.Close();

                // The back port may not use the same name as the front port.
                if (dlg.cmbPort.Text == strFrontSerialPortName)
                {
                    MessageBox.Show("该端口已占用！");
                }
                else
                {
                    serialPort1.PortName = dlg.cmbPort.Text;
                    // A baud text that is not a number makes Convert.ToInt32 throw before the port
                    // opens. This handler has no catch.
                    serialPort1.BaudRate = Convert.ToInt32(dlg.cmbBaud.Text);
                    strBackSerialPortName = dlg.cmbPort.Text;
                    serialPort1.Open();
                    bUsbOut = false;
                    iCount = 0;
                    iCommunictionMode = 0;
                    // The handshake is sent with mode 0. The send and reply counts of 8 are
                    // recorded after the call.
                    SendCommand(new byte[] { 0xaa, 0xbb, 0, 0, 0, 0 });    //握手帧，应答同为8字节
                    iSendBytesCount = 8;
                    iReceiveBytesCount = 8;
                    InitTools();

                    threadReceiveAndSend = new Thread(ReceiveAndSendThread);
                    threadReceiveAndSend.IsBackground = true;
                    threadReceiveAndSend.Start();
                }
            }
        }

        private void tsbDisconnect_Click(object sender, EventArgs e)   //断开设备
        {
            try
            {
                // The loop ends through ThreadAbortException, which it treats as a normal exit.
                if (threadReceiveAndSend != null && threadReceiveAndSend.IsAlive)
                {
                    threadReceiveAndSend.Abort();
                    // The wait for the thread to end is limited to one second.
                    threadReceiveAndSend.Join(1000);
                }
                serialPort1.Close();
            }
            catch (Exception)
            {
            }
            // These resets run even if the abort or the close threw, so the back port name becomes
            // free for the front connection.
            iCommunictionMode = 0;
            strBackSerialPortName = "";
            InitTools();
        }

        private void tsbDisconnectFront_Click(object sender, EventArgs e)   //断开设备
        {
            try
            {
                // ConnectionClose sets the front mode to 0 at its start, so the mode ends at 0
                // rather than 4.
                iCommunictionModeFront = 4;
                ConnectionClose();
                InitTools();
            }
            catch (Exception)
            {
                MessageBox.Show("设备错误！");
            }

        }

        private void picMainFront_Resize(object sender, EventArgs e)            //窗口大小改变时，重定位导航按钮
        {
            // Each button is offset by the tool strip's height so it sits over the picture area.
            // The up and down buttons are centred horizontally, and the left and right buttons
            // vertically.
            btUpFront.Top = tsToolFront.Height;
            btUpFront.Left = (picMainFront.Width - btUpFront.Width) / 2;
            btLeftFront.Left = 0;
            btLeftFront.Top = (picMainFront.Height - btLeftFront.Height) / 2 + tsToolFront.Height;
            btDownFront.Top = picMainFront.Height - btDownFront.Height + tsToolFront.Height;
            btDownFront.Left = (picMainFront.Width - btDownFront.Width) / 2;
            btRightFront.Left = picMainFront.Width - btRightFront.Width;
            btRightFront.Top = (picMainFront.Height - btRightFront.Height) / 2 + tsToolFront.Height;
        }

        private void btUpFront_Click(object sender, EventArgs e)                //将背景网格向下移动一个栅格,重画
        {

            // The probe point lies one grid step below the bottom edge. If its physical Y is
            // beyond iMaxDistance, the view moves only far enough to bring -iMaxDistance to the
            // bottom edge. Otherwise it moves one full grid step.
            PointF pProbe = new Point(10, picMainFront.Height + iGridWidthFront);
            double dShift;
            if (Math.Abs(ScreenToPhysicsFront(pProbe).Y) > Program.iMaxDistance)
            {
                PointF pLimit = new PointF(10, -Program.iMaxDistance);
                dShift = PhysicsToScreenFront(pLimit).Y - picMainFront.Height;
            }
            else
            {
                dShift = iGridWidthFront;
            }

            iCenterYFront -= (float)dShift;
            picMainFront.Invalidate();
        }

        private void tspScanContourFront_Click(object sender, EventArgs e)      //盘中扫描
        {
            try
            {
                // The button text acts as the state here as well. Mode 3 starts the front scan,
                // and mode 2 returns to the idle connected mode.
                if (tspScanContourFront.Text == "开始扫描")
                {
                    iCommunictionModeFront = 3;
                    serialPortBoundaryScanFront();
                }
                else
                {
                    iCommunictionModeFront = 2;
                }

                InitTools();
            }
            catch
            {
                MessageBox.Show("前置USB扫描异常！");
            }

        }

        private void tsbZoomInFront_Click(object sender, EventArgs e)   //放大
        {
            try
            {
                // Zooming in halves the real grid width, rounds it down to a multiple of 5 and
                // keeps it at 5 or more. For example, 125 becomes 62 and then 60, and 5 becomes 2,
                // then 0, then 5.
                iGridWidthRealFront /= 2;
                iGridWidthRealFront = iGridWidthRealFront / 5 * 5;
                if (iGridWidthRealFront < 5)
                {
                    iGridWidthRealFront = 5;
                }

                picMainFront.Invalidate();

            }
            catch
            {

            }
        }

        private void tsbZoomOutFront_Click(object sender, EventArgs e)  //缩小
        {
            try
            {
                // Zooming out doubles the width, rounds it to a multiple of 5 and caps it at 500,
                // or at 5000 in high resolution. For example, 60 becomes 120 and 400 becomes 500.
                iGridWidthRealFront *= 2;
                iGridWidthRealFront = iGridWidthRealFront / 5 * 5;
                if (!Program.bHighResolution && iGridWidthRealFront > 500)
                {
                    iGridWidthRealFront = 500;
                }
                else if (Program.bHighResolution && iGridWidthRealFront > 5000)
                {
                    iGridWidthRealFront = 5000;
                }

                picMainFront.Invalidate();

            }
            catch
            {

            }
        }

        private void tsbMoveFront_Click(object sender, EventArgs e)     //平移工具
        {
            iToolTypeFront = (int)enumToolType.Move;
            InitTools();

            picMainFront.Invalidate();
        }

        private void picMainFront_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                PointF p = ScreenToPhysicsFront(e.Location);
                // R is the pixel distance from the centre scaled by dScaleFront / 100. The units
                // shown follow the resolution mode: centimetres normally, millimetres in high
                // resolution.
                double r = Math.Sqrt(Math.Pow((e.X - iCenterXFront), 2) + Math.Pow((e.Y - iCenterYFront), 2)) * dScaleFront / 100;
                double angle = getAngelFront(e.X, e.Y);

                if (!Program.bHighResolution)
                {
                    tsslCoordinatesFront.Text = "x:" + p.X.ToString() + "cm,y:" + p.Y.ToString() + "cm,R:" + (Math.Round(r, 2)).ToString() + "cm,θ:" + (Math.Round(angle, 2)).ToString("F2");
                }
                else
                {
                    tsslCoordinatesFront.Text = "x:" + p.X.ToString() + "mm,y:" + p.Y.ToString() + "mm,R:" + (Math.Round(r, 2)).ToString() + "mm,θ:" + (Math.Round(angle, 2)).ToString("F2");
                }

                // PointF.Empty means no drag is in progress. The first move with the left button
                // only records the start point, and each later move shifts the centre by the mouse
                // delta.
                if (iToolTypeFront == (int)enumToolType.Move && e.Button == MouseButtons.Left)
                {
                    if (pMoveStartFront != PointF.Empty)
                    {
                        float fDeltaX = e.X - pMoveStartFront.X;
                        float fDeltaY = e.Y - pMoveStartFront.Y;

                        // Pixel offsets become real distances through the ratio
                        // iGridWidthRealFront / iGridWidthFront. A move is dropped if any edge of
                        // the view would pass iMaxDistance. Because the start point is then left
                        // as it was, the next move measures its delta from the older position.
                        if (((iCenterXFront + fDeltaX) * iGridWidthRealFront / iGridWidthFront) > Program.iMaxDistance) return;
                        if (((-iCenterXFront - fDeltaX + picMainFront.Width) * iGridWidthRealFront / iGridWidthFront) > Program.iMaxDistance) return;
                        if (((-iCenterYFront - fDeltaY + picMainFront.Height) * iGridWidthRealFront / iGridWidthFront) > Program.iMaxDistance) return;
                        if (((iCenterYFront + fDeltaY) * iGridWidthRealFront / iGridWidthFront) > Program.iMaxDistance) return;

                        iCenterXFront += fDeltaX;
                        iCenterYFront += fDeltaY;


                        // The start point advances only after an accepted move, so each shift uses
                        // the delta since the last move that was applied.
                        pMoveStartFront.X = e.X;
                        pMoveStartFront.Y = e.Y;

                        picMainFront.Invalidate();
                    }
                    else
                    {
                        pMoveStartFront.X = e.X;
                        pMoveStartFront.Y = e.Y;
                    }
                }
            }
            catch
            {

            }

        }

        private void tsbSettingFront_Click(object sender, EventArgs e)      //弹出设置窗体
        {
            // The dialog starts with the current rotation. On OK the zero point is recomputed for
            // the new angle, and the view repaints even after Cancel.
            frmSetup dlg = new frmSetup(iRotateAngleFront);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                iRotateAngleFront = dlg.iRotation;
                ResetZeroPointFront();
            }

            picMainFront.Invalidate();

        }

        private void tsbCoordinateModeFront_Click(object sender, EventArgs e)   //坐标模式切换
        {
            // The mode toggles between 0 and 1. Any other value becomes 0.
            if (iCoordinateModeFront == 0)
            {
                iCoordinateModeFront = 1;
            }
            else
            {
                iCoordinateModeFront = 0;
            }

            InitTools();

            picMainFront.Invalidate();
        }

        private void tsbScanDrawModeFront_Click(object sender, EventArgs e)     //扫描数据绘制模式
        {
            // This toggles the same way between 0 and 1.
            if (iScanDrawModeFront == 0)
            {
                iScanDrawModeFront = 1;
            }
            else
            {
                iScanDrawModeFront = 0;
            }

            InitTools();

            picMainFront.Invalidate();
        }

        private void tspClearScanFront_Click(object sender, EventArgs e)    //清除扫描点
        {
            // This is the front counterpart of clearing the back scan: a zero-filled array sized
            // by iPointCountFront.
            ptsScanFront = new PointF[Program.iPointCountFront];
            picMainFront.Invalidate();
        }

        private void tbStartAngle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only ASCII digits 48–57, backspace (8), '-' (45) and '.' (46) get through. Every
            // other key is marked handled and dropped. More than one '-' or '.' can still be
            // typed, and the TryParse in the scan handlers rejects that text.
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || (e.KeyChar == 8 || e.KeyChar == 45) || (e.KeyChar == 46))
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        private void tbEndAngle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || (e.KeyChar == 8 || e.KeyChar == 45) || (e.KeyChar == 46))
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        private void tbStartAngle_Leave(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToInt32 throws on an empty field or a decimal value such as "10.5". The
                // empty catch then skips the range check, so only whole numbers are checked
                // against -45 to 225.
                int iAngle = Convert.ToInt32(tbStartAngle.Text);
                if (iAngle < -45 || iAngle > (270 - 45))
                {
                    MessageBox.Show("起始角度超出-45～225度范围，请重新设置");

                    // Out-of-range text is reset to 0 and focus returns to the box.
                    tbStartAngle.Text = "0";
                    tbStartAngle.Focus();
                }
            }
            catch
            {

            }
        }

        private void tbEndAngle_Leave(object sender, EventArgs e)
        {
            try
            {
                int iAngle = Convert.ToInt32(tbEndAngle.Text);
                if (iAngle < -45 || iAngle > (270 - 45))
                {
                    MessageBox.Show("终止角度超出-45～225度范围，请重新设置");
                    // The end angle falls back to 180 instead of 0.
                    tbEndAngle.Text = "180";
                    tbEndAngle.Focus();
                }

            }
            catch
            {

            }
        }

        private void picMainFront_Click(object sender, EventArgs e)         //使窗口具备焦点
        {
            picMainFront.Focus();
        }

        private void picMainFront_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btLeftFront_Click(object sender, EventArgs e)          //向右移动一个栅格
        {
            // The probe point lies one grid step past the right edge. The shift is clamped so that
            // the physical X of iMaxDistance lands exactly on the right edge.
            PointF pProbe = new Point(picMainFront.Width + iGridWidthFront, 10);
            double dShift;
            if (Math.Abs(ScreenToPhysicsFront(pProbe).X) > Program.iMaxDistance)
            {
                PointF pLimit = new PointF(Program.iMaxDistance, 10);
                dShift = PhysicsToScreenFront(pLimit).X - picMainFront.Width;
            }
            else
            {
                dShift = iGridWidthFront;
            }

            iCenterXFront -= (float)dShift;
            picMainFront.Invalidate();
        }

        private void btDownFront_Click(object sender, EventArgs e)          //向上移动一个栅格
        {
            // The probe point lies one grid step above the top edge. If that is too far, the shift
            // is the negated screen Y of +iMaxDistance, which moves that limit to y = 0.
            PointF pProbe = new PointF(10, -iGridWidthFront);
            double dShift;
            if (Math.Abs(ScreenToPhysicsFront(pProbe).Y) > Program.iMaxDistance)
            {
                PointF pLimit = new PointF(10, Program.iMaxDistance);
                dShift = -PhysicsToScreenFront(pLimit).Y;
            }
            else
            {
                dShift = iGridWidthFront;
            }

            iCenterYFront += (float)dShift;
            picMainFront.Invalidate();
        }

        private void btRightFront_Click(object sender, EventArgs e)         //向左移动一个栅格
        {
            // The probe point lies one grid step left of the left edge. The clamp brings
            // -iMaxDistance to x = 0.
            PointF pProbe = new Point(-iGridWidthFront, 10);
            double dShift;
            if (Math.Abs(ScreenToPhysicsFront(pProbe).X) > Program.iMaxDistance)
            {
                PointF pLimit = new PointF(-Program.iMaxDistance, 10);
                dShift = -PhysicsToScreenFront(pLimit).X;
            }
            else
            {
                dShift = iGridWidthFront;
            }

            iCenterXFront += (float)dShift;
            picMainFront.Invalidate();
        }

        private void tsbShowAllFront_Click(object sender, EventArgs e)      //显示整个视野
        {
            ResetZeroPointFront();
            picMainFront.Invalidate();
        }

        private void tsbSelect_Click(object sender, EventArgs e)
        {
            // The back view's select button sets the Freehand tool, while the front one below sets
            // Select.
            iToolType = (int)enumToolType.Freehand;
            InitTools();
        }

        private void tsbSelectFront_Click(object sender, EventArgs e)
        {
            iToolTypeFront = (int)enumToolType.Select;
            InitTools();
        }

        private void picMainFront_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the left button ends the drag, so the next press starts a new one instead
            // of jumping by the distance moved since.
            if (e.Button == MouseButtons.Left && iToolTypeFront == (int)enumToolType.Move)
            {
                pMoveStartFront = PointF.Empty;
            }
        }

        private void tsbReadAngle_Click(object sender, EventArgs e)         //读取雷达角度信息
        {
            try
            {
                // bOn blocks a second request while one is pending. FrontRequestFailed clears it
                // when the send or the reply handling fails.
                if (bOn) return;            //防止快速重复点击

                bOn = true;
                // Mode 5 is set before the request is built, so it is already in place when the
                // write happens.
                iCommunictionModeFront = 5;

                ReadRadarAngleInfo();
            }
            catch
            {
            }
        }

        private void ReadRadarAngleInfo()       //处理雷达角度信息
        {
            try
            {
                // The counters restart for this request. The steps match SendCommandFront for AA
                // 14 with an 8-byte reply, except that a failure here goes to FrontRequestFailed.
                iSendCountFront = 0;
                iTimesToBreakFront = 0;
                iCountFront = 0;

                byte[] cs = new byte[2];
                byte[] bData = new byte[6];

                bData[0] = 0xAA;
                bData[1] = 0x14;

                bData.CopyTo(bsndFront, 0);

                // The checksum is computed over all six command bytes and placed at indexes 6 and
                // 7 of the stored frame.
                cs = ps.DoCheckSum(bData);
                bsndFront[6] = cs[0];
                bsndFront[7] = cs[1];

                serialPort2.DiscardInBuffer();
                serialPort2.DiscardOutBuffer();

                iSendBytesCountFront = 8;
                iReceiveBytesCountFront = 8;
                serialPort2.Write(bsndFront, 0, iSendBytesCountFront);

            }
            catch (Exception ex)
            {
                FrontRequestFailed(ex);
            }
        }

        private void ReadRadarMemoryInfo(int iAddress)
        {
            try
            {
                iSendCountFront = 0;
                iTimesToBreakFront = 0;
                iCountFront = 0;

                byte[] cs = new byte[2];
                byte[] bData = new byte[6];

                bData[0] = 0xAA;
                bData[1] = 0xA5;
                // The address is sent high byte first at indexes 2 and 3. For example, 0x0114
                // becomes 0x01, 0x14.
                bData[2] = (Byte)(iAddress >> 8);
                bData[3] = (Byte)iAddress;

                bData.CopyTo(bsndFront, 0);

                cs = ps.DoCheckSum(bData);
                bsndFront[6] = cs[0];
                bsndFront[7] = cs[1];

                // With SerialPort, DataReceived fires once at least 8 bytes are waiting, which
                // matches the 8-byte reply. Exceptions here are swallowed without a message.
                serialPort2.ReceivedBytesThreshold = 8;

                serialPort2.DiscardInBuffer();
                serialPort2.DiscardOutBuffer();

                iSendBytesCountFront = 8;
                iReceiveBytesCountFront = 8;
                serialPort2.Write(bsndFront, 0, iSendBytesCountFront);

            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows a failed front request and frees the front buttons: mode 2, no request pending.
        /// The reset goes through Invoke so it runs on the UI thread, and Invoke blocks the caller
        /// until it finishes.
        /// </summary>
        private void FrontRequestFailed(Exception ex)
        {
            myDelegateWithoutParameterFront = delegate()
            {
                MessageBox.Show(ex.Message);
                iCommunictionModeFront = 2;
                bOn = false;
                bOff = false;
                InitTools();
            };
            this.Invoke(myDelegateWithoutParameterFront);
        }

        private Boolean RecoveryDefaultAngleHandleFront(byte[] bDatasHaveRead, int iBytes)
        {
            try
            {
                // The reply is rebuilt from the first 0xAA in the bytes read. Up to
                // iReceiveBytesCountFront bytes are copied from that point, so "00 AA 13 …" is
                // copied from index 1. If no 0xAA arrives, the buffer stays all zero.
                byte[] bReceiveData = new byte[iReceiveBytesCountFront];
                int k = 0;
                for (int i = 0; i < iBytes; i++)
                {
                    if (bDatasHaveRead[i] == 0xAA)
                    {
                        for (int j = i; j < iBytes; j++)
                        {
                            bReceiveData[j - i] = bDatasHaveRead[j];
                            k++;
                            if (k >= iReceiveBytesCountFront)
                            {
                                break;
                            }
                        }
                        break;
                    }
                }

                // An accepted 0x13 reply moves straight on to reading the angle information in
                // mode 5. Any other reply resends the request still held in bsndFront.
                if (CheckData(bReceiveData) && bReceiveData[1] == 0x13) //0x13为恢复出厂设置，0x31为查询温度,0x51为端口配置
                {
                    iCommunictionModeFront = 5;
                    ReadRadarAngleInfo();
                    return false;
                }
                else
                {
                    serialPort2.DiscardInBuffer();
                    serialPort2.DiscardOutBuffer();
                    serialPort2.Write(bsndFront, 0, iSendBytesCountFront);

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Returning true tells the caller the exchange failed; every other path returns
                // false.
                FrontRequestFailed(ex);

                return true;
            }
        }

        private Boolean Clear94MemoryHandleFront(byte[] bDatasHaveRead, int iBytes)
        {
            try
            {
                // The reply is aligned on the first 0xAA in the same way as for the default-angle
                // reply.
                byte[] bReceiveData = new byte[iReceiveBytesCountFront];
                int k = 0;
                for (int i = 0; i < iBytes; i++)
                {
                    if (bDatasHaveRead[i] == 0xAA)
                    {
                        for (int j = i; j < iBytes; j++)
                        {
                            bReceiveData[j - i] = bDatasHaveRead[j];
                            k++;
                            if (k >= iReceiveBytesCountFront)
                            {
                                break;
                            }
                        }
                        break;
                    }
                }

                // The reply must echo the request sent by tsbClear94_Click: 0x51 at index 1 and
                // 0x5E at index 3. After that, the angle information is read in mode 5.
                if (CheckData(bReceiveData) && bReceiveData[1] == 0x51 && bReceiveData[3] == 0x5E) //0x13为恢复出厂设置，0x31为查询温度,0x51为端口配置
                {
                    iCommunictionModeFront = 5;
                    ReadRadarAngleInfo();
                    return false;
                }
                else
                {
                    serialPort2.DiscardInBuffer();
                    serialPort2.DiscardOutBuffer();
                    // On a mismatch the stored request is sent again. The send counters are not
                    // reset here.
                    serialPort2.Write(bsndFront, 0, iSendBytesCountFront);

                    return false;
                }
            }
            catch (Exception ex)
            {
                FrontRequestFailed(ex);

                return true;
            }
        }

        private void RecoveryDefaultAngle()
        {
            try
            {
                // The steps match SendCommandFront for AA 13 with an 8-byte reply, and a failure
                // is reported through FrontRequestFailed.
                iSendCountFront = 0;
                iTimesToBreakFront = 0;
                iCountFront = 0;

                byte[] cs = new byte[2];
                byte[] bData = new byte[6];

                bData[0] = 0xAA;
                bData[1] = 0x13;

                bData.CopyTo(bsndFront, 0);

                cs = ps.DoCheckSum(bData);
                bsndFront[6] = cs[0];
                bsndFront[7] = cs[1];

                serialPort2.DiscardInBuffer();
                serialPort2.DiscardOutBuffer();

                iSendBytesCountFront = 8;
                iReceiveBytesCountFront = 8;
                serialPort2.Write(bsndFront, 0, iSendBytesCountFront);

            }
            catch (Exception ex)
            {
                FrontRequestFailed(ex);
            }
        }

        /// <summary>
        /// 向前置串口发送8字节命令帧（6字节命令加校验和），并设置应答的字节数
        /// </summary>
        private void SendCommandFront(byte[] bData, int iReceiveBytes)
        {
            // The counters restart for the new request. The frame is kept in bsndFront so the
            // reply handlers can resend it without rebuilding it. Exceptions are passed to the
            // caller.
            iSendCountFront = 0;
            iTimesToBreakFront = 0;
            iCountFront = 0;

            bData.CopyTo(bsndFront, 0);

            byte[] cs = ps.DoCheckSum(bData);
            bsndFront[6] = cs[0];
            bsndFront[7] = cs[1];

            serialPort2.DiscardInBuffer();
            serialPort2.DiscardOutBuffer();

            iSendBytesCountFront = 8;
            iReceiveBytesCountFront = iReceiveBytes;
            serialPort2.Write(bsndFront, 0, iSendBytesCountFront);
        }

        private void CommunicationEstablished()     //建立连接：AA BB
        {
            SendCommandFront(new byte[] { 0xAA, 0xBB, 0, 0, 0, 0 }, 8);
        }

        private void DeviceInfoQuery()      //查询设备信息：AA F0，应答136字节
        {
            SendCommandFront(new byte[] { 0xAA, 0xF0, 0, 0, 0, 0 }, 136);
        }

        private void DeviceTypeQuery()      //读取设备型别：AA A5，应答第5字节为型别
        {
            SendCommandFront(new byte[] { 0xAA, 0xA5, 0, 0x14, 0, 0 }, 8);
        }

        /// <summary>
        /// 断开前置设备：发送断开帧并关闭串口；模式0使ReceiveAndSendThreadFront结束
        /// </summary>
        private void ConnectionClose()
        {
            // The mode is set to 0 before the send, so it stays 0 even if the send or the close
            // throws. Clearing the name afterwards frees the port for the back device.
            iCommunictionModeFront = 0;
            try
            {
                SendCommandFront(new byte[] { 0xAA, 0xEE, 0, 0, 0, 0 }, 8);
                serialPort2.Close();
            }
            catch
            {
            }
            strFrontSerialPortName = "";
        }

        /// <summary>
        /// 激光雷达旋转命令帧：02 00 04 LRC 16 方向 03（01左旋，02右旋），应答 02 16 01 方向 03
        /// </summary>
        private byte[] LSAngleRotateCommand(bool bLeft)
        {
            byte[] bCommand = new byte[] { 0x02, 0x00, 0x04, 0, 0x16, (byte)(bLeft ? 0x01 : 0x02), 0x03 };
            // The LRC adds bytes 4 to 6. Left gives 0x16 + 0x01 + 0x03 = 0x1A, and right gives
            // 0x1B.
            bCommand[3] = (byte)(bCommand[4] + bCommand[5] + bCommand[6]);
            return bCommand;
        }

        /// <summary>
        /// 发送旋转命令，帧留在bsnd中以便重发
        /// </summary>
        private void LSAngleRotateTowardLeftOrRight(bool bLeft)
        {
            // The frame is copied into bsnd so it can be resent, and the expected reply is 5
            // bytes.
            iSendCount = 0;
            iTimesToBreak = 0;
            LSAngleRotateCommand(bLeft).CopyTo(bsnd, 0);
            iSendBytesCount = 7;
            iReceiveBytesCount = 5;
            serialPort1.DiscardInBuffer();
            serialPort1.DiscardOutBuffer();
            serialPort1.Write(bsnd, 0, iSendBytesCount);
        }

        /// <summary>
        /// 周期扫描中旋转：同一命令帧，不改变通信模式
        /// </summary>
        private void LSAngleRotateTowardLeftOrRight1(bool bLeft)
        {
            // A separate array is written, so bsnd and the recorded byte counts of a running scan
            // are left untouched.
            byte[] bCommand = LSAngleRotateCommand(bLeft);
            serialPort1.Write(bCommand, 0, bCommand.Length);
        }

        /// <summary>
        /// 前置雷达旋转：AA 16 方向 00 00 00 加校验和；bsndFront仍保存扫描请求
        /// </summary>
        private void LSAngleRotateTowardLeftOrRightFront1(bool bLeft)
        {
            // The checksum covers the six command bytes, and the frame is written from its own
            // array without touching bsndFront.
            byte[] bData = new byte[] { 0xAA, 0x16, (byte)(bLeft ? 0x01 : 0x02), 0, 0, 0 };
            byte[] cs = ps.DoCheckSum(bData);
            byte[] bCommand = new byte[] { bData[0], bData[1], bData[2], 0, 0, 0, cs[0], cs[1] };
            serialPort2.Write(bCommand, 0, bCommand.Length);
        }

        private void tsbRecoverDefaultAngle_Click(object sender, EventArgs e)
        {
            try
            {
                if (bOn) return;              //防止快速重复点击

                bOn = true;
                // Unlike the angle read, bOff is also set here, and mode 6 marks the default-angle
                // exchange.
                bOff = true;
                iCommunictionModeFront = 6;
                RecoveryDefaultAngle();
            }
            catch
            {
            }
        }

        private void tsbClear94_Click(object sender, EventArgs e)
        {
            try
            {
                if (bOn) return;                //防止快速重复点击

                bOn = true;
                // bPowerON is set together with the busy flag. The AA 51 00 5E frame built below
                // is the one Clear94MemoryHandleFront expects to be echoed.
                bPowerON = true;
                iCommunictionModeFront = 7;
                iSendCountFront = 0;
                iTimesToBreakFront = 0;
                iCountFront = 0;

                byte[] cs = new byte[2];
                byte[] bData = new byte[6];

                bData[0] = 0xAA;
                bData[1] = 0x51;
                bData[2] = 0x00;
                bData[3] = 0x5E;

                bData.CopyTo(bsndFront, 0);

                cs = ps.DoCheckSum(bData);
                bsndFront[6] = cs[0];
                bsndFront[7] = cs[1];

                serialPort2.DiscardInBuffer();
                serialPort2.DiscardOutBuffer();

                iSendBytesCountFront = 8;
                iReceiveBytesCountFront = 8;
                serialPort2.Write(bsndFront, 0, iSendBytesCountFront);

            }
            catch (Exception ex)
            {
                FrontRequestFailed(ex);
            }
        }


        private void tscbPrecisionVersion_SelectedIndexChanged(object sender, EventArgs e)      //设置精度版本
        {
            try
            {
                // Index 1 selects high resolution, and any other index selects normal resolution.
                Program.bHighResolution = tscbPrecisionVersion.SelectedIndex == 1 ? true : false;

                if (Program.bHighResolution)
                {
                    Program.iMaxDistance = 100000;                   //1000m
                    Program.dLaserZone1Distance = 10000;            //10000mm
                    // The grid widths are clamped to the zoom-out cap of the new mode, 5000 here
                    // and 500 below, so both views stay within the limits tsbZoomOutFront
                    // enforces.
                    if (iGridWidthRealFront > 5000) iGridWidthRealFront = 5000;
                    if (ps.iGridWidthReal > 5000) ps.iGridWidthReal = 5000;
                }
                else
                {
                    Program.iMaxDistance = 10000;                   //100m
                    Program.dLaserZone1Distance = 1000;             //1000mm
                    if (iGridWidthRealFront > 500) iGridWidthRealFront = 500;
                    if (ps.iGridWidthReal > 500) ps.iGridWidthReal = 500;
                }

                InitTools();
                picMain.Invalidate();
                picMainFront.Invalidate();
            }
            catch
            {
            }
        }

        private void bnAngleLeft_Click(object sender, EventArgs e)      //单击USB上左旋转按钮
        {
            try
            {
                // Mode 10 marks a left rotation and mode 11 a right one. The mode is set before
                // the frame is written.
                iCommunictionMode = 10;
                LSAngleRotateTowardLeftOrRight(true);
            }
            catch
            {
            }
        }

        private void bnAngleRight_Click(object sender, EventArgs e)     //单击USB上右旋转按钮
        {
            try
            {
                iCommunictionMode = 11;
                LSAngleRotateTowardLeftOrRight(false);
            }
            catch
            {
            }
        }

        private void tsbAngleLeft_Click(object sender, EventArgs e)     //单击串口上左旋转按钮
        {
            try
            {
                // The frame is sent without changing the mode or the expected reply size.
                LSAngleRotateTowardLeftOrRight1(true);
            }
            catch
            {
            }

        }

        private void tsbAngleRight_Click(object sender, EventArgs e)    //单击串口上右旋转按钮
        {
            try
            {
                LSAngleRotateTowardLeftOrRight1(false);
            }
            catch
            {
            }
        }

        private void tsbAngleLeftFront_Click(object sender, EventArgs e)    //单击串口前置左角度旋转按钮
        {
            try
            {
                // The front rotation is sent directly, leaving the stored front request in place.
                LSAngleRotateTowardLeftOrRightFront1(true);
            }
            catch
            {
            }
        }

        private void tsbAngleRightFront_Click(object sender, EventArgs e)   //单击串口前置右角度旋转按钮
        {
            try
            {
                LSAngleRotateTowardLeftOrRightFront1(false);
            }
            catch
            {
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The serial ports go with the components: both loops end first, quietly.
                iCommunictionModeFront = 0;
                // The back loop is stopped by aborting its thread, while the front loop is stopped
                // through mode 0 set above. Both happen before components.Dispose.
                if (threadReceiveAndSend != null)
                    threadReceiveAndSend.Abort();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
