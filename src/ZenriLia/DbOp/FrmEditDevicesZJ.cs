/*
 * A dialog that edits one device's research share for a given year and month through web API
 * calls. GetInfo loads a record by id and fills the numeric box; the OK button sends the box back.
 * The server field SC_Percent holds the complement of what the user sees, so both directions
 * convert with 100 minus the value. The caller must set DeviceId, Year and Month before OK,
 * because they go into the edit request as they are, including the default -1. The outcome is
 * reported through DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FennoNo;
using ryCommon;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 修改设备研发占比
    /// </summary>
    public class FrmEditDevicesZJ : SKinForm
    {
        private Label label1;
        private Label label2;
        private ryControls.ButtonEx BtnCancel;
        private ryControls.ButtonEx BtnOK;
        public ryControls.TextBoxEx2 TxtName;
        public ryControls.TextBoxEx2 TxtModel;
        private Label label12;
        /// <summary>
        /// Keeps the default NumericUpDown range of 0 to 100, so the value sent back also stays
        /// between 0 and 100.
        /// </summary>
        private NumericUpDown NumSC_Percent;

        /// <summary>
        /// 接口名
        /// </summary>
        public string APIName { get; set; } = "DevicesZJ";

        /// <summary>
        /// 设备Id
        /// </summary>
        public int DeviceId { get; set; }=-1;

        /// <summary>
        /// 年份
        /// </summary>
        public int Year { get; set; }=-1;

        /// <summary>
        /// 月份
        /// </summary>
        public int Month { get; set; }=-1;

        private System.ComponentModel.IContainer components = null;

        public FrmEditDevicesZJ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 查看指定ID信息
        /// </summary>
        /// <param name="id"></param>
        public override void GetInfo(string id)
        {
            selectId = id;
            // An id of "-1" means there is nothing to load, so no request is made and the box
            // keeps its current value.
            if (selectId == "-1")
            {
                return;
            }

            string ListData = "api=" + this.APIName + "&model_type=get&id=" + selectId;
            PostResult result = API.PostUser(ListData);
            if (result.IsOK)
            {
                DataTable DTMain = result.List;
                if (DTMain.Rows.Count > 0)
                {
                    DataRow DR = DTMain.Rows[0];
                    // Only the first row is used. For example, a stored SC_Percent of 30 is shown
                    // as 70.
                    NumSC_Percent.Value = 100 - DR["SC_Percent"].ToDecimal();//计算研发比
                }
            }
            else
            {
                // A record that is not found is not reported; other failures are.
                if (result.Result != WebAPI.ResultVar.json_DbUnFound)
                {
                    API.ErrorJson(result);
                }
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Only the name box is checked; the model box may be empty.
            if (TxtName.Text == "")
            {
                Msg.ShowMsg("编号不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // This reverses the conversion in GetInfo: a shown value of 70 is sent as
            // SC_Percent=30.
            string ListData = "api="+this.APIName+"&model_type=edit&DeviceId="+DeviceId+"&year="+Year+"&month="+Month+"&SC_Percent=" + (100 - NumSC_Percent.Value);
            PostResult result = API.PostUser(ListData);
            if (result.IsOK)
            {
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                API.ErrorJson(result);
            }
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
            this.label1 = new Label();
            this.TxtName = new ryControls.TextBoxEx2();
            this.TxtModel = new ryControls.TextBoxEx2();
            this.label2 = new Label();
            this.BtnCancel = new ryControls.ButtonEx();
            this.BtnOK = new ryControls.ButtonEx();
            this.label12 = new Label();
            this.NumSC_Percent = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.NumSC_Percent)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 33);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "设备名称";
            // 
            // TxtName
            // 
            this.TxtName.BackColor = Color.FromArgb(255, 255, 192);
            this.TxtName.EmptyText = "";
            this.TxtName.Location = new Point(12, 48);
            this.TxtName.MaxLength = 999999999;
            this.TxtName.Multiline = false;
            this.TxtName.Name = "TxtName";
            this.TxtName.OnlyNumeric = false;
            this.TxtName.PasswordChar = '\0';
            this.TxtName.ReadOnly = false;
            this.TxtName.SelectedText = "";
            this.TxtName.SelectionLength = 0;
            this.TxtName.SelectionStart = 0;
            this.TxtName.Size = new Size(135, 25);
            this.TxtName.TabIndex = 1;
            this.TxtName.TextAlign = HorizontalAlignment.Left;
            this.TxtName.ToolTip = "";
            this.TxtName.WordWrap = true;
            // 
            // TxtModel
            // 
            this.TxtModel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TxtModel.BackColor = Color.FromArgb(255, 255, 192);
            this.TxtModel.EmptyText = "";
            this.TxtModel.Location = new Point(153, 48);
            this.TxtModel.MaxLength = 999999999;
            this.TxtModel.Multiline = false;
            this.TxtModel.Name = "TxtModel";
            this.TxtModel.OnlyNumeric = false;
            this.TxtModel.PasswordChar = '\0';
            this.TxtModel.ReadOnly = false;
            this.TxtModel.SelectedText = "";
            this.TxtModel.SelectionLength = 0;
            this.TxtModel.SelectionStart = 0;
            this.TxtModel.Size = new Size(133, 25);
            this.TxtModel.TabIndex = 3;
            this.TxtModel.TextAlign = HorizontalAlignment.Left;
            this.TxtModel.ToolTip = "";
            this.TxtModel.WordWrap = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(153, 33);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "规格";
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BtnCancel.BaseColor = Color.FromArgb(51, 76, 95);
            this.BtnCancel.Location = new Point(222, 128);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new Size(65, 27);
            this.BtnCancel.TabIndex = 17;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BtnOK.BaseColor = Color.FromArgb(51, 76, 95);
            this.BtnOK.Location = new Point(151, 128);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new Size(65, 27);
            this.BtnOK.TabIndex = 16;
            this.BtnOK.Text = "确定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new EventHandler(this.BtnOK_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(14, 78);
            this.label12.Name = "label12";
            this.label12.Size = new Size(71, 12);
            this.label12.TabIndex = 50;
            this.label12.Text = "研发占比(%)";
            // 
            // NumSC_Percent
            // 
            this.NumSC_Percent.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.NumSC_Percent.Location = new Point(14, 93);
            this.NumSC_Percent.Name = "NumSC_Percent";
            this.NumSC_Percent.Size = new Size(71, 23);
            this.NumSC_Percent.TabIndex = 51;
            this.NumSC_Percent.TextAlign = HorizontalAlignment.Center;
            // 
            // FrmEditDevicesZJ
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(297, 166);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.NumSC_Percent);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.TxtModel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.label1);
            this.Location = new Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "FrmEditDevicesZJ";
            this.Resizable = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新增";
            ((System.ComponentModel.ISupportInitialize)(this.NumSC_Percent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
