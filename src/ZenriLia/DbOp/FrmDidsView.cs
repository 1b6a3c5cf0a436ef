using System.Windows.Forms;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 部门选择
    /// </summary>
    public class FrmDidsView : Form
    {
        public DidInfo SelectedDid { get; private set; }
    }
}
