/*
 * Describes an Excel import of monthly accounting entries. ExcelColumnItems gives the eight
 * expected columns with their ids, header text and widths, and APIName names the API that receives
 * the rows.
 */
using ZenriLia.Config;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace ZenriLia.DbOp
{
    public class MonthAccount_Import:IImportExcel
    {
        public ColumnInfo[] ExcelColumnItems
        {
            get
            {
                // A new array is built on every get, so a caller that changes it does not affect
                // later callers.
                return new ColumnInfo[8]
                {
                new ColumnInfo{
                  Id  ="Time",
                  Text="凭证日期",Width=120
                },
                new ColumnInfo{Id="SNType",Text="凭证号类型",Width=120},
                new ColumnInfo{Id="SN",Text="凭证号",Width=120},
                new ColumnInfo{Id="aType",Text="摘要",Width=110},
                new ColumnInfo{Id="kmsn",Text="科目编码",Width=100},
                new ColumnInfo{Id="name",Text="科目",Width=170},
                new ColumnInfo{Id="Money",Text="金额",Width=170},
                new ColumnInfo{Id="Des",Text="备注",Width=200}
                };
            }

        }
        public string Name { get; } = "电费等月记账";
        public string APIName { get; } = "MonthAccount";
    }
}
