/*
 * Edit dialog for one tax subject conversion, with name, type and detail fields. To fill the
 * fields, call GetInfo(id), which also stores selectId. OK then posts AddKMConvert or
 * EditKMConvert depending on isAdd. For copy-and-add, GetInfo fills the fields while isAdd stays
 * 1, so a new record is added. A successful save closes the dialog with OK.
 */
using FennoNo;
using RyWeb;
using System;
using System.Data;
using System.Windows.Forms;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 添加/修改税法科目转换:isAdd 为1时添加(复制并添加也是),为0时修改 selectId 对应的记录
    /// </summary>
    public class FrmKMConvertAdd : SKinForm
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private ryControls.TextBoxEx2 TxtName;
        private ryControls.TextBoxEx2 TxtTypeName;
        private ryControls.TextBoxEx2 TxtDetailName;
        private ryControls.ButtonEx BtnOK;
        private ryControls.ButtonEx BtnCancel;
        private System.ComponentModel.IContainer components = null;

        public FrmKMConvertAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this property chooses between add and edit in BtnOK_Click.
        /// </summary>
        public int isAdd { get; set; } = 1;

        public override void GetInfo(string id)
        {
            // selectId is stored before the request, so it holds the id even if loading fails.
            selectId = id;
            PostResult res = API.PostUser("api=GetKMConvert&id=" + id);
            if (!res.IsOK)
            {
                API.ErrorJson(res);
                return;
            }
            DataTable dt = res.List;
            // When no row comes back, the text boxes keep their current values.
            if (dt.Rows.Count > 0)
            {
                TxtName.Text = dt.Rows[0]["Name"].ToString();
                TxtTypeName.Text = dt.Rows[0]["TypeName"].ToString();
                TxtDetailName.Text = dt.Rows[0]["DetailName"].ToString();
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Only the name is required. The type and detail may be empty.
            if (TxtName.Text.Length == 0)
            {
                Msg.ShowMsg("名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // For example, isAdd 0 and selectId "5" give "api=EditKMConvert&id=5&Name=..."; each
            // text value passes through WebDecode.Escape before it is appended.
            string args = (isAdd == 1 ? "api=AddKMConvert" : "api=EditKMConvert&id=" + selectId)
                + "&Name=" + WebDecode.Escape(TxtName.Text)
                + "&TypeName=" + WebDecode.Escape(TxtTypeName.Text)
                + "&DetailName=" + WebDecode.Escape(TxtDetailName.Text);
            PostResult res = API.PostUser(args);
            if (res.IsOK)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // On failure the dialog stays open so the input can be corrected.
                API.ErrorJson(res);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtName = new ryControls.TextBoxEx2();
            this.TxtTypeName = new ryControls.TextBoxEx2();
            this.TxtDetailName = new ryControls.TextBoxEx2();
            this.BtnOK = new ryControls.ButtonEx();
            this.BtnCancel = new ryControls.ButtonEx();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称";
            // 
            // TxtName
            // 
            this.TxtName.Location = new System.Drawing.Point(12, 55);
            this.TxtName.MaxLength = 100;
            this.TxtName.Name = "TxtName";
            this.TxtName.Size = new System.Drawing.Size(360, 21);
            this.TxtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "类型";
            // 
            // TxtTypeName
            // 
            this.TxtTypeName.Location = new System.Drawing.Point(12, 100);
            this.TxtTypeName.MaxLength = 100;
            this.TxtTypeName.Name = "TxtTypeName";
            this.TxtTypeName.Size = new System.Drawing.Size(360, 21);
            this.TxtTypeName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "明细";
            // 
            // TxtDetailName
            // 
            this.TxtDetailName.Location = new System.Drawing.Point(12, 145);
            this.TxtDetailName.MaxLength = 100;
            this.TxtDetailName.Name = "TxtDetailName";
            this.TxtDetailName.Size = new System.Drawing.Size(360, 21);
            this.TxtDetailName.TabIndex = 5;
            // 
            // BtnOK
            // 
            this.BtnOK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnOK.Location = new System.Drawing.Point(236, 180);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(65, 27);
            this.BtnOK.TabIndex = 6;
            this.BtnOK.Text = "确定";
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnCancel.Location = new System.Drawing.Point(307, 180);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(65, 27);
            this.BtnCancel.TabIndex = 7;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmKMConvertAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 220);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtTypeName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TxtDetailName);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnCancel);
            this.Name = "FrmKMConvertAdd";
            this.Resizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
