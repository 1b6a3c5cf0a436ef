/*
 * Describes the material requisition import to IImportExcel callers: an ordered column list, a
 * display name and an API name.
 */
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    public class CL_Import : IImportExcel
    {
        /// <summary>
        /// Each read builds a fresh seven-column array, so one caller's edits never reach the next;
        /// the widths total 870.
        /// </summary>
        public ColumnInfo[] ExcelColumnItems { get { return new ColumnInfo[] {
            new ColumnInfo { Id = "name", Text = "材料名称", Width = 110},
            new ColumnInfo { Id = "count", Text = "资产数量", Width = 100},
            new ColumnInfo { Id = "unit", Text = "单位", Width = 80},
            new ColumnInfo { Id = "getTime", Text = "领用时间", Width = 180},
            new ColumnInfo { Id = "OnlySC", Text = "仅属于生产", Width = 100},
            new ColumnInfo { Id = "money", Text = "金额", Width = 100},
            new ColumnInfo { Id = "Des", Text = "备注", Width = 200}
        }; } }

        public string Name { get; } = "材料领用";

        public string APIName { get; } = "CLView";
    }
}
