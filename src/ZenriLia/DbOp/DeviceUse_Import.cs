/*
 * Describes the device usage log import through IImportExcel: nine columns in a fixed order, a
 * display name and an API name. All of these are fixed values, and no state is kept between calls.
 */
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    public class DeviceUse_Import : IImportExcel
    {
        public ColumnInfo[] ExcelColumnItems
        {
            get
            {
                // A new array is returned on every read, so changes to it do not carry over; the
                // widths 110+150+170+170+100+100+100+160+200 total 1260.
                return new ColumnInfo[] {
                    new ColumnInfo { Id = "name", Text = "资产名称", Width = 110},
                    new ColumnInfo { Id = "model", Text = "规格型号", Width = 150},
                    new ColumnInfo { Id = "starttime", Text = "开始时间", Width = 170},
                    new ColumnInfo { Id = "endtime", Text = "结束时间", Width = 170},
                    new ColumnInfo { Id = "DeviceState", Text = "设备状态", Width = 100},
                    new ColumnInfo { Id = "person", Text = "使用人", Width = 100},
                    new ColumnInfo { Id = "usePurpose", Text = "用途", Width = 100},
                     new ColumnInfo { Id = "useWhere", Text = "使用地点", Width = 160},
                    new ColumnInfo { Id = "Des", Text = "备注", Width = 200}
                };
            }
        }

        public string Name { get; } = "设备使用登记";

        public string APIName { get; } = "DeviceUse";
    }
}
