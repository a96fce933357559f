/*
 * Holds the main form's state and several of its helpers: per-step point arrays sized by
 * Program.iPointCount, field sets, serial command buffers and view settings. The drawing helpers
 * take the active field set from psScan and the live points from ptsReal, map them to screen space
 * around iScanCenterX/iScanCenterY, and paint translucent zone polygons and a cyan outline. The
 * command senders share bsnd and the send counters: each builds a 6-byte command plus 2 checksum
 * bytes, clears the port buffers and writes 8 bytes to serialPort1. Settings are stored with
 * BinaryFormatter (ps to strfile, aduser to cfg.bin), and WndProc closes the port when a port
 * device is unplugged.
 */
namespace LaserProtect
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.IO;
    using System.IO.Ports;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Two groups of sixteen FieldSet objects, fs1–fs16 and fsc1–fsc16, are created with the
        /// form; the drawing code below reads its field set from psScan.alFieldSets instead.
        /// </summary>
        private FieldSet fs1 = new FieldSet();

        private FieldSet fs10 = new FieldSet();

        private FieldSet fs11 = new FieldSet();

        private FieldSet fs12 = new FieldSet();

        private FieldSet fs13 = new FieldSet();

        private FieldSet fs14 = new FieldSet();

        private FieldSet fs15 = new FieldSet();

        private FieldSet fs16 = new FieldSet();

        private FieldSet fs2 = new FieldSet();

        private FieldSet fs3 = new FieldSet();

        private FieldSet fs4 = new FieldSet();

        private FieldSet fs5 = new FieldSet();

        private FieldSet fs6 = new FieldSet();

        private FieldSet fs7 = new FieldSet();

        private FieldSet fs8 = new FieldSet();

        private FieldSet fs9 = new FieldSet();

        private FieldSet fsc1 = new FieldSet();

        private FieldSet fsc10 = new FieldSet();

        private FieldSet fsc11 = new FieldSet();

        private FieldSet fsc12 = new FieldSet();

        private FieldSet fsc13 = new FieldSet();

        private FieldSet fsc14 = new FieldSet();

        private FieldSet fsc15 = new FieldSet();

        private FieldSet fsc16 = new FieldSet();

        private FieldSet fsc2 = new FieldSet();

        private FieldSet fsc3 = new FieldSet();

        private FieldSet fsc4 = new FieldSet();

        private FieldSet fsc5 = new FieldSet();

        private FieldSet fsc6 = new FieldSet();

        private FieldSet fsc7 = new FieldSet();

        private FieldSet fsc8 = new FieldSet();

        private FieldSet fsc9 = new FieldSet();

        /// <summary>
        /// Sized by Program.iPointCount, the same length as the other per-step point arrays, so one
        /// loop index covers them all; ScanDrawRealdata walks ptsReal this way.
        /// </summary>
        private PointF[] pts = new PointF[Program.iPointCount];

        private int[] iValR = new int[1058];

        private bool bHaveRead = false;

        private bool bStopScan = false;

        private bool bScanBoundary = false;

        private bool bSingleScan = false;

        public bool bCancel = false;

        public bool DisplaySwitch = false;

        private frmProgress myProcessBar = null;

        private IncreaseHandle myIncrease = null;

        private ChangeTitleHandle myChange = null;

        private string strTitle = "";

        public string strContent = "";

        public string strTranslateResult = "";

        private int iProgressValue = 0;

        private int iCurSendOrRecOrder = 0;

        public bool bDone = false;

        public bool bShow = false;

        public object obSyn = new object();

        public bool bReadAdcDone = false;

        /// <summary>
        /// Screen position of the scanner origin for the scan view; ScanDrawAllField and
        /// ScanDrawRealdata start every polygon at this point and pass it to PhysicsToScreen.
        /// </summary>
        private int iScanCenterX = 0;

        private int iScanCenterY = 0;

        public int iGridWidthFront = 50;

        public int iGridWidthRealFront = 200;

        private string strUser = "操作员";

        private string strPwd = "";

        /// <summary>
        /// Default device type; the parameterless constructor assigns the same value again and
        /// copies it into ps.
        /// </summary>
        public int iDeviceType = 170;

        public int iOperateMode = 0;

        /// <summary>
        /// Set to true by SaveToFile once the project has been written.
        /// </summary>
        private bool bSaved = true;

        /// <summary>
        /// Built once from Application.StartupPath, so the path follows the executable's folder
        /// rather than the process working directory.
        /// </summary>
        private string strProjectFile = Application.StartupPath + @"\CurrentProject.ini";

        private string strApplication = "Dratavex200";

        private string strDeviceName = "Dratavex200";

        private string strUserName = "";

        private string strCurDevName = "";

        private string strCurDevType = "";

        private string strCurDevDescription = "";

        /// <summary>
        /// Shared transmit buffer: the command senders below copy a 6-byte command into offsets 0–5
        /// and a checksum into offsets 6–7, then write only those 8 bytes; bytes after offset 7 are
        /// not touched by them.
        /// </summary>
        private byte[] bsnd = new byte[1086];

        private byte[] bsndFront = new byte[128];

        private float iCenterXFront = 0f;

        private float iCenterYFront = 0f;

        /// <summary>
        /// Origin of picMain drawings, repositioned by ResetZeroPoint.
        /// </summary>
        private float iCenterX = 0f;

        private float iCenterY = 0f;

        private bool bMoveOutOfBoundary = false;

        private PointF pCurrentSelectPoint = new PointF();

        private int iCurrentSelectPointId = 0;

        /// <summary>
        /// iLeft starts at Program.iPointCount, one past the last index, and iRight at -1, so at
        /// the start every valid index is below iLeft and above iRight.
        /// </summary>
        private int iLeft = Program.iPointCount;

        private int iRight = -1;

        private bool bFirstMove = true;

        public int iToolType = -1;

        public int iToolTypeFront = -1;

        public int iDataType = 0;

        public PointF[] pAlarmField = new PointF[Program.iPointCount];

        private PointF[] pAlarmAll = new PointF[Program.iPointCount];

        public int iFieldSelected = 0;

        public PointF[] pProtectField = new PointF[Program.iPointCount];

        public PointF[] pProtectAll = new PointF[Program.iPointCount];

        public PointF[] pProtectZone3 = new PointF[Program.iPointCount];

        public PointF[] pProtectZone3All = new PointF[Program.iPointCount];

        private PointF pStart = PointF.Empty;

        private int iNoStart = 0;

        private PointF pEnd = PointF.Empty;

        private int iNoEnd = 0;

        private PointF pPieStart = Point.Empty;

        private PointF pPieEnd = Point.Empty;

        private int iRadiusTmp = 0;

        private PointF pMoveStart = PointF.Empty;

        private PointF pMoveStartFront = PointF.Empty;

        /// <summary>
        /// Read by ResetZeroPoint; only -90, 0, 90 and 180 move the origin.
        /// </summary>
        private int iRotateAngle = 0;

        private int iRotateAngleFront = 0;

        public bool bPointsEdited = false;

        private RectangleF recSelected = new Rectangle();

        private PointF pSelRectLeft = PointF.Empty;

        private PointF[] ptsReal = new PointF[Program.iPointCount];

        private PointF[] ptsScan = new PointF[Program.iPointCount];

        private PointF[] ptsScanScreen = new PointF[Program.iPointCount];

        private PointF[] ptsScanFront = new PointF[Program.iPointCountFront];

        /// <summary>
        /// One slot longer than ptsScanFront.
        /// </summary>
        private PointF[] ptsScanScreenFront = new PointF[Program.iPointCountFront + 1];

        private byte[] bEcho = new byte[Program.iPointCount];

        private int[] iScanData = new int[Program.iPointCount];

        private Color[] cls = new Color[270];

        private Color[] clsNodes = new Color[7];

        private Color clStart = Color.Purple;

        private Color clEnd = Color.DarkRed;

        private bool bProtect1Shade = false;

        private bool bProtect2Shade = false;

        private bool bProtect3Shade = false;

        private bool bPowerON = false;

        private bool bOn = false;

        private bool bOff = false;

        private bool bAlarm = false;

        private bool bRst = false;

        private bool bNoZone = false;

        private bool bZone1 = false;

        private bool bZone2 = false;

        private bool bZone3 = false;

        private bool bZone4 = false;

        private bool bZone5 = false;

        private bool bZone6 = false;

        private bool bZone7 = false;

        private bool bZone8 = false;

        private bool bZone9 = false;

        private bool bZone10 = false;

        private bool bZone11 = false;

        private bool bZone12 = false;

        private bool bZone13 = false;

        private bool bZone14 = false;

        private bool bZone15 = false;

        private bool bZone16 = false;

        private bool bOSSDerr = false;

        private bool bCommunicating = false;

        private bool bConfig = false;

        private bool bEDMerr = false;

        private bool bSystemErr = false;

        private bool bDirty = false;

        public bool bUsbOut = false;

        public bool bOverTime = false;

        public bool bUsbOutFront = false;

        public bool bOverTimeFront = false;

        private int iShowNumber = 0;

        /// <summary>
        /// iCount, iSendCount and iTimesToBreak are zeroed by SendReSet and ExternaltDelay before
        /// each write; SampleFrequent and operateMode zero only the last two.
        /// </summary>
        private int iSendCount = 0;

        private int iTimesToBreak = 0;

        private int iCount = 0;

        private int iSendBytesCount = 8;

        private int iReceiveBytesCount = 8;

        private int frameLenth = 0;

        private int iSendCountFront = 0;

        private int iTimesToBreakFront = 0;

        private int iCountFront = 0;

        private int scanPeriod = 36;

        private int scanPeriodDlt = 10;

        private int lostFrameCount = 0;

        private int recvFrameCount = 0;

        private double frequency = 0d;

        private int scanCnt = 0;

        private RadarFrame radarFrame = new RadarFrame();

        private int iSendBytesCountFront = 8;

        private int iReceiveBytesCountFront = 8;

        private string strBackSerialPortName = "";

        private string strFrontSerialPortName = "";

        private int UpLine = 0;

        private int BottomLine = 0;

        private int LeftLine = 0;

        private int RightLine = 0;

        private int UpLineF = 0;

        private int BottomLineF = 0;

        private int LeftLineF = 0;

        private int RightLineF = 0;

        private int StandardLineX = 380;

        private int DltX = 30;

        private float RightBoundaryXF = 0f;

        private float LeftBoundaryXF = 0f;

        private float LeftCenterXF = 0f;

        private float RightCenterXF = 0f;

        private float LeftCenterXB = 0f;

        private float RightCenterXB = 0f;

        private float RightBoundaryX2F = 0f;

        private float LeftBoundaryX2F = 0f;

        private float RightBoundaryXB = 0f;

        private float LeftBoundaryXB = 0f;

        private float RightBoundaryX2B = 0f;

        private float LeftBoundaryX2B = 0f;

        private string RadarSerialPortName = "";

        private byte[] bDeviceInfo = new byte[128];

        private bool enableBackCalibrate = false;

        public int[] iADCBase = new int[8];

        public int[] iADC = new int[8];

        private bool bReadADCFinished = false;

        private int iCoordinateMode = 0;

        private int iCoordinateModeFront = 0;

        private int iScanDrawMode = 0;

        private int iScanDrawModeFront = 0;

        /// <summary>
        /// Selection list; ResetSelect clears it and puts back a single Selectedpoint.
        /// </summary>
        public ArrayList alSelected = new ArrayList();

        private ArrayList alCopied = new ArrayList();

        public ProjectSerialize ps = new ProjectSerialize();

        private ProjectSerialize psOpenFile = new ProjectSerialize();

        private ProjectSerialize psImportBoundary = new ProjectSerialize();

        /// <summary>
        /// Project data the scan view reads: its grid widths set the physical-to-screen scale, its
        /// operate mode picks the zone colours and its alFieldSets supplies the active field set.
        /// </summary>
        private ProjectSerialize psScan = new ProjectSerialize();

        private ProjectSerialize psUpdate = new ProjectSerialize();

        private double dAngel = 0d;

        private double dScale = 40d;

        private double dScaleFront = 40d;

        /// <summary>
        /// Target path that SaveToFile writes the project to.
        /// </summary>
        private string strfile = "";

        public ArrayList alEdit1 = new ArrayList();

        public ArrayList alEdit2 = new ArrayList();

        public ArrayList alEdit3 = new ArrayList();

        public ArrayList alEdit4 = new ArrayList();

        public ArrayList alEdit5 = new ArrayList();

        public ArrayList alEdit6 = new ArrayList();

        public ArrayList alEdit7 = new ArrayList();

        public ArrayList alEdit8 = new ArrayList();

        public ArrayList alEdit9 = new ArrayList();

        public ArrayList alEdit10 = new ArrayList();

        public ArrayList alEdit11 = new ArrayList();

        public ArrayList alEdit12 = new ArrayList();

        public ArrayList alEdit13 = new ArrayList();

        public ArrayList alEdit14 = new ArrayList();

        public ArrayList alEdit15 = new ArrayList();

        public ArrayList alEdit16 = new ArrayList();

        public int iCurrentStep1 = 0;

        public int iCurrentStep2 = 0;

        public int iCurrentStep3 = 0;

        public int iCurrentStep4 = 0;

        public int iCurrentStep5 = 0;

        public int iCurrentStep6 = 0;

        public int iCurrentStep7 = 0;

        public int iCurrentStep8 = 0;

        public int iCurrentStep9 = 0;

        public int iCurrentStep10 = 0;

        public int iCurrentStep11 = 0;

        public int iCurrentStep12 = 0;

        public int iCurrentStep13 = 0;

        public int iCurrentStep14 = 0;

        public int iCurrentStep15 = 0;

        public int iCurrentStep16 = 0;

        public int iCurrentFieldSet = 0;

        /// <summary>
        /// Index into psScan.alFieldSets of the field set drawn by ScanDrawAllField; -1 makes that
        /// method return without drawing anything.
        /// </summary>
        public int iCurrentMachineActiveFieldSet = 0;

        public FieldSet fsCurrent = new FieldSet();

        private int iShowAllPoints = 1;

        private bool bMovePoint = false;

        private bool bScanDraw = false;

        private bool bCommReady = false;

        /// <summary>
        /// Set to 0 by WndProc when a port-type device is removed.
        /// </summary>
        public int iCommunictionMode = 0;

        public int iCommunictionModeFront = 0;

        /// <summary>
        /// Persisted on its own to cfg.bin by Savefile and loadfromfile, separately from the
        /// project file.
        /// </summary>
        public Adminuser aduser = new Adminuser();

        private IContainer components = null;

        /// <summary>
        /// Sets the global angle resolution to 0.5 before InitializeComponent runs, then fixes the
        /// device type at 170 and copies it into ps so the project carries the same type as the
        /// form.
        /// </summary>
        public frmMain()
        {
            Program.dAngleResolution = 0.5;
            this.InitializeComponent();
            this.iDeviceType = 170;
            this.ps.iDeviceType = this.iDeviceType;
        }

        /// <summary>
        /// Lets the caller choose the device type through SetDeviceType; this constructor does not
        /// assign Program.dAngleResolution itself, and it copies the resulting iDeviceType into ps
        /// only after SetDeviceType returns.
        /// </summary>
        public frmMain(int iDvType)
        {
            this.InitializeComponent();
            this.SetDeviceType(iDvType);
            this.ps.iDeviceType = this.iDeviceType;
        }

        /// <summary>
        /// Paints the active field set's three zones as translucent polygons fanned out from the
        /// scan origin. Each zone's non-empty points are split in index order into a first and a
        /// second polygon: a point joins the first while it lies fewer than 360 indices after the
        /// previous non-empty point, and the first step of 360 or more sends that point and every
        /// later one to the second. Example: points at 0–100 and 500–540 give polygons of 101 and
        /// 41 field points, because 500 − 100 = 400.
        /// </summary>
        private void ScanDrawAllField(Graphics g)
        {
            // Any exception in here ends drawing silently, leaving whatever has already been
            // painted on g.
            try
            {
                // alZ0/alZ3 hold zone 1, alZ1/alZ4 zone 2 and alZ2/alZ5 zone 3, as first and
                // second polygon of each; every list starts with the origin, so each polygon
                // closes back through the scanner position.
                ArrayList alZ0 = new ArrayList(),
                          alZ1 = new ArrayList(),
                          alZ2 = new ArrayList(),
                          alZ3 = new ArrayList(),
                          alZ4 = new ArrayList(),
                          alZ5 = new ArrayList();
                alZ0.Add(new PointF(this.iScanCenterX, this.iScanCenterY));
                alZ1.Add(new PointF(this.iScanCenterX, this.iScanCenterY));
                alZ2.Add(new PointF(this.iScanCenterX, this.iScanCenterY));
                alZ3.Add(new PointF(this.iScanCenterX, this.iScanCenterY));
                alZ4.Add(new PointF(this.iScanCenterX, this.iScanCenterY));
                alZ5.Add(new PointF(this.iScanCenterX, this.iScanCenterY));
                // Each iBegin holds the index of the last point added to its first polygon, not
                // where that polygon began, and is -1 until one is found; each bIsArrived turns
                // true at the first large gap and stays true for the rest of the call.
                int iBegin0 = -1,
                    iBegin1 = -1,
                    iBegin2 = -1;
                bool bIsArrived0 = false,
                     bIsArrived1 = false,
                     bIsArrived2 = false;
                FieldSet fsTemp;
                if (this.iCurrentMachineActiveFieldSet != -1)
                {
                   // The cast expects a FieldSet at this index; an index outside alFieldSets or an
                   // entry of another type throws, and the catch below ends drawing.
                   fsTemp = (FieldSet)this.psScan.alFieldSets[this.iCurrentMachineActiveFieldSet];
                }
                else
                {
                    return;
                }
                // Physical-to-screen factor: with a real grid width of 200 and a screen grid width
                // of 50 this gives 200 * 100 / 50 = 400.
                double scaleR = this.psScan.iGridWidthReal * 100 / this.psScan.iGridWidth;
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    if (fsTemp.pfProtectZone1[i].IsEmpty == false)
                    {
                        if (bIsArrived0 == false)
                        {
                            if (iBegin0 == -1)
                            {
                                iBegin0 = i;
                                alZ0.Add(this.PhysicsToScreen(fsTemp.pfProtectZone1[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                            }
                            else
                            {
                                if ((i - iBegin0) < 360)
                                {
                                    iBegin0 = i;
                                    alZ0.Add(this.PhysicsToScreen(fsTemp.pfProtectZone1[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                                }
                                else
                                {
                                    // From here on, every later non-empty zone 1 point goes to
                                    // alZ3 through the else branch below, whatever its spacing.
                                    bIsArrived0 = true;
                                    alZ3.Add(this.PhysicsToScreen(fsTemp.pfProtectZone1[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                                }
                            }
                        }
                        else
                        {
                            alZ3.Add(this.PhysicsToScreen(fsTemp.pfProtectZone1[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                        }
                    }
                    if (fsTemp.pfProtectZone2[i].IsEmpty == false)
                    {
                        if (bIsArrived1 == false)
                        {
                            if (iBegin1 == -1)
                            {
                                iBegin1 = i;
                                alZ1.Add(this.PhysicsToScreen(fsTemp.pfProtectZone2[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                            }
                            else
                            {
                                if ((i - iBegin1) < 360)
                                {
                                    iBegin1 = i;
                                    alZ1.Add(
                                        this.PhysicsToScreen(fsTemp.pfProtectZone2[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                                }
                                else
                                {
                                    bIsArrived1 = true;
                                    alZ4.Add(this.PhysicsToScreen(fsTemp.pfProtectZone2[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                                }
                            }
                        }
                        else
                        {
                            alZ4.Add(this.PhysicsToScreen(fsTemp.pfProtectZone2[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                        }
                    }
                    if (fsTemp.pfProtectZone3[i].IsEmpty == false)
                    {
                        if (bIsArrived2 == false)
                        {
                            if (iBegin2 == -1)
                            {
                                iBegin2 = i;
                                alZ2.Add(this.PhysicsToScreen(fsTemp.pfProtectZone3[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                            }
                            else
                            {
                                if ((i - iBegin2) < 360)
                                {
                                    iBegin2 = i;
                                    alZ2.Add(
                                        this.PhysicsToScreen(fsTemp.pfProtectZone3[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                                }
                                else
                                {
                                    bIsArrived2 = true;
                                    alZ5.Add(this.PhysicsToScreen(fsTemp.pfProtectZone3[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                                }
                            }
                        }
                        else
                        {
                            alZ5.Add(
                                this.PhysicsToScreen(fsTemp.pfProtectZone3[i], scaleR, this.iScanCenterX, this.iScanCenterY));
                        }
                    }
                }
                // ArrayList holds boxed PointF values, so each list is copied into a typed array
                // for the Graphics calls.
                int iCountZ0 = alZ0.Count;
                int iCountZ1 = alZ1.Count;
                int iCountZ2 = alZ2.Count;
                int iCountZ3 = alZ3.Count;
                int iCountZ4 = alZ4.Count;
                int iCountZ5 = alZ5.Count;
                PointF[] ptsZ0 = new PointF[iCountZ0];
                PointF[] ptsZ1 = new PointF[iCountZ1];
                PointF[] ptsZ2 = new PointF[iCountZ2];
                PointF[] ptsZ3 = new PointF[iCountZ3];
                PointF[] ptsZ4 = new PointF[iCountZ4];
                PointF[] ptsZ5 = new PointF[iCountZ5];
                for (int j = 0; j < iCountZ0; j++)
                {
                    ptsZ0[j] = (PointF)alZ0[j];
                }
                for (int j = 0; j < iCountZ3; j++)
                {
                    ptsZ3[j] = (PointF)alZ3[j];
                }
                for (int j = 0; j < iCountZ1; j++)
                {
                    ptsZ1[j] = (PointF)alZ1[j];
                }
                for (int j = 0; j < iCountZ4; j++)
                {
                    ptsZ4[j] = (PointF)alZ4[j];
                }
                for (int j = 0; j < iCountZ2; j++)
                {
                    ptsZ2[j] = (PointF)alZ2[j];
                }
                for (int j = 0; j < iCountZ5; j++)
                {
                    ptsZ5[j] = (PointF)alZ5[j];
                }
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Zone 3 is drawn only when the operate mode is above 1: yellow for mode 2 and
                // dark red for any higher mode. A count above 1 means at least one field point
                // besides the origin.
                if ((iCountZ2 > 1) && (this.psScan.iOperateMode > 1))
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZ2);
                    SolidBrush brush;
                    Color colorFill;
                    if (this.psScan.iOperateMode == 2)
                    {
                        colorFill = Color.FromArgb(0x80, Color.Yellow);
                        brush = new SolidBrush(colorFill);
                    }
                    else
                    {
                        colorFill = Color.FromArgb(0x80, Color.DarkRed);
                        brush = new SolidBrush(colorFill);
                    }
                    g.FillPolygon(brush, ptsZ2);
                    brush.Dispose();
                }
                if ((iCountZ5 > 1) && (this.psScan.iOperateMode > 1))
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZ5);
                    SolidBrush brush;
                    Color colorFill;
                    if (this.psScan.iOperateMode == 2)
                    {
                        colorFill = Color.FromArgb(0x80, Color.Yellow);
                        brush = new SolidBrush(colorFill);
                    }
                    else
                    {
                        colorFill = Color.FromArgb(0x80, Color.DarkRed);
                        brush = new SolidBrush(colorFill);
                    }
                    g.FillPolygon(brush, ptsZ5);
                    brush.Dispose();
                }
                // Zone 2 is drawn whenever it has points: orange in modes 0 and 2, dark red
                // otherwise. It is painted after zone 3 and before zone 1, so where zones overlap
                // zone 1 ends up on top.
                if (iCountZ1 > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZ1);
                    SolidBrush brush;
                    Color colorFill;
                    if ((this.psScan.iOperateMode == 0) || (this.psScan.iOperateMode == 2))
                    {
                        colorFill = Color.FromArgb(0x80, Color.DarkOrange);
                        brush = new SolidBrush(colorFill);
                    }
                    else
                    {
                        colorFill = Color.FromArgb(0x80, Color.DarkRed);
                        brush = new SolidBrush(colorFill);
                    }
                    g.FillPolygon(brush, ptsZ1);
                    brush.Dispose();
                }
                if (iCountZ4 > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZ4);
                    SolidBrush brush;
                    Color colorFill;
                    if ((this.psScan.iOperateMode == 0) || (this.psScan.iOperateMode == 2))
                    {
                        colorFill = Color.FromArgb(0x80, Color.DarkOrange);
                        brush = new SolidBrush(colorFill);
                    }
                    else
                    {
                        colorFill = Color.FromArgb(0x80, Color.DarkRed);
                        brush = new SolidBrush(colorFill);
                    }
                    g.FillPolygon(brush, ptsZ4);
                    brush.Dispose();
                }
                // Zone 1 is always dark red and is painted last. Alpha 0x80 is 128 of 255, about
                // half opacity, so the zones beneath stay visible through it.
                if (iCountZ0 > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZ0);
                    SolidBrush brush;
                    Color colorFill = Color.FromArgb(0x80, Color.DarkRed);
                    brush = new SolidBrush(colorFill);
                    g.FillPolygon(brush, ptsZ0);
                    brush.Dispose();
                }
                if (iCountZ3 > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZ3);
                    SolidBrush brush;
                    Color colorFill = Color.FromArgb(0x80, Color.DarkRed);
                    brush = new SolidBrush(colorFill);
                    g.FillPolygon(brush, ptsZ3);
                    brush.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Outlines the current scan as one cyan polygon: each ptsReal entry is converted with
        /// PhysicsToScreen using the same scale and origin as ScanDrawAllField, screen points that
        /// come out empty are dropped, and the origin is put first so the outline closes through
        /// the scanner.
        /// </summary>
        private void ScanDrawRealdata(PointF[] pts, Graphics g)
        {
            try
            {
                double scaleR = this.psScan.iGridWidthReal * 100 / this.psScan.iGridWidth;
                PointF[] ptsScreen = new PointF[Program.iPointCount];
                ArrayList alScreen = new ArrayList();

                alScreen.Add(new PointF(this.iScanCenterX, this.iScanCenterY));

                for (int i = 0; i < Program.iPointCount; i++)
                {
                    ptsScreen[i] = this.PhysicsToScreen(this.ptsReal[i], scaleR, this.iScanCenterX, this.iScanCenterY);
                    if (ptsScreen[i].IsEmpty != true)
                        alScreen.Add(ptsScreen[i]);
                }
                int iScreenCount = alScreen.Count;
                // With only the origin left there is no outline, so it returns without drawing on
                // g.
                if (iScreenCount < 2) return;
                ptsScreen = new PointF[iScreenCount];
                for (int j = 0; j < iScreenCount; j++)
                {
                    ptsScreen[j] = (PointF)alScreen[j];
                }
                g.DrawPolygon(Pens.Cyan, ptsScreen);
            }
            catch (Exception)
            {
                // Any failure while converting or drawing is reported to the user in a message
                // box.
                MessageBox.Show("选择点绘制错误！");
            }
        }

        /// <summary>
        /// Serializes the whole ps object with BinaryFormatter to strfile, replacing any existing
        /// file, and then marks the project saved; an empty argument makes it do nothing. There is
        /// no try block, so I/O and serialization exceptions reach the caller and leave bSaved
        /// unchanged.
        /// </summary>
        private void SaveToFile(string strf)
        {
            if (strf != "")
            {
                FileStream stream = new FileStream(this.strfile, FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, this.ps);
                stream.Close();
                this.bSaved = true;
            }
        }

        /// <summary>
        /// Replaces any existing selection with exactly one Selectedpoint carrying the given id and
        /// position.
        /// </summary>
        public void ResetSelect(int id, PointF pSel)
        {
            this.alSelected.Clear();
            Selectedpoint selectedpoint = new Selectedpoint();
            selectedpoint.id = id;
            selectedpoint.p = pSel;
            this.alSelected.Add(selectedpoint);
        }
        /// <summary>
        /// Managed mirror of the common header of a Windows device-broadcast message; sequential
        /// layout lets Marshal.PtrToStructure copy the three 32-bit fields in declared order from
        /// the message's LParam. Only dbch_devicetype is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_HDR
        {
            public uint dbch_size;
            public uint dbch_devicetype;
            public uint dbch_reserved;
        }
        /// <summary>
        /// Watches Windows device-change notifications. When a device whose header reports the port
        /// type is removed, it sets the communication mode to 0, flags bUsbOut, closes serialPort1
        /// if it is open, resets the tools and tells the user. The arrival of a device changes
        /// nothing. Every message, handled or not, still goes on to base.WndProc so normal form
        /// processing continues.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICE_CHANGE) // 设备发生了更改
            {
                DEV_BROADCAST_HDR dvInfo;
                switch (m.WParam.ToInt32())
                {
                    case DBT_DEVICE_REMOVE_COMPLETE: // 设备已删除
                        dvInfo = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));
                        // Removal of devices of any other type is ignored.
                        if (dvInfo.dbch_devicetype == DBT_DEVTYP_PORT)
                        {
                            this.iCommunictionMode = 0;
                            bUsbOut = true;
                            // The port is closed before InitTools runs and before the message box
                            // blocks the UI thread.
                            if (serialPort1.IsOpen)
                                serialPort1.Close();

                            InitTools();
                            MessageBox.Show("设备通讯插头被拔出！");
                        }
                        else
                        {
                           
                        }
                        break; 
                    case DBT_DEVICEARRIVAL: // 设备已插入
                        dvInfo = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));
                        if (dvInfo.dbch_devicetype == DBT_DEVTYP_PORT)
                        {
                          
                        }
                        break;
                }
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Sends command 0xa2 as an 8-byte frame: header 0xaa, the command byte, bytes 2–5 zero,
        /// then the two bytes from ps.DoCheckSum, with checksum byte 1 at offset 6 and byte 0 at
        /// offset 7. It zeroes all three send counters first and returns false if any step throws,
        /// for example when writing to a closed serialPort1.
        /// </summary>
        private bool SendReSet()
        {
            try
            {
                this.iCount = 0;
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa2;
                // Byte 2 stays 0 from array initialization; byte 3 is set to 0 explicitly and
                // bytes 4–5 remain 0.
                bCommand[3] = 0x00;
                bCommand.CopyTo(this.bsnd, 0);
                bCheckSum = this.ps.DoCheckSum(bCommand);
                this.bsnd[6] = bCheckSum[1];
                this.bsnd[7] = bCheckSum[0];
                // Both buffers are emptied just before the write, so leftover received bytes are
                // not taken as the reply to this command and no pending output goes out ahead of
                // it.
                this.serialPort1.DiscardInBuffer();
                this.serialPort1.DiscardOutBuffer();
                this.serialPort1.Write(this.bsnd, 0, 8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same frame layout, checksum order and counter reset as SendReSet, with command byte
        /// 0xa3; any exception yields false.
        /// </summary>
        private bool ExternaltDelay()
        {
            try
            {
                this.iCount = 0;
                this.iSendCount = 0;
                this.iTimesToBreak = 0;

                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa3;
                bCommand[3] = 0x00;
                bCommand.CopyTo(this.bsnd, 0);
                bCheckSum = this.ps.DoCheckSum(bCommand);
                this.bsnd[6] = bCheckSum[1];
                this.bsnd[7] = bCheckSum[0];
                this.serialPort1.DiscardInBuffer();
                this.serialPort1.DiscardOutBuffer();
                this.serialPort1.Write(this.bsnd, 0, 8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends command 0xa1 with ps.resolution.iScanTtimes in byte 2. Convert.ToByte throws for
        /// values outside 0–255, and the catch turns that into a false return before anything is
        /// written. Checksum byte 0 goes to offset 6 and byte 1 to offset 7, and iCount is left
        /// unchanged.
        /// </summary>
        private bool SampleFrequent()
        {
            try
            {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;

                byte[] bCheckSum = new byte[2];
                byte[] bCommand = new byte[6];
                bCommand[0] = 0xaa;
                bCommand[1] = 0xa1;
                bCommand[2] = Convert.ToByte(this.ps.resolution.iScanTtimes);
                bCommand[3] = 0x00;
                bCommand.CopyTo(this.bsnd, 0);
                bCheckSum = this.ps.DoCheckSum(bCommand);
                this.bsnd[6] = bCheckSum[0];
                this.bsnd[7] = bCheckSum[1];
                this.serialPort1.DiscardInBuffer();
                this.serialPort1.DiscardOutBuffer();
                this.serialPort1.Write(this.bsnd, 0, 8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Sends command 0x44 carrying the operate mode shifted by two modulo 4: modes 0, 1, 2 and
        /// 3 go out as 2, 3, 0 and 1. Checksum byte 0 goes to offset 6 and byte 1 to offset 7.
        /// There is no try block, so port errors reach the caller; a mode such as -3 gives a
        /// remainder of -1, and Convert.ToByte throws.
        /// </summary>
        private void operateMode()
        {
            this.iSendCount = 0;
            this.iTimesToBreak = 0;
            byte[] bCheckSum = new byte[2];
            byte[] bCommand = new byte[6];
            bCommand[0] = 0xaa;
            bCommand[1] = 0x44;
            bCommand[2] = Convert.ToByte((this.ps.iOperateMode + 2) % 4);

            bCommand.CopyTo(this.bsnd, 0);
            bCheckSum = this.ps.DoCheckSum(bCommand);
            this.bsnd[6] = bCheckSum[0];
            this.bsnd[7] = bCheckSum[1];
            this.serialPort1.DiscardInBuffer();
            this.serialPort1.DiscardOutBuffer();
            this.serialPort1.Write(this.bsnd, 0, 8);
        }

        /// <summary>
        /// Writes aduser to cfg.bin in the application folder with BinaryFormatter, replacing the
        /// file; loadfromfile reads the same file back. On any failure it shows an error box and
        /// returns false.
        /// </summary>
        public bool Savefile()
        {
            try
            {
                FileStream stream = new FileStream(Application.StartupPath + @"\cfg.bin", FileMode.Create,
                                                   FileAccess.Write, FileShare.None);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, this.aduser);
                stream.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("数据保存错误！");
                return false;
            }
        }

        /// <summary>
        /// Restores aduser from cfg.bin. A zero-length file counts as success and leaves the
        /// current aduser untouched; a missing or unreadable file, or content that does not
        /// deserialize to Adminuser, shows an error and returns false. The using block disposes the
        /// stream even when deserialization throws.
        /// </summary>
        public bool loadfromfile()
        {
            try
            {
                using (FileStream stream = new FileStream(Application.StartupPath + @"\cfg.bin", FileMode.Open, FileAccess.Read,
                                                   FileShare.Read))
                {
                    if (stream.Length > 0L)
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        this.aduser = (Adminuser)formatter.Deserialize(stream);
                    }
                    stream.Close();
                }
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("数据读取错误！");
                return false;
            }
        }

        /// <summary>
        /// Places the picMain drawing origin iCenterX/iCenterY 200 pixels inside the edge selected
        /// by iRotateAngle: right edge for -90, left for 90, top for 180 and bottom for 0, centred
        /// on the other axis. Other angles leave the origin unchanged. Example: an 800×600 box at
        /// angle 0 gives (400, 400); halves use integer division, so a width of 801 also gives 400.
        /// </summary>
        private void ResetZeroPoint()
        {
            switch (this.iRotateAngle)
            {
                case -90:
                    this.iCenterX = this.picMain.Width - 200;
                    this.iCenterY = this.picMain.Height / 2;
                    break;

                case 90:
                    this.iCenterX = 200f;
                    this.iCenterY = this.picMain.Height / 2;
                    break;

                case 180:
                    this.iCenterX = this.picMain.Width / 2;
                    this.iCenterY = 200f;
                    break;

                case 0:
                    this.iCenterX = this.picMain.Width / 2;
                    this.iCenterY = this.picMain.Height - 200;
                    break;
            }
        }

        /// <summary>
        /// Same placement rule as ResetZeroPoint, applied to picMainFront with iRotateAngleFront
        /// and writing iCenterXFront/iCenterYFront.
        /// </summary>
        private void ResetZeroPointFront()
        {
            switch (this.iRotateAngleFront)
            {
                case -90:
                    this.iCenterXFront = this.picMainFront.Width - 200;
                    this.iCenterYFront = this.picMainFront.Height / 2;
                    break;

                case 90:
                    this.iCenterXFront = 200f;
                    this.iCenterYFront = this.picMainFront.Height / 2;
                    break;

                case 180:
                    this.iCenterXFront = this.picMainFront.Width / 2;
                    this.iCenterYFront = 200f;
                    break;

                case 0:
                    this.iCenterXFront = this.picMainFront.Width / 2;
                    this.iCenterYFront = this.picMainFront.Height - 200;
                    break;
            }
        }
    }
}
