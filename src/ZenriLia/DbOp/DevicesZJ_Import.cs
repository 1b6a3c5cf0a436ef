/*
 * Describes the device depreciation import through IImportExcel: a year, the asset name and model,
 * then one research-share column per month, plus a display name and an API name. The class holds
 * no state, and every property returns fixed values.
 */
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    public class DevicesZJ_Import : IImportExcel
    {
        public ColumnInfo[] ExcelColumnItems
        {
            get
            {
                // Fifteen columns are built afresh on each read: Year, name, model, then Month1 to
                // Month12 in calendar order. Each month column is 120 wide, so 12 × 120 = 1440,
                // plus 360 for the first three, gives 1800.
                return new ColumnInfo[] {
                    new ColumnInfo { Id = "Year", Text = "年份", Width = 100},
                    new ColumnInfo { Id = "name", Text = "资产名称", Width = 110},
                    new ColumnInfo { Id = "model", Text = "规格型号", Width = 150},
                    new ColumnInfo { Id = "Month1", Text = "1月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month2", Text = "2月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month3", Text = "3月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month4", Text = "4月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month5", Text = "5月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month6", Text = "6月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month7", Text = "7月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month8", Text = "8月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month9", Text = "9月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month10", Text = "10月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month11", Text = "11月研发比例", Width = 120},
                    new ColumnInfo { Id = "Month12", Text = "12月研发比例", Width = 120}
                };
            }
        }

        public string Name { get; } = "设备折旧";

        public string APIName { get; } = "DeviceZJ";
    }
}
