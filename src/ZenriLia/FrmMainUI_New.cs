/*
 * Main window that opens with the tools view as its first MDI page and works with later launches
 * of the program. Once its window handle exists, it records the handle in Win.dat under the user
 * data folder. When a WM_SHOWME message arrives, it brings itself back from minimised, shows and
 * activates itself, and consumes that message.
 */
using FennoNo;
using ryCommon;
using System;
using System.Windows.Forms;

namespace ZenriLia
{
    /// <summary>
    /// 主界面,首页为工具页,各工具以选项卡打开
    /// </summary>
    public class FrmMainUI_New : SkinMdiForm
    {
        /// <summary>
        /// 另一个实例启动时发来的消息,收到后显示并激活本窗口
        /// </summary>
        internal const int WM_SHOWME = 17189;

        public FrmMainUI_New(string[] args) : base(args)
        {
            this.Text = "道商云 - " + Public_Config.CompanyName;
            this.MdiForms.Add(new FrmToolsView());
        }

        /// <summary>
        /// 记录窗口句柄,供再次启动的实例找到本窗口
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The path is built by plain concatenation, so it is only as complete as
            // UserDataFolder is when the handle is created.
            Ini ini = new Ini(Soft_ConstInfo.UserDataFolder + "\\Win.dat");
            // Windows Forms calls this again whenever the handle is recreated, so the stored
            // decimal text is overwritten with the current handle.
            ini.WriteIni("ZenriLia", "hwnd", this.Handle.ToString());
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SHOWME)
            {
                // Show and Activate do not undo minimising, so the state is reset to Normal first.
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                this.Show();
                this.Activate();
                // Returning here keeps the custom message out of default processing.
                return;
            }
            base.WndProc(ref m);
        }
    }
}
