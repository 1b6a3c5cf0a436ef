/*
 * Supplies an IImportExcel description for one import: the spreadsheet's column layout, a display
 * name and an API name, all fixed values with no logic.
 */
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    public class Devices_Import : IImportExcel
    {
        /// <summary>
        /// Because this property is expression-bodied, each read builds a fresh twelve-element
        /// array, so a caller that alters its entries cannot change what later reads return.
        /// </summary>
        public ColumnInfo[] ExcelColumnItems => new ColumnInfo[]{
            new ColumnInfo { Id="name", Text="资产名称", Width=110},
            new ColumnInfo { Id="model", Text="规格型号", Width=150},
            new ColumnInfo { Id="Type", Text="类型", Width=100},
            new ColumnInfo { Id="count", Text="资产数量", Width=100 },
            new ColumnInfo { Id="unit", Text="单位", Width=80 },
            new ColumnInfo { Id="did", Text="部门", Width=100 },
            new ColumnInfo { Id="ZJMode", Text="折旧方式", Width=100 },
            new ColumnInfo { Id="buytime", Text="购入时间", Width=160 },
            new ColumnInfo { Id="buymoney", Text="购入金额", Width=100},
            new ColumnInfo { Id="ZJ_Year", Text="折旧年限", Width=100 },
            new ColumnInfo { Id="ZJ_MonthMoney", Text="月折旧额", Width=100 },
            new ColumnInfo { Id="Des", Text="备注", Width=200 }
        };

        public string Name { get; } = "设备管理";

        public string APIName { get; } = "DevicesView";
    }
}
