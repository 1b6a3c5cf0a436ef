using FennoNo;

namespace ZenriLia
{
    /// <summary>
    /// 主界面
    /// </summary>
    public class FrmMainUI_New : SkinMdiForm
    {
        public FrmMainUI_New(string[] args) : base(args)
        {
            this.MdiForms.Add(new FrmToolsView());
        }
    }
}
