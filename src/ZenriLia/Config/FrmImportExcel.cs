/*
 * An import form driven by an IImportExcel format. The constructor adds one list column per format
 * column. LoadFile maps the header names in row 1 of the first worksheet to column numbers and
 * checks that every format column is present. It then reads each later row into a string[] in the
 * format's column order, skipping blank rows, and shows the result. BtnImport_Click posts each
 * stored row as its own request to the format's API, using the column Ids as parameter names. Rows
 * is the state shared between loading and importing.
 */
using BrightIdeasSoftware;
using ClosedXML.Excel;
using FennoNo;
using RyWeb;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZenriLia.Config
{
    /// <summary>
    /// Excel导入页:按导入格式读取工作簿第一个工作表(第一行为列名),逐行提交到格式对应的接口
    /// </summary>
    public class FrmImportExcel : Form
    {
        private Panel PnlTop;
        private ryControls.ButtonEx BtnOpen;
        private ryControls.ButtonEx BtnImport;
        private Label LblFile;
        private ObjectListView LvView;
        private System.ComponentModel.IContainer components = null;

        public FrmImportExcel(IImportExcel import)
        {
            InitializeComponent();
            Import = import;
            this.Text = import.Name;
            ColumnInfo[] columns = import.ExcelColumnItems;
            for (int i = 0; i < columns.Length; i++)
            {
                // Copies i so each AspectGetter captures its own index. Capturing i itself would
                // leave every getter reading columns.Length, which is out of range.
                int index = i;
                OLVColumn column = new OLVColumn() { Text = columns[i].Text, Width = columns[i].Width };
                // List rows are the string[] arrays from Rows, in format column order.
                column.AspectGetter = x => ((string[])x)[index];
                this.LvView.AllColumns.Add(column);
                this.LvView.Columns.Add(column);
            }
        }

        public IImportExcel Import { get; }

        /// <summary>
        /// 读取的数据行,各列顺序同导入格式
        /// </summary>
        public List<string[]> Rows { get; } = new List<string[]>();

        private void BtnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Excel文件|*.xlsx";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    LoadFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// 读取工作簿;不是可读取的工作簿、缺少导入格式的列或没有数据时提示并返回 false
        /// </summary>
        public bool LoadFile(string fileName)
        {
            XLWorkbook workbook;
            try
            {
                // Any failure to open the file, such as a missing, locked or non-xlsx file, shows
                // a warning. The previous Rows and list stay unchanged because clearing happens
                // only after this point.
                workbook = new XLWorkbook(fileName);
            }
            catch (Exception)
            {
                Msg.ShowMsg("无法读取该文件,请选择Excel工作簿(.xlsx)。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Clearing happens before the header and data checks, so those failures leave Rows and
            // the list empty.
            Rows.Clear();
            this.LvView.ClearObjects();
            this.LblFile.Text = fileName;
            ColumnInfo[] columns = Import.ExcelColumnItems;
            // using disposes the workbook on every exit path, including the missing-column return
            // inside it.
            using (workbook)
            {
                IXLWorksheet sheet = workbook.Worksheet(1);
                Dictionary<string, int> header = new Dictionary<string, int>();
                foreach (IXLCell cell in sheet.Row(1).CellsUsed())
                {
                    // Header texts are trimmed. If two columns share a header, the later column
                    // number wins.
                    header[cell.GetString().Trim()] = cell.Address.ColumnNumber;
                }
                string[] missing = columns.Where(c => !header.ContainsKey(c.Text)).Select(c => c.Text).ToArray();
                if (missing.Length > 0)
                {
                    Msg.ShowMsg("表格缺少以下列:" + string.Join("、", missing), "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                int lastRow = sheet.LastRowUsed().RowNumber();
                for (int r = 2; r <= lastRow; r++)
                {
                    // Cells are read in format order, not sheet order. With format columns [姓名,
                    // 工号], 工号 in column B and 姓名 in column D, the row becomes [D text, B text].
                    string[] row = columns.Select(c => CellText(sheet.Cell(r, header[c.Text]))).ToArray();
                    // Rows where every cell is empty are skipped. Indices in Rows therefore shift
                    // from sheet row numbers after any skipped row.
                    if (row.Any(x => x.Length > 0))
                    {
                        Rows.Add(row);
                    }
                }
            }
            if (Rows.Count == 0)
            {
                Msg.ShowMsg("表格中没有数据。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            this.LvView.AddObjects(Rows);
            return true;
        }

        /// <summary>
        /// 单元格文本:日期为 yyyy-MM-dd(有时刻时为 yyyy-MM-dd HH:mm:ss),数字按原值
        /// </summary>
        private static string CellText(IXLCell cell)
        {
            switch (cell.DataType)
            {
                case XLDataType.DateTime:
                    DateTime time = cell.GetDateTime();
                    // A value at exactly midnight is written as the date alone. Any other time
                    // keeps hours, minutes and seconds.
                    return time.ToString(time.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case XLDataType.Number:
                    // Invariant culture always uses '.' as the decimal separator, so 12 gives "12"
                    // and 0.5 gives "0.5".
                    return cell.GetDouble().ToString(CultureInfo.InvariantCulture);
                default:
                    return cell.GetString().Trim();
            }
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            ColumnInfo[] columns = Import.ExcelColumnItems;
            int count = 0;
            string errors = "";
            for (int i = 0; i < Rows.Count; i++)
            {
                string args = "api=" + Import.APIName + "&model_type=import";
                for (int c = 0; c < columns.Length; c++)
                {
                    // Each value is escaped with WebDecode.Escape. Column Ids are used as
                    // parameter names without escaping.
                    args += "&" + columns[c].Id + "=" + WebDecode.Escape(Rows[i][c]);
                }
                // One request per row, sent in order. A failed row is recorded and the loop
                // continues.
                PostResult result = API.PostUser(args);
                if (result.IsOK)
                {
                    count++;
                }
                else
                {
                    // The row number is the 1-based position in Rows, not the sheet row.
                    errors += "\r\n第" + (i + 1) + "行:" + result.ResultText;
                }
            }
            // Also reached with no loaded rows, which reports 0 imported records.
            Msg.ShowMsg("成功导入" + count + "条记录。" + errors, "提示");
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
            this.BtnOpen = new ryControls.ButtonEx();
            this.BtnImport = new ryControls.ButtonEx();
            this.LblFile = new System.Windows.Forms.Label();
            this.LvView = new BrightIdeasSoftware.ObjectListView();
            this.PnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).BeginInit();
            this.SuspendLayout();
            // 
            // PnlTop
            // 
            this.PnlTop.Controls.Add(this.LblFile);
            this.PnlTop.Controls.Add(this.BtnImport);
            this.PnlTop.Controls.Add(this.BtnOpen);
            this.PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTop.Location = new System.Drawing.Point(0, 0);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new System.Drawing.Size(870, 40);
            this.PnlTop.TabIndex = 0;
            // 
            // BtnOpen
            // 
            this.BtnOpen.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnOpen.Location = new System.Drawing.Point(10, 7);
            this.BtnOpen.Name = "BtnOpen";
            this.BtnOpen.Size = new System.Drawing.Size(75, 27);
            this.BtnOpen.TabIndex = 0;
            this.BtnOpen.Text = "选择文件";
            this.BtnOpen.Click += new System.EventHandler(this.BtnOpen_Click);
            // 
            // BtnImport
            // 
            this.BtnImport.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnImport.Location = new System.Drawing.Point(91, 7);
            this.BtnImport.Name = "BtnImport";
            this.BtnImport.Size = new System.Drawing.Size(65, 27);
            this.BtnImport.TabIndex = 1;
            this.BtnImport.Text = "导入";
            this.BtnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // LblFile
            // 
            this.LblFile.AutoSize = true;
            this.LblFile.Location = new System.Drawing.Point(165, 14);
            this.LblFile.Name = "LblFile";
            this.LblFile.Size = new System.Drawing.Size(0, 12);
            this.LblFile.TabIndex = 2;
            // 
            // LvView
            // 
            this.LvView.CellEditUseWholeCell = false;
            this.LvView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LvView.FullRowSelect = true;
            this.LvView.HideSelection = false;
            this.LvView.Location = new System.Drawing.Point(0, 40);
            this.LvView.Name = "LvView";
            this.LvView.RowHeight = 25;
            this.LvView.Size = new System.Drawing.Size(870, 474);
            this.LvView.TabIndex = 1;
            this.LvView.UseCompatibleStateImageBehavior = false;
            this.LvView.View = System.Windows.Forms.View.Details;
            // 
            // FrmImportExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(870, 514);
            this.Controls.Add(this.LvView);
            this.Controls.Add(this.PnlTop);
            this.Name = "FrmImportExcel";
            this.Text = "导入";
            this.PnlTop.ResumeLayout(false);
            this.PnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
