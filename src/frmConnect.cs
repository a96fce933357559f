/*
 * Dialog whose OK and Cancel buttons set DialogResult; the chosen port and baud stay in the public
 * cmbPort and cmbBaud.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace LaserProtect
{
    /// <summary>
    /// 连接窗体：选择串口和波特率
    /// </summary>
    public class frmConnect : Form
    {
        private Label label1;
        public Label label2;
        public ComboBox cmbPort;
        public ComboBox cmbBaud;
        private Button btOk;
        private Button btCancel;

        public frmConnect()
        {
            InitializeComponent();
            cmbPort.Items.AddRange(SerialPort.GetPortNames());
            // With no ports found, nothing is selected, since index 0 would be out of range.
            if (cmbPort.Items.Count > 0) cmbPort.SelectedIndex = 0;
            cmbBaud.SelectedItem = "115200";
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.cmbPort = new ComboBox();
            this.cmbBaud = new ComboBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(20, 23);
            this.label1.Size = new Size(60, 20);
            this.label1.Text = "端口：";
            this.cmbPort.Location = new Point(90, 20);
            this.cmbPort.Size = new Size(150, 20);
            this.cmbPort.Name = "cmbPort";
            this.label2.Location = new Point(20, 58);
            this.label2.Size = new Size(60, 20);
            this.label2.Text = "波特率：";
            this.cmbBaud.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBaud.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600" });
            this.cmbBaud.Location = new Point(90, 55);
            this.cmbBaud.Size = new Size(150, 20);
            this.cmbBaud.Name = "cmbBaud";
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Location = new Point(84, 95);
            this.btOk.Size = new Size(75, 25);
            this.btOk.Text = "确定";
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(165, 95);
            this.btCancel.Size = new Size(75, 25);
            this.btCancel.Text = "取消";
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(264, 135);
            this.Controls.AddRange(new Control[] { this.label1, this.cmbPort, this.label2, this.cmbBaud, this.btOk, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "连接设备";
            this.ResumeLayout(false);
        }
    }
}
