using ryCommon;
using System.Windows.Forms;

namespace ZenriLia.Config
{
    /// <summary>
    /// 导入Excel接口
    /// </summary>
    public interface IImportExcel
    {
        /// <summary>
        /// 显示名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 服务端对应的API
        /// </summary>
        string APIName { get; }

        /// <summary>
        /// Columns expected in the imported spreadsheet.
        /// </summary>
        ColumnInfo[] ExcelColumnItems { get; }
    }
}
