namespace ZenriLia
{
    partial class FrmLogin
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLogin));
            this.txtUserId = new ryControls.TextBoxEx2();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPwd = new ryControls.TextBoxEx2();
            this.btnLogin = new ryControls.ButtonEx();
            this.btnCancel = new ryControls.ButtonEx();
            this.pnlTopLogo = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.chkRememberUserId = new System.Windows.Forms.CheckBox();
            this.chkAutoLogin = new System.Windows.Forms.CheckBox();
            this.LblRegUser = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtCompanySN = new ryControls.TextBoxEx2();
            this.LvCompany = new BrightIdeasSoftware.ObjectListView();
            this.OlvNum = new BrightIdeasSoftware.OLVColumn();
            this.OlvCompanyName = new BrightIdeasSoftware.OLVColumn();
            this.pnlTopLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LvCompany)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUserId
            // 
            this.txtUserId.BackColor = System.Drawing.Color.White;
            this.txtUserId.EmptyText = "";
            this.txtUserId.Location = new System.Drawing.Point(97, 103);
            this.txtUserId.MaxLength = 999999999;
            this.txtUserId.Multiline = false;
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.OnlyNumeric = false;
            this.txtUserId.PasswordChar = '\0';
            this.txtUserId.ReadOnly = false;
            this.txtUserId.SelectedText = "";
            this.txtUserId.SelectionLength = 0;
            this.txtUserId.SelectionStart = 0;
            this.txtUserId.Size = new System.Drawing.Size(209, 25);
            this.txtUserId.TabIndex = 1;
            this.txtUserId.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtUserId.ToolTip = "";
            this.txtUserId.WordWrap = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 111);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "用户ID";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "密码";
            // 
            // txtPwd
            // 
            this.txtPwd.BackColor = System.Drawing.Color.White;
            this.txtPwd.EmptyText = "";
            this.txtPwd.Location = new System.Drawing.Point(97, 134);
            this.txtPwd.MaxLength = 999999999;
            this.txtPwd.Multiline = false;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.OnlyNumeric = false;
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.ReadOnly = false;
            this.txtPwd.SelectedText = "";
            this.txtPwd.SelectionLength = 0;
            this.txtPwd.SelectionStart = 0;
            this.txtPwd.Size = new System.Drawing.Size(209, 25);
            this.txtPwd.TabIndex = 2;
            this.txtPwd.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtPwd.ToolTip = "";
            this.txtPwd.WordWrap = true;
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtPwd_KeyDown);
            // 
            // btnLogin
            // 
            this.btnLogin.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.btnLogin.Location = new System.Drawing.Point(171, 192);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(65, 27);
            this.btnLogin.TabIndex = 6;
            this.btnLogin.Text = "登陆";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.BtnLogin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.btnCancel.Location = new System.Drawing.Point(242, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 27);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // pnlTopLogo
            // 
            this.pnlTopLogo.BackColor = System.Drawing.Color.Transparent;
            this.pnlTopLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTopLogo.BackgroundImage")));
            this.pnlTopLogo.Controls.Add(this.lblTitle);
            this.pnlTopLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopLogo.Location = new System.Drawing.Point(0, 0);
            this.pnlTopLogo.Name = "pnlTopLogo";
            this.pnlTopLogo.Size = new System.Drawing.Size(377, 59);
            this.pnlTopLogo.TabIndex = 7;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(132, 27);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "睿元管理系统";
            // 
            // chkRememberUserId
            // 
            this.chkRememberUserId.AutoSize = true;
            this.chkRememberUserId.Location = new System.Drawing.Point(97, 165);
            this.chkRememberUserId.Name = "chkRememberUserId";
            this.chkRememberUserId.Size = new System.Drawing.Size(84, 16);
            this.chkRememberUserId.TabIndex = 4;
            this.chkRememberUserId.Text = "记住用户ID";
            this.chkRememberUserId.UseVisualStyleBackColor = true;
            // 
            // chkAutoLogin
            // 
            this.chkAutoLogin.AutoSize = true;
            this.chkAutoLogin.Location = new System.Drawing.Point(202, 165);
            this.chkAutoLogin.Name = "chkAutoLogin";
            this.chkAutoLogin.Size = new System.Drawing.Size(72, 16);
            this.chkAutoLogin.TabIndex = 5;
            this.chkAutoLogin.Text = "自动登陆";
            this.chkAutoLogin.UseVisualStyleBackColor = true;
            this.chkAutoLogin.CheckedChanged += new System.EventHandler(this.ChkAutoLogin_CheckedChanged);
            // 
            // LblRegUser
            // 
            this.LblRegUser.AutoSize = true;
            this.LblRegUser.Location = new System.Drawing.Point(312, 111);
            this.LblRegUser.Name = "LblRegUser";
            this.LblRegUser.Size = new System.Drawing.Size(29, 12);
            this.LblRegUser.TabIndex = 10;
            this.LblRegUser.TabStop = true;
            this.LblRegUser.Text = "注册";
            this.LblRegUser.Visible = false;
            this.LblRegUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblRegUser_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "公司编号";
            // 
            // TxtCompanySN
            // 
            this.TxtCompanySN.BackColor = System.Drawing.Color.White;
            this.TxtCompanySN.EmptyText = "";
            this.TxtCompanySN.Location = new System.Drawing.Point(97, 72);
            this.TxtCompanySN.MaxLength = 999999999;
            this.TxtCompanySN.Multiline = false;
            this.TxtCompanySN.Name = "TxtCompanySN";
            this.TxtCompanySN.OnlyNumeric = false;
            this.TxtCompanySN.PasswordChar = '\0';
            this.TxtCompanySN.ReadOnly = false;
            this.TxtCompanySN.SelectedText = "";
            this.TxtCompanySN.SelectionLength = 0;
            this.TxtCompanySN.SelectionStart = 0;
            this.TxtCompanySN.Size = new System.Drawing.Size(209, 25);
            this.TxtCompanySN.TabIndex = 0;
            this.TxtCompanySN.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TxtCompanySN.ToolTip = "";
            this.TxtCompanySN.WordWrap = true;
            this.TxtCompanySN.TextChanged2 += new System.EventHandler(this.TxtCompanySN_TextChanged2);
            this.TxtCompanySN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtCompanySN_KeyDown);
            // 
            // LvCompany
            // 
            this.LvCompany.AllColumns.Add(this.OlvNum);
            this.LvCompany.AllColumns.Add(this.OlvCompanyName);
            this.LvCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvCompany.CellEditUseWholeCell = false;
            this.LvCompany.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OlvNum,
            this.OlvCompanyName});
            this.LvCompany.Cursor = System.Windows.Forms.Cursors.Default;
            this.LvCompany.FullRowSelect = true;
            this.LvCompany.HideSelection = false;
            this.LvCompany.Location = new System.Drawing.Point(97, 98);
            this.LvCompany.Name = "LvCompany";
            this.LvCompany.RowHeight = 25;
            this.LvCompany.Size = new System.Drawing.Size(268, 141);
            this.LvCompany.TabIndex = 13;
            this.LvCompany.UseCompatibleStateImageBehavior = false;
            this.LvCompany.View = System.Windows.Forms.View.Details;
            this.LvCompany.Visible = false;
            this.LvCompany.Click += new System.EventHandler(this.LvCompany_Click);
            this.LvCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LvCompany_KeyDown);
            // 
            // OlvNum
            // 
            this.OlvNum.Text = "编号";
            // 
            // OlvCompanyName
            // 
            this.OlvCompanyName.Text = "公司名称";
            this.OlvCompanyName.UseInitialLetterForGroup = true;
            this.OlvCompanyName.Width = 180;
            // 
            // FrmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 245);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TxtCompanySN);
            this.Controls.Add(this.LblRegUser);
            this.Controls.Add(this.chkAutoLogin);
            this.Controls.Add(this.chkRememberUserId);
            this.Controls.Add(this.pnlTopLogo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.LvCompany);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登陆";
            this.Load += new System.EventHandler(this.FrmLogin_Load);
            this.Click += new System.EventHandler(this.FrmLogin_Click);
            this.pnlTopLogo.ResumeLayout(false);
            this.pnlTopLogo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LvCompany)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ryControls.TextBoxEx2 txtUserId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ryControls.TextBoxEx2 txtPwd;
        private ryControls.ButtonEx btnLogin;
        private ryControls.ButtonEx btnCancel;
        private System.Windows.Forms.Panel pnlTopLogo;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.CheckBox chkRememberUserId;
        private System.Windows.Forms.CheckBox chkAutoLogin;
        private System.Windows.Forms.LinkLabel LblRegUser;
        private System.Windows.Forms.Label label3;
        private ryControls.TextBoxEx2 TxtCompanySN;
        private BrightIdeasSoftware.ObjectListView LvCompany;
        private BrightIdeasSoftware.OLVColumn OlvNum;
        private BrightIdeasSoftware.OLVColumn OlvCompanyName;
    }
}
