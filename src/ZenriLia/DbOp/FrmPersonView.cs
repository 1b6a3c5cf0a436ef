using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 人员管理
    /// </summary>
    public class FrmPersonView : Form
    {
        /// <summary>
        /// 0 管理,1 单选,2 多选
        /// </summary>
        public int SelectedMode { get; set; } = 0;
        public PersonInfo SelectedItem { get; private set; }
        public List<PersonInfo> SelectedList { get; } = new List<PersonInfo>();
    }
}
