/*
 * Posts persons, wages, attendance, projects, stock-outs and ledger entries, renders a report
 * class's Html for a chosen month and checks cells by parsing its HTML tables. Tables flattens
 * every table into rows of cell texts. Row picks the single row whose given column holds a label,
 * so a label that matches twice or not at all fails the test. Money and counts are posted in
 * hundredths and shown with two decimals, for example 500000 appears as 5000.00. The last two
 * tests go through FrmReport and read the saved Excel file with ClosedXML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using HtmlAgilityPack;
using ryCommon;
using Xunit;
using ZenriLia.Config;
using ZenriLia.DbOp.Mdi;

namespace ZenriLia.Tests
{
    /// <summary>
    /// The five reports computed from rows posted to the stand-in, and the export to Excel. Each
    /// report works on a year of its own.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Each table of the HTML as rows of cell texts.
        /// </summary>
        internal static List<List<string[]>> Tables(string html)
        {
            // Only the direct td and th children of each tr count, and InnerText is de-entitized
            // so entities compare as plain text. HTML with no table yields an empty list, because
            // SelectNodes returns null when nothing matches.
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            return (doc.DocumentNode.SelectNodes("//table") ?? Enumerable.Empty<HtmlNode>())
                .Select(t => t.SelectNodes(".//tr").Select(tr => tr.ChildNodes.Where(c => c.Name == "td" || c.Name == "th")
                    .Select(c => HtmlEntity.DeEntitize(c.InnerText)).ToArray()).ToList())
                .ToList();
        }

        private static string[] Row(string html, string first, int column = 1)
        {
            // Looks through the rows of all tables and skips rows too short to have the column.
            // Single throws when the label is missing or appears twice.
            return Tables(html).SelectMany(t => t).Single(r => r.Length > column && r[column] == first);
        }

        /// <summary>
        /// extra carries further query fields such as didJson, IDCard or position, already prefixed
        /// with &amp;.
        /// </summary>
        private static int Person(string name, int did, string extra = "")
        {
            return StandIn.Save("api=PersonView&model_type=edit&isadd=1&name=" + RyWeb.WebDecode.Escape(name) + "&did=" + did + extra).ToInt();
        }

        private static void Wage(int person, int year, int month, long wage, long shebao = 0, long gjj = 0)
        {
            // Wage, shebao and gjj are in hundredths; shebao and gjj default to 0 when not given.
            StandIn.Save("api=WageView&model_type=edit&isadd=1&personid=" + person + "&year=" + year + "&Month=" + month + "&mwage=" + wage + "&mshebao=" + shebao + "&mgjj=" + gjj);
        }

        private static void Project(string sn, string name, DateTime start, DateTime end)
        {
            StandIn.Save("api=RDView&model_type=edit&isadd=1&sn=" + sn + "&name=" + RyWeb.WebDecode.Escape(name) + "&starttime=" + start.ToInt64() + "&endtime=" + end.ToInt64() + "&weight=1");
        }

        private static string Json(string json)
        {
            return RyWeb.WebDecode.Escape(json);
        }

        [Fact]
        public void GZTotalShowsEachMonthsWagesAndBlanksForMonthsWithout()
        {
            StandIn.Login();
            // The person's base did is 5, but didJson gives 4 for 2036, and the report shows 制造部
            // for that year.
            int p = Person("汇总甲", 5, "&didJson=" + Json("{\"y_2036\":4}"));
            Wage(p, 2036, 1, 500000, 100000, 50000);
            Wage(p, 2036, 3, 612345);
            // A report dated July still lists January and March, so it covers the months of the
            // whole year.
            string[] row = Row(new GZ_Total_Report() { ReportDt = new DateTime(2036, 7, 1) }.Html, "汇总甲");
            Assert.Equal(40, row.Length);
            Assert.Equal("制造部", row[2]);
            // Each month takes three cells from index 3: wage, shebao and gjj. January is cells
            // 3–5. February, cells 6–8, is blank because nothing was posted. March, cells 9–11,
            // shows 6123.45 with 0.00 for the defaulted fields.
            Assert.Equal(new[] { "5000.00", "1000.00", "500.00", "", "", "", "6123.45", "0.00", "0.00", "" }, row.Skip(3).Take(10));
            // From index 12, April onward, every cell stays empty.
            Assert.All(row.Skip(12), cell => Assert.Equal("", cell));
        }

        [Fact]
        public void GZFLAddsUpDepartmentsAndSplitsResearchWagesOverProjects()
        {
            StandIn.Login();
            // Departments 1, 3 and 5 land under 管理费用, 生产成本 and the projects respectively.
            int manager = Person("福利管理", 1);
            int worker = Person("福利生产", 3);
            int researcher = Person("福利研发", 5);
            Wage(manager, 2037, 5, 300000, 50000, 20000);
            Wage(worker, 2037, 5, 200000);
            Wage(researcher, 2037, 5, 800000);
            Project("FL-P", "福利项目P", new DateTime(2037, 1, 1), new DateTime(2037, 12, 31));
            // The 80 research hours split into 60 for FL-P and 20 for FL-Q, which has no project
            // row.
            StandIn.Save("api=KqView&model_type=edit&personId=" + researcher + "&year=2037&month=5&yf_hours=80&rd_json="
                + Json("[{\"rdsn\":\"FL-P\",\"hours\":60},{\"rdsn\":\"FL-Q\",\"hours\":20}]"));
            string html = new GZFL_Report() { ReportDt = new DateTime(2037, 5, 20) }.Html;
            Func<string, string> amount = name => Row(html, name, 0)[3];
            // 管理费用 sums wage, shebao and gjj, 3000 + 500 + 200 = 3700. The research wage of 8000
            // splits by hours: 8000 × 60/80 = 6000 under the project's name and 8000 × 20/80 =
            // 2000 under the bare FL-Q. The total is then 3700 + 2000 + 6000 + 2000 = 13700.
            Assert.Equal("3700.00", amount("管理费用"));
            Assert.Equal("2000.00", amount("生产成本"));
            Assert.Equal("6000.00", amount("福利项目P"));
            Assert.Equal("2000.00", amount("FL-Q"));
            Assert.Equal("13700.00", amount("合计"));
            // No 销售费用 row appears when no one posted this month falls under it.
            Assert.DoesNotContain(Tables(html)[0], r => r.Length > 0 && r[0] == "销售费用");
        }

        [Fact]
        public void GZFPSplitsHoursAndWagesOverTheMonthsProjects()
        {
            StandIn.Login();
            Project("FP-A", "分配A", new DateTime(2038, 1, 1), new DateTime(2038, 12, 31));
            // FP-B starts on 10 April and is listed for April; FP-C starts in May and is not.
            Project("FP-B", "分配B", new DateTime(2038, 4, 10), new DateTime(2038, 6, 30));
            Project("FP-C", "分配C", new DateTime(2038, 5, 1), new DateTime(2038, 6, 30));
            int p = Person("分配甲", 5, "&IDCard=330100199001011234&position=" + Json("工程师"));
            int idle = Person("分配乙", 5);
            Wage(p, 2038, 4, 600000);
            // Research takes 120 of 160 hours, which is 75%, and 6000 × 75% gives 4500. The
            // projects receive 4500 and 1500, the 6000 wage in the ratio 90:30.
            StandIn.Save("api=KqView&model_type=edit&personId=" + p + "&year=2038&month=4&work_days=20&work_hours=160&yf_hours=120&Des=" + Json("备注X")
                + "&rd_json=" + Json("[{\"rdsn\":\"FP-A\",\"hours\":90},{\"rdsn\":\"FP-B\",\"hours\":30}]"));
            // A person with no research hours in the month is left out of the report entirely.
            StandIn.Save("api=KqView&model_type=edit&personId=" + idle + "&year=2038&month=4&work_days=20&work_hours=160&yf_hours=0&rd_json=[]");
            string html = new GZFP_Report() { ReportDt = new DateTime(2038, 4, 2) }.Html;
            Assert.Equal(new[] { "1", "分配甲", "330100199001011234", "工程师", "20", "160.00", "120.00", "75.00%", "160.00", "90.00", "30.00",
                "6000.00", "4500.00", "75.00%", "4500.00", "4500.00", "1500.00", "备注X" }, Row(html, "分配甲"));
            Assert.DoesNotContain("分配乙", html);
            Assert.Equal(new[] { "分配A", "分配B" }, Tables(html)[0][3].Skip(2).Take(2));
            // The total row holds its label at column 0 and shows the summed hours, with one cell
            // left blank.
            Assert.Equal(new[] { "160", "120", "", "160", "90.00", "30.00" }, Row(html, "合计", 0).Skip(5).Take(6));
        }

        [Fact]
        public void ChukuPagesFiveRowsAndSlipsTheAllocatedRemainder()
        {
            StandIn.Login();
            Project("CK-P", "出库项目", new DateTime(2039, 1, 1), new DateTime(2039, 12, 31));
            long day = new DateTime(2039, 2, 3, 9, 0, 0).ToInt64();
            // 50000 is 5.00 sheets costing 123.45, of which 2.00 are allocated to CK-P, leaving
            // 3.00 for the general slip.
            StandIn.Save("api=CLView&model_type=edit&isadd=1&name=" + Json("钢板") + "&Unit=" + Json("张") + "&Count=50000&TotalMoney=12345&UseTime=" + day
                + "&json=" + Json("[{\"SN\":\"CK-P\",\"Count\":20000}]"));
            // Five more items make six unallocated lines, one more than a slip holds, so the sixth
            // moves to a second slip.
            for (int i = 2; i <= 6; i++)
            {
                StandIn.Save("api=CLView&model_type=edit&isadd=1&name=" + Json("螺丝" + i) + "&Unit=" + Json("个") + "&Count=10000&TotalMoney=1000&UseTime=" + day);
            }
            var tables = Tables(new CHUKU_Report() { ReportDt = new DateTime(2039, 2, 1) }.Html);
            Assert.Equal(3, tables.Count);
            Assert.Equal(Public_Config.CompanyName + "出库单", tables[0][0][0]);
            // Slip numbers are the day as yyyyMMdd followed by a four-digit counter: 20390203 then
            // 0001, 0002 and 0003.
            Assert.Equal("单号:203902030001", tables[0][1][2]);
            // The remainder is priced pro rata, 123.45 × 3/5 = 74.07, and the allocated part
            // 123.45 × 2/5 = 49.38, so together they give back 123.45. The first slip's total of
            // 114.07 is 74.07 plus four screws at 10.00 each.
            Assert.Equal(new[] { "1", "钢板", "张", "3.00", "74.07", "" }, tables[0][4]);
            Assert.Equal("114.07", tables[0][9][4]);
            Assert.Equal("单号:203902030002", tables[1][1][2]);
            Assert.Equal(new[] { "1", "螺丝6", "个", "1.00", "10.00", "" }, tables[1][4]);
            // The third slip belongs to CK-P and carries the allocated 2.00 sheets.
            Assert.Equal("CK-P", tables[2][2][1]);
            Assert.Equal("单号:203902030003", tables[2][1][2]);
            Assert.Equal(new[] { "1", "钢板", "张", "2.00", "49.38", "" }, tables[2][4]);
        }

        /// <summary>
        /// Posts an entry in the month and the device hours it is shared by.
        /// </summary>
        private static void AccountMonth(int year, int month, params long[] moneys)
        {
            // Only project 1 is created. AB-year-2 is referenced by the hours and by RD_list
            // without a project row, so the report shows its SN instead of a name.
            Project("AB-" + year + "-1", "记账项目一", new DateTime(year, 1, 1), new DateTime(year, 12, 31));
            StandIn.Save("api=DeviceKqView&model_type=edit&DeviceId=9001&year=" + year + "&month=" + month + "&rd_json="
                + Json("[{\"rdsn\":\"AB-" + year + "-2\",\"hours\":90},{\"rdsn\":\"AB-" + year + "-1\",\"hours\":30}]"));
            for (int i = 0; i < moneys.Length; i++)
            {
                // Entries are numbered 记-001, 记-002 and so on, dated the 15th of the month, and
                // each lists both projects.
                StandIn.Save("api=AccountBook&model_type=edit&isadd=1&SN=" + Json("记-00" + (i + 1)) + "&aType=" + Json("电费") + "&Money=" + moneys[i]
                    + "&UseTime=" + new DateTime(year, month, 15).ToInt64() + "&RD_list=" + Json("AB-" + year + "-2;AB-" + year + "-1;"));
            }
        }

        [Fact]
        public void AccountBookSharesTheAmountByProjectHoursAndWritesItInCapitals()
        {
            StandIn.Login();
            // The amount of -100000 appears as 1000.00 and 壹仟元整, so its size without the sign is
            // what gets shared.
            AccountMonth(2040, 6, -100000);
            string html = new AccountBookFP_Report() { ReportDt = new DateTime(2040, 6, 1) }.Html;
            var table = Tables(html).Single();
            // The number is yyyyMM followed by a three-digit entry counter: 204006 then 001.
            Assert.Equal("NO.204006001", table[0][1]);
            // Projects are listed in SN order joined by 、, even though RD_list names project 2
            // first.
            Assert.Equal("AB-2040-1、AB-2040-2", table[4][3]);
            Assert.Equal("待分摊金额大写：壹仟元整", table[8][0]);
            // Shares follow the device hours: 30 of 120 is 25%, so 1000 × 25% = 250; 90 of 120 is
            // 75%, so 750.
            Assert.Equal(new[] { "记账项目一", "30.00", "25.00%", "250.00", "" }, table[11]);
            Assert.Equal(new[] { "AB-2040-2", "90.00", "75.00%", "750.00", "" }, table[12]);
            Assert.Equal(new[] { "合计", "120.00", "100%", "1000.00", "" }, table[13]);
        }

        [Fact]
        public void ReportPageExportsOneSheetPerTableAndEmptyReportsWithoutError()
        {
            StandIn.Login();
            // Two entries, 1000.00 and 400.00, render as two tables and so export as two sheets.
            AccountMonth(2041, 3, 100000, 40000);
            var page = new FrmReport(new AccountBookFP_Report());
            page.Show();
            Ui.Find<System.Windows.Forms.DateTimePicker>(page, "DtReport").Value = new DateTime(2041, 3, 1);
            Ui.Click(page, "BtnQuery");
            Assert.Contains("研 发 费 用 专 项 报 账 分 配 表", Ui.Find<Chromium.WebBrowser.ChromiumWebBrowser>(page, "myWeb1").ShownText);
            string file = Path.Combine(StandIn.Folder, "account.xlsx");
            page.SaveExcel(file);
            page.Close();
            using (var workbook = new XLWorkbook(file))
            {
                Assert.Equal(2, workbook.Worksheets.Count);
                // Sheet 2 holds the second entry, so its number ends in 002, and F12 carries
                // project one's share, 400 × 25% = 100.
                var sheet = workbook.Worksheet("2");
                Assert.Contains(sheet.MergedRanges, r => r.RangeAddress.ToString() == "A1:F1");
                Assert.Equal("研 发 费 用 专 项 报 账 分 配 表", sheet.Cell("A1").GetString());
                Assert.Equal("NO.204103002", sheet.Cell("G1").GetString());
                Assert.Equal("记账项目一", sheet.Cell("A12").GetString());
                Assert.Equal(100, sheet.Cell("F12").GetDouble());
            }

            // A month without stock-outs renders no tables, and saving still writes a workbook
            // with exactly one sheet.
            var empty = new FrmReport(new CHUKU_Report());
            empty.Show();
            Ui.Find<System.Windows.Forms.DateTimePicker>(empty, "DtReport").Value = new DateTime(2041, 4, 1);
            Ui.Click(empty, "BtnQuery");
            empty.SaveExcel(file);
            empty.Close();
            using (var workbook = new XLWorkbook(file))
            {
                Assert.Single(workbook.Worksheets);
            }
        }

        /// <summary>
        /// Queries the given month, saves the export into StandIn.Folder under report.Id, and
        /// reopens it; the caller disposes the returned workbook.
        /// </summary>
        private static XLWorkbook Export(IReport report, DateTime month)
        {
            var page = new FrmReport(report);
            page.Show();
            Ui.Find<System.Windows.Forms.DateTimePicker>(page, "DtReport").Value = month;
            Ui.Click(page, "BtnQuery");
            string file = Path.Combine(StandIn.Folder, report.Id + ".xlsx");
            page.SaveExcel(file);
            page.Close();
            return new XLWorkbook(file);
        }

        [Fact]
        public void WageReportsExportEveryHeaderRowAndIdNumbersAsText()
        {
            StandIn.Login();
            Project("EX-A", "导出项目", new DateTime(2048, 1, 1), new DateTime(2048, 12, 31));
            int p = Person("导出甲", 5, "&IDCard=330100199001011234");
            Wage(p, 2048, 5, 600000);
            StandIn.Save("api=KqView&model_type=edit&personId=" + p + "&year=2048&month=5&work_days=20&work_hours=160&yf_hours=80&rd_json=" + Json("[{\"rdsn\":\"EX-A\",\"hours\":80}]"));
            using (var workbook = Export(new GZFL_Report(), new DateTime(2048, 5, 1)))
            {
                var sheet = workbook.Worksheet(1);
                // Row 3 holds the group titles, with 工资 merged over B3:D3 and 应借科目 merged down
                // A3:A4. Row 4 holds the sub-titles under 工资.
                Assert.Equal(new[] { "应借科目", "工资", "", "", "提取职工福利(14%)", "工资及福利费合计" }, sheet.Row(3).Cells(1, 6).Select(c => c.GetString()));
                Assert.Equal(new[] { "分配项目", "分配率", "分配金额" }, sheet.Row(4).Cells(2, 4).Select(c => c.GetString()));
                Assert.Contains(sheet.MergedRanges, r => r.RangeAddress.ToString() == "A3:A4");
                Assert.Contains(sheet.MergedRanges, r => r.RangeAddress.ToString() == "B3:D3");
            }
            using (var workbook = Export(new GZFP_Report(), new DateTime(2048, 5, 1)))
            {
                // The ID number must be stored as text, because as a number its 18 digits would
                // exceed Excel's 15 significant digits.
                Assert.Contains(workbook.Worksheet(1).CellsUsed(), c => c.DataType == XLDataType.Text && c.GetString() == "330100199001011234");
            }
        }
    }
}
