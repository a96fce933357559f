/*
 * Shows a progress dialog that shares its state with frmMain through the owner's flags. Showing
 * the form sets owner.bShow, and the cancel button sets owner.bCancel. Before each update,
 * Increase checks bDone, bCancel, bOverTime and bUsbOut; once any of them is set, it closes the
 * form and returns false so the caller can end its loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LaserProtect
{
    /// <summary>
    /// 传输进度窗体：显示进度值和当前说明，取消时通知主窗体
    /// </summary>
    public class frmProgress : Form
    {
        private frmMain owner;
        private ProgressBar progressBar1;
        private Label lbContent;
        private Button btCancel;

        public frmProgress(frmMain owner)
        {
            this.owner = owner;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.lbContent = new Label();
            this.btCancel = new Button();
            this.SuspendLayout();
            this.lbContent.Location = new Point(12, 12);
            this.lbContent.Size = new Size(360, 20);
            this.progressBar1.Location = new Point(12, 40);
            this.progressBar1.Size = new Size(360, 23);
            this.btCancel.Location = new Point(297, 75);
            this.btCancel.Size = new Size(75, 25);
            this.btCancel.Text = "取消";
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            this.ClientSize = new Size(384, 112);
            this.Controls.Add(this.lbContent);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.frmProgress_Shown);
            this.ResumeLayout(false);
        }

        private void frmProgress_Shown(object sender, EventArgs e)
        {
            owner.bShow = true;
        }

        /// <summary>
        /// 显示进度值；传输结束、取消、超时或串口拔出时关闭窗体并返回false
        /// </summary>
        public bool Increase(int value)
        {
            if (owner.bDone || owner.bCancel || owner.bOverTime || owner.bUsbOut)
            {
                Close();
                return false;
            }
            // Clamps the value into the bar's range, because setting Value outside
            // Minimum..Maximum throws. With the default 0..100 range, 150 becomes 100 and -5
            // becomes 0.
            progressBar1.Value = Math.Max(progressBar1.Minimum, Math.Min(progressBar1.Maximum, value));
            return true;
        }

        public void ChangeTitle(string strText)
        {
            lbContent.Text = strText;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            owner.bCancel = true;
        }
    }
}
