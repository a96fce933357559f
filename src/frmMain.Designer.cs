namespace LaserProtect
{
    partial class frmMain
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("后置串口参数配置");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("后置串口", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("前置USB");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("激光雷达", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3});
            this.mnuSystem = new System.Windows.Forms.MenuStrip();
            this.tsmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.startPopWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.changeDeviceType = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTreeView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.tsnmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tspSystem = new System.Windows.Forms.ToolStrip();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbInfor = new System.Windows.Forms.ToolStripButton();
            this.tsbTreeview = new System.Windows.Forms.ToolStripButton();
            this.tsbStatus = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton2 = new System.Windows.Forms.ToolStripSeparator();
            this.panelDevice = new System.Windows.Forms.Panel();
            this.pictDevice = new System.Windows.Forms.PictureBox();
            this.gbDeviceName = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.rbOperateMode2 = new System.Windows.Forms.RadioButton();
            this.rbOperateMode3 = new System.Windows.Forms.RadioButton();
            this.rbOperateMode4 = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statusSystem = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabParaConfig = new System.Windows.Forms.TabPage();
            this.gpLidarPara = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbBaud = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbResolution = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbHZ = new System.Windows.Forms.ComboBox();
            this.btReadRidarPara = new System.Windows.Forms.Button();
            this.btWriteLidarPara = new System.Windows.Forms.Button();
            this.gpDeviceInfor = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSerialNumber = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbFirmwareVersion = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbRadarVersion = new System.Windows.Forms.TextBox();
            this.btReadDeviceInfor = new System.Windows.Forms.Button();
            this.tabDataRead = new System.Windows.Forms.TabPage();
            this.tsTool = new System.Windows.Forms.ToolStrip();
            this.tsbConnect = new System.Windows.Forms.ToolStripButton();
            this.tsbDisconnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tspScanContour = new System.Windows.Forms.ToolStripButton();
            this.tspScanContourAndEcho = new System.Windows.Forms.ToolStripButton();
            this.tsbScanProfileLoop = new System.Windows.Forms.ToolStripButton();
            this.tsbScanProfileEchoLoop = new System.Windows.Forms.ToolStripButton();
            this.tspClearScan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCoordinateMode = new System.Windows.Forms.ToolStripButton();
            this.tsbScanDrawMode = new System.Windows.Forms.ToolStripButton();
            this.tsbShowAll = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbMove = new System.Windows.Forms.ToolStripButton();
            this.tsbSelect = new System.Windows.Forms.ToolStripButton();
            this.tsbSetting = new System.Windows.Forms.ToolStripButton();
            this.tsbAngleLeft = new System.Windows.Forms.ToolStripButton();
            this.tsbAngleRight = new System.Windows.Forms.ToolStripButton();
            this.tscbPrecisionVersion = new System.Windows.Forms.ToolStripComboBox();
            this.panelDraw = new System.Windows.Forms.Panel();
            this.btUp = new System.Windows.Forms.Button();
            this.btDown = new System.Windows.Forms.Button();
            this.btLeft = new System.Windows.Forms.Button();
            this.btRight = new System.Windows.Forms.Button();
            this.picMain = new System.Windows.Forms.PictureBox();
            this.stpDraw = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbStartAngle = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbEndAngle = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bnAngleLeft = new System.Windows.Forms.Button();
            this.bnAngleRight = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.tbRecvFramesCount = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbLostFramesCount = new System.Windows.Forms.TextBox();
            this.lbTime = new System.Windows.Forms.Label();
            this.lbFrequency = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tsToolFront = new System.Windows.Forms.ToolStrip();
            this.tsbConnectFront = new System.Windows.Forms.ToolStripButton();
            this.tsbDisconnectFront = new System.Windows.Forms.ToolStripButton();
            this.tspScanContourFront = new System.Windows.Forms.ToolStripButton();
            this.tspClearScanFront = new System.Windows.Forms.ToolStripButton();
            this.tsbCoordinateModeFront = new System.Windows.Forms.ToolStripButton();
            this.tsbScanDrawModeFront = new System.Windows.Forms.ToolStripButton();
            this.tsbShowAllFront = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomInFront = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOutFront = new System.Windows.Forms.ToolStripButton();
            this.tsbMoveFront = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectFront = new System.Windows.Forms.ToolStripButton();
            this.tsbSettingFront = new System.Windows.Forms.ToolStripButton();
            this.tsbReadAngle = new System.Windows.Forms.ToolStripButton();
            this.tsbRecoverDefaultAngle = new System.Windows.Forms.ToolStripButton();
            this.tsbClear94 = new System.Windows.Forms.ToolStripButton();
            this.tsbAngleLeftFront = new System.Windows.Forms.ToolStripButton();
            this.tsbAngleRightFront = new System.Windows.Forms.ToolStripButton();
            this.btUpFront = new System.Windows.Forms.Button();
            this.btDownFront = new System.Windows.Forms.Button();
            this.btLeftFront = new System.Windows.Forms.Button();
            this.btRightFront = new System.Windows.Forms.Button();
            this.picMainFront = new System.Windows.Forms.PictureBox();
            this.tsslStatusFront = new System.Windows.Forms.StatusStrip();
            this.tsslCoordinatesFront = new System.Windows.Forms.ToolStripStatusLabel();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort2 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort3 = new System.IO.Ports.SerialPort(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.iMagineListLines = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mnuSystem.SuspendLayout();
            this.tspSystem.SuspendLayout();
            this.panelDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDevice)).BeginInit();
            this.gbDeviceName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.statusSystem.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabParaConfig.SuspendLayout();
            this.gpLidarPara.SuspendLayout();
            this.gpDeviceInfor.SuspendLayout();
            this.tabDataRead.SuspendLayout();
            this.tsTool.SuspendLayout();
            this.panelDraw.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).BeginInit();
            this.stpDraw.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tsToolFront.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMainFront)).BeginInit();
            this.tsslStatusFront.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuSystem
            // 
            this.mnuSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFile,
            this.tsmDevice,
            this.tsmView,
            this.tsnmHelp});
            this.mnuSystem.Location = new System.Drawing.Point(0, 0);
            this.mnuSystem.Name = "mnuSystem";
            this.mnuSystem.Size = new System.Drawing.Size(1000, 25);
            this.mnuSystem.TabIndex = 0;
            this.mnuSystem.Text = "menuStrip1";
            // 
            // tsmFile
            // 
            this.tsmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNew,
            this.tsmOpen,
            this.toolStripSeparator1,
            this.tsmImport,
            this.tsmExport,
            this.toolStripSeparator2,
            this.tsmPreview,
            this.toolStripSeparator8,
            this.退出ToolStripMenuItem});
            this.tsmFile.Name = "tsmFile";
            this.tsmFile.Size = new System.Drawing.Size(44, 21);
            this.tsmFile.Text = "文件";
            // 
            // tsmNew
            // 
            this.tsmNew.Name = "tsmNew";
            this.tsmNew.Size = new System.Drawing.Size(124, 22);
            this.tsmNew.Text = "新建";
            this.tsmNew.Click += new System.EventHandler(this.tsmNew_Click);
            // 
            // tsmOpen
            // 
            this.tsmOpen.Name = "tsmOpen";
            this.tsmOpen.Size = new System.Drawing.Size(124, 22);
            this.tsmOpen.Text = "打开";
            this.tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // tsmImport
            // 
            this.tsmImport.Name = "tsmImport";
            this.tsmImport.Size = new System.Drawing.Size(124, 22);
            this.tsmImport.Text = "导入";
            this.tsmImport.Click += new System.EventHandler(this.tsmImport_Click);
            // 
            // tsmExport
            // 
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Size = new System.Drawing.Size(124, 22);
            this.tsmExport.Text = "导出";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(121, 6);
            // 
            // tsmPreview
            // 
            this.tsmPreview.Name = "tsmPreview";
            this.tsmPreview.Size = new System.Drawing.Size(124, 22);
            this.tsmPreview.Text = "打印预览";
            this.tsmPreview.Click += new System.EventHandler(this.tsmPreview_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(121, 6);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // tsmDevice
            // 
            this.tsmDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startPopWindow,
            this.changeDeviceType});
            this.tsmDevice.Name = "tsmDevice";
            this.tsmDevice.Size = new System.Drawing.Size(44, 21);
            this.tsmDevice.Text = "设备";
            // 
            // startPopWindow
            // 
            this.startPopWindow.Name = "startPopWindow";
            this.startPopWindow.Size = new System.Drawing.Size(148, 22);
            this.startPopWindow.Text = "启动弹出窗口";
            // 
            // changeDeviceType
            // 
            this.changeDeviceType.Name = "changeDeviceType";
            this.changeDeviceType.Size = new System.Drawing.Size(148, 22);
            this.changeDeviceType.Text = "更改设备类型";
            this.changeDeviceType.Click += new System.EventHandler(this.changeDeviceType_Click);
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmInformation,
            this.tsmTreeView,
            this.tsmStatus});
            this.tsmView.Name = "tsmView";
            this.tsmView.Size = new System.Drawing.Size(44, 21);
            this.tsmView.Text = "视图";
            // 
            // tsmInformation
            // 
            this.tsmInformation.Checked = true;
            this.tsmInformation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmInformation.Name = "tsmInformation";
            this.tsmInformation.Size = new System.Drawing.Size(124, 22);
            this.tsmInformation.Text = "设备信息";
            this.tsmInformation.Click += new System.EventHandler(this.tsmInformation_Click);
            // 
            // tsmTreeView
            // 
            this.tsmTreeView.Checked = true;
            this.tsmTreeView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmTreeView.Name = "tsmTreeView";
            this.tsmTreeView.Size = new System.Drawing.Size(124, 22);
            this.tsmTreeView.Text = "导航树";
            this.tsmTreeView.Click += new System.EventHandler(this.tsmTreeView_Click);
            // 
            // tsmStatus
            // 
            this.tsmStatus.Checked = true;
            this.tsmStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmStatus.Name = "tsmStatus";
            this.tsmStatus.Size = new System.Drawing.Size(124, 22);
            this.tsmStatus.Text = "状态栏";
            this.tsmStatus.Click += new System.EventHandler(this.tsmStatus_Click);
            // 
            // tsnmHelp
            // 
            this.tsnmHelp.Name = "tsnmHelp";
            this.tsnmHelp.Size = new System.Drawing.Size(44, 21);
            this.tsnmHelp.Text = "帮助";
            // 
            // tspSystem
            // 
            this.tspSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbClose,
            this.toolStripSplitButton1,
            this.tsbInfor,
            this.tsbTreeview,
            this.tsbStatus,
            this.toolStripSplitButton2});
            this.tspSystem.Location = new System.Drawing.Point(0, 25);
            this.tspSystem.Name = "tspSystem";
            this.tspSystem.Size = new System.Drawing.Size(1000, 25);
            this.tspSystem.TabIndex = 1;
            this.tspSystem.Text = "toolStrip1";
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Size = new System.Drawing.Size(36, 22);
            this.tsbClose.Text = "退出";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbInfor
            // 
            this.tsbInfor.Checked = true;
            this.tsbInfor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbInfor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbInfor.Name = "tsbInfor";
            this.tsbInfor.Size = new System.Drawing.Size(60, 22);
            this.tsbInfor.Text = "设备信息";
            this.tsbInfor.Click += new System.EventHandler(this.tsbInfor_Click);
            // 
            // tsbTreeview
            // 
            this.tsbTreeview.Checked = true;
            this.tsbTreeview.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbTreeview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTreeview.Name = "tsbTreeview";
            this.tsbTreeview.Size = new System.Drawing.Size(48, 22);
            this.tsbTreeview.Text = "导航树";
            this.tsbTreeview.Click += new System.EventHandler(this.tsbTreeview_Click);
            // 
            // tsbStatus
            // 
            this.tsbStatus.Checked = true;
            this.tsbStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbStatus.Name = "tsbStatus";
            this.tsbStatus.Size = new System.Drawing.Size(48, 22);
            this.tsbStatus.Text = "状态栏";
            this.tsbStatus.Click += new System.EventHandler(this.tsbStatus_Click);
            // 
            // toolStripSplitButton2
            // 
            this.toolStripSplitButton2.Name = "toolStripSplitButton2";
            this.toolStripSplitButton2.Size = new System.Drawing.Size(6, 25);
            // 
            // panelDevice
            // 
            this.panelDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDevice.Controls.Add(this.pictureBox1);
            this.panelDevice.Controls.Add(this.rbOperateMode4);
            this.panelDevice.Controls.Add(this.rbOperateMode3);
            this.panelDevice.Controls.Add(this.rbOperateMode2);
            this.panelDevice.Controls.Add(this.gbDeviceName);
            this.panelDevice.Controls.Add(this.pictDevice);
            this.panelDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDevice.Location = new System.Drawing.Point(0, 50);
            this.panelDevice.Name = "panelDevice";
            this.panelDevice.Size = new System.Drawing.Size(1000, 84);
            this.panelDevice.TabIndex = 2;
            // 
            // pictDevice
            // 
            this.pictDevice.Location = new System.Drawing.Point(6, 6);
            this.pictDevice.Name = "pictDevice";
            this.pictDevice.Size = new System.Drawing.Size(70, 70);
            this.pictDevice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictDevice.TabIndex = 0;
            this.pictDevice.TabStop = false;
            // 
            // gbDeviceName
            // 
            this.gbDeviceName.Controls.Add(this.label15);
            this.gbDeviceName.Controls.Add(this.label7);
            this.gbDeviceName.Controls.Add(this.label6);
            this.gbDeviceName.Location = new System.Drawing.Point(84, 1);
            this.gbDeviceName.Name = "gbDeviceName";
            this.gbDeviceName.Size = new System.Drawing.Size(560, 78);
            this.gbDeviceName.TabIndex = 1;
            this.gbDeviceName.TabStop = false;
            this.gbDeviceName.Text = "当前设备";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "设备名称：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "当前设备类型：";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 56);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(89, 12);
            this.label15.TabIndex = 2;
            this.label15.Text = "当前设备描述：";
            // 
            // rbOperateMode2
            // 
            this.rbOperateMode2.AutoCheck = false;
            this.rbOperateMode2.AutoSize = true;
            this.rbOperateMode2.Location = new System.Drawing.Point(660, 10);
            this.rbOperateMode2.Name = "rbOperateMode2";
            this.rbOperateMode2.Size = new System.Drawing.Size(77, 16);
            this.rbOperateMode2.TabIndex = 2;
            this.rbOperateMode2.Text = "工作模式2";
            this.rbOperateMode2.UseVisualStyleBackColor = true;
            this.rbOperateMode2.Click += new System.EventHandler(this.rbOperateMode2_Click);
            // 
            // rbOperateMode3
            // 
            this.rbOperateMode3.AutoCheck = false;
            this.rbOperateMode3.AutoSize = true;
            this.rbOperateMode3.Location = new System.Drawing.Point(660, 32);
            this.rbOperateMode3.Name = "rbOperateMode3";
            this.rbOperateMode3.Size = new System.Drawing.Size(77, 16);
            this.rbOperateMode3.TabIndex = 3;
            this.rbOperateMode3.Text = "工作模式3";
            this.rbOperateMode3.UseVisualStyleBackColor = true;
            this.rbOperateMode3.Click += new System.EventHandler(this.rbOperateMode3_Click);
            // 
            // rbOperateMode4
            // 
            this.rbOperateMode4.AutoCheck = false;
            this.rbOperateMode4.AutoSize = true;
            this.rbOperateMode4.Location = new System.Drawing.Point(660, 54);
            this.rbOperateMode4.Name = "rbOperateMode4";
            this.rbOperateMode4.Size = new System.Drawing.Size(77, 16);
            this.rbOperateMode4.TabIndex = 4;
            this.rbOperateMode4.Text = "工作模式4";
            this.rbOperateMode4.UseVisualStyleBackColor = true;
            this.rbOperateMode4.Click += new System.EventHandler(this.rbOperateMode4_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(866, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(120, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // statusSystem
            // 
            this.statusSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.tslConnection});
            this.statusSystem.Location = new System.Drawing.Point(0, 678);
            this.statusSystem.Name = "statusSystem";
            this.statusSystem.Size = new System.Drawing.Size(1000, 22);
            this.statusSystem.TabIndex = 4;
            this.statusSystem.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(68, 17);
            this.toolStripStatusLabel1.Text = "连接状态：";
            // 
            // tslConnection
            // 
            this.tslConnection.Name = "tslConnection";
            this.tslConnection.Size = new System.Drawing.Size(68, 17);
            this.tslConnection.Text = "设备离线！";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 134);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 544);
            this.splitContainer1.SplitterDistance = 180;
            this.splitContainer1.TabIndex = 3;
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageList1;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            treeNode1.Name = "nodeParaConfig";
            treeNode1.Text = "后置串口参数配置";
            treeNode2.Name = "nodeBack";
            treeNode2.Text = "后置串口";
            treeNode3.Name = "nodeFront";
            treeNode3.Text = "前置USB";
            treeNode4.Name = "nodeRoot";
            treeNode4.Text = "激光雷达";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4});
            this.treeView.Size = new System.Drawing.Size(180, 544);
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabParaConfig);
            this.tabControl1.Controls.Add(this.tabDataRead);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(816, 544);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tabParaConfig
            // 
            this.tabParaConfig.Controls.Add(this.gpDeviceInfor);
            this.tabParaConfig.Controls.Add(this.gpLidarPara);
            this.tabParaConfig.Location = new System.Drawing.Point(4, 22);
            this.tabParaConfig.Name = "tabParaConfig";
            this.tabParaConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabParaConfig.Size = new System.Drawing.Size(808, 518);
            this.tabParaConfig.TabIndex = 0;
            this.tabParaConfig.Text = "后置串口参数配置";
            this.tabParaConfig.UseVisualStyleBackColor = true;
            // 
            // gpLidarPara
            // 
            this.gpLidarPara.Controls.Add(this.btWriteLidarPara);
            this.gpLidarPara.Controls.Add(this.btReadRidarPara);
            this.gpLidarPara.Controls.Add(this.cmbHZ);
            this.gpLidarPara.Controls.Add(this.label8);
            this.gpLidarPara.Controls.Add(this.cmbResolution);
            this.gpLidarPara.Controls.Add(this.label2);
            this.gpLidarPara.Controls.Add(this.cmbBaud);
            this.gpLidarPara.Controls.Add(this.label1);
            this.gpLidarPara.Location = new System.Drawing.Point(20, 20);
            this.gpLidarPara.Name = "gpLidarPara";
            this.gpLidarPara.Size = new System.Drawing.Size(360, 200);
            this.gpLidarPara.TabIndex = 0;
            this.gpLidarPara.TabStop = false;
            this.gpLidarPara.Text = "激光雷达参数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "波特率：";
            // 
            // cmbBaud
            // 
            this.cmbBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaud.FormattingEnabled = true;
            this.cmbBaud.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "56000",
            "57600",
            "115200"});
            this.cmbBaud.Location = new System.Drawing.Point(120, 30);
            this.cmbBaud.Name = "cmbBaud";
            this.cmbBaud.Size = new System.Drawing.Size(200, 20);
            this.cmbBaud.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "角度分辨率：";
            // 
            // cmbResolution
            // 
            this.cmbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolution.FormattingEnabled = true;
            this.cmbResolution.Items.AddRange(new object[] {
            "0.5°",
            "1.0°",
            "2.0°"});
            this.cmbResolution.Location = new System.Drawing.Point(120, 66);
            this.cmbResolution.Name = "cmbResolution";
            this.cmbResolution.Size = new System.Drawing.Size(200, 20);
            this.cmbResolution.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(24, 106);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "扫描频率：";
            // 
            // cmbHZ
            // 
            this.cmbHZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHZ.FormattingEnabled = true;
            this.cmbHZ.Items.AddRange(new object[] {
            "15Hz",
            "16Hz",
            "17Hz",
            "18Hz",
            "19Hz",
            "20Hz",
            "21Hz",
            "22Hz",
            "23Hz",
            "24Hz",
            "25Hz",
            "26Hz",
            "27Hz",
            "28Hz",
            "29Hz",
            "30Hz"});
            this.cmbHZ.Location = new System.Drawing.Point(120, 102);
            this.cmbHZ.Name = "cmbHZ";
            this.cmbHZ.Size = new System.Drawing.Size(200, 20);
            this.cmbHZ.TabIndex = 5;
            // 
            // btReadRidarPara
            // 
            this.btReadRidarPara.Location = new System.Drawing.Point(60, 148);
            this.btReadRidarPara.Name = "btReadRidarPara";
            this.btReadRidarPara.Size = new System.Drawing.Size(100, 30);
            this.btReadRidarPara.TabIndex = 6;
            this.btReadRidarPara.Text = "读取参数";
            this.btReadRidarPara.UseVisualStyleBackColor = true;
            this.btReadRidarPara.Click += new System.EventHandler(this.btReadRidarPara_Click);
            // 
            // btWriteLidarPara
            // 
            this.btWriteLidarPara.Location = new System.Drawing.Point(200, 148);
            this.btWriteLidarPara.Name = "btWriteLidarPara";
            this.btWriteLidarPara.Size = new System.Drawing.Size(100, 30);
            this.btWriteLidarPara.TabIndex = 7;
            this.btWriteLidarPara.Text = "写入参数";
            this.btWriteLidarPara.UseVisualStyleBackColor = true;
            this.btWriteLidarPara.Click += new System.EventHandler(this.btWriteLidarPara_Click);
            // 
            // gpDeviceInfor
            // 
            this.gpDeviceInfor.Controls.Add(this.btReadDeviceInfor);
            this.gpDeviceInfor.Controls.Add(this.tbRadarVersion);
            this.gpDeviceInfor.Controls.Add(this.label5);
            this.gpDeviceInfor.Controls.Add(this.tbFirmwareVersion);
            this.gpDeviceInfor.Controls.Add(this.label4);
            this.gpDeviceInfor.Controls.Add(this.tbSerialNumber);
            this.gpDeviceInfor.Controls.Add(this.label3);
            this.gpDeviceInfor.Location = new System.Drawing.Point(400, 20);
            this.gpDeviceInfor.Name = "gpDeviceInfor";
            this.gpDeviceInfor.Size = new System.Drawing.Size(360, 200);
            this.gpDeviceInfor.TabIndex = 1;
            this.gpDeviceInfor.TabStop = false;
            this.gpDeviceInfor.Text = "设备信息";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "序列号：";
            // 
            // tbSerialNumber
            // 
            this.tbSerialNumber.Location = new System.Drawing.Point(120, 30);
            this.tbSerialNumber.Name = "tbSerialNumber";
            this.tbSerialNumber.ReadOnly = true;
            this.tbSerialNumber.Size = new System.Drawing.Size(200, 21);
            this.tbSerialNumber.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "固件版本：";
            // 
            // tbFirmwareVersion
            // 
            this.tbFirmwareVersion.Location = new System.Drawing.Point(120, 66);
            this.tbFirmwareVersion.Name = "tbFirmwareVersion";
            this.tbFirmwareVersion.ReadOnly = true;
            this.tbFirmwareVersion.Size = new System.Drawing.Size(200, 21);
            this.tbFirmwareVersion.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 106);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "雷达版本：";
            // 
            // tbRadarVersion
            // 
            this.tbRadarVersion.Location = new System.Drawing.Point(120, 102);
            this.tbRadarVersion.Name = "tbRadarVersion";
            this.tbRadarVersion.ReadOnly = true;
            this.tbRadarVersion.Size = new System.Drawing.Size(200, 21);
            this.tbRadarVersion.TabIndex = 5;
            // 
            // btReadDeviceInfor
            // 
            this.btReadDeviceInfor.Location = new System.Drawing.Point(120, 148);
            this.btReadDeviceInfor.Name = "btReadDeviceInfor";
            this.btReadDeviceInfor.Size = new System.Drawing.Size(120, 30);
            this.btReadDeviceInfor.TabIndex = 6;
            this.btReadDeviceInfor.Text = "读取设备信息";
            this.btReadDeviceInfor.UseVisualStyleBackColor = true;
            this.btReadDeviceInfor.Click += new System.EventHandler(this.btReadDeviceInfor_Click);
            // 
            // tabDataRead
            // 
            this.tabDataRead.Controls.Add(this.listView1);
            this.tabDataRead.Controls.Add(this.lbFrequency);
            this.tabDataRead.Controls.Add(this.lbTime);
            this.tabDataRead.Controls.Add(this.tbLostFramesCount);
            this.tabDataRead.Controls.Add(this.label12);
            this.tabDataRead.Controls.Add(this.tbRecvFramesCount);
            this.tabDataRead.Controls.Add(this.label11);
            this.tabDataRead.Controls.Add(this.groupBox2);
            this.tabDataRead.Controls.Add(this.groupBox1);
            this.tabDataRead.Controls.Add(this.panelDraw);
            this.tabDataRead.Controls.Add(this.stpDraw);
            this.tabDataRead.Controls.Add(this.tsTool);
            this.tabDataRead.Location = new System.Drawing.Point(4, 22);
            this.tabDataRead.Name = "tabDataRead";
            this.tabDataRead.Size = new System.Drawing.Size(808, 518);
            this.tabDataRead.TabIndex = 1;
            this.tabDataRead.Text = "后置串口";
            this.tabDataRead.UseVisualStyleBackColor = true;
            // 
            // tsTool
            // 
            this.tsTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbConnect,
            this.tsbDisconnect,
            this.toolStripSeparator3,
            this.tsbCoordinateMode,
            this.tsbScanDrawMode,
            this.tspScanContour,
            this.tspScanContourAndEcho,
            this.tsbScanProfileLoop,
            this.tsbScanProfileEchoLoop,
            this.tspClearScan,
            this.toolStripSeparator4,
            this.tsbShowAll,
            this.tsbZoomOut,
            this.tsbZoomIn,
            this.tsbMove,
            this.tsbSelect,
            this.tsbSetting,
            this.tsbAngleLeft,
            this.tsbAngleRight});
            this.tsTool.Location = new System.Drawing.Point(0, 0);
            this.tsTool.Name = "tsTool";
            this.tsTool.Size = new System.Drawing.Size(808, 25);
            this.tsTool.TabIndex = 0;
            this.tsTool.Text = "toolStrip2";
            // 
            // tsbConnect
            // 
            this.tsbConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbConnect.Name = "tsbConnect";
            this.tsbConnect.Size = new System.Drawing.Size(60, 22);
            this.tsbConnect.Text = "连接设备";
            this.tsbConnect.Click += new System.EventHandler(this.tsbConnect_Click);
            // 
            // tsbDisconnect
            // 
            this.tsbDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDisconnect.Name = "tsbDisconnect";
            this.tsbDisconnect.Size = new System.Drawing.Size(60, 22);
            this.tsbDisconnect.Text = "断开设备";
            this.tsbDisconnect.Click += new System.EventHandler(this.tsbDisconnect_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tspScanContour
            // 
            this.tspScanContour.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspScanContour.Name = "tspScanContour";
            this.tspScanContour.Size = new System.Drawing.Size(96, 22);
            this.tspScanContour.Text = "单次扫描轮廓线";
            this.tspScanContour.Click += new System.EventHandler(this.tspScanContour_Click);
            // 
            // tspScanContourAndEcho
            // 
            this.tspScanContourAndEcho.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspScanContourAndEcho.Name = "tspScanContourAndEcho";
            this.tspScanContourAndEcho.Size = new System.Drawing.Size(120, 22);
            this.tspScanContourAndEcho.Text = "单次扫描轮廓、回波";
            this.tspScanContourAndEcho.Click += new System.EventHandler(this.tspScanContourAndEcho_Click);
            // 
            // tsbScanProfileLoop
            // 
            this.tsbScanProfileLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbScanProfileLoop.Name = "tsbScanProfileLoop";
            this.tsbScanProfileLoop.Size = new System.Drawing.Size(96, 22);
            this.tsbScanProfileLoop.Text = "周期扫描轮廓线";
            this.tsbScanProfileLoop.Click += new System.EventHandler(this.tsbScanProfileLoop_Click);
            // 
            // tsbScanProfileEchoLoop
            // 
            this.tsbScanProfileEchoLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbScanProfileEchoLoop.Name = "tsbScanProfileEchoLoop";
            this.tsbScanProfileEchoLoop.Size = new System.Drawing.Size(120, 22);
            this.tsbScanProfileEchoLoop.Text = "周期扫描轮廓、回波";
            this.tsbScanProfileEchoLoop.Click += new System.EventHandler(this.tsbScanProfileEchoLoop_Click);
            // 
            // tspClearScan
            // 
            this.tspClearScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspClearScan.Name = "tspClearScan";
            this.tspClearScan.Size = new System.Drawing.Size(72, 22);
            this.tspClearScan.Text = "清除扫描点";
            this.tspClearScan.Click += new System.EventHandler(this.tspClearScan_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbCoordinateMode
            // 
            this.tsbCoordinateMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbCoordinateMode.Name = "tsbCoordinateMode";
            this.tsbCoordinateMode.Size = new System.Drawing.Size(60, 22);
            this.tsbCoordinateMode.Text = "直角坐标";
            this.tsbCoordinateMode.Click += new System.EventHandler(this.tsbCoordinateMode_Click);
            // 
            // tsbScanDrawMode
            // 
            this.tsbScanDrawMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbScanDrawMode.Name = "tsbScanDrawMode";
            this.tsbScanDrawMode.Size = new System.Drawing.Size(60, 22);
            this.tsbScanDrawMode.Text = "轮廓绘制";
            this.tsbScanDrawMode.Click += new System.EventHandler(this.tsbScanDrawMode_Click);
            // 
            // tsbShowAll
            // 
            this.tsbShowAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbShowAll.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbShowAll.Name = "tsbShowAll";
            this.tsbShowAll.Size = new System.Drawing.Size(60, 22);
            this.tsbShowAll.Text = "全部显示";
            this.tsbShowAll.Click += new System.EventHandler(this.tsbShowAll_Click);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomOut.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(36, 22);
            this.tsbZoomOut.Text = "缩小";
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomIn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(36, 22);
            this.tsbZoomIn.Text = "放大";
            this.tsbZoomIn.Click += new System.EventHandler(this.tsbZoomIn_Click);
            // 
            // tsbMove
            // 
            this.tsbMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMove.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbMove.Name = "tsbMove";
            this.tsbMove.Size = new System.Drawing.Size(36, 22);
            this.tsbMove.Text = "平移";
            this.tsbMove.Click += new System.EventHandler(this.tsbMove_Click);
            // 
            // tsbSelect
            // 
            this.tsbSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSelect.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbSelect.Name = "tsbSelect";
            this.tsbSelect.Size = new System.Drawing.Size(36, 22);
            this.tsbSelect.Text = "选择";
            this.tsbSelect.Click += new System.EventHandler(this.tsbSelect_Click);
            // 
            // tsbSetting
            // 
            this.tsbSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSetting.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbSetting.Name = "tsbSetting";
            this.tsbSetting.Size = new System.Drawing.Size(36, 22);
            this.tsbSetting.Text = "设置";
            this.tsbSetting.Click += new System.EventHandler(this.tsbSetting_Click);
            // 
            // tsbAngleLeft
            // 
            this.tsbAngleLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAngleLeft.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbAngleLeft.Name = "tsbAngleLeft";
            this.tsbAngleLeft.Size = new System.Drawing.Size(48, 22);
            this.tsbAngleLeft.Text = "左旋转";
            this.tsbAngleLeft.Click += new System.EventHandler(this.tsbAngleLeft_Click);
            // 
            // tsbAngleRight
            // 
            this.tsbAngleRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAngleRight.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbAngleRight.Name = "tsbAngleRight";
            this.tsbAngleRight.Size = new System.Drawing.Size(48, 22);
            this.tsbAngleRight.Text = "右旋转";
            this.tsbAngleRight.Click += new System.EventHandler(this.tsbAngleRight_Click);
            // 
            // tscbPrecisionVersion
            // 
            this.tscbPrecisionVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbPrecisionVersion.Items.AddRange(new object[] {
            "标准型",
            "高精型"});
            this.tscbPrecisionVersion.Name = "tscbPrecisionVersion";
            this.tscbPrecisionVersion.Size = new System.Drawing.Size(80, 25);
            this.tscbPrecisionVersion.SelectedIndexChanged += new System.EventHandler(this.tscbPrecisionVersion_SelectedIndexChanged);
            // 
            // panelDraw
            // 
            this.panelDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDraw.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDraw.Controls.Add(this.btRight);
            this.panelDraw.Controls.Add(this.btLeft);
            this.panelDraw.Controls.Add(this.btDown);
            this.panelDraw.Controls.Add(this.btUp);
            this.panelDraw.Controls.Add(this.picMain);
            this.panelDraw.Location = new System.Drawing.Point(3, 28);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(545, 465);
            this.panelDraw.TabIndex = 1;
            // 
            // btUp
            // 
            this.btUp.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btUp.Location = new System.Drawing.Point(250, 0);
            this.btUp.Name = "btUp";
            this.btUp.Size = new System.Drawing.Size(40, 20);
            this.btUp.TabIndex = 1;
            this.btUp.Text = "上";
            this.btUp.UseVisualStyleBackColor = true;
            this.btUp.Click += new System.EventHandler(this.btUp_Click);
            // 
            // btDown
            // 
            this.btDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btDown.Location = new System.Drawing.Point(250, 441);
            this.btDown.Name = "btDown";
            this.btDown.Size = new System.Drawing.Size(40, 20);
            this.btDown.TabIndex = 2;
            this.btDown.Text = "下";
            this.btDown.UseVisualStyleBackColor = true;
            this.btDown.Click += new System.EventHandler(this.btDown_Click);
            // 
            // btLeft
            // 
            this.btLeft.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btLeft.Location = new System.Drawing.Point(0, 210);
            this.btLeft.Name = "btLeft";
            this.btLeft.Size = new System.Drawing.Size(20, 40);
            this.btLeft.TabIndex = 3;
            this.btLeft.Text = "左";
            this.btLeft.UseVisualStyleBackColor = true;
            this.btLeft.Click += new System.EventHandler(this.btLeft_Click);
            // 
            // btRight
            // 
            this.btRight.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btRight.Location = new System.Drawing.Point(521, 210);
            this.btRight.Name = "btRight";
            this.btRight.Size = new System.Drawing.Size(20, 40);
            this.btRight.TabIndex = 4;
            this.btRight.Text = "右";
            this.btRight.UseVisualStyleBackColor = true;
            this.btRight.Click += new System.EventHandler(this.btRight_Click);
            // 
            // picMain
            // 
            this.picMain.BackColor = System.Drawing.Color.White;
            this.picMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMain.Location = new System.Drawing.Point(0, 0);
            this.picMain.Name = "picMain";
            this.picMain.Size = new System.Drawing.Size(541, 461);
            this.picMain.TabIndex = 0;
            this.picMain.TabStop = false;
            this.picMain.Click += new System.EventHandler(this.picMain_Click);
            this.picMain.Paint += new System.Windows.Forms.PaintEventHandler(this.picMain_Paint);
            this.picMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMain_MouseDown);
            this.picMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMain_MouseMove);
            this.picMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMain_MouseUp);
            this.picMain.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.picMain_PreviewKeyDown);
            // 
            // stpDraw
            // 
            this.stpDraw.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus});
            this.stpDraw.Location = new System.Drawing.Point(0, 496);
            this.stpDraw.Name = "stpDraw";
            this.stpDraw.Size = new System.Drawing.Size(808, 22);
            this.stpDraw.SizingGrip = false;
            this.stpDraw.TabIndex = 2;
            this.stpDraw.Text = "statusStrip2";
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tbEndAngle);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbStartAngle);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Location = new System.Drawing.Point(554, 28);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(250, 80);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "扫描角度范围";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "起始角度：";
            // 
            // tbStartAngle
            // 
            this.tbStartAngle.Location = new System.Drawing.Point(90, 20);
            this.tbStartAngle.Name = "tbStartAngle";
            this.tbStartAngle.Size = new System.Drawing.Size(140, 21);
            this.tbStartAngle.TabIndex = 1;
            this.tbStartAngle.Text = "0";
            this.tbStartAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbStartAngle_KeyPress);
            this.tbStartAngle.Leave += new System.EventHandler(this.tbStartAngle_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 52);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 2;
            this.label10.Text = "终止角度：";
            // 
            // tbEndAngle
            // 
            this.tbEndAngle.Location = new System.Drawing.Point(90, 48);
            this.tbEndAngle.Name = "tbEndAngle";
            this.tbEndAngle.Size = new System.Drawing.Size(140, 21);
            this.tbEndAngle.TabIndex = 3;
            this.tbEndAngle.Text = "180";
            this.tbEndAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEndAngle_KeyPress);
            this.tbEndAngle.Leave += new System.EventHandler(this.tbEndAngle_Leave);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.bnAngleRight);
            this.groupBox2.Controls.Add(this.bnAngleLeft);
            this.groupBox2.Location = new System.Drawing.Point(554, 112);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(250, 56);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "角度旋转";
            // 
            // bnAngleLeft
            // 
            this.bnAngleLeft.Location = new System.Drawing.Point(20, 20);
            this.bnAngleLeft.Name = "bnAngleLeft";
            this.bnAngleLeft.Size = new System.Drawing.Size(90, 25);
            this.bnAngleLeft.TabIndex = 0;
            this.bnAngleLeft.Text = "左旋转";
            this.bnAngleLeft.UseVisualStyleBackColor = true;
            this.bnAngleLeft.Click += new System.EventHandler(this.bnAngleLeft_Click);
            // 
            // bnAngleRight
            // 
            this.bnAngleRight.Location = new System.Drawing.Point(140, 20);
            this.bnAngleRight.Name = "bnAngleRight";
            this.bnAngleRight.Size = new System.Drawing.Size(90, 25);
            this.bnAngleRight.TabIndex = 1;
            this.bnAngleRight.Text = "右旋转";
            this.bnAngleRight.UseVisualStyleBackColor = true;
            this.bnAngleRight.Click += new System.EventHandler(this.bnAngleRight_Click);
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(564, 180);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 5;
            this.label11.Text = "接收帧数：";
            // 
            // tbRecvFramesCount
            // 
            this.tbRecvFramesCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRecvFramesCount.Location = new System.Drawing.Point(644, 176);
            this.tbRecvFramesCount.Name = "tbRecvFramesCount";
            this.tbRecvFramesCount.ReadOnly = true;
            this.tbRecvFramesCount.Size = new System.Drawing.Size(140, 21);
            this.tbRecvFramesCount.TabIndex = 6;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(564, 207);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 7;
            this.label12.Text = "丢失帧数：";
            // 
            // tbLostFramesCount
            // 
            this.tbLostFramesCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLostFramesCount.Location = new System.Drawing.Point(644, 203);
            this.tbLostFramesCount.Name = "tbLostFramesCount";
            this.tbLostFramesCount.ReadOnly = true;
            this.tbLostFramesCount.Size = new System.Drawing.Size(140, 21);
            this.tbLostFramesCount.TabIndex = 8;
            // 
            // lbTime
            // 
            this.lbTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTime.AutoSize = true;
            this.lbTime.Location = new System.Drawing.Point(564, 234);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(71, 12);
            this.lbTime.TabIndex = 9;
            this.lbTime.Text = "接收时间： ";
            // 
            // lbFrequency
            // 
            this.lbFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbFrequency.AutoSize = true;
            this.lbFrequency.Location = new System.Drawing.Point(564, 256);
            this.lbFrequency.Name = "lbFrequency";
            this.lbFrequency.Size = new System.Drawing.Size(71, 12);
            this.lbFrequency.TabIndex = 10;
            this.lbFrequency.Text = "测试频率： ";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(554, 278);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(250, 215);
            this.listView1.TabIndex = 11;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "角度";
            this.columnHeader1.Width = 50;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "距离";
            this.columnHeader2.Width = 60;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "回波强度";
            this.columnHeader3.Width = 60;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "X";
            this.columnHeader4.Width = 40;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Y";
            this.columnHeader5.Width = 40;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btUpFront);
            this.tabPage1.Controls.Add(this.btRightFront);
            this.tabPage1.Controls.Add(this.btLeftFront);
            this.tabPage1.Controls.Add(this.btDownFront);
            this.tabPage1.Controls.Add(this.picMainFront);
            this.tabPage1.Controls.Add(this.tsslStatusFront);
            this.tabPage1.Controls.Add(this.tsToolFront);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(808, 518);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "前置USB";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tsToolFront
            // 
            this.tsToolFront.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbConnectFront,
            this.tsbDisconnectFront,
            this.tspScanContourFront,
            this.tspClearScanFront,
            this.tsbCoordinateModeFront,
            this.tsbScanDrawModeFront,
            this.tsbShowAllFront,
            this.tsbZoomInFront,
            this.tsbZoomOutFront,
            this.tsbMoveFront,
            this.tsbSelectFront,
            this.tsbSettingFront,
            this.tsbReadAngle,
            this.tsbRecoverDefaultAngle,
            this.tsbClear94,
            this.tsbAngleLeftFront,
            this.tsbAngleRightFront,
            this.tscbPrecisionVersion});
            this.tsToolFront.Location = new System.Drawing.Point(0, 0);
            this.tsToolFront.Name = "tsToolFront";
            this.tsToolFront.Size = new System.Drawing.Size(808, 25);
            this.tsToolFront.TabIndex = 0;
            this.tsToolFront.Text = "toolStrip3";
            // 
            // tsbConnectFront
            // 
            this.tsbConnectFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbConnectFront.Name = "tsbConnectFront";
            this.tsbConnectFront.Size = new System.Drawing.Size(60, 22);
            this.tsbConnectFront.Text = "连接设备";
            this.tsbConnectFront.Click += new System.EventHandler(this.tsbConnectFront_Click);
            // 
            // tsbDisconnectFront
            // 
            this.tsbDisconnectFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDisconnectFront.Name = "tsbDisconnectFront";
            this.tsbDisconnectFront.Size = new System.Drawing.Size(60, 22);
            this.tsbDisconnectFront.Text = "断开设备";
            this.tsbDisconnectFront.Click += new System.EventHandler(this.tsbDisconnectFront_Click);
            // 
            // tspScanContourFront
            // 
            this.tspScanContourFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspScanContourFront.Name = "tspScanContourFront";
            this.tspScanContourFront.Size = new System.Drawing.Size(60, 22);
            this.tspScanContourFront.Text = "开始扫描";
            this.tspScanContourFront.Click += new System.EventHandler(this.tspScanContourFront_Click);
            // 
            // tspClearScanFront
            // 
            this.tspClearScanFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspClearScanFront.Name = "tspClearScanFront";
            this.tspClearScanFront.Size = new System.Drawing.Size(72, 22);
            this.tspClearScanFront.Text = "清除扫描点";
            this.tspClearScanFront.Click += new System.EventHandler(this.tspClearScanFront_Click);
            // 
            // tsbCoordinateModeFront
            // 
            this.tsbCoordinateModeFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbCoordinateModeFront.Name = "tsbCoordinateModeFront";
            this.tsbCoordinateModeFront.Size = new System.Drawing.Size(60, 22);
            this.tsbCoordinateModeFront.Text = "坐标模式";
            this.tsbCoordinateModeFront.Click += new System.EventHandler(this.tsbCoordinateModeFront_Click);
            // 
            // tsbScanDrawModeFront
            // 
            this.tsbScanDrawModeFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbScanDrawModeFront.Name = "tsbScanDrawModeFront";
            this.tsbScanDrawModeFront.Size = new System.Drawing.Size(60, 22);
            this.tsbScanDrawModeFront.Text = "绘制模式";
            this.tsbScanDrawModeFront.Click += new System.EventHandler(this.tsbScanDrawModeFront_Click);
            // 
            // tsbShowAllFront
            // 
            this.tsbShowAllFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbShowAllFront.Name = "tsbShowAllFront";
            this.tsbShowAllFront.Size = new System.Drawing.Size(60, 22);
            this.tsbShowAllFront.Text = "全部显示";
            this.tsbShowAllFront.Click += new System.EventHandler(this.tsbShowAllFront_Click);
            // 
            // tsbZoomInFront
            // 
            this.tsbZoomInFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomInFront.Name = "tsbZoomInFront";
            this.tsbZoomInFront.Size = new System.Drawing.Size(36, 22);
            this.tsbZoomInFront.Text = "放大";
            this.tsbZoomInFront.Click += new System.EventHandler(this.tsbZoomInFront_Click);
            // 
            // tsbZoomOutFront
            // 
            this.tsbZoomOutFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomOutFront.Name = "tsbZoomOutFront";
            this.tsbZoomOutFront.Size = new System.Drawing.Size(36, 22);
            this.tsbZoomOutFront.Text = "缩小";
            this.tsbZoomOutFront.Click += new System.EventHandler(this.tsbZoomOutFront_Click);
            // 
            // tsbMoveFront
            // 
            this.tsbMoveFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMoveFront.Name = "tsbMoveFront";
            this.tsbMoveFront.Size = new System.Drawing.Size(36, 22);
            this.tsbMoveFront.Text = "平移";
            this.tsbMoveFront.Click += new System.EventHandler(this.tsbMoveFront_Click);
            // 
            // tsbSelectFront
            // 
            this.tsbSelectFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSelectFront.Name = "tsbSelectFront";
            this.tsbSelectFront.Size = new System.Drawing.Size(36, 22);
            this.tsbSelectFront.Text = "选择";
            this.tsbSelectFront.Click += new System.EventHandler(this.tsbSelectFront_Click);
            // 
            // tsbSettingFront
            // 
            this.tsbSettingFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSettingFront.Name = "tsbSettingFront";
            this.tsbSettingFront.Size = new System.Drawing.Size(36, 22);
            this.tsbSettingFront.Text = "设置";
            this.tsbSettingFront.Click += new System.EventHandler(this.tsbSettingFront_Click);
            // 
            // tsbReadAngle
            // 
            this.tsbReadAngle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbReadAngle.Name = "tsbReadAngle";
            this.tsbReadAngle.Size = new System.Drawing.Size(60, 22);
            this.tsbReadAngle.Text = "读取角度";
            this.tsbReadAngle.Click += new System.EventHandler(this.tsbReadAngle_Click);
            // 
            // tsbRecoverDefaultAngle
            // 
            this.tsbRecoverDefaultAngle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRecoverDefaultAngle.Name = "tsbRecoverDefaultAngle";
            this.tsbRecoverDefaultAngle.Size = new System.Drawing.Size(84, 22);
            this.tsbRecoverDefaultAngle.Text = "恢复默认角度";
            this.tsbRecoverDefaultAngle.Click += new System.EventHandler(this.tsbRecoverDefaultAngle_Click);
            // 
            // tsbClear94
            // 
            this.tsbClear94.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbClear94.Name = "tsbClear94";
            this.tsbClear94.Size = new System.Drawing.Size(70, 22);
            this.tsbClear94.Text = "清除94内存";
            this.tsbClear94.Click += new System.EventHandler(this.tsbClear94_Click);
            // 
            // tsbAngleLeftFront
            // 
            this.tsbAngleLeftFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAngleLeftFront.Name = "tsbAngleLeftFront";
            this.tsbAngleLeftFront.Size = new System.Drawing.Size(48, 22);
            this.tsbAngleLeftFront.Text = "左旋转";
            this.tsbAngleLeftFront.Click += new System.EventHandler(this.tsbAngleLeftFront_Click);
            // 
            // tsbAngleRightFront
            // 
            this.tsbAngleRightFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAngleRightFront.Name = "tsbAngleRightFront";
            this.tsbAngleRightFront.Size = new System.Drawing.Size(48, 22);
            this.tsbAngleRightFront.Text = "右旋转";
            this.tsbAngleRightFront.Click += new System.EventHandler(this.tsbAngleRightFront_Click);
            // 
            // btUpFront
            // 
            this.btUpFront.Location = new System.Drawing.Point(384, 25);
            this.btUpFront.Name = "btUpFront";
            this.btUpFront.Size = new System.Drawing.Size(40, 20);
            this.btUpFront.TabIndex = 3;
            this.btUpFront.Text = "上";
            this.btUpFront.UseVisualStyleBackColor = true;
            this.btUpFront.Click += new System.EventHandler(this.btUpFront_Click);
            // 
            // btDownFront
            // 
            this.btDownFront.Location = new System.Drawing.Point(384, 476);
            this.btDownFront.Name = "btDownFront";
            this.btDownFront.Size = new System.Drawing.Size(40, 20);
            this.btDownFront.TabIndex = 4;
            this.btDownFront.Text = "下";
            this.btDownFront.UseVisualStyleBackColor = true;
            this.btDownFront.Click += new System.EventHandler(this.btDownFront_Click);
            // 
            // btLeftFront
            // 
            this.btLeftFront.Location = new System.Drawing.Point(0, 240);
            this.btLeftFront.Name = "btLeftFront";
            this.btLeftFront.Size = new System.Drawing.Size(20, 40);
            this.btLeftFront.TabIndex = 5;
            this.btLeftFront.Text = "左";
            this.btLeftFront.UseVisualStyleBackColor = true;
            this.btLeftFront.Click += new System.EventHandler(this.btLeftFront_Click);
            // 
            // btRightFront
            // 
            this.btRightFront.Location = new System.Drawing.Point(788, 240);
            this.btRightFront.Name = "btRightFront";
            this.btRightFront.Size = new System.Drawing.Size(20, 40);
            this.btRightFront.TabIndex = 6;
            this.btRightFront.Text = "右";
            this.btRightFront.UseVisualStyleBackColor = true;
            this.btRightFront.Click += new System.EventHandler(this.btRightFront_Click);
            // 
            // picMainFront
            // 
            this.picMainFront.BackColor = System.Drawing.Color.White;
            this.picMainFront.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMainFront.Location = new System.Drawing.Point(0, 25);
            this.picMainFront.Name = "picMainFront";
            this.picMainFront.Size = new System.Drawing.Size(808, 471);
            this.picMainFront.TabIndex = 1;
            this.picMainFront.TabStop = false;
            this.picMainFront.Click += new System.EventHandler(this.picMainFront_Click);
            this.picMainFront.Paint += new System.Windows.Forms.PaintEventHandler(this.picMainFront_Paint);
            this.picMainFront.MouseEnter += new System.EventHandler(this.picMainFront_MouseEnter);
            this.picMainFront.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMainFront_MouseMove);
            this.picMainFront.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMainFront_MouseUp);
            this.picMainFront.Resize += new System.EventHandler(this.picMainFront_Resize);
            // 
            // tsslStatusFront
            // 
            this.tsslStatusFront.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslCoordinatesFront});
            this.tsslStatusFront.Location = new System.Drawing.Point(0, 496);
            this.tsslStatusFront.Name = "tsslStatusFront";
            this.tsslStatusFront.Size = new System.Drawing.Size(808, 22);
            this.tsslStatusFront.SizingGrip = false;
            this.tsslStatusFront.TabIndex = 2;
            this.tsslStatusFront.Text = "statusStrip3";
            // 
            // tsslCoordinatesFront
            // 
            this.tsslCoordinatesFront.Name = "tsslCoordinatesFront";
            this.tsslCoordinatesFront.Size = new System.Drawing.Size(0, 17);
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 115200;
            // 
            // serialPort2
            // 
            this.serialPort2.BaudRate = 115200;
            // 
            // timer4
            // 
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // iMagineListLines
            // 
            this.iMagineListLines.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.iMagineListLines.ImageSize = new System.Drawing.Size(16, 16);
            this.iMagineListLines.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelDevice);
            this.Controls.Add(this.statusSystem);
            this.Controls.Add(this.tspSystem);
            this.Controls.Add(this.mnuSystem);
            this.MainMenuStrip = this.mnuSystem;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "激光防护配置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.mnuSystem.ResumeLayout(false);
            this.mnuSystem.PerformLayout();
            this.tspSystem.ResumeLayout(false);
            this.tspSystem.PerformLayout();
            this.panelDevice.ResumeLayout(false);
            this.panelDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDevice)).EndInit();
            this.gbDeviceName.ResumeLayout(false);
            this.gbDeviceName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.statusSystem.ResumeLayout(false);
            this.statusSystem.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabParaConfig.ResumeLayout(false);
            this.gpLidarPara.ResumeLayout(false);
            this.gpLidarPara.PerformLayout();
            this.gpDeviceInfor.ResumeLayout(false);
            this.gpDeviceInfor.PerformLayout();
            this.tabDataRead.ResumeLayout(false);
            this.tabDataRead.PerformLayout();
            this.tsTool.ResumeLayout(false);
            this.tsTool.PerformLayout();
            this.panelDraw.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).EndInit();
            this.stpDraw.ResumeLayout(false);
            this.stpDraw.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tsToolFront.ResumeLayout(false);
            this.tsToolFront.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMainFront)).EndInit();
            this.tsslStatusFront.ResumeLayout(false);
            this.tsslStatusFront.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbOperateMode2;
        private System.Windows.Forms.RadioButton rbOperateMode3;
        private System.Windows.Forms.RadioButton rbOperateMode4;
    }
}
