/*
 * Edits one record through the API named by APIName. GetInfo fetches a record by id with
 * model_type=get and fills the controls, and BtnOK_Click posts every field back with
 * model_type=edit. GetInfo stores the id in selectId, which the edit request sends, so it has to
 * run first when an existing record is edited. The two DoubleText fields keep raw ids in selectId
 * and display names in Text, and their OnSelected handlers fill them from FrmPersonView. The
 * dialog closes only by setting DialogResult.
 */
using ryCommon;
using ryControls;
using FennoNo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace ZenriLia.DbOp
{
    public class FrmAddRD : SKinForm
    {
        private Label label1;

        private TextBoxEx2 TxtRdNum;

        private TextBoxEx2 TxtName;

        private Label label2;

        private Label label3;

        private DateTimePickerEX dateTimePickerEX1;

        private DateTimePickerEX dateTimePickerEX2;

        private Label label4;

        private Label label5;

        private RyComboBox CbbDform;

        private Label label6;

        private DoubleText DtLead;

        private DoubleText DtPersonlist;

        private Label label7;

        private TextBoxEx2 TxtDes;

        private Label label8;

        private ButtonEx BtnCancel;

        private ButtonEx BtnOK;

        private Label label9;

        private NumericUpDown NumWeight;

        public string APIName { get; set; } = "RDView";


        private IContainer components = null;

        public FrmAddRD()
        {
            InitializeComponent();
        }

        public override void GetInfo(string id)
        {
            selectId = id;
            // The id is placed into the query string as given, with no escaping.
            string argCmd = "api=" + APIName + "&model_type=get&id=" + id;
            PostResult postResult = API.PostUser(argCmd);
            // On failure the error goes to API.ErrorJson and the controls keep their values; on
            // success with zero rows nothing is filled either.
            if (postResult.IsOK)
            {
                DataTable list = postResult.List;
                if (list.Rows.Count > 0)
                {
                    DataRow dataRow = list.Rows[0];
                    // Times are stored as Int64 values and turned back into DateTime for the
                    // pickers.
                    dateTimePickerEX1.Value = dataRow["starttime"].ToInt64().ToDateTime();
                    dateTimePickerEX2.Value = dataRow["endtime"].ToInt64().ToDateTime();
                    TxtRdNum.Text = dataRow["SN"].ToString();
                    TxtName.Text = dataRow["Name"].ToString();
                    CbbDform.Text = dataRow["dform"].ToString();
                    DtLead.selectId = dataRow["lead"].ToString();
                    // Only the lead's id is stored, so the display name is looked up through
                    // API.GetPerson.
                    DtLead.Text = API.GetPerson(dataRow["lead"].ToInt()).Name;
                    NumWeight.Value = dataRow["weight"].ToDecimal();
                    // Raw id list in the ";id;id;" form that DtPersonlist_OnSelected builds; Text
                    // shows the names.
                    DtPersonlist.selectId = dataRow["personlist"].ToString();
                    DtPersonlist.Text = API.GetPersonNameList(dataRow["personlist"].ToString());
                    TxtDes.Text = dataRow["Des"].ToString();
                }
            }
            else
            {
                API.ErrorJson(postResult);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // The number is checked for being empty before it is checked for a ";", and either
            // failure returns without posting.
            if (TxtRdNum.Text == "")
            {
                Msg.ShowMsg("编号不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (TxtRdNum.Text.IndexOfEx(";") >= 0)
            {
                Msg.ShowMsg("编号不能含有异常字符。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Only the Date part of each picker is sent, so the time of day is dropped. Text
            // fields go through RyWeb.WebDecode.Escape, the lead id is sent as an int through
            // ToInt, and IsAdd is sent along with selectId.
            string argCmd = "api=" + APIName + "&model_type=edit&id=" + selectId + "&isadd=" + IsAdd + "&starttime=" + dateTimePickerEX1.Value.Date.ToInt64() + "&endtime=" + dateTimePickerEX2.Value.Date.ToInt64() + "&sn=" + RyWeb.WebDecode.Escape(TxtRdNum.Text) + "&name=" + RyWeb.WebDecode.Escape(TxtName.Text) + "&dform=" + RyWeb.WebDecode.Escape(CbbDform.Text) + "&lead=" + DtLead.selectId.ToInt() + "&weight=" + NumWeight.Value + "&personlist=" + RyWeb.WebDecode.Escape(DtPersonlist.selectId) + "&Des=" + RyWeb.WebDecode.Escape(TxtDes.Text);
            PostResult postResult = API.PostUser(argCmd);
            if (postResult.IsOK)
            {
                // Only a successful post closes the dialog with OK; on failure it stays open for
                // correction.
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                API.ErrorJson(postResult);
            }
        }

        private void DtLead_OnSelected(object sender, EventArgs e)
        {
            FrmPersonView frmPersonView = new FrmPersonView();
            frmPersonView.SelectedMode = 1;
            // Mode 1 is used for the single lead; if the picker is cancelled, the earlier lead is
            // kept.
            if (frmPersonView.ShowDialog() == DialogResult.OK)
            {
                DtLead.selectId = frmPersonView.SelectedItem.Id.ToString();
                DtLead.Text = frmPersonView.SelectedItem.Name;
            }

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            frmPersonView.Dispose();
        }

        private void DtPersonlist_OnSelected(object sender, EventArgs e)
        {
            FrmPersonView frmPersonView = new FrmPersonView();
            frmPersonView.SelectedMode = 2;
            if (frmPersonView.ShowDialog() == DialogResult.OK)
            {
                // For picked ids 3 and 7 named A and B, ids becomes ";3;7;" and Text becomes
                // "A;B". With nothing picked, ids stays ";" and Text is empty.
                string ids = ";";
                string names = ";";
                for (int i = 0; i < frmPersonView.SelectedList.Count; i++)
                {
                    PersonInfo personInfo = frmPersonView.SelectedList[i];
                    ids = ids + personInfo.Id + ";";
                    names = names + personInfo.Name + ";";
                }

                DtPersonlist.selectId = ids;
                DtPersonlist.Text = names.Trim(';');
            }

            frmPersonView.Dispose();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddRD));
            label1 = new System.Windows.Forms.Label();
            TxtRdNum = new ryControls.TextBoxEx2();
            TxtName = new ryControls.TextBoxEx2();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            dateTimePickerEX1 = new ryControls.DateTimePickerEX();
            dateTimePickerEX2 = new ryControls.DateTimePickerEX();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            CbbDform = new ryControls.RyComboBox();
            label6 = new System.Windows.Forms.Label();
            DtLead = new ryControls.DoubleText();
            DtPersonlist = new ryControls.DoubleText();
            label7 = new System.Windows.Forms.Label();
            TxtDes = new ryControls.TextBoxEx2();
            label8 = new System.Windows.Forms.Label();
            BtnCancel = new ryControls.ButtonEx();
            BtnOK = new ryControls.ButtonEx();
            label9 = new System.Windows.Forms.Label();
            NumWeight = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(NumWeight)).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 33);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(53, 12);
            label1.TabIndex = 0;
            label1.Text = "项目编号";
            // 
            // TxtRdNum
            // 
            TxtRdNum.BackColor = System.Drawing.Color.White;
            TxtRdNum.Location = new System.Drawing.Point(12, 48);
            TxtRdNum.MaxLength = 999999999;
            TxtRdNum.Multiline = false;
            TxtRdNum.Name = "TxtRdNum";
            TxtRdNum.OnlyNumeric = false;
            TxtRdNum.PasswordChar = '\0';
            TxtRdNum.ReadOnly = false;
            TxtRdNum.SelectedText = "";
            TxtRdNum.SelectionLength = 0;
            TxtRdNum.SelectionStart = 0;
            TxtRdNum.Size = new System.Drawing.Size(135, 25);
            TxtRdNum.TabIndex = 1;
            TxtRdNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            TxtRdNum.ToolTip = "";
            TxtRdNum.WordWrap = true;
            TxtRdNum.EmptyText = "";
            // 
            // TxtName
            // 
            TxtName.BackColor = System.Drawing.Color.White;
            TxtName.Location = new System.Drawing.Point(153, 48);
            TxtName.MaxLength = 999999999;
            TxtName.Multiline = false;
            TxtName.Name = "TxtName";
            TxtName.OnlyNumeric = false;
            TxtName.PasswordChar = '\0';
            TxtName.ReadOnly = false;
            TxtName.SelectedText = "";
            TxtName.SelectionLength = 0;
            TxtName.SelectionStart = 0;
            TxtName.Size = new System.Drawing.Size(252, 25);
            TxtName.TabIndex = 3;
            TxtName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            TxtName.ToolTip = "";
            TxtName.WordWrap = true;
            TxtName.EmptyText = "";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(153, 33);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(53, 12);
            label2.TabIndex = 2;
            label2.Text = "项目名称";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 81);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(53, 12);
            label3.TabIndex = 4;
            label3.Text = "开始时间";
            // 
            // dateTimePickerEX1
            // 
            dateTimePickerEX1.CustomFormat = "yyyy年MM月dd日 dddd";
            dateTimePickerEX1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dateTimePickerEX1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePickerEX1.Location = new System.Drawing.Point(12, 96);
            dateTimePickerEX1.Name = "dateTimePickerEX1";
            dateTimePickerEX1.Size = new System.Drawing.Size(194, 23);
            dateTimePickerEX1.TabIndex = 5;
            // 
            // dateTimePickerEX2
            // 
            dateTimePickerEX2.CustomFormat = "yyyy年MM月dd日 dddd";
            dateTimePickerEX2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dateTimePickerEX2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePickerEX2.Location = new System.Drawing.Point(211, 96);
            dateTimePickerEX2.Name = "dateTimePickerEX2";
            dateTimePickerEX2.Size = new System.Drawing.Size(194, 23);
            dateTimePickerEX2.TabIndex = 7;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(211, 81);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(53, 12);
            label4.TabIndex = 6;
            label4.Text = "结束时间";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(12, 123);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(53, 12);
            label5.TabIndex = 8;
            label5.Text = "研发形式";
            // 
            // CbbDform
            // 
            CbbDform.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            CbbDform.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbbDform.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            CbbDform.FormattingEnabled = true;
            CbbDform.Items.AddRange(new object[] {
            "自主研发"});
            CbbDform.Location = new System.Drawing.Point(14, 138);
            CbbDform.Name = "CbbDform";
            CbbDform.Size = new System.Drawing.Size(121, 24);
            CbbDform.TabIndex = 9;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(141, 123);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(65, 12);
            label6.TabIndex = 10;
            label6.Text = "项目负责人";
            // 
            // DtLead
            // 
            DtLead.BackColor = System.Drawing.Color.FromArgb(236, 239, 244);
            DtLead.Location = new System.Drawing.Point(141, 139);
            DtLead.Name = "DtLead";
            DtLead.SelectName = "";
            DtLead.Size = new System.Drawing.Size(159, 24);
            DtLead.TabIndex = 11;
            DtLead.OnSelected += new System.EventHandler(DtLead_OnSelected);
            // 
            // DtPersonlist
            // 
            DtPersonlist.BackColor = System.Drawing.Color.FromArgb(236, 239, 244);
            DtPersonlist.Location = new System.Drawing.Point(14, 181);
            DtPersonlist.Name = "DtPersonlist";
            DtPersonlist.SelectName = "";
            DtPersonlist.Size = new System.Drawing.Size(391, 24);
            DtPersonlist.TabIndex = 13;
            DtPersonlist.OnSelected += new System.EventHandler(DtPersonlist_OnSelected);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(14, 165);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(101, 12);
            label7.TabIndex = 12;
            label7.Text = "研究开发小组成员";
            // 
            // TxtDes
            // 
            TxtDes.BackColor = System.Drawing.Color.White;
            TxtDes.Location = new System.Drawing.Point(14, 223);
            TxtDes.MaxLength = 999999999;
            TxtDes.Multiline = true;
            TxtDes.Name = "TxtDes";
            TxtDes.OnlyNumeric = false;
            TxtDes.PasswordChar = '\0';
            TxtDes.ReadOnly = false;
            TxtDes.SelectedText = "";
            TxtDes.SelectionLength = 0;
            TxtDes.SelectionStart = 0;
            TxtDes.Size = new System.Drawing.Size(393, 220);
            TxtDes.TabIndex = 15;
            TxtDes.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            TxtDes.ToolTip = "";
            TxtDes.WordWrap = true;
            TxtDes.EmptyText = "";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(12, 208);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(29, 12);
            label8.TabIndex = 14;
            label8.Text = "备注";
            // 
            // BtnCancel
            // 
            BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            BtnCancel.BaseColor = System.Drawing.Color.FromArgb(51, 76, 95);
            BtnCancel.Location = new System.Drawing.Point(341, 449);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new System.Drawing.Size(65, 27);
            BtnCancel.TabIndex = 17;
            BtnCancel.Text = "取消";
            BtnCancel.UseVisualStyleBackColor = true;
            BtnCancel.Click += new System.EventHandler(BtnCancel_Click);
            // 
            // BtnOK
            // 
            BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            BtnOK.BaseColor = System.Drawing.Color.FromArgb(51, 76, 95);
            BtnOK.Location = new System.Drawing.Point(270, 449);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new System.Drawing.Size(65, 27);
            BtnOK.TabIndex = 16;
            BtnOK.Text = "确定";
            BtnOK.UseVisualStyleBackColor = true;
            BtnOK.Click += new System.EventHandler(BtnOK_Click);
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(306, 123);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(29, 12);
            label9.TabIndex = 18;
            label9.Text = "权重";
            // 
            // NumWeight
            // 
            NumWeight.DecimalPlaces = 2;
            NumWeight.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            NumWeight.Location = new System.Drawing.Point(308, 139);
            NumWeight.Name = "NumWeight";
            NumWeight.Size = new System.Drawing.Size(97, 23);
            NumWeight.TabIndex = 19;
            NumWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // FrmAddRD
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(416, 487);
            Controls.Add(NumWeight);
            Controls.Add(label9);
            Controls.Add(BtnCancel);
            Controls.Add(BtnOK);
            Controls.Add(TxtDes);
            Controls.Add(label8);
            Controls.Add(DtPersonlist);
            Controls.Add(label7);
            Controls.Add(DtLead);
            Controls.Add(label6);
            Controls.Add(CbbDform);
            Controls.Add(label5);
            Controls.Add(dateTimePickerEX2);
            Controls.Add(label4);
            Controls.Add(dateTimePickerEX1);
            Controls.Add(label3);
            Controls.Add(TxtName);
            Controls.Add(label2);
            Controls.Add(TxtRdNum);
            Controls.Add(label1);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Location = new System.Drawing.Point(0, 0);
            MaximizeBox = false;
            Name = "FrmAddRD";
            Resizable = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "新增";
            ((System.ComponentModel.ISupportInitialize)(NumWeight)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }

}
