using ryCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 人员管理,也用于选择人员(SelectedMode 1 单选,2 多选)
    /// </summary>
    public class FrmPersonView : FrmDataView
    {
        public FrmPersonView() : base("PersonView", typeof(FrmAddPerson), new[]
        {
            new ColumnInfo { Id = "name", Text = "姓名", Width = 100 },
            new ColumnInfo { Id = "sex", Text = "性别", Width = 60 },
            new ColumnInfo { Id = "position", Text = "职位", Width = 120 },
        })
        {
            // 当年所在部门
            AddColumn(new ColumnInfo { Text = "部门", Width = 120 }).AspectGetter = x => API.GetDidName((DataRow)x, DateTime.Now.Year);
            this.Text = "人员管理";
        }

        public PersonInfo SelectedItem => SelectedList.FirstOrDefault();

        public List<PersonInfo> SelectedList => SelectedRows.Select(row => new PersonInfo()
        {
            Id = row["id"].ToInt(),
            Name = row["name"].ToString(),
            IDCard = row["IDCard"].ToString(),
            Position = row["position"].ToString()
        }).ToList();
    }
}
