namespace ZenriLia.DbOp
{
    partial class FrmAddPerson
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddPerson));
            this.TxtName = new ryControls.TextBoxEx2();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtPosition = new ryControls.TextBoxEx2();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.CbbSex = new ryControls.RyComboBox();
            this.BtnCancel = new ryControls.ButtonEx();
            this.BtnOK = new ryControls.ButtonEx();
            this.DtDid = new ryControls.DoubleText();
            this.CbbEducation = new ryControls.RyComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CbbZY = new ryControls.RyComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.TxtIDCard = new ryControls.TextBoxEx2();
            this.TxtDes = new ryControls.TextBoxEx2();
            this.label8 = new System.Windows.Forms.Label();
            this.CbbZC = new ryControls.RyComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ChkResign = new System.Windows.Forms.CheckBox();
            this.DtResignTime = new System.Windows.Forms.DateTimePicker();
            this.DtEntryTime = new System.Windows.Forms.DateTimePicker();
            this.ChkEntryTime = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.NumDidYear = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.NumDidYear)).BeginInit();
            this.SuspendLayout();
            // 
            // TxtName
            // 
            this.TxtName.BackColor = System.Drawing.Color.White;
            this.TxtName.EmptyText = "";
            this.TxtName.Location = new System.Drawing.Point(12, 50);
            this.TxtName.MaxLength = 999999999;
            this.TxtName.Multiline = false;
            this.TxtName.Name = "TxtName";
            this.TxtName.OnlyNumeric = false;
            this.TxtName.PasswordChar = '\0';
            this.TxtName.ReadOnly = false;
            this.TxtName.SelectedText = "";
            this.TxtName.SelectionLength = 0;
            this.TxtName.SelectionStart = 0;
            this.TxtName.Size = new System.Drawing.Size(115, 25);
            this.TxtName.TabIndex = 5;
            this.TxtName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TxtName.ToolTip = "";
            this.TxtName.WordWrap = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "姓名";
            // 
            // TxtPosition
            // 
            this.TxtPosition.BackColor = System.Drawing.Color.White;
            this.TxtPosition.EmptyText = "";
            this.TxtPosition.Location = new System.Drawing.Point(287, 50);
            this.TxtPosition.MaxLength = 999999999;
            this.TxtPosition.Multiline = false;
            this.TxtPosition.Name = "TxtPosition";
            this.TxtPosition.OnlyNumeric = false;
            this.TxtPosition.PasswordChar = '\0';
            this.TxtPosition.ReadOnly = false;
            this.TxtPosition.SelectedText = "";
            this.TxtPosition.SelectionLength = 0;
            this.TxtPosition.SelectionStart = 0;
            this.TxtPosition.Size = new System.Drawing.Size(136, 25);
            this.TxtPosition.TabIndex = 7;
            this.TxtPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TxtPosition.ToolTip = "";
            this.TxtPosition.WordWrap = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(287, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "职位";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(293, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "部门";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(131, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "性别";
            // 
            // CbbSex
            // 
            this.CbbSex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CbbSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbbSex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbbSex.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CbbSex.FormattingEnabled = true;
            this.CbbSex.Items.AddRange(new object[] {
            "未知",
            "男",
            "女"});
            this.CbbSex.Location = new System.Drawing.Point(133, 50);
            this.CbbSex.Name = "CbbSex";
            this.CbbSex.Size = new System.Drawing.Size(71, 24);
            this.CbbSex.TabIndex = 11;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnCancel.Location = new System.Drawing.Point(361, 268);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(65, 27);
            this.BtnCancel.TabIndex = 19;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnOK.Location = new System.Drawing.Point(290, 268);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(65, 27);
            this.BtnOK.TabIndex = 18;
            this.BtnOK.Text = "确定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // DtDid
            // 
            this.DtDid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(239)))), ((int)(((byte)(244)))));
            this.DtDid.Location = new System.Drawing.Point(290, 93);
            this.DtDid.Name = "DtDid";
            this.DtDid.SelectName = "";
            this.DtDid.Size = new System.Drawing.Size(133, 26);
            this.DtDid.TabIndex = 20;
            this.DtDid.OnSelected += new System.EventHandler(this.DtDid_OnSelected);
            // 
            // CbbEducation
            // 
            this.CbbEducation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CbbEducation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbbEducation.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CbbEducation.FormattingEnabled = true;
            this.CbbEducation.Items.AddRange(new object[] {
            "未知",
            "小学",
            "初中",
            "普高",
            "职高",
            "专科",
            "本科",
            "硕士",
            "博士"});
            this.CbbEducation.Location = new System.Drawing.Point(210, 51);
            this.CbbEducation.Name = "CbbEducation";
            this.CbbEducation.Size = new System.Drawing.Size(71, 24);
            this.CbbEducation.TabIndex = 22;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(208, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "学历";
            // 
            // CbbZY
            // 
            this.CbbZY.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CbbZY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbbZY.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CbbZY.FormattingEnabled = true;
            this.CbbZY.Location = new System.Drawing.Point(210, 141);
            this.CbbZY.Name = "CbbZY";
            this.CbbZY.Size = new System.Drawing.Size(215, 24);
            this.CbbZY.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(208, 125);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "专业/技术";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 25;
            this.label7.Text = "身份证号码";
            // 
            // TxtIDCard
            // 
            this.TxtIDCard.BackColor = System.Drawing.Color.White;
            this.TxtIDCard.EmptyText = "";
            this.TxtIDCard.Location = new System.Drawing.Point(12, 93);
            this.TxtIDCard.MaxLength = 999999999;
            this.TxtIDCard.Multiline = false;
            this.TxtIDCard.Name = "TxtIDCard";
            this.TxtIDCard.OnlyNumeric = false;
            this.TxtIDCard.PasswordChar = '\0';
            this.TxtIDCard.ReadOnly = false;
            this.TxtIDCard.SelectedText = "";
            this.TxtIDCard.SelectionLength = 0;
            this.TxtIDCard.SelectionStart = 0;
            this.TxtIDCard.Size = new System.Drawing.Size(190, 25);
            this.TxtIDCard.TabIndex = 26;
            this.TxtIDCard.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TxtIDCard.ToolTip = "";
            this.TxtIDCard.WordWrap = true;
            // 
            // TxtDes
            // 
            this.TxtDes.BackColor = System.Drawing.Color.White;
            this.TxtDes.EmptyText = "";
            this.TxtDes.Location = new System.Drawing.Point(12, 183);
            this.TxtDes.MaxLength = 999999999;
            this.TxtDes.Multiline = false;
            this.TxtDes.Name = "TxtDes";
            this.TxtDes.OnlyNumeric = false;
            this.TxtDes.PasswordChar = '\0';
            this.TxtDes.ReadOnly = false;
            this.TxtDes.SelectedText = "";
            this.TxtDes.SelectionLength = 0;
            this.TxtDes.SelectionStart = 0;
            this.TxtDes.Size = new System.Drawing.Size(411, 25);
            this.TxtDes.TabIndex = 28;
            this.TxtDes.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TxtDes.ToolTip = "";
            this.TxtDes.WordWrap = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 168);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 27;
            this.label8.Text = "备注";
            // 
            // CbbZC
            // 
            this.CbbZC.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CbbZC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbbZC.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CbbZC.FormattingEnabled = true;
            this.CbbZC.Location = new System.Drawing.Point(12, 141);
            this.CbbZC.Name = "CbbZC";
            this.CbbZC.Size = new System.Drawing.Size(190, 24);
            this.CbbZC.TabIndex = 30;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 125);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 29;
            this.label9.Text = "技术职称等级";
            // 
            // ChkResign
            // 
            this.ChkResign.AutoSize = true;
            this.ChkResign.Location = new System.Drawing.Point(221, 212);
            this.ChkResign.Name = "ChkResign";
            this.ChkResign.Size = new System.Drawing.Size(150, 16);
            this.ChkResign.TabIndex = 31;
            this.ChkResign.Text = "该员工已辞职,并工作到";
            this.ChkResign.UseVisualStyleBackColor = true;
            this.ChkResign.CheckedChanged += new System.EventHandler(this.ChkResign_CheckedChanged);
            // 
            // DtResignTime
            // 
            this.DtResignTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DtResignTime.CustomFormat = "yyyy年MM月dd日 dddd";
            this.DtResignTime.Enabled = false;
            this.DtResignTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DtResignTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtResignTime.Location = new System.Drawing.Point(221, 233);
            this.DtResignTime.Name = "DtResignTime";
            this.DtResignTime.Size = new System.Drawing.Size(205, 23);
            this.DtResignTime.TabIndex = 32;
            // 
            // DtEntryTime
            // 
            this.DtEntryTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DtEntryTime.CustomFormat = "yyyy年MM月dd日 dddd";
            this.DtEntryTime.Enabled = false;
            this.DtEntryTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DtEntryTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtEntryTime.Location = new System.Drawing.Point(14, 233);
            this.DtEntryTime.Name = "DtEntryTime";
            this.DtEntryTime.Size = new System.Drawing.Size(201, 23);
            this.DtEntryTime.TabIndex = 34;
            // 
            // ChkEntryTime
            // 
            this.ChkEntryTime.AutoSize = true;
            this.ChkEntryTime.Location = new System.Drawing.Point(14, 212);
            this.ChkEntryTime.Name = "ChkEntryTime";
            this.ChkEntryTime.Size = new System.Drawing.Size(72, 16);
            this.ChkEntryTime.TabIndex = 33;
            this.ChkEntryTime.Text = "入职时间";
            this.ChkEntryTime.UseVisualStyleBackColor = true;
            this.ChkEntryTime.CheckedChanged += new System.EventHandler(this.ChkEntryTime_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(206, 79);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 36;
            this.label10.Text = "部门年份";
            // 
            // NumDidYear
            // 
            this.NumDidYear.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NumDidYear.Location = new System.Drawing.Point(210, 93);
            this.NumDidYear.Maximum = new decimal(new int[] {
            2200,
            0,
            0,
            0});
            this.NumDidYear.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.NumDidYear.Name = "NumDidYear";
            this.NumDidYear.Size = new System.Drawing.Size(74, 26);
            this.NumDidYear.TabIndex = 37;
            this.NumDidYear.Value = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.NumDidYear.ValueChanged += new System.EventHandler(this.NumDidYear_ValueChanged);
            // 
            // FrmAddPerson
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 306);
            this.Controls.Add(this.NumDidYear);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.DtEntryTime);
            this.Controls.Add(this.ChkEntryTime);
            this.Controls.Add(this.DtResignTime);
            this.Controls.Add(this.ChkResign);
            this.Controls.Add(this.CbbZC);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.TxtDes);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.TxtIDCard);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.CbbZY);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.CbbEducation);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.DtDid);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.CbbSex);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TxtPosition);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAddPerson";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加人员";
            this.Load += new System.EventHandler(this.FrmAddPerson_Load);
            ((System.ComponentModel.ISupportInitialize)(this.NumDidYear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ryControls.TextBoxEx2 TxtName;
        private System.Windows.Forms.Label label2;
        private ryControls.TextBoxEx2 TxtPosition;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private ryControls.RyComboBox CbbSex;
        private ryControls.ButtonEx BtnCancel;
        private ryControls.ButtonEx BtnOK;
        private ryControls.DoubleText DtDid;
        private ryControls.RyComboBox CbbEducation;
        private System.Windows.Forms.Label label5;
        private ryControls.RyComboBox CbbZY;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private ryControls.TextBoxEx2 TxtIDCard;
        private ryControls.TextBoxEx2 TxtDes;
        private System.Windows.Forms.Label label8;
        private ryControls.RyComboBox CbbZC;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox ChkResign;
        private System.Windows.Forms.DateTimePicker DtResignTime;
        private System.Windows.Forms.DateTimePicker DtEntryTime;
        private System.Windows.Forms.CheckBox ChkEntryTime;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown NumDidYear;
    }
}
