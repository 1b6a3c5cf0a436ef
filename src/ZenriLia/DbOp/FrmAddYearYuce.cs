using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ryCommon;
using ryControls;
using RyWeb;
using Newtonsoft.Json.Linq;
namespace ZenriLia.DbOp
{
    public class FrmAddYearYuce : FennoNo.SKinForm
    {
        public string APIName { get; set; } = "YearYuce";
        System.ComponentModel.IContainer components = null;
        private Label label1;
        private BrightIdeasSoftware.ObjectListView LvView;
        private BrightIdeasSoftware.OLVColumn OlvMonth;
        private BrightIdeasSoftware.OLVColumn OlvMoney;
        private BrightIdeasSoftware.OLVColumn OlvYuceMoney;
        private Label label2;
        private NumericUpDown NumYuceTotalMoney;
        private TextBoxEx2 TxtDes;
        private Label label7;
        private ButtonEx BtnCancel;
        private ButtonEx BtnOK;
        private Label LblTotalMoney;
        private NumericUpDown NumYear;
        private BrightIdeasSoftware.OLVColumn OlvCLMoney;
        private BrightIdeasSoftware.OLVColumn OlvRight;

        public FrmAddYearYuce()
        {
            InitializeComponent();
            this.OlvMonth.AspectGetter = x => ((MonthYuce_Info)x).Month.ToString() + "月";
            this.OlvMoney.AspectGetter = x => ((MonthYuce_Info)x).Money;
            this.OlvYuceMoney.AspectGetter = x => ((MonthYuce_Info)x).YuceMoney;
            this.OlvYuceMoney.AspectToStringConverter = delegate (object rowObject, object value)
            {
                MonthYuce_Info one = (MonthYuce_Info)rowObject;
                return one.YuceMoney.ToNString("0.00") + "元";
            };
            this.OlvCLMoney.AspectGetter = delegate (object x) { return ((MonthYuce_Info)x).CLTotalMoney; };
            this.OlvCLMoney.AspectToStringConverter = delegate (object rowObject, object value)
            {
                MonthYuce_Info one = (MonthYuce_Info)rowObject;
                return one.CLTotalMoney.ToNString("0.00") + "元";
            };
            this.OlvRight.AspectGetter = delegate (object x)
            {
                MonthYuce_Info one = (MonthYuce_Info)x;
                // Exact decimal comparison; both sides hold cents, so any one-cent difference
                // shows as not matching.
                if (one.Money == one.CLTotalMoney)
                {
                    return "一致";
                }
                else
                {
                    return "不一致";
                }
            };
            LvView.FormatCell += LvView_FormatCell;
        }

        private void LvView_FormatCell(object sender, BrightIdeasSoftware.FormatCellEventArgs e)
        {
            // Grays the forecast column to mark it as not editable. This fires only because
            // UseCellFormatEvents is set on the list.
            if (e.Column == OlvYuceMoney)
            {
                e.SubItem.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Loads an existing record. The year is locked once loaded, so the per-month issued
        /// amounts always match the saved year.
        /// </summary>
        public override void GetInfo(string id)
        {
            selectId = id;
            // Cleared first so a repeated load does not append a second set of twelve rows.
            LvView.ClearObjects();
            string poststrs = "api=" + APIName + "&model_type=get&id=" + id+"&year=2000";
            PostResult info = API.PostUser(poststrs);
            if (info.IsOK)
            {
                DataTable dt = info.List;
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    int year = row["Year"].ToInt();
                    this.NumYear.Value=year;
                    this.NumYear.Enabled=false;
                    this.Text = "设置" + year.ToString() + "年金额预测";
                    // Amounts are stored on the server as whole cents, so 12345 shows as 123.45.
                    // Setting Value here raises ValueChanged, which runs UpdateTime.
                    this.NumYuceTotalMoney.Value = row["YuceMoney"].ToInt64() / 100m;
                    List<MonthYuce_Info> jl = new List<MonthYuce_Info>();
                   
                    // A record with no saved months starts every month at 0.
                    if (row["Json"].ToString().Length == 0)
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            decimal CLObtainMoney = 0m;
                            // One request per month, covering the first of that month up to the
                            // first of the next. For December of 2022 that is 2022-12-01 to
                            // 2023-01-01, because AddMonths rolls into the next year.
                            PostResult clResult = API.PostUser("api=CLTotalMoney&starttime="
                            + new DateTime(year, i + 1, 1).ToInt64().ToString() + "&endtime=" + new DateTime(year, i + 1, 1).AddMonths(1).ToInt64().ToString());
                            if (clResult.IsOK)
                            {
                                // A failed request leaves the month's issued amount at 0, which
                                // the comparison column then shows as not matching any nonzero
                                // entry.
                                CLObtainMoney = clResult.Get("datas", 0L) / 100M;
                            }
                            jl.Add(new MonthYuce_Info() { Month = i + 1, Money = 0m, CLTotalMoney = CLObtainMoney });
                        }
                    }
                    else
                    {
                        // Each month's amount is read from the key "money_" plus the month number,
                        // the same keys GetJson writes.
                        JObject ja = JObject.Parse(row["Json"].ToString());
                        for (int i = 0; i < 12; i++)
                        {
                            decimal CLObtainMoney = 0m;
                            PostResult clResult = API.PostUser("api=CLTotalMoney&starttime="
                                + new DateTime(year, i + 1, 1).ToInt64().ToString()
                                + "&endtime=" + new DateTime(year, i + 1, 1).AddMonths(1).ToInt64().ToString());
                            if (clResult.IsOK)
                            {
                                CLObtainMoney = clResult.Get("datas", 0L) / 100M;
                            }
                            string one = ja["money_" + (i + 1).ToString()]?.ToString();
                            long iMoney = one.ToInt64();
                            jl.Add(new MonthYuce_Info() { Month = i + 1, Money = iMoney / 100m, CLTotalMoney = CLObtainMoney });
                        }
                    }
                    this.LvView.AddObjects(jl);
                    UpdateTime();
                    this.TxtDes.Text = row["Des"].ToString();
                }
            }
            else
            {
                API.ErrorJson(info);
            }
        }

