namespace LaserProtect
{
    partial class frmRectangle
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelDraw = new System.Windows.Forms.Panel();
            this.picView = new System.Windows.Forms.PictureBox();
            this.gbDefine = new System.Windows.Forms.GroupBox();
            this.btCheck = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtRight = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLeft = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLength = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.panelDraw.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picView)).BeginInit();
            this.gbDefine.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDraw
            // 
            this.panelDraw.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDraw.Controls.Add(this.picView);
            this.panelDraw.Location = new System.Drawing.Point(9, 10);
            this.panelDraw.Margin = new System.Windows.Forms.Padding(2);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(233, 389);
            this.panelDraw.TabIndex = 2;
            // 
            // picView
            // 
            this.picView.BackColor = System.Drawing.Color.White;
            this.picView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picView.Location = new System.Drawing.Point(0, 0);
            this.picView.Margin = new System.Windows.Forms.Padding(2);
            this.picView.Name = "picView";
            this.picView.Size = new System.Drawing.Size(229, 385);
            this.picView.TabIndex = 0;
            this.picView.TabStop = false;
            this.picView.Paint += new System.Windows.Forms.PaintEventHandler(this.picView_Paint);
            // 
            // gbDefine
            // 
            this.gbDefine.Controls.Add(this.btCheck);
            this.gbDefine.Controls.Add(this.label5);
            this.gbDefine.Controls.Add(this.txtRight);
            this.gbDefine.Controls.Add(this.label6);
            this.gbDefine.Controls.Add(this.label3);
            this.gbDefine.Controls.Add(this.txtLeft);
            this.gbDefine.Controls.Add(this.label4);
            this.gbDefine.Controls.Add(this.label2);
            this.gbDefine.Controls.Add(this.txtLength);
            this.gbDefine.Controls.Add(this.label1);
            this.gbDefine.Location = new System.Drawing.Point(252, 2);
            this.gbDefine.Margin = new System.Windows.Forms.Padding(2);
            this.gbDefine.Name = "gbDefine";
            this.gbDefine.Padding = new System.Windows.Forms.Padding(2);
            this.gbDefine.Size = new System.Drawing.Size(250, 227);
            this.gbDefine.TabIndex = 3;
            this.gbDefine.TabStop = false;
            this.gbDefine.Text = "矩形定义";
            // 
            // btCheck
            // 
            this.btCheck.Location = new System.Drawing.Point(98, 158);
            this.btCheck.Margin = new System.Windows.Forms.Padding(2);
            this.btCheck.Name = "btCheck";
            this.btCheck.Size = new System.Drawing.Size(67, 23);
            this.btCheck.TabIndex = 9;
            this.btCheck.Text = "检查边界";
            this.btCheck.UseVisualStyleBackColor = true;
            this.btCheck.Click += new System.EventHandler(this.btCheck_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(205, 84);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "厘米";
            // 
            // txtRight
            // 
            this.txtRight.Location = new System.Drawing.Point(89, 82);
            this.txtRight.Margin = new System.Windows.Forms.Padding(2);
            this.txtRight.Name = "txtRight";
            this.txtRight.Size = new System.Drawing.Size(113, 21);
            this.txtRight.TabIndex = 7;
            this.txtRight.TextChanged += new System.EventHandler(this.txtRight_TextChanged);
            this.txtRight.Enter += new System.EventHandler(this.txtRight_Enter);
            this.txtRight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRight_KeyPress);
            this.txtRight.Leave += new System.EventHandler(this.txtRight_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(29, 84);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "右边长度：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(205, 59);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "厘米";
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(89, 57);
            this.txtLeft.Margin = new System.Windows.Forms.Padding(2);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(113, 21);
            this.txtLeft.TabIndex = 4;
            this.txtLeft.TextChanged += new System.EventHandler(this.txtLeft_TextChanged);
            this.txtLeft.Enter += new System.EventHandler(this.txtLeft_Enter);
            this.txtLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLeft_KeyPress);
            this.txtLeft.Leave += new System.EventHandler(this.txtLeft_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 59);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "左边长度：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(205, 34);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "厘米";
            // 
            // txtLength
            // 
            this.txtLength.Location = new System.Drawing.Point(89, 32);
            this.txtLength.Margin = new System.Windows.Forms.Padding(2);
            this.txtLength.Name = "txtLength";
            this.txtLength.Size = new System.Drawing.Size(113, 21);
            this.txtLength.TabIndex = 1;
            this.txtLength.TextChanged += new System.EventHandler(this.txtLength_TextChanged);
            this.txtLength.Enter += new System.EventHandler(this.txtLength_Enter);
            this.txtLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLength_KeyPress);
            this.txtLength.Leave += new System.EventHandler(this.txtLength_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 34);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "长度：";
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(300, 365);
            this.btOk.Margin = new System.Windows.Forms.Padding(2);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(56, 18);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "确定";
            this.btOk.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(397, 365);
            this.btCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(56, 18);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // frmRectangle
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(508, 409);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.gbDefine);
            this.Controls.Add(this.panelDraw);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximumSize = new System.Drawing.Size(514, 435);
            this.MinimumSize = new System.Drawing.Size(514, 435);
            this.Name = "frmRectangle";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "矩形";
            this.Load += new System.EventHandler(this.frmRectangle_Load);
            this.panelDraw.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picView)).EndInit();
            this.gbDefine.ResumeLayout(false);
            this.gbDefine.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelDraw;
        private System.Windows.Forms.PictureBox picView;
        private System.Windows.Forms.GroupBox gbDefine;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btCheck;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        public System.Windows.Forms.TextBox txtRight;
        public System.Windows.Forms.TextBox txtLeft;
        public System.Windows.Forms.TextBox txtLength;
    }
}
