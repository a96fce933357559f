/*
 * Lets the user pick a view rotation, which the caller reads from iRotation after an OK result.
 * The order of iRotations must match the combo items, because the selected index maps straight
 * into it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LaserProtect
{
    /// <summary>
    /// 设置窗体：选择视图的旋转角度
    /// </summary>
    public class frmSetup : Form
    {
        private static readonly int[] iRotations = { -90, 0, 90, 180 };
        public int iRotation;
        private Label label1;
        private ComboBox cmbRotation;
        private Button btOk;
        private Button btCancel;

        public frmSetup(int iRotation)
        {
            InitializeComponent();
            this.iRotation = iRotation;
            // For an angle not in the list, IndexOf returns -1, so index 0 (-90) is preselected.
            // iRotation keeps the passed value until OK is clicked.
            cmbRotation.SelectedIndex = Math.Max(0, Array.IndexOf(iRotations, iRotation));
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cmbRotation = new ComboBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(20, 23);
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "旋转角度：";
            this.cmbRotation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRotation.Items.AddRange(new object[] { "-90", "0", "90", "180" });
            this.cmbRotation.Location = new Point(95, 20);
            this.cmbRotation.Size = new Size(145, 20);
            this.cmbRotation.Name = "cmbRotation";
            this.btOk.Location = new Point(84, 60);
            this.btOk.Size = new Size(75, 25);
            this.btOk.Text = "确定";
            this.btOk.Click += new EventHandler(this.btOk_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(165, 60);
            this.btCancel.Size = new Size(75, 25);
            this.btCancel.Text = "取消";
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(264, 100);
            this.Controls.AddRange(new Control[] { this.label1, this.cmbRotation, this.btOk, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置";
            this.ResumeLayout(false);
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            iRotation = iRotations[cmbRotation.SelectedIndex];
            DialogResult = DialogResult.OK;
        }
    }
}
