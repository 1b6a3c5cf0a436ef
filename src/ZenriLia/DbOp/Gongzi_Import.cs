/*
 * Describes the Excel layout for wage data imports: a year and a name column, then three columns
 * for each of twelve months, plus the display and API names.
 */
using ZenriLia.Config;
using System.Linq.Expressions;

namespace ZenriLia.DbOp
{
    public class Gongzi_Import : IImportExcel
    {
        public ColumnInfo[] ExcelColumnItems
        {
            // A new array is built on every read.
            get
            {
                // 38 = 2 fixed columns + 12 months × 3.
                ColumnInfo[] columns = new ColumnInfo[38];
                columns[0] = new ColumnInfo { Id = "year", Text = "年", Width = 70 };
                columns[1] = new ColumnInfo { Id = "name", Text = "姓名", Width = 100 };
                for (int i = 0; i < 12; i++)
                {
                    // Month i fills indexes 3i+2 to 3i+4: i=0 gives 2–4, and i=11 gives 35–37, the
                    // last slot.
                    columns[i * 3 + 2] = new ColumnInfo { Id = "mwage" + (i + 1), Text = (i + 1) + "月工资", Width = 100 };
                    columns[i * 3 + 3] = new ColumnInfo { Id = "mshebao" + (i + 1), Text = (i + 1) + "月社保", Width = 100 };
                    columns[i * 3 + 4] = new ColumnInfo { Id = "mgjj" + (i + 1), Text = (i + 1) + "月公积金", Width = 100 };
                }
                return columns;
            }
        }

        public string Name { get; } = "工资管理";

        public string APIName { get; } = "WageView";
    }
}
