/*
 * Writes an xlsx with ClosedXML whose first row holds the layout's column texts. The file is
 * loaded in FrmImportExcel, imported with BtnImport, and the message boxes shown are captured as
 * title|text. Results are then checked through API.PostUser, reopened forms, or report HTML split
 * by ReportTests.Tables. The import message gives the count of rows imported, then one line per
 * refused row, numbered as in the sheet where the headers are row 1. Values lets a test name only
 * the columns it needs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ClosedXML.Excel;
using ryCommon;
using ryControls;
using Xunit;
using ZenriLia.Config;
using ZenriLia.DbOp;
using ZenriLia.DbOp.Mdi;
using ZenriLia.DbOp.Mdi.Kaoqin;

namespace ZenriLia.Tests
{
    /// <summary>
    /// Workbooks made here, imported through the import page of a layout into the stand-in, and read
    /// back through the pages and reports that use the imported data.
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// A workbook whose first row holds the headers and the rows below the values.
        /// </summary>
        private static string Workbook(string name, string[] headers, params object[][] rows)
        {
            // The file goes into StandIn.Folder under the given name, so a later call with the
            // same name replaces it.
            string file = Path.Combine(StandIn.Folder, name + ".xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("Sheet1");
                for (int c = 0; c < headers.Length; c++)
                {
                    sheet.Cell(1, c + 1).SetValue(headers[c]);
                    // Cells are filled column by column, so every row needs at least as many
                    // values as there are headers.
                    for (int r = 0; r < rows.Length; r++)
                    {
                        sheet.Cell(r + 2, c + 1).Value = rows[r][c];
                    }
                }
                workbook.SaveAs(file);
            }
            return file;
        }

        private static FrmImportExcel Page(IImportExcel import)
        {
            var page = new FrmImportExcel(import);
            page.Show();
            return page;
        }

        /// <summary>
        /// Loads the rows (under the layout's headers) and imports them; returns the message boxes seen.
        /// </summary>
        private static string[] Import(IImportExcel import, string name, params object[][] rows)
        {
            var page = Page(import);
            using (var boxes = new MessageBoxes())
            {
                // The headers are the layout's own column texts, so LoadFile accepts the sheet and
                // returns true.
                Assert.True(page.LoadFile(Workbook(name, import.ExcelColumnItems.Select(c => c.Text).ToArray(), rows)));
                Ui.Click(page, "BtnImport");
                page.Close();
                return boxes.Seen.ToArray();
            }
        }

        /// <summary>
        /// A row of the layout with the given values by column Id, the others blank.
        /// </summary>
        private static object[] Values(IImportExcel import, params object[] idsAndValues)
        {
            return import.ExcelColumnItems.Select(c =>
            {
                // idsAndValues alternates Id and value, and the value follows its Id. For example,
                // "name","X","count",5 puts X under name, 5 under count, and "" in every other
                // column.
                int i = Array.IndexOf(idsAndValues, c.Id);
                return i < 0 ? "" : idsAndValues[i + 1];
            }).ToArray();
        }

        [Fact]
        public void MaterialRowsReachTheMonthsTotalAndTheIssueSlipAndARowWithoutACountIsRefused()
        {
            StandIn.Login();
            var import = new CL_Import();
            // The third item has no count, so it is refused as sheet row 3 and two are imported.
            // Their money is 123.45 + 10 = 133.45, read back as 13345. The 22:30 entry on March 31
            // still falls before April 1.
            Assert.Equal(new[] { "提示|成功导入2条记录。\r\n第3行:资产数量必须大于0" }, Import(import, "cl",
                Values(import, "name", "导入材料甲", "count", 5, "unit", "张", "getTime", new DateTime(2042, 3, 1), "money", 123.45),
                Values(import, "name", "导入材料乙", "count", 2.5, "unit", "个", "getTime", new DateTime(2042, 3, 31, 22, 30, 0), "money", 10),
                Values(import, "name", "导入材料丙", "unit", "个", "getTime", new DateTime(2042, 3, 2), "money", 10)));
            PostResult total = API.PostUser("api=CLTotalMoney&starttime=" + new DateTime(2042, 3, 1).ToInt64() + "&endtime=" + new DateTime(2042, 4, 1).ToInt64());
            Assert.Equal(13345L, total.Get("datas", 0L));
            var rows = ReportTests.Tables(new CHUKU_Report() { ReportDt = new DateTime(2042, 3, 1) }.Html).SelectMany(t => t);
            // The issue-slip row shows, after its first cell, name, unit, count 2.50 and money
            // 10.00.
            Assert.Contains(rows, r => r.Skip(1).Take(4).SequenceEqual(new[] { "导入材料乙", "个", "2.50", "10.00" }));
        }

        [Fact]
        public void WageRowsReplaceThePersonsMonthAndAnUnknownPersonIsRefused()
        {
            StandIn.Login();
            var add = new FrmAddPerson() { IsAdd = 1, selectId = "-1", selectDt = new DateTime(2043, 1, 1).ToInt64() };
            add.Show();
            Ui.Find<TextBox>(add, "TxtName").Text = "导入工资人";
            Ui.Find<DoubleText>(add, "DtDid").selectId = "5";
            Ui.Click(add, "BtnOK");
            add.Close();
            string id = API.PostUser("api=PersonView&model_type=getlist&getall=1&name=导入工资人").List.Rows[0]["id"].ToString();

            var import = new Gongzi_Import();
            // Both rows are for the same person and month 1, and the later 5123.45 replaces the
            // earlier 4000 (512345 in hundredths). Month 12 has only a wage, so its social
            // insurance and housing fund read 0. The unknown person in row 3 is refused.
            Assert.Equal(new[] { "提示|成功导入2条记录。\r\n第3行:找不到人员:无此人" }, Import(import, "wage",
                Values(import, "year", 2043, "name", "导入工资人", "mwage1", 4000),
                Values(import, "year", 2043, "name", "导入工资人", "mwage1", 5123.45, "mshebao1", 1000, "mgjj1", 500, "mwage12", 6000),
                Values(import, "year", 2043, "name", "无此人", "mwage1", 100)));
            var wages = API.PostUser("api=PersonWage&year=2043&personId=" + id).List.Rows.Cast<DataRow>()
                .Select(w => w["Month"] + ":" + w["mwage"] + "/" + w["mshebao"] + "/" + w["mgjj"]);
            Assert.Equal(new[] { "1:512345/100000/50000", "12:600000/0/0" }, wages);
        }

        [Fact]
        public void YearForecastRowOpensInTheYearForecastDialog()
        {
            StandIn.Login();
            var import = new YearYuce_Import();
            // Every column is 100 except Year, YuceMoney 1200, Month3 150.5 and the Des text, so
            // the months total 11 × 100 + 150.5 = 1250.5.
            object[] row = import.ExcelColumnItems.Select(c => c.Id == "Year" ? 2044 : c.Id == "YuceMoney" ? 1200 : c.Id == "Month3" ? 150.5 : c.Id == "Des" ? (object)"导入" : 100).ToArray();
            Import(import, "yuce", row);
            var edit = new FrmAddYearYuce() { IsAdd = 0 };
            edit.GetInfo(API.PostUser("api=YearYuce&model_type=getlist&getall=1&year=2044").List.Rows[0]["id"].ToString());
            Assert.Equal(1200m, Ui.Find<NumericUpDown>(edit, "NumYuceTotalMoney").Value);
            Assert.Equal("1250.50元", Ui.Find<Label>(edit, "LblTotalMoney").Text);
            // ElementAt(2) is March, the month given 150.5.
            Assert.Equal(150.5m, Ui.Find<ObjectListView>(edit, "LvView").ObjectsList.Cast<MonthYuce_Info>().ElementAt(2).Money);
            edit.Dispose();
        }

        [Fact]
        public void ImportedDevicesSharesAndEntriesReachTheAttendanceRunAndTheAccountReport()
        {
            StandIn.Login();
            const int year = 2046;
            StandIn.Save("api=RDView&model_type=edit&isadd=1&sn=DI-P&name=DI-P&starttime=" + new DateTime(year, 1, 1).ToInt64() + "&endtime=" + new DateTime(year, 12, 31).ToInt64() + "&weight=1");
            var devices = new Devices_Import();
            Import(devices, "devices", Values(devices, "name", "导入设备", "model", "DI-1", "buytime", new DateTime(year, 3, 15)));
            int device = API.PostUser("api=DevicesView&model_type=getlist&getall=1&name=导入设备").List.Rows[0]["id"].ToInt();
            var shares = new DevicesZJ_Import();
            // Row 2 names an unknown device. Row 3 has 150 for May, outside 0 to 100, so the whole
            // row is refused, including its April 20. Only row 1's April 30 is stored.
            Assert.Equal(new[] { "提示|成功导入1条记录。\r\n第2行:找不到设备:无此设备 DI-9\r\n第3行:5月研发比例必须在0到100之间" }, Import(shares, "shares",
                Values(shares, "Year", year, "name", "导入设备", "model", "DI-1", "Month4", 30),
                Values(shares, "Year", year, "name", "无此设备", "model", "DI-9", "Month4", 30),
                Values(shares, "Year", year, "name", "导入设备", "model", "DI-1", "Month4", 20, "Month5", 150)));

            var run = new FrmAutoCreateDeviceKQ();
            run.Show();
            Ui.Find<DateTimePicker>(run, "DtTime").Value = new DateTime(year, 1, 1);
            Ui.Find<RadioButton>(run, "Rb1to5").Checked = true;
            Func<int, DataRow> month = m => API.PostUser("api=DeviceKqView&model_type=getlist&getall=1&year=" + year + "&month=" + m + "&DeviceId=" + device).List.Rows.Cast<DataRow>().SingleOrDefault();
            // The run is made first without overwriting and then with it, so the imported share is
            // applied to the stored rows.
            foreach (bool cover in new[] { false, true })
            {
                Ui.Find<CheckBox>(run, "ChkCoverDb").Checked = cover;
                Ui.Click(run, "BtnCreate");
                StandIn.Pump(() => Ui.Find<Button>(run, "BtnCreate").Text == "生成", 60000);
            }
            run.Close();
            // No row for March, the month in which the device was bought on the 15th. April: 21 ×
            // 8 = 168 hours, and 30% of 168 = 50.4.
            Assert.Null(month(3));
            // April 2046 has 21 weekdays of 8 hours, 30% of them on R&D.
            Assert.Equal(50.4m, month(4)["yf_hours"].ToDecimal());

            var entries = new MonthAccount_Import();
            // One April entry of 1000 under 电费.
            Import(entries, "entries", Values(entries, "Time", new DateTime(year, 4, 10), "SN", "记-009", "aType", "电费", "Money", 1000));
            var table = ReportTests.Tables(new AccountBookFP_Report() { ReportDt = new DateTime(year, 4, 1) }.Html).Single();
            Assert.Equal(new[] { "电费", "1000.00" }, table[3]);
            var project = table.Single(r => r[0] == "DI-P");
            // DI-P is the only project in April, so it takes 100% of the 1000.
            Assert.Equal(new[] { "100.00%", "1000.00" }, project.Skip(2).Take(2));
        }

        [Fact]
        public void DeviceUseRowKeepsTheTimeOfDay()
        {
            StandIn.Login();
            var import = new DeviceUse_Import();
            Import(import, "use", Values(import, "name", "导入使用", "starttime", new DateTime(2047, 1, 5, 8, 30, 0), "endtime", new DateTime(2047, 1, 5)));
            DataRow row = API.PostUser("api=DeviceUse&model_type=getlist&getall=1&name=导入使用").List.Rows[0];
            // The start keeps its time of day; the midnight end reads back as a date only.
            Assert.Equal("2047-01-05 08:30:00|2047-01-05", row["starttime"] + "|" + row["endtime"]);
        }

        [Fact]
        public void FileThatIsNotAWorkbookOrLacksAColumnOrRowsIsRefused()
        {
            StandIn.Login();
            string[] headers = new CL_Import().ExcelColumnItems.Select(c => c.Text).ToArray();
            string text = Path.Combine(StandIn.Folder, "note.xlsx");
            // Plain text saved with an .xlsx name, so the load fails on reading rather than on
            // columns.
            File.WriteAllText(text, "不是工作簿");
            var page = Page(new CL_Import());
            using (var boxes = new MessageBoxes())
            {
                Assert.True(page.LoadFile(Workbook("one", headers, headers.Select(h => (object)"x").ToArray())));
                Assert.False(page.LoadFile(text));
                // The refused file leaves the earlier loaded row in the list.
                Assert.Single(Ui.Find<ObjectListView>(page, "LvView").Items);
                // The sheet lacks the 单位 column, and the refusal names it.
                Assert.False(page.LoadFile(Workbook("missing", headers.Where(t => t != "单位").ToArray(), headers.Select(h => (object)"x").ToArray())));
                // Headers with no rows are refused as holding no data.
                Assert.False(page.LoadFile(Workbook("empty", headers)));
                Assert.Equal(new[] { "提示|无法读取该文件,请选择Excel工作簿(.xlsx)。", "提示|表格缺少以下列:单位", "提示|表格中没有数据。" }, boxes.Seen);
            }
            // After the later refused loads the list is empty, unlike after the unreadable file.
            Assert.Empty(Ui.Find<ObjectListView>(page, "LvView").Items);
            page.Close();
        }
    }
}
