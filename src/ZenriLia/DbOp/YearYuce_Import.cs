/*
 * Describes the yearly amount forecast import through IImportExcel: a year, a forecast total,
 * twelve monthly columns and a remark, with a display name and an API name as fixed values.
 */
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    public class YearYuce_Import : IImportExcel
    {
        public ColumnInfo[] ExcelColumnItems
        {
            get
            {
                // Each read returns a new fifteen-column array; Month1 to Month12 keep calendar
                // order at 100 wide each, and the widths add up to 110 + 150 + 1200 + 200 = 1660.
                // YuceMoney sits beside the monthly columns, and nothing here checks that the
                // months sum to it.
                return new ColumnInfo[] {
                    new ColumnInfo { Id = "Year", Text = "年份", Width = 110},
                    new ColumnInfo { Id = "YuceMoney", Text = "预测总金额", Width = 150},
                    new ColumnInfo { Id = "Month1", Text = "1月", Width = 100},
                    new ColumnInfo { Id = "Month2", Text = "2月", Width = 100},
                    new ColumnInfo { Id = "Month3", Text = "3月", Width = 100},
                    new ColumnInfo { Id = "Month4", Text = "4月", Width = 100},
                    new ColumnInfo { Id = "Month5", Text = "5月", Width = 100},
                    new ColumnInfo { Id = "Month6", Text = "6月", Width = 100},
                    new ColumnInfo { Id = "Month7", Text = "7月", Width = 100},
                    new ColumnInfo { Id = "Month8", Text = "8月", Width = 100},
                    new ColumnInfo { Id = "Month9", Text = "9月", Width = 100},
                    new ColumnInfo { Id = "Month10", Text = "10月", Width = 100},
                    new ColumnInfo { Id = "Month11", Text = "11月", Width = 100},
                    new ColumnInfo { Id = "Month12", Text = "12月", Width = 100},
                    new ColumnInfo { Id = "Des", Text = "备注", Width = 200}
                };
            }
        }

        public string Name { get; } = "金额预测导入";

        public string APIName { get; } = "YearYuce";
    }
}
