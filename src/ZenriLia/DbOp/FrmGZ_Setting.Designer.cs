namespace ZenriLia.DbOp
{
    partial class FrmGZ_Setting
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
            this.BtnNormalWork = new ryControls.ButtonEx();
            this.BtnOK = new ryControls.ButtonEx();
            this.LvView = new BrightIdeasSoftware.ObjectListView();
            this.OlvRD_Id = new BrightIdeasSoftware.OLVColumn();
            this.OlvRD_SN = new BrightIdeasSoftware.OLVColumn();
            this.OlvRD_Name = new BrightIdeasSoftware.OLVColumn();
            this.OlvRD_starttime = new BrightIdeasSoftware.OLVColumn();
            this.OlvRD_endtime = new BrightIdeasSoftware.OLVColumn();
            this.OlvRD_dform = new BrightIdeasSoftware.OLVColumn();
            this.BtnNoWork = new ryControls.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnNormalWork
            // 
            this.BtnNormalWork.BaseColor = System.Drawing.Color.DarkGreen;
            this.BtnNormalWork.ColorGradient = true;
            this.BtnNormalWork.Location = new System.Drawing.Point(75, 30);
            this.BtnNormalWork.Name = "BtnNormalWork";
            this.BtnNormalWork.Size = new System.Drawing.Size(100, 27);
            this.BtnNormalWork.TabIndex = 34;
            this.BtnNormalWork.Text = "当前为普通上班";
            this.BtnNormalWork.UseVisualStyleBackColor = true;
            this.BtnNormalWork.Click += new System.EventHandler(this.BtnNormalWork_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.BaseColor = System.Drawing.Color.DarkGreen;
            this.BtnOK.ColorGradient = true;
            this.BtnOK.Location = new System.Drawing.Point(4, 30);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(65, 27);
            this.BtnOK.TabIndex = 33;
            this.BtnOK.Text = "确定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // LvView
            // 
            this.LvView.AllColumns.Add(this.OlvRD_Id);
            this.LvView.AllColumns.Add(this.OlvRD_SN);
            this.LvView.AllColumns.Add(this.OlvRD_Name);
            this.LvView.AllColumns.Add(this.OlvRD_starttime);
            this.LvView.AllColumns.Add(this.OlvRD_endtime);
            this.LvView.AllColumns.Add(this.OlvRD_dform);
            this.LvView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvView.CellEditUseWholeCell = false;
            this.LvView.CheckBoxes = true;
            this.LvView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OlvRD_Id,
            this.OlvRD_SN,
            this.OlvRD_Name,
            this.OlvRD_starttime,
            this.OlvRD_endtime,
            this.OlvRD_dform});
            this.LvView.Cursor = System.Windows.Forms.Cursors.Default;
            this.LvView.FullRowSelect = true;
            this.LvView.HideSelection = false;
            this.LvView.Location = new System.Drawing.Point(4, 63);
            this.LvView.Name = "LvView";
            this.LvView.RowHeight = 25;
            this.LvView.Size = new System.Drawing.Size(725, 519);
            this.LvView.TabIndex = 3;
            this.LvView.UseCompatibleStateImageBehavior = false;
            this.LvView.View = System.Windows.Forms.View.Details;
            // 
            // OlvRD_Id
            // 
            this.OlvRD_Id.Text = "序号";
            this.OlvRD_Id.Width = 55;
            // 
            // OlvRD_SN
            // 
            this.OlvRD_SN.Text = "项目编号";
            // 
            // OlvRD_Name
            // 
            this.OlvRD_Name.Text = "项目名称";
            this.OlvRD_Name.Width = 180;
            // 
            // OlvRD_starttime
            // 
            this.OlvRD_starttime.Text = "研发开始日期";
            this.OlvRD_starttime.Width = 170;
            // 
            // OlvRD_endtime
            // 
            this.OlvRD_endtime.Text = "研发截止日期";
            this.OlvRD_endtime.Width = 170;
            // 
            // OlvRD_dform
            // 
            this.OlvRD_dform.Text = "研发形式";
            // 
            // BtnNoWork
            // 
            this.BtnNoWork.BaseColor = System.Drawing.Color.DarkGreen;
            this.BtnNoWork.ColorGradient = true;
            this.BtnNoWork.Location = new System.Drawing.Point(181, 30);
            this.BtnNoWork.Name = "BtnNoWork";
            this.BtnNoWork.Size = new System.Drawing.Size(100, 27);
            this.BtnNoWork.TabIndex = 35;
            this.BtnNoWork.Text = "当前不上班";
            this.BtnNoWork.UseVisualStyleBackColor = true;
            this.BtnNoWork.Click += new System.EventHandler(this.BtnNoWork_Click);
            // 
            // FrmGZ_Setting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 586);
            this.Controls.Add(this.BtnNoWork);
            this.Controls.Add(this.BtnNormalWork);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.LvView);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGZ_Setting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工组设置";
            this.Load += new System.EventHandler(this.FrmGZ_Setting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).EndInit();
            this.ResumeLayout(false);
        }

        private BrightIdeasSoftware.ObjectListView LvView;
        private BrightIdeasSoftware.OLVColumn OlvRD_Id;
        private BrightIdeasSoftware.OLVColumn OlvRD_SN;
        private BrightIdeasSoftware.OLVColumn OlvRD_Name;
        private BrightIdeasSoftware.OLVColumn OlvRD_starttime;
        private BrightIdeasSoftware.OLVColumn OlvRD_endtime;
        private BrightIdeasSoftware.OLVColumn OlvRD_dform;
        private ryControls.ButtonEx BtnOK;
        private ryControls.ButtonEx BtnNormalWork;
        private ryControls.ButtonEx BtnNoWork;
    }
}
