/*
 * Builds a small report table with RyHtml's helpers and turns it into xlsx bytes with
 * TowerSoft.HtmlToExcel. It then reopens the bytes with ClosedXML to check merged ranges and cell
 * values. One test converts a single table with WorkbookGenerator; the other adds two named sheets
 * with WorkbookBuilder.
 */
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using TowerSoft.HtmlToExcel;
using Xunit;
using ZenriLia.Config;

namespace ZenriLia.Tests
{
    /// <summary>
    /// Report-like HTML tables turned into workbooks and read back with ClosedXML.
    /// </summary>
    public class HtmlToExcelTests
    {
        /// <summary>
        /// The title spans three columns (A1:C1), 序号 spans two rows (A2:A3) and 1月 spans two
        /// columns (B2:C2). The last row holds the data: 1, the given value, and a percentage.
        /// </summary>
        private static string ReportTable(string title, string value)
        {
            return RyHtml.GetTableHead(title, 3, "300px")
                + "<tr>" + RyHtml.GetTableTdByRow(0, "序号", 2) + RyHtml.GetTableTdByCol(0, "1月", 2) + "</tr>"
                + "<tr>" + RyHtml.GetTableTd(0, "工资") + RyHtml.GetTableTd(0, "社保") + "</tr>"
                + "<tr>" + RyHtml.GetTableTd(0, "1") + RyHtml.GetTableTd(0, value) + RyHtml.GetTableTd(0, "75.00%") + "</tr>"
                + RyHtml.GetTableFoot();
        }

        [Fact]
        public void GeneratorPutsSpansAsMergedRangesAndValuesInTheirCells()
        {
            byte[] bytes = new WorkbookGenerator().FromHtmlString(ReportTable("工资汇总", "1234.56"));
            using (var workbook = new XLWorkbook(new MemoryStream(bytes)))
            {
                var sheet = workbook.Worksheet(1);
                var merged = sheet.MergedRanges.Select(r => r.RangeAddress.ToString()).OrderBy(a => a).ToList();
                // The addresses are sorted, so the order in which merges are listed does not
                // matter.
                Assert.Equal(new[] { "A1:C1", "A2:A3", "B2:C2" }, merged);
                Assert.Equal("工资汇总", sheet.Cell("A1").GetString());
                Assert.Equal("1月", sheet.Cell("B2").GetString());
                // The row below the row span starts in the second column.
                Assert.Equal("工资", sheet.Cell("B3").GetString());
                Assert.Equal("社保", sheet.Cell("C3").GetString());
                // "1234.56" becomes a number cell, while "75.00%" stays text.
                Assert.Equal(1234.56, sheet.Cell("B4").GetDouble(), 2);
                Assert.Equal("75.00%", sheet.Cell("C4").GetString());
            }
        }

        [Fact]
        public void BuilderMakesOneSheetPerTable()
        {
            byte[] bytes;
            using (var builder = new WorkbookBuilder(new HtmlToExcelSettings() { AutofitColumns = true, ShowFilter = true, ShowRowStripes = true }))
            {
                // AddSheet returns the builder, so calls chain. The bytes are taken before the
                // builder is disposed.
                bytes = builder.AddSheet("1", ReportTable("第一张", "10")).AddSheet("2", ReportTable("第二张", "20")).GetAsByteArray();
            }
            using (var workbook = new XLWorkbook(new MemoryStream(bytes)))
            {
                Assert.Equal(2, workbook.Worksheets.Count);
                Assert.Equal("第二张", workbook.Worksheet("2").Cell("A1").GetString());
                Assert.Equal(20, workbook.Worksheet("2").Cell("B4").GetDouble());
                Assert.Equal(3, workbook.Worksheet("1").MergedRanges.Count);
            }
        }
    }
}
