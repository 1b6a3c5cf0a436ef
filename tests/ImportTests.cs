using System;
using System.Data;
using System.IO;
using System.Linq;
using BrightIdeasSoftware;
using ClosedXML.Excel;
using Xunit;
using ZenriLia.Config;
using ZenriLia.DbOp;

namespace ZenriLia.Tests
{
    /// <summary>
    /// Workbooks made here, imported through the import page of a layout and read back.
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// A workbook whose first row holds the headers and the rows below the values.
        /// </summary>
        private static string Workbook(string name, string[] headers, params object[][] rows)
        {
            string file = Path.Combine(StandIn.Folder, name + ".xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("Sheet1");
                for (int c = 0; c < headers.Length; c++)
                {
                    sheet.Cell(1, c + 1).Value = headers[c];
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

        [Fact]
        public void MaterialRowsAreImportedWithDatesAndNumbersAsText()
        {
            StandIn.Login();
            string[] headers = new CL_Import().ExcelColumnItems.Select(c => c.Text).ToArray();
            string file = Workbook("cl", headers,
                new object[] { "导入材料甲", 5, "张", new DateTime(2042, 3, 1), "否", 123.45, "" },
                new object[] { "导入材料乙", 2.5, "个", new DateTime(2042, 3, 2), "是", 10, "备注" });
            var page = Page(new CL_Import());
            Assert.True(page.LoadFile(file));
            Assert.Equal(2, Ui.Find<ObjectListView>(page, "LvView").Items.Count);
            using (var boxes = new MessageBoxes())
            {
                Ui.Click(page, "BtnImport");
                Assert.Equal("提示|成功导入2条记录。", boxes.Seen.Single());
            }
            page.Close();
            DataRow row = API.PostUser("api=CLView&model_type=getlist&getall=1&name=导入材料乙").List.Rows.Cast<DataRow>().Single();
            Assert.Equal("2.5", row["Count"].ToString());
            Assert.Equal("2042-03-02", row["getTime"].ToString());
            Assert.Equal("10", row["money"].ToString());
            Assert.Equal("备注", row["Des"].ToString());
        }

        [Fact]
        public void WageRowWithAllThirtyEightColumnsIsImported()
        {
            StandIn.Login();
            var columns = new Gongzi_Import().ExcelColumnItems;
            object[] values = columns.Select((c, i) => i == 0 ? (object)2043 : i == 1 ? "导入工资人" : (object)(i * 100)).ToArray();
            var page = Page(new Gongzi_Import());
            Assert.True(page.LoadFile(Workbook("wage", columns.Select(c => c.Text).ToArray(), values)));
            using (new MessageBoxes())
            {
                Ui.Click(page, "BtnImport");
            }
            page.Close();
            DataRow row = API.PostUser("api=WageView&model_type=getlist&getall=1&name=导入工资人").List.Rows.Cast<DataRow>().Single();
            Assert.Equal("2043", row["year"].ToString());
            Assert.Equal("200", row["mwage1"].ToString());
            Assert.Equal("3700", row["mgjj12"].ToString());
        }

        [Fact]
        public void WorkbookMissingAColumnOrRowsIsRefused()
        {
            StandIn.Login();
            string[] headers = new CL_Import().ExcelColumnItems.Select(c => c.Text).Where(t => t != "单位").ToArray();
            var page = Page(new CL_Import());
            using (var boxes = new MessageBoxes())
            {
                Assert.False(page.LoadFile(Workbook("missing", headers, headers.Select(h => (object)"x").ToArray())));
                Assert.False(page.LoadFile(Workbook("empty", new CL_Import().ExcelColumnItems.Select(c => c.Text).ToArray())));
                Assert.Equal(new[] { "提示|表格缺少以下列:单位", "提示|表格中没有数据。" }, boxes.Seen);
            }
            Assert.Empty(Ui.Find<ObjectListView>(page, "LvView").Items);
            page.Close();
        }
    }
}
