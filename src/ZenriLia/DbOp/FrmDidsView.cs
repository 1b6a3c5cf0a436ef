/*
 * Department picker built on the list form. It reads the DidsView API with no edit form and
 * single-select mode, then turns the confirmed row into a DidInfo.
 */
using ryCommon;
using System.Linq;
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 选择部门
    /// </summary>
    public class FrmDidsView : FrmDataView
    {
        public FrmDidsView() : base("DidsView", null, new[]
        {
            new ColumnInfo { Id = "name", Text = "部门", Width = 150 },
            new ColumnInfo { Id = "didType", Text = "类型", Width = 100 },
        })
        {
            this.SelectedMode = 1;
            this.Text = "选择部门";
        }

        /// <summary>
        /// Returns null until OK has collected a row. Only the first row is used.
        /// </summary>
        public DidInfo SelectedDid => SelectedRows.Select(row => new DidInfo()
        {
            Id = row["id"].ToInt(),
            Name = row["name"].ToString(),
            DidType = row["didType"].ToString()
        }).FirstOrDefault();
    }
}
