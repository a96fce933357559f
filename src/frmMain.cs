/*
 * Builds and sends fixed 8-byte command frames to a serial-connected scanner and checks the frames
 * it sends back. The frame is 0xAA, a command code, four payload bytes and two checksum bytes.
 * Every sender writes its frame into the shared buffer bsnd, clears iSendCount and iTimesToBreak,
 * and writes to serialPort1. The reply handling matches incoming bytes against bsnd and resends
 * bsnd when no valid reply is found, so bsnd has to keep the last frame sent until its reply is
 * checked. iCommunictionMode records which exchange is running, and a worker thread drives a modal
 * progress dialog until that exchange ends. The drawing code renders the scan view's background
 * grid and the distance zones for each device type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        private Thread thdSub;
        private Thread thdMain;
        private bool enableLostFrameCapture;
        private double dStartAngle;
        private double dEndAngle;

        /// <summary>
        /// These are the Win32 INI-file routines. GetPrivateProfileString copies at most size
        /// characters into retval and returns def when the key is not present.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filepath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retval, int size, string filePath);

        /// <summary>
        /// 信息窗体的字节对齐
        /// </summary>
        private const int iInfoWinStausBit = 0;    //信息窗体的工作状态，   单个字节
        /// <summary>
        /// The offsets below form one contiguous block. The device type takes bytes 20 to 51, so
        /// the target reflectivity byte follows at 52. The software version takes 58 to 61 and the
        /// hardware version takes 62 to 65, so the high-precision flag falls at 66.
        /// </summary>
        private const int iInfoDevTypeBit = 20;    //信息窗体设备型号字节偏移 ， 32个字节
        private const int iInfoDaResBit = 52;      //信息窗体目标反射率       ， 单个字节
        private const int iInfoProResBit = 54;     //信息窗体保护反射率       ， 单个字节
        private const int iInfoSampleCountBit = 56;//信息窗体采样个数字节偏移 ， 单个字节
        private const int iInfoSoftVerBit = 58;    //信息窗体软件版本字节偏移 ， 4个字节
        private const int iInfoHardVerBit = 62;    //信息窗体硬件版本号字节偏移 ，4个字节
        private const int iInfoIsHiResBit = 66;    //信息窗体高精度版本标志位  ， 单个字节
        private const int iInfoIsSupportIntenBit = 67; //信息窗体是否支持输出强度信息， 单个字节
        /// <summary>
        /// The run-state byte at 68 follows the intensity-support flag at 67 with no gap. The
        /// status byte at 0 belongs to the same block.
        /// </summary>
        private const int iInfoRunStatusBit = 68; //信息窗体是否运行状态标志，装状态指示 0表示停止，1表示运行

        public PointF pNext;
        public int iNext;
        private PointF pNow;
        public const int WM_DEVICE_CHANGE = 0x219;  // 设备改变消息
        public const int DBT_DEVICEARRIVAL = 0x8000; // 设备插入事件标志
        public const int DBT_DEVICE_REMOVE_COMPLETE = 0x8004;//设备拔出事件标志
        public const uint DBT_DEVTYP_PORT = 0x00000003;//串口消息标志
        public Thread threadReceiveAndSend;
        public Thread threadReceiveAndSendFront;
        public DelegateWithReturnValue myDelegateWithReturnValue;
        public DelegateWithoutParameter myDelegateWithoutParameter;
        public DelegateWithoutParameter myDelegateWithoutParameterFront;

        private MenuStrip mnuSystem;
        private ToolStripMenuItem tsmFile;
        private ToolStripMenuItem tsmDevice;
        private ToolStripMenuItem tsmView;
        private ToolStripMenuItem tsnmHelp;
        private Panel panelDevice;
        private PictureBox pictDevice;
        private ToolStrip tspSystem;
        private ToolStripMenuItem tsmImport;
        private ToolStripMenuItem tsmExport;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmOpen;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private ToolStripMenuItem tsmInformation;
        private ToolStripMenuItem tsmTreeView;
        private ToolStripMenuItem tsmStatus;
        private ToolStripButton tsbClose;
        private ToolStripSeparator toolStripSplitButton1;
        private ToolStripButton tsbInfor;
        private ToolStripButton tsbTreeview;
        private ToolStripButton tsbStatus;
        private ToolStripSeparator toolStripSplitButton2;
        private StatusStrip statusSystem;
        private ToolStripStatusLabel tslConnection;
        private SplitContainer splitContainer1;
        private TreeView treeView;
        private ImageList imageList1;
        private TabControl tabControl1;
        private TabPage tabParaConfig;
        private TabPage tabDataRead;
        private GroupBox gbDeviceName;
        private StatusStrip stpDraw;
        private ToolStripStatusLabel tsslStatus;
        private Button btDown;
        private Button btLeft;
        private Button btRight;
        private Button btUp;
        private SerialPort serialPort1;
        private Panel panelDraw;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer timer1;
        private ToolStripMenuItem tsmNew;
        private ToolStripButton tsbConnect;
        private ToolStripButton tsbDisconnect;
        private PictureBox pictureBox1;
        private Label label7;
        private Label label6;
        private Label label15;
        private ToolStripMenuItem tsmPreview;
        private ToolStripSeparator toolStripSeparator8;
        public PictureBox picMain;
        private ToolStripMenuItem startPopWindow;
        private ToolStripMenuItem changeDeviceType;
        private System.Windows.Forms.Timer timer4;
        private ImageList iMagineListLines;
        private GroupBox gpLidarPara;
        private Label label2;
        private Label label1;
        private ComboBox cmbResolution;
        private ComboBox cmbBaud;
        private GroupBox gpDeviceInfor;
        private TextBox tbSerialNumber;
        private TextBox tbFirmwareVersion;
        private Label label4;
        private Label label3;
        private Button btReadDeviceInfor;
        private Button btWriteLidarPara;
        private Button btReadRidarPara;
        private ToolStrip tsTool;
        private ToolStripButton tsbCoordinateMode;
        private ToolStripButton tsbScanDrawMode;
        private ToolStripButton tspScanContour;
        private ToolStripButton tspClearScan;
        private ToolStripButton tsbShowAll;
        private ToolStripButton tsbZoomIn;
        private ToolStripButton tsbZoomOut;
        private ToolStripButton tsbMove;
        private ToolStripButton tsbSetting;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tspScanContourAndEcho;
        private TextBox tbRadarVersion;
        private Label label5;
        private Label label8;
        private ComboBox cmbHZ;
        private ToolStripButton tsbScanProfileLoop;
        private ToolStripButton tsbScanProfileEchoLoop;
        private TabPage tabPage1;
        private ToolStrip tsToolFront;
        private ToolStripButton tsbConnectFront;
        private ToolStripButton tsbDisconnectFront;
        private ToolStripButton tsbZoomInFront;
        private ToolStripButton tsbZoomOutFront;
        private ToolTip toolTip1;
        private ToolStripButton tsbMoveFront;
        private ToolStripButton tsbSettingFront;
        private ToolStripButton tsbCoordinateModeFront;
        private ToolStripButton tsbScanDrawModeFront;
        private ToolStripButton tspScanContourFront;
        private PictureBox picMainFront;
        private Button btDownFront;
        private Button btRightFront;
        private Button btUpFront;
        private Button btLeftFront;
        private SerialPort serialPort2;
        private ToolStripButton tspClearScanFront;
        private StatusStrip tsslStatusFront;
        private ToolStripStatusLabel tsslCoordinatesFront;
        private SerialPort serialPort3;
        private GroupBox groupBox1;
        private TextBox tbEndAngle;
        private TextBox tbStartAngle;
        private Label label10;
        private Label label9;
        private ToolStripButton tsbShowAllFront;
        private ToolStripButton tsbSelect;
        private ToolStripButton tsbSelectFront;
        private ToolStripComboBox tscbPrecisionVersion;
        private ToolStripButton tsbReadAngle;
        private ToolStripButton tsbRecoverDefaultAngle;
        private ToolStripButton tsbClear94;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ListView listView1;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private GroupBox groupBox2;
        private Button bnAngleRight;
        private Button bnAngleLeft;
        private ToolStripButton tsbAngleLeft;
        private ToolStripButton tsbAngleRight;
        private ToolStripButton tsbAngleLeftFront;
        private ToolStripButton tsbAngleRightFront;
        private TextBox tbRecvFramesCount;
        private TextBox tbLostFramesCount;
        private Label label12;
        private Label label11;
        private Label lbTime;
        private Label lbFrequency;

        /// <summary>
        /// 向串口发送读白噪声命令
        /// </summary>
        /// <returns></returns>
        private bool ReadCaseSet(int iAddress)
        {
            try
            {

                // Every sender clears both counters, so resend counting starts from zero for each
                // new command. ReadACDData raises iSendCount on each resend.
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                // Only bytes 0 to 3 are set. Bytes 4 and 5 stay 0 because a new byte array is
                // zero-filled, and they are still part of the checksum.
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa5;
                // Splits iAddress into a high byte and a low byte, so 300 becomes 0x01, 0x2C. The cast
                // keeps only the low 8 bits of iAddress / 256, so values above 65535 lose their upper
                // part.
                bCommand[2] = (byte)(iAddress / 256);
                bCommand[3] = (byte)(iAddress % 256);
                // The command goes into the shared bsnd buffer rather than being sent directly.
                // The rest of the form treats bsnd as the frame that was last sent.
                bCommand.CopyTo(bsnd, 0);
                // The checksum covers only the six command bytes, not the two slots it is then
                // written into.
                bCheckSum = ps.DoCheckSum(bCommand);
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                // This sender does not discard the input buffer first, so any bytes already
                // waiting stay ahead of the reply.
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// 向串口发送读取扫描仪配置命令
        /// 现在可读取相应配置 AA A5 00 3C XX XX
        /// </summary>
        /// <returns></returns>
        private bool ReadConfiguration()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                // The 00 3C payload sits in bytes 2 and 3, and bytes 4 and 5 stay zero.
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa5;
                bCommand[2] = 0x00;
                bCommand[3] = 0x3C;
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                // With the threshold at 8, the DataReceived event fires only once at least one
                // full 8-byte reply could be buffered.
                serialPort1.ReceivedBytesThreshold = 8;
                // Both buffers are cleared before writing, so stale input cannot be taken for the
                // reply to this request.
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }
        /// <summary>
        /// 向串口发送读取Sample命令，目前有这条，以为扩展可以添加一些比较自由的命令
        /// 现在可读取相应配置 AA A5 00 10 XX XX
        /// </summary>
        private bool ReadSample()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa5;
                bCommand[2] = 0x00;
                // Same frame layout as ReadConfiguration, differing only in the code 0x10 in byte
                // 3. No buffers are cleared and the threshold is not changed.
                bCommand[3] = 0x10;
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }
        /// <summary>
        /// 向串口发送设置设备复原的命令
        /// 还原命令，AA A5 00 11  XX  XX
        /// </summary>
        private bool ReadReset()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa5;
                bCommand[2] = 0x00;
                bCommand[3] = 0x11;
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                // The two checksum bytes go into bsnd in the opposite order from ReadConfiguration
                // and SendCommand: element 1 first, then element 0.
                bsnd[6] = bCheckSum[1];
                bsnd[7] = bCheckSum[0];
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }
        /// <summary>
        /// 向串口发送设置电磁参数的命令
        /// </summary>
        private bool ReadEDM()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa5;
                bCommand[2] = 0x00;
                bCommand[3] = 0x12;
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                // As in ReadReset, checksum element 1 comes before element 0 here. Unlike
                // ReadReset, both buffers are cleared before the write.
                bsnd[6] = bCheckSum[1];
                bsnd[7] = bCheckSum[0];
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// 向串口发送8字节命令帧：6字节命令后跟校验和（低字节在前），重置重发计数
        /// </summary>
        private bool SendCommand(byte[] bCommand)
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                // Callers pass exactly six bytes. A longer array would have its bytes 6 and 7
                // overwritten by the checksum. An array longer than bsnd would throw, and the
                // method would then return false.
                bCommand.CopyTo(bsnd, 0);
                byte[] bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                // Discarding before the write keeps leftover bytes from an earlier exchange out of
                // the reply search.
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                // Any exception ends up here, including a write on a closed port, and the caller
                // only sees false.
                return false;
            }
        }
        /// <summary>
        /// 开始传输配置 AA 55
        /// </summary>
        private bool TransferStart()
        {
            // The resulting frame is AA 55 00 00 00 00 followed by the checksum of those six
            // bytes.
            return SendCommand(new byte[] { 0xaa, 0x55, 0, 0, 0, 0 });
        }
        /// <summary>
        /// 传输第k个区域组的情况设置 AA (16*(k+1)+0x0A) Z1 Z2 Z3 Z4
        /// </summary>
        private bool CaseAvtice(int k)
        {
            // The command code puts k+1 in the high nibble and 0xA in the low one. For example, k
            // = 0 gives 0x1A and k = 2 gives 0x3A. From k = 15 on, the value passes 255 and the
            // byte cast wraps it, so 266 becomes 0x0A. The four zone bytes are taken from
            // ps.caseset[k].
            return SendCommand(new byte[] { 0xaa, (byte)(16 * (k + 1) + 0x0A), ps.caseset[k].bZ1, ps.caseset[k].bZ2, ps.caseset[k].bZ3, ps.caseset[k].bZ4 });
        }
        /// <summary>
        /// 结束通信 AA 66
        /// </summary>
        private bool CommunicationClose()
        {
            // Same layout as TransferStart with code 0x66. A transfer sequence in these helpers is
            // framed by 0x55 first and 0x66 last.
            return SendCommand(new byte[] { 0xaa, 0x66, 0, 0, 0, 0 });
        }
        /// <summary>
        /// 读取扫描仪状态字 AA 77
        /// </summary>
        private bool ReadScanWord()
        {
            return SendCommand(new byte[] { 0xaa, 0x77, 0, 0, 0, 0 });
        }
        /// <summary>
        /// 读取污染度 AA AC
        /// </summary>
        private bool ReadDirty()
        {
            return SendCommand(new byte[] { 0xaa, 0xac, 0, 0, 0, 0 });
        }
        /// <summary>
        /// 读取第n段信号幅值 AA 7n
        /// </summary>
        private bool ReadSignalAmplitude(int n)
        {
            // n selects the segment through the low nibble, so n = 1 sends 0x71 and n = 4 sends
            // 0x74. ReadACDData expects exactly these codes echoed back.
            return SendCommand(new byte[] { 0xaa, (byte)(0x70 + n), 0, 0, 0, 0 });
        }
        /// <summary>
        /// 校验应答帧：除最后两字节外所有字节的校验和（低字节在前）等于最后两字节
        /// </summary>
        private bool CheckData(byte[] bData)
        {
            // At least three bytes are needed so that one body byte remains after the two checksum
            // bytes are removed. A null frame counts as invalid rather than throwing.
            if (bData == null || bData.Length < 3)
                return false;
            byte[] bBody = new byte[bData.Length - 2];
            // The body is every byte except the last two. For an 8-byte reply, that means bytes 0
            // to 5.
            Array.Copy(bData, bBody, bBody.Length);
            byte[] bCheckSum = ps.DoCheckSum(bBody);
            // Both checksum bytes must match in position. The result is false if either one
            // differs.
            return bCheckSum[0] == bData[bData.Length - 2] && bCheckSum[1] == bData[bData.Length - 1];
        }
        /// <summary>
        /// 校验1086字节的数据帧
        /// </summary>
        private bool CheckDataLong(byte[] bData)
        {
            // Uses the same rule as CheckData, so a 1086-byte frame is checked as a 1084-byte body
            // against its final two bytes.
            return CheckData(bData);
        }
        /// <summary>
        /// 校验1090字节的边界数据帧
        /// </summary>
        private bool CheckDataBoundary(byte[] bData)
        {
            // Also uses CheckData's rule, so a 1090-byte frame is checked as a 1088-byte body
            // against its last two bytes.
            return CheckData(bData);
        }

        /// <summary>
        /// 根据当前的信息建立点的数组
        /// 设计原理上，是直接读取设备建立的轮廓数据，相应的功能是先和端口建立联系，然后读取数据，然后可以先根据得到的范围，转化成一维的像素的数据，然后再进行计算
        /// </summary>
        private void GetValue()
        {
            try
            {
                // Reads 2 * Program.iPointCount bytes from iValR, two per point, and writes pts[i]
                // for every index up to iPointCount.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    // Each distance is big-endian: the first byte is the high one. For example,
                    // bytes 0x01 and 0x2C give 1 * 256 + 44 = 300.
                    int iDistance = iValR[i * 2] * 256 + iValR[i * 2 + 1];
                    pts[i] = getPoint(i, iDistance);
                }
            }
            catch
            {
            
            }
        }
        /// <summary>
        /// 创建并显示ProceessBar窗体
        /// </summary>
        private void ShowProcessBar()
        {
            // Runs on the UI thread through BeginInvoke from ThreadFun. A new frmProgress is
            // created on every call.
            myProcessBar = new frmProgress(this);
            myProcessBar.FormClosed += new FormClosedEventHandler(myProcessBar_FormClosed);
            myProcessBar.Text = strTitle;
            // Both delegates are assigned before ShowDialog, because ThreadFun calls them through
            // Invoke while the dialog is open.
            myIncrease = myProcessBar.Increase;
            myChange = myProcessBar.ChangeTitle;
            // ShowDialog blocks until the dialog closes. ThreadFun's EndInvoke therefore returns
            // only after this call, and so after myProcessBar_FormClosed has already set
            // strTranslateResult.
            myProcessBar.ShowDialog();
        }
        /// <summary>
        /// ReadMessage窗口被关闭后，子线程结束
        /// 根据对话框返回的状态来进行交互
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void myProcessBar_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The flags are tested in a fixed order: unplugged port, then cancel, then timeout,
            // then an unfinished run. Only the first flag that is set decides the outcome.
            if (bUsbOut)
            {
                // Mode 0 goes with the port being closed, while the cancel branches below set mode
                // 2 and keep the port open.
                iCommunictionMode = 0;
                serialPort1.Close();
                strContent = "USB串口已拔出";
            }
            else if (bCancel)
            {
                // The message depends on the running exchange: mode 3 gets the transfer text, and
                // modes 4 and 8 get the read text. Any other mode leaves strTranslateResult as it
                // was.
                if (iCommunictionMode == 3)
                {

                    strTranslateResult = "传输配置到扫描仪已取消！";
                }
                else if (iCommunictionMode == 4 || iCommunictionMode == 8)
                {
                    strTranslateResult = "读取扫描仪配置已取消！";
                  
                }
                // Mode 2 is set after the message is chosen, because the choice reads the mode
                // that was active when the dialog closed.
                iCommunictionMode = 2;

            }
            else if (bOverTime)
            {
                strTranslateResult = "通信异常！";
                iCommunictionMode = 0;

            }
            else if (!bDone)
            {
                // Closing the dialog before bDone is treated as a cancel. Setting bCancel also
                // stops ThreadFun's polling loop on its next pass.
                bCancel = true;
                if (iCommunictionMode == 3)
                {

                    strTranslateResult = "传输配置到设备已取消！";
                }
                else if (iCommunictionMode == 4 || iCommunictionMode == 8)
                {
                    strTranslateResult = "读取设备配置已取消！";
                }
                iCommunictionMode = 2;

            }
            // Runs after every branch, including the case where no flag is set, so the tool
            // buttons are refreshed each time the dialog closes.
            InitTools();
        }
        /// <summary>
        /// 子线程的处理函数
        /// </summary>
        private void ThreadFun()
        {
            try
            {
                //UI线程的托管对象
                MethodInvoker mi = new MethodInvoker(ShowProcessBar);
                //将mi托管到UI线程
                IAsyncResult iar = BeginInvoke(mi);
                //有可能效果会不理想，因为可能子线程还没有创建对象，结果主线程就会继续执行下面的程序，可以添加一个bool值，然后让他延迟一点点时间，来等待这个bool值为true
                //但是实际运行中，好像没有造成这种问题
                while (!bShow)
                    Thread.Sleep(100);
                // The loop runs at least once. It repeats only while the dialog's Increase
                // delegate returns true for the current iProgressValue.
                bool bContinue = false;
                do
                {
                    // The 10 ms pause sets how often the title and progress are pushed to the
                    // dialog.
                    Thread.Sleep(10);
                    if (bCancel)
                    {
                        bContinue = false;
                    }
                    else
                    {
                        // Marshals the update onto the UI thread. A direct call from this worker
                        // thread would touch the dialog from the wrong thread.
                        Invoke(myChange, new object[] { strContent });
                        bContinue = (bool)Invoke(myIncrease, new object[] { iProgressValue });
                    }
                }
                while (bContinue);
                // Waits for ShowProcessBar to return, which happens only when the dialog has
                // closed.
                EndInvoke(iar);
                //主线程返回，通知用户消息，窗口关闭
                if (strTranslateResult != "")
                {
                    Invoke(
                        new EventHandler(delegate
                            {
                                MessageBox.Show(this, strTranslateResult);
                            }
                        )
                        );
                }
            }
            catch (Exception err)
            {
                // Any exception in the loop is reported on the UI thread. The dialog itself is
                // left to its own close handling.
                Invoke(
                            new EventHandler(delegate
                            {
                                MessageBox.Show(this, err.Message);
                            }
                        )
                    );
            }
        }


        /// <summary>
        /// LIDAR数据角度修正
        /// 可以可视化或者自动进行拉平设备的角度，使设备水平180°，垂直225°
        /// </summary>
        public void WindowJiaozhun()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                // The frame is AA CC 00 00 00 00 plus the checksum. As in ReadReset, checksum
                // element 1 goes first.
                bCommand[0] = 0xAA;
                bCommand[1] = 0xCC;
                bCommand[2] = 0x00;
                bCommand[3] = 0x00;
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                bsnd[6] = bCheckSum[1];
                bsnd[7] = bCheckSum[0];
                serialPort1.Write(bsnd, 0, 8);
                // Mode 8 is set only after the write succeeds. If the write throws, the message is
                // shown and the previous mode stays.
                iCommunictionMode = 8;
            }
            catch (Exception err)
            {
                MessageBox.Show("串口通信错误！" + err.Message);
            }
        }

        private void ReadACDData(byte[] bData)
        {
            try
            {
                bool bIsRight = false;
                byte[] bTemp = new byte[8];
                string strTemp = "";
                // The bound keeps i + 7 inside the array, so every window has 8 bytes. Input
                // shorter than 8 bytes skips the search and goes straight to a resend.
                for (int i = 0; i < bData.Length - 7; i++)
                {
                    strTemp = "";
                    // A candidate has to start with 0xAA and echo the command code from bsnd[1],
                    // so a reply to an older request is not accepted.
                    if ((bData[i] == 0xaa) && (bData[i + 1] == bsnd[1]))
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            bTemp[j] = bData[i + j];
                            strTemp += String.Format("{0:X2}", bTemp[j]);
                        }

                        // The first window that passes the checksum wins. A window that fails is
                        // skipped, and the scan moves on by one byte.
                        if (CheckData(bTemp))
                        {
                            bIsRight = true;
                            break;
                        }
                    }
                }
                if (bIsRight)
                {
                    // Each reply stores four bytes and then requests the next segment through
                    // ReadSignalAmplitude, which also overwrites bsnd[1]. The next match therefore
                    // needs the next code: 0x71, then 0x72, 0x73 and 0x74.
                    switch (bTemp[1])
                    {
                        case 0x71:
                            // Segments 1 and 2 fill iADCBase[0..7], and segments 3 and 4 fill
                            // iADC[0..7]. Each segment places its four payload bytes at
                            // consecutive indices.
                            iADCBase[0] = bTemp[2];
                            iADCBase[1] = bTemp[3];
                            iADCBase[2] = bTemp[4];
                            iADCBase[3] = bTemp[5];
                            ReadSignalAmplitude(2);
                            break;
                        case 0x72:
                            iADCBase[4] = bTemp[2];
                            iADCBase[5] = bTemp[3];
                            iADCBase[6] = bTemp[4];
                            iADCBase[7] = bTemp[5];
                            ReadSignalAmplitude(3);
                            break;
                        case 0x73:
                            iADC[0] = bTemp[2];
                            iADC[1] = bTemp[3];
                            iADC[2] = bTemp[4];
                            iADC[3] = bTemp[5];
                            ReadSignalAmplitude(4);
                            break;
                        case 0x74:
                            iADC[4] = bTemp[2];
                            iADC[5] = bTemp[3];
                            iADC[6] = bTemp[4];
                            iADC[7] = bTemp[5];
                            // The last segment closes the chain. Mode 2, the done flag and the
                            // tool refresh are set only here.
                            iCommunictionMode = 2;
                            this.bReadAdcDone = true;
                            this.InitTools();
                            break;

                    }
                }
                else
                {
                    // With no valid frame, the unchanged bsnd is sent again after a 5 ms pause and
                    // a cleared input buffer, and iSendCount counts the attempt.
                    Thread.Sleep(5);
                    serialPort1.DiscardInBuffer();
                    serialPort1.Write(bsnd, 0, 8);
                    iSendCount++;
                }
            }
            catch
            {
                // Any exception ends the read with mode 0, the same mode used after the port is
                // closed.
                iCommunictionMode = 0;
                InitTools();
                MessageBox.Show("读取信号幅值异常！");
            }
        }
        /// <summary>
        /// 开始读取ADC采样值
        /// </summary>
        public void StartReadADC()
        {
            try
            {
                // The mode is set before the first request goes out. Segment 1 starts the chain
                // that ReadACDData continues through segment 4.
                iCommunictionMode = 7;
                ReadSignalAmplitude(1);
            }
            catch (Exception err)
            {
                MessageBox.Show("读取ADC错误！" + err.Message);
            }
        }
        /// <summary>
        /// 开始读取距离轮廓数据
        /// </summary>
        private bool StartReadContourData()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                // Start code 0xA6. Bytes 2 to 5 stay zero, and EndReadContourData uses the same
                // layout with 0xA9.
                bCommand[1] = 0xa6;
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                // The threshold is set before the write, so the first DataReceived event for this
                // exchange already uses 8.
                serialPort1.ReceivedBytesThreshold = 8;
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }
        /// <summary>
        /// 结束读取距离轮廓数据
        /// </summary>
        private bool EndReadContourData()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                // Stop code 0xA9. The frame clears both buffers the same way as the start command.
                bCommand[1] = 0xa9;
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);//计算校验和
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.ReceivedBytesThreshold = 8;
                serialPort1.Write(bsnd, 0, 8);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }
        /// <summary>
        /// 绘制扫描图界面的背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pic"></param>
        private void ScanDrawBackground(Graphics g, PictureBox pic)
        {
            try
            {
                int iWidth = pic.Width;
                int iHeight = pic.Height;
                Pen pen = Pens.Gray;

                // dUnitsPerPixel is real distance units per pixel, times 100, computed in integer arithmetic
                // before widening to double. For example, iGridWidthReal 5 and iGridWidth 50 give
                // 500 / 50 = 10, and 3 and 40 give 300 / 40 = 7.
                double dUnitsPerPixel = psScan.iGridWidthReal * 100 / psScan.iGridWidth;

                SolidBrush brushGrid = new SolidBrush(psScan.colorGrid);
                // Each pass draws four lines, i grid steps above, below, right and left of the
                // scan center, so 100 steps cover 99 widths each way. At i = 0 the lines pass
                // through the center and form the axes, labelled 0.
                for (int i = 0; i < 100; i++)//上
                {
                    // Line positions use iGridWidth in pixels, while the labels use
                    // iGridWidthReal. For example, widths 50 and 5 put the line at 50 px labelled
                    // 5.
                    g.DrawLine(pen, 0, iScanCenterY + i * psScan.iGridWidth, pic.Width, iScanCenterY + i * psScan.iGridWidth);
                    g.DrawString((i * psScan.iGridWidthReal).ToString(), this.Font, Brushes.Gray, iScanCenterX, iScanCenterY + i * psScan.iGridWidth);
                    g.DrawLine(pen, 0, iScanCenterY - i * psScan.iGridWidth, pic.Width, iScanCenterY - i * psScan.iGridWidth);
                    g.DrawString((i * psScan.iGridWidthReal).ToString(), this.Font, Brushes.Gray, iScanCenterX, iScanCenterY - i * psScan.iGridWidth);

                    g.DrawLine(pen, iScanCenterX + i * psScan.iGridWidth, 0, iScanCenterX + i * psScan.iGridWidth, iHeight);
                    g.DrawString((i * psScan.iGridWidthReal).ToString(), this.Font, brushGrid, iScanCenterX + i * psScan.iGridWidth, iScanCenterY + 2);

                    g.DrawLine(pen, iScanCenterX - i * psScan.iGridWidth, 0, iScanCenterX - i * psScan.iGridWidth, iHeight);
                    g.DrawString((i * psScan.iGridWidthReal).ToString(), this.Font, brushGrid, iScanCenterX - i * psScan.iGridWidth, iScanCenterY + 2);
                }
                brushGrid.Dispose();


                // The small filled pie stands for 5 real units. With iGridWidth 50 and
                // iGridWidthReal 5, this gives 5 * 50 / 5 = 50 px. Integer division can give 0,
                // and then the pie is skipped.
                int iR = 5 * psScan.iGridWidth / psScan.iGridWidthReal;
                Rectangle rect = new Rectangle(iScanCenterX - iR, iScanCenterY - iR, iR * 2, iR * 2);
                // A zero start or end is replaced with -45 and 225, a span of 270 degrees that
                // matches the 270-degree sweeps drawn below.
                if (psScan.dEnd == 0)
                    psScan.dEnd = 225;
                if (psScan.dStart == 0)
                    psScan.dStart = -45;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Alpha 128 makes the sensor pie half transparent over the grid. Its color comes
                // from ps rather than psScan.
                Color color = Color.FromArgb(128, ps.colorGrid);
                SolidBrush aBrush = new SolidBrush(color);
                if (iR > 0)
                {
                    // GDI+ measures angles clockwise from the positive x axis, with y pointing
                    // down. Starting at 135 and sweeping 270 degrees therefore leaves the lower
                    // 90-degree wedge from 45 to 135 open, rotated by iRotateAngle.
                    g.FillPie(aBrush, rect, 135 + iRotateAngle, 270);
                }

                RectangleF rectf = new RectangleF(iScanCenterX - 1500, iScanCenterY - 1500, 3000, 3000);
                aBrush.Dispose();
                color = Color.FromArgb(128, Color.LightGray);
                aBrush = new SolidBrush(color);
                // Device type 0 draws one orange ring in mode 0, or orange and yellow rings in
                // mode 2. The dark red ring from Program.dLaserZone1Distance is drawn in every
                // mode.
                if (psScan.iDeviceType == 0)//ls-d2
                {
                    if (psScan.iOperateMode == 0)
                    {
                    // Zone radii are real distances divided by dUnitsPerPixel. With dUnitsPerPixel = 10, 200000 / 10 gives a
                    // 20000 px radius, and the rectangle side is twice the radius.
                    rectf = new RectangleF((float)(iScanCenterX - 200000 / dUnitsPerPixel), (float)(iScanCenterY - 200000 / dUnitsPerPixel), (float)(400000 / dUnitsPerPixel), (float)(400000 / dUnitsPerPixel));
                    g.DrawPie(Pens.DarkOrange, rectf, 135, 270);
                    }
                    else if (psScan.iOperateMode == 2)
                    { 
                    rectf = new RectangleF((float)(iScanCenterX - 200000 / dUnitsPerPixel), (float)(iScanCenterY - 200000 / dUnitsPerPixel), (float)(400000 / dUnitsPerPixel), (float)(400000 / dUnitsPerPixel));
                    g.DrawPie(Pens.DarkOrange, rectf, 135, 270);
                    rectf = new RectangleF((float)(iScanCenterX - 300000 / dUnitsPerPixel), (float)(iScanCenterY - 300000 / dUnitsPerPixel), (float)(600000 / dUnitsPerPixel), (float)(600000 / dUnitsPerPixel));
                    g.DrawPie(Pens.Yellow, rectf, 135, 270);
                    }
                    // dLaserZone1Distance is multiplied by 100 so it uses the same scale as dUnitsPerPixel
                    // before conversion to pixels. For example, 50 * 100 / 10 = 500 px radius.
                    rectf = new RectangleF((float)(iScanCenterX - Program.dLaserZone1Distance * 100 / dUnitsPerPixel), (float)(iScanCenterY - Program.dLaserZone1Distance * 100 / dUnitsPerPixel), (float)(2 * Program.dLaserZone1Distance * 100 / dUnitsPerPixel), (float)(2 * Program.dLaserZone1Distance * 100 / dUnitsPerPixel));
                    g.DrawPie(Pens.DarkRed, rectf, 135, 270);
                }
                else
                    if (psScan.iDeviceType == 1)//ls-d5
                    {
                        // Device type 1 adds the orange ring only in mode 0 and always draws the
                        // dark red ring. Other device types get no zone rings.
                        if (psScan.iOperateMode == 0) 
                        {
                        rectf = new RectangleF((float)(iScanCenterX - 60000 / dUnitsPerPixel), (float)(iScanCenterY - 60000 / dUnitsPerPixel), (float)(120000 / dUnitsPerPixel), (float)(120000 / dUnitsPerPixel));
                        g.DrawPie(Pens.DarkOrange, rectf, 135, 270);
                        }
                        rectf = new RectangleF((float)(iScanCenterX - 30000 / dUnitsPerPixel), (float)(iScanCenterY - 30000 / dUnitsPerPixel), (float)(60000 / dUnitsPerPixel), (float)(60000 / dUnitsPerPixel));
                        g.DrawPie(Pens.DarkRed, rectf, 135, 270);
                    }
                // This outer circle is 1,000,000 real units scaled the same way as the zones. With
                // dUnitsPerPixel = 10, its radius is 100,000 px.
                rectf = new RectangleF((float)(iScanCenterX - 1000000 / dUnitsPerPixel), (float)(iScanCenterY - 1000000 / dUnitsPerPixel), (float)(2000000 / dUnitsPerPixel), (float)(2000000 / dUnitsPerPixel));
                // The fill runs from 45 for 90 degrees, which is exactly the lower wedge left open
                // by the 270-degree pies. That wedge is shaded light gray out to the outer circle.
                g.FillPie(Brushes.LightGray, (float)(iScanCenterX - 1000000 / dUnitsPerPixel), (float)(iScanCenterY - 1000000 / dUnitsPerPixel), (float)(2000000 / dUnitsPerPixel), (float)(2000000 / dUnitsPerPixel), 45, 90);
                g.DrawEllipse(Pens.LightGray, rectf);
                aBrush.Dispose();
            }
            catch (Exception )
            {
                // Any drawing error, including an integer division by zero when iGridWidth is 0,
                // ends in this message box. The grid is left partly drawn.
                MessageBox.Show("背景绘制出错！");
            }
        }

    }
}