        private void UpdateTime()
        {
            IList jl = LvView.ObjectsList;
            decimal TotalMoney = 0;
            for (int i = 0; i < jl.Count; i++)
            {
                MonthYuce_Info one = (MonthYuce_Info)jl[i];
                TotalMoney += one.Money;
            }
            // These are static, so every row, and every open instance of this dialog, sees the
            // same totals.
            MonthYuce_Info.TotalMoney = TotalMoney;
            MonthYuce_Info.YuceTotalMoney = this.NumYuceTotalMoney.Value;
            LblTotalMoney.Text = TotalMoney.ToNString("0.00") + "元";
            // Redraws all rows, not only the edited one, so every cell shows the new totals.
            this.LvView.RefreshObjects(jl);
        }

        private void LvView_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            MonthYuce_Info row = (MonthYuce_Info)e.RowObject;
            if (row == null || e.Cancel)
                return;
            // Only the amount column is editable, so the new value always belongs to Money.
            row.Money = e.NewValue.ToDecimal();
            UpdateTime();
        }

        string GetJson()
        {
            JObject ret = new JObject();
            IList jl = LvView.ObjectsList;
            for (int i = 0; i < jl.Count; i++)
            {
                MonthYuce_Info one = (MonthYuce_Info)jl[i];
                // Writes cents so the server keeps whole numbers: 123.45 becomes 12345. Both keys
                // carry the month number, so the twelve rows give twenty-four entries.
                ret.Add("money_" + one.Month.ToString(), (one.Money * 100).ToInt64());
                ret.Add("yucemoney_" + one.Month.ToString(), (one.YuceMoney * 100).ToInt64());
            }
            return ret.ToString();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string poststrs = "api=" + APIName + "&model_type=edit&id=" + selectId + "&isadd=" + IsAdd.ToString() + 
            "&Year=" + NumYear.Value.ToInt().ToString()+
            "&TotalMoney=" + (MonthYuce_Info.TotalMoney * 100).ToInt64().ToString()+
            "&YuceMoney=" + (NumYuceTotalMoney.Value * 100).ToInt64().ToString() +
            "&Json=" + WebDecode.Escape(GetJson()) +
            "&Des=" + WebDecode.Escape(this.TxtDes.Text);
            PostResult ir = API.PostUser(poststrs);
            if (ir.IsOK)
            {
                // Setting DialogResult closes the modal dialog. On failure it stays open with the
                // entries kept.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                API.ErrorJson(ir);
            }
        }

        private void FrmAddYearYuce_Load(object sender, EventArgs e)
        {
            // Only a new record is filled here. An existing one is filled by GetInfo.
            if (selectId.Length == 0 || selectId == "0" || selectId == "-1")
            {
                List<MonthYuce_Info> jl = new List<MonthYuce_Info>();
               
                int year = this.NumYear.Value.ToInt();
                for (int i = 0; i < 12; i++)
                {
                    decimal CLObtainMoney = 0m;
                    PostResult clResult = API.PostUser("api=CLTotalMoney&starttime="
                    + new DateTime(year, i + 1, 1).ToInt64().ToString() + "&endtime=" + new DateTime(year, i + 1, 1).AddMonths(1).ToInt64().ToString());
                    if (clResult.IsOK)
                    {
                        CLObtainMoney = clResult.Get("datas", 0L) / 100M;
                    }
                    jl.Add(new MonthYuce_Info() { Month = i + 1, Money = 0m,CLTotalMoney= CLObtainMoney });
                }
                this.LvView.AddObjects(jl);
                UpdateTime();
            }
        }

        private void NumTotalMoney_ValueChanged(object sender, EventArgs e)
        {
            MonthYuce_Info.YuceTotalMoney = this.NumYuceTotalMoney.Value;
            UpdateTime();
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
            this.LvView = new BrightIdeasSoftware.ObjectListView();
            this.OlvMonth = new BrightIdeasSoftware.OLVColumn();
            this.OlvMoney = new BrightIdeasSoftware.OLVColumn();
            this.OlvYuceMoney = new BrightIdeasSoftware.OLVColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.NumYuceTotalMoney = new System.Windows.Forms.NumericUpDown();
            this.TxtDes = new ryControls.TextBoxEx2();
            this.label7 = new System.Windows.Forms.Label();
            this.BtnCancel = new ryControls.ButtonEx();
            this.BtnOK = new ryControls.ButtonEx();
            this.LblTotalMoney = new System.Windows.Forms.Label();
            this.NumYear = new System.Windows.Forms.NumericUpDown();
            this.OlvCLMoney = new BrightIdeasSoftware.OLVColumn();
            this.OlvRight = new BrightIdeasSoftware.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumYuceTotalMoney)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumYear)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "年份";
            // 
            // LvView
            // 
            this.LvView.AllColumns.Add(this.OlvMonth);
            this.LvView.AllColumns.Add(this.OlvMoney);
            this.LvView.AllColumns.Add(this.OlvYuceMoney);
            this.LvView.AllColumns.Add(this.OlvCLMoney);
            this.LvView.AllColumns.Add(this.OlvRight);
            this.LvView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvView.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.LvView.CellEditUseWholeCell = false;
            this.LvView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OlvMonth,
            this.OlvMoney,
            this.OlvYuceMoney,
            this.OlvCLMoney,
            this.OlvRight});
            this.LvView.Cursor = System.Windows.Forms.Cursors.Default;
            this.LvView.FullRowSelect = true;
            this.LvView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LvView.HideSelection = false;
            this.LvView.Location = new System.Drawing.Point(10, 78);
            this.LvView.MultiSelect = false;
            this.LvView.Name = "LvView";
            this.LvView.RowHeight = 25;
            this.LvView.Size = new System.Drawing.Size(473, 330);
            this.LvView.TabIndex = 13;
            this.LvView.UseCellFormatEvents = true;
            this.LvView.UseCompatibleStateImageBehavior = false;
            this.LvView.View = System.Windows.Forms.View.Details;
            this.LvView.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.LvView_CellEditFinishing);
            // 
            // OlvMonth
            // 
            this.OlvMonth.Text = "月份";
            this.OlvMonth.Width = 70;
            // 
            // OlvMoney
            // 
            this.OlvMoney.IsEditable = true;
            this.OlvMoney.Text = "金额";
            this.OlvMoney.Width = 100;
            // 
            // OlvYuceMoney
            // 
            this.OlvYuceMoney.Text = "预测金额";
            this.OlvYuceMoney.Width = 100;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(117, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "预测总金额";
            // 
            // NumYuceTotalMoney
            // 
            this.NumYuceTotalMoney.DecimalPlaces = 2;
            this.NumYuceTotalMoney.Location = new System.Drawing.Point(119, 51);
            this.NumYuceTotalMoney.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.NumYuceTotalMoney.Name = "NumYuceTotalMoney";
            this.NumYuceTotalMoney.Size = new System.Drawing.Size(120, 21);
            this.NumYuceTotalMoney.TabIndex = 15;
            this.NumYuceTotalMoney.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.NumYuceTotalMoney.ValueChanged += new System.EventHandler(this.NumTotalMoney_ValueChanged);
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
            // LblTotalMoney
            // 
            this.LblTotalMoney.AutoSize = true;
            this.LblTotalMoney.Location = new System.Drawing.Point(245, 57);
            this.LblTotalMoney.Name = "LblTotalMoney";
            this.LblTotalMoney.Size = new System.Drawing.Size(41, 12);
            this.LblTotalMoney.TabIndex = 29;
            this.LblTotalMoney.Text = "总金额";
            // 
            // NumYear
            // 
            this.NumYear.Location = new System.Drawing.Point(10, 51);
            this.NumYear.Maximum = new decimal(new int[] {
            2500,
            0,
            0,
            0});
            this.NumYear.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.NumYear.Name = "NumYear";
            this.NumYear.Size = new System.Drawing.Size(103, 21);
            this.NumYear.TabIndex = 30;
            this.NumYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.NumYear.Value = new decimal(new int[] {
            2022,
            0,
            0,
            0});
            // 
            // OlvCLMoney
            // 
            this.OlvCLMoney.Text = "总领料金额";
            this.OlvCLMoney.Width = 100;
            // 
            // OlvRight
            // 
            this.OlvRight.Text = "比对";
            this.OlvRight.Width = 70;
            // 
            // FrmAddYearYuce
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 488);
            this.Controls.Add(this.NumYear);
            this.Controls.Add(this.LblTotalMoney);
            this.Controls.Add(this.TxtDes);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.NumYuceTotalMoney);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LvView);
            this.Controls.Add(this.label1);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "FrmAddYearYuce";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加金额预测";
            this.Load += new System.EventHandler(this.FrmAddYearYuce_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumYuceTotalMoney)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumYear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
