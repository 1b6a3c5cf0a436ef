/*
 * A report form bound to an IReport. The picker shows a year or a year-month, depending on
 * Report.Type. Query writes the picked date into Report.ReportDt and loads Report.Html into the
 * embedded browser. Export saves the browser's current ContentHtml as xlsx, so it reflects the
 * last query rather than the picker's current value. Multiple tables are split across sheets.
 */
using FennoNo;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TowerSoft.HtmlToExcel;

namespace ZenriLia.Config
{
    /// <summary>
    /// 报表页:选择月份(或年份)后查询,显示报表并可导出为Excel
    /// </summary>
    public class FrmReport : Form
    {
        private Panel PnlTop;
        private DateTimePicker DtReport;
        private ryControls.ButtonEx BtnQuery;
        private ryControls.ButtonEx BtnExport;
        private OTools.MyWeb myWeb1;
        private System.ComponentModel.IContainer components = null;

        public FrmReport(IReport report)
        {
            InitializeComponent();
            // The browser is initialised before any content is loaded into it.
            this.myWeb1.Init();
            Report = report;
            this.Text = report.Name;
            this.DtReport.CustomFormat = report.Type == ReportType.Year ? "yyyy年" : "yyyy年MM月";
            this.DtReport.Value = report.ReportDt;
        }

        public IReport Report { get; }

        private void BtnQuery_Click(object sender, EventArgs e)
        {
            // ReportDt is assigned before Html is read, so the loaded page is taken after the date
            // change.
            Report.ReportDt = this.DtReport.Value;
            this.myWeb1.LoadContentHtml(Report.Html);
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel文件|*.xlsx";
                // The suggested name is the report name plus the report date as yyyy for yearly
                // reports or yyyyMM otherwise.
                dialog.FileName = Report.Name + Report.ReportDt.ToString(Report.Type == ReportType.Year ? "yyyy" : "yyyyMM") + ".xlsx";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                SaveExcel(dialog.FileName);
            }
            // Shown only after SaveExcel returns. An exception while writing skips this message.
            Msg.ShowMsg("导出成功。", "提示");
        }

        /// <summary>
        /// 将显示的报表写入Excel文件:一个表格时用一个工作表,多个表格时每个表格一个工作表
        /// </summary>
        public void SaveExcel(string fileName)
        {
            // Each match runs from "<table" to the nearest following "</table>", matched
            // case-sensitively.
            MatchCollection tables = Regex.Matches(this.myWeb1.ContentHtml, "<table[\\s\\S]*?</table>");
            byte[] bytes;
            // More than one table gives one sheet per table, named "1", "2" and so on. Zero or one
            // table sends the whole HTML to FromHtmlString instead.
            if (tables.Count > 1)
            {
                using (WorkbookBuilder builder = new WorkbookBuilder())
                {
                    for (int i = 0; i < tables.Count; i++)
                    {
                        builder.AddSheet((i + 1).ToString(), tables[i].Value);
                    }
                    bytes = builder.GetAsByteArray();
                }
            }
            else
            {
                bytes = new WorkbookGenerator().FromHtmlString(this.myWeb1.ContentHtml);
            }
            // WriteAllBytes replaces any existing file at that path.
            File.WriteAllBytes(fileName, bytes);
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
            this.PnlTop = new System.Windows.Forms.Panel();
            this.DtReport = new System.Windows.Forms.DateTimePicker();
            this.BtnQuery = new ryControls.ButtonEx();
            this.BtnExport = new ryControls.ButtonEx();
            this.myWeb1 = new ZenriLia.OTools.MyWeb();
            this.PnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlTop
            // 
            this.PnlTop.Controls.Add(this.BtnExport);
            this.PnlTop.Controls.Add(this.BtnQuery);
            this.PnlTop.Controls.Add(this.DtReport);
            this.PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTop.Location = new System.Drawing.Point(0, 0);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new System.Drawing.Size(870, 40);
            this.PnlTop.TabIndex = 0;
            // 
            // DtReport
            // 
            this.DtReport.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtReport.Location = new System.Drawing.Point(10, 10);
            this.DtReport.Name = "DtReport";
            this.DtReport.ShowUpDown = true;
            this.DtReport.Size = new System.Drawing.Size(103, 21);
            this.DtReport.TabIndex = 0;
            // 
            // BtnQuery
            // 
            this.BtnQuery.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnQuery.Location = new System.Drawing.Point(119, 7);
            this.BtnQuery.Name = "BtnQuery";
            this.BtnQuery.Size = new System.Drawing.Size(65, 27);
            this.BtnQuery.TabIndex = 1;
            this.BtnQuery.Text = "查询";
            this.BtnQuery.Click += new System.EventHandler(this.BtnQuery_Click);
            // 
            // BtnExport
            // 
            this.BtnExport.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnExport.Location = new System.Drawing.Point(190, 7);
            this.BtnExport.Name = "BtnExport";
            this.BtnExport.Size = new System.Drawing.Size(80, 27);
            this.BtnExport.TabIndex = 2;
            this.BtnExport.Text = "导出Excel";
            this.BtnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // myWeb1
            // 
            this.myWeb1.BackColor = System.Drawing.Color.White;
            this.myWeb1.ContentHtml = "";
            this.myWeb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myWeb1.Location = new System.Drawing.Point(0, 40);
            this.myWeb1.Name = "myWeb1";
            this.myWeb1.RemoteCallbackInvokeMode = Chromium.WebBrowser.JSInvokeMode.Inherit;
            this.myWeb1.Size = new System.Drawing.Size(870, 474);
            this.myWeb1.TabIndex = 1;
            // 
            // FrmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(870, 514);
            this.Controls.Add(this.myWeb1);
            this.Controls.Add(this.PnlTop);
            this.Name = "FrmReport";
            this.Text = "报表";
            this.PnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
