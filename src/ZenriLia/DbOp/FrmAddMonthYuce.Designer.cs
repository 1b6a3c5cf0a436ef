namespace ZenriLia.DbOp
{
    partial class FrmAddMonthYuce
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
            this.LvView = new BrightIdeasSoftware.ObjectListView();
            this.OlvRDSN = new BrightIdeasSoftware.OLVColumn();
            this.OlvRDName = new BrightIdeasSoftware.OLVColumn();
            this.OlvMoney = new BrightIdeasSoftware.OLVColumn();
            this.TxtDes = new ryControls.TextBoxEx2();
            this.label7 = new System.Windows.Forms.Label();
            this.BtnCancel = new ryControls.ButtonEx();
            this.BtnOK = new ryControls.ButtonEx();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.LblTotalMoney = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).BeginInit();
            this.SuspendLayout();
            // 
            // LvView
            // 
            this.LvView.AllColumns.Add(this.OlvRDSN);
            this.LvView.AllColumns.Add(this.OlvRDName);
            this.LvView.AllColumns.Add(this.OlvMoney);
            this.LvView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvView.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.LvView.CellEditUseWholeCell = false;
            this.LvView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OlvRDSN,
            this.OlvRDName,
            this.OlvMoney});
            this.LvView.Cursor = System.Windows.Forms.Cursors.Default;
            this.LvView.FullRowSelect = true;
            this.LvView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LvView.HideSelection = false;
            this.LvView.Location = new System.Drawing.Point(10, 62);
            this.LvView.MultiSelect = false;
            this.LvView.Name = "LvView";
            this.LvView.RowHeight = 25;
            this.LvView.Size = new System.Drawing.Size(473, 346);
            this.LvView.TabIndex = 13;
            this.LvView.UseCellFormatEvents = true;
            this.LvView.UseCompatibleStateImageBehavior = false;
            this.LvView.View = System.Windows.Forms.View.Details;
            this.LvView.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.LvView_CellEditFinishing);
            // 
            // OlvRDSN
            // 
            this.OlvRDSN.Text = "RD";
            this.OlvRDSN.Width = 80;
            // 
            // OlvRDName
            // 
            this.OlvRDName.Text = "RD名称";
            this.OlvRDName.Width = 200;
            // 
            // OlvMoney
            // 
            this.OlvMoney.IsEditable = true;
            this.OlvMoney.Text = "金额";
            this.OlvMoney.Width = 100;
            // 
            // TxtDes
            // 
            this.TxtDes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtDes.BackColor = System.Drawing.Color.White;
            this.TxtDes.EmptyText = "";
            this.TxtDes.Location = new System.Drawing.Point(10, 426);
            this.TxtDes.MaxLength = 999999999;
            this.TxtDes.Multiline = false;
            this.TxtDes.Name = "TxtDes";
            this.TxtDes.OnlyNumeric = false;
            this.TxtDes.PasswordChar = '\0';
            this.TxtDes.ReadOnly = false;
            this.TxtDes.SelectedText = "";
            this.TxtDes.SelectionLength = 0;
            this.TxtDes.SelectionStart = 0;
            this.TxtDes.Size = new System.Drawing.Size(473, 25);
            this.TxtDes.TabIndex = 28;
            this.TxtDes.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TxtDes.ToolTip = "";
            this.TxtDes.WordWrap = true;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 411);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 27;
            this.label7.Text = "备注";
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(418, 455);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(65, 27);
            this.BtnCancel.TabIndex = 26;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnOK.Location = new System.Drawing.Point(347, 455);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(65, 27);
            this.BtnOK.TabIndex = 25;
            this.BtnOK.Text = "确定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy年MM月";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(10, 35);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(103, 21);
            this.dateTimePicker1.TabIndex = 31;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(119, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 32;
            this.label1.Text = "总金额:";
            // 
            // LblTotalMoney
            // 
            this.LblTotalMoney.AutoSize = true;
            this.LblTotalMoney.Location = new System.Drawing.Point(172, 41);
            this.LblTotalMoney.Name = "LblTotalMoney";
            this.LblTotalMoney.Size = new System.Drawing.Size(23, 12);
            this.LblTotalMoney.TabIndex = 33;
            this.LblTotalMoney.Text = "0元";
            // 
            // FrmAddMonthYuce
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 488);
            this.Controls.Add(this.LblTotalMoney);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.TxtDes);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.LvView);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "FrmAddMonthYuce";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加金额预测";
            this.Load += new System.EventHandler(this.FrmAddMonthYuce_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private BrightIdeasSoftware.ObjectListView LvView;
        private BrightIdeasSoftware.OLVColumn OlvMoney;
        private ryControls.TextBoxEx2 TxtDes;
        private System.Windows.Forms.Label label7;
        private ryControls.ButtonEx BtnCancel;
        private ryControls.ButtonEx BtnOK;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private BrightIdeasSoftware.OLVColumn OlvRDSN;
        private BrightIdeasSoftware.OLVColumn OlvRDName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LblTotalMoney;
    }
}
