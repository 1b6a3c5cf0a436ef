/*
 * Turns HTML table markup into a ClosedXML worksheet. CreateWorksheet parses the HTML with
 * HtmlAgilityPack and walks every tr in document order, one sheet row per tr. Each td/th goes into
 * the next free column, and a set of packed row/column keys records which cells earlier rowspans
 * and colspans already cover. Spanned ranges are merged. Borders, and stripes, autofilter and
 * autofit when Settings asks for them, are then applied to the used range. SetValue decides
 * whether a cell's text is stored as a number or as text. GenerateWorkbookFromHtmlNode wraps this
 * to return a single-sheet xlsx as bytes.
 */
using ClosedXML.Excel;
using HtmlAgilityPack;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;

namespace TowerSoft.HtmlToExcel.Utilities
{
    /// <summary>
    /// 将HTML表格的行写入ClosedXML工作表:rowspan/colspan 合并单元格,数字写为数值
    /// </summary>
    internal class ClosedXmlUtilities
    {
        private HtmlToExcelSettings Settings { get; }

        public ClosedXmlUtilities(HtmlToExcelSettings settings)
        {
            // A null settings argument falls back to HtmlToExcelSettings.Defaults, so Settings is
            // never null afterwards.
            Settings = settings ?? HtmlToExcelSettings.Defaults;
        }

        public byte[] GenerateWorkbookFromHtmlNode(string html)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            using (MemoryStream stream = new MemoryStream())
            {
                CreateWorksheet(workbook, "Sheet1", html);
                workbook.SaveAs(stream);
                // ToArray copies the whole buffer whatever the stream position is after SaveAs.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The rows of every table in the HTML go to one sheet, one after the other.
        /// </summary>
        public IXLWorksheet CreateWorksheet(IXLWorkbook workbook, string sheetName, string html)
        {
            IXLWorksheet sheet = workbook.Worksheets.Add(sheetName);
            HtmlDocument doc = new HtmlDocument();
            // Null HTML is parsed as an empty document. SelectNodes then finds no tr and returns
            // null, which the check below handles.
            doc.LoadHtml(html ?? "");
            // Cells already covered by a span from a row above.
            HashSet<long> taken = new HashSet<long>();
            int headerRows = 0;
            int row = 0;
            HtmlNodeCollection trs = doc.DocumentNode.SelectNodes("//tr");
            if (trs != null)
            {
                foreach (HtmlNode tr in trs)
                {
                    // Rows are numbered 1-based and continuously across all tables, so a second
                    // table starts directly under the first.
                    row++;
                    int col = 1;
                    bool onlyTh = true;
                    // Only direct td/th children count. Whitespace text nodes and other elements
                    // are skipped without using a column.
                    foreach (HtmlNode td in tr.ChildNodes)
                    {
                        if (td.Name != "td" && td.Name != "th")
                        {
                            continue;
                        }
                        onlyTh &= td.Name == "th";
                        // Steps past columns covered by a rowspan from above. For example, if row
                        // 1 has a td with rowspan=2 in column 1, key (2,1) is taken, so row 2's
                        // first cell lands in column 2.
                        while (taken.Contains(Key(row, col)))
                        {
                            col++;
                        }
                        // Missing spans default to 1. Zero or negative values are raised to 1, so
                        // every cell covers at least itself.
                        int rowSpan = System.Math.Max(1, td.GetAttributeValue("rowspan", 1));
                        int colSpan = System.Math.Max(1, td.GetAttributeValue("colspan", 1));
                        IXLCell cell = sheet.Cell(row, col);
                        SetValue(cell, HttpUtility.HtmlDecode(td.InnerText).Trim());
                        if (td.Name == "th")
                        {
                            cell.Style.Font.Bold = true;
                        }
                        // Marks every cell of the span as taken, including the cell itself, so
                        // later cells in this row and later rows skip them.
                        for (int r = row; r < row + rowSpan; r++)
                        {
                            for (int c = col; c < col + colSpan; c++)
                            {
                                taken.Add(Key(r, c));
                            }
                        }
                        if (rowSpan > 1 || colSpan > 1)
                        {
                            sheet.Range(row, col, row + rowSpan - 1, col + colSpan - 1).Merge();
                        }
                        // The next cell starts after the full colspan. A cell with colspan=3 in
                        // column 2 sends the next one to column 5.
                        col += colSpan;
                    }
                    // headerRows counts only the leading run of rows made entirely of th. With
                    // rows 1–2 all th, row 3 td and row 4 th, it stays at 2.
                    if (onlyTh && headerRows == row - 1)
                    {
                        headerRows = row;
                    }
                }
            }
            IXLRange used = sheet.RangeUsed();
            if (used != null)
            {
                used.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                used.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                // Stripes and the filter are set on the cells themselves rather than through an
                // Excel table, which cannot hold merged cells.
                if (Settings.ShowRowStripes)
                {
                    // Stripes begin at the second row after the headers and then every other row.
                    // With headerRows = 1 that is rows 3, 5, 7 and so on, across columns 1 to the
                    // last used column.
                    for (int r = headerRows + 2; r <= used.LastRow().RowNumber(); r += 2)
                    {
                        sheet.Row(r).Cells(1, used.LastColumn().ColumnNumber()).Style.Fill.BackgroundColor = XLColor.FromArgb(242, 242, 242);
                    }
                }
                if (Settings.ShowFilter)
                {
                    // The filter range runs from row headerRows + 1 to the last used row and
                    // column.
                    sheet.Range(headerRows + 1, 1, used.LastRow().RowNumber(), used.LastColumn().ColumnNumber()).SetAutoFilter();
                }
                if (Settings.AutofitColumns)
                {
                    sheet.Columns().AdjustToContents();
                }
            }
            return sheet;
        }

        private static long Key(int row, int col)
        {
            // The row goes into the bits above bit 20 and the column into the low 20 bits. For
            // example, row 2, column 3 gives 2·1048576 + 3 = 2097155. Keys stay distinct while the
            // column is below 2^20.
            return (long)row << 20 | (uint)col;
        }

        /// <summary>
        /// Plain numbers are written as numbers, anything else (such as "75.00%", "0012" or an ID
        /// number of more than the 15 significant digits a spreadsheet number keeps) as text.
        /// </summary>
        private static void SetValue(IXLCell cell, string text)
        {
            // "0012" counts as leading zero, but "0.5" and a lone "0" do not, so those two can
            // still be numbers.
            bool leadingZero = text.Length > 1 && text[0] == '0' && text[1] != '.';
            // Strips the leading sign, zeros and points before counting digits. For example,
            // "-0.00123" leaves "123", which is 3 digits.
            bool tooLong = text.TrimStart('-', '0', '.').Count(char.IsDigit) > 15;
            // Only a sign and a decimal point are allowed, parsed in invariant culture. So
            // "1,234", "75.00%" and "1e5" fail here and are written as text.
            if (!leadingZero && !tooLong && decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal number))
            {
                cell.SetValue(number);
            }
            else
            {
                cell.SetValue(text);
                // The text data type is set explicitly so the string is not reinterpreted as a
                // number or date.
                cell.DataType = XLDataType.Text;
            }
        }
    }
}
