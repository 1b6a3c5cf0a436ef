/*
 * Shows a modal FrmMessageBox with the given text and title. Every ShowMsg overload funnels into
 * the four-argument one. That overload fills the label, stores the button set in ResultDg and lays
 * out the buttons for that set. It then centres the box over the open form whose handle matches
 * the active window, or on screen when none does, shows it modally and disposes it before
 * returning the result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FennoNo
{
    public static class Msg
    {
        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="msgText">显示的文本</param>
        /// <returns></returns>
        public static DialogResult ShowMsg(string msgText, string title)
        {
            // Defaults to a single OK button with the information icon.
            return Msg.ShowMsg(msgText, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="msgText">显示的文本</param>
        /// <param name="button">显示的按钮</param>
        /// <returns></returns>
        public static DialogResult ShowMsg(string msgText, string title, MessageBoxButtons button)
        {
            return Msg.ShowMsg(msgText, title, button, MessageBoxIcon.Information);
        }

        public static DialogResult ShowMsg(string msgText, string title, MessageBoxButtons button, MessageBoxIcon Icon, MessageBoxDefaultButton defaultButton)
        {
            return Msg.ShowMsg(msgText, title, button, Icon);
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="msgText">显示的文本</param>
        /// <param name="button">显示的按钮</param>
        /// <param name="Icon">图标</param>
        /// <returns></returns>
        public static DialogResult ShowMsg(string msgText, string title, MessageBoxButtons button, MessageBoxIcon Icon)
        {
            FrmMessageBox fm = new FrmMessageBox();
            fm.Text = title;

            fm.lblMsg.Text = msgText;
            fm.lblMsg.UpdateInfo();

            fm.ResultDg = button;
            switch (button)
            {
                case MessageBoxButtons.OK:
                    // Single-button layout: the confirm button sits 8 px in from the bottom-right
                    // corner, e.g. a 300x150 client area with a 75x23 button puts it at (217,
                    // 119); cancel is hidden.
                    fm.btnYes.Location = new Point(fm.ClientSize.Width - fm.btnYes.Width - 8, fm.ClientSize.Height - fm.btnYes.Height - 8);
                    fm.btnCancel.Visible = false;
                    break;
                case MessageBoxButtons.YesNo:
                case MessageBoxButtons.OKCancel:
                    // Two-button layout: cancel takes the bottom-right slot, sized from btnYes,
                    // and the confirm button goes 8 px to its left on the same row, e.g. cancel at
                    // x 217 puts confirm at 217 - 75 - 8 = 134.
                    fm.btnCancel.Location = new Point(fm.ClientSize.Width - fm.btnYes.Width - 8, fm.ClientSize.Height - fm.btnYes.Height - 8);
                    fm.btnYes.Location = new Point(fm.btnCancel.Left - fm.btnYes.Width - 8, fm.btnCancel.Top);
                    break;
                case MessageBoxButtons.RetryCancel:
                    fm.btnCancel.Location = new Point(fm.ClientSize.Width - fm.btnYes.Width - 8, fm.ClientSize.Height - fm.btnYes.Height - 8);
                    fm.btnYes.Location = new Point(fm.btnCancel.Left - fm.btnYes.Width - 8, fm.btnCancel.Top);
                    // Same layout as above; only the confirm caption changes to retry.
                    fm.btnYes.Text = "重试";
                    break;
                default:
                    // Any other button set, such as YesNoCancel, falls back to the single-button
                    // layout.
                    fm.btnYes.Location = new Point(fm.ClientSize.Width - fm.btnYes.Width - 8, fm.ClientSize.Height - fm.btnYes.Height - 8);
                    fm.btnCancel.Visible = false;
                    break;
            }
            fm.TopMost = true;
            var activeWindow = WinAPI.User32.GetActiveWindow();
            bool found = false;
            // Each open form is compared with the active window handle, and a match centres the
            // box on it, e.g. an owner at (100,100) sized 800x600 and a 300x150 box give (350,
            // 325).
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                if (Application.OpenForms[i].Handle == activeWindow)
                {
                    var owner = Application.OpenForms[i];
                    fm.Location = new Point(owner.Left + (owner.Width - fm.Width) / 2, owner.Top + (owner.Height - fm.Height) / 2);
                    found = true;
                }
            }
            if (!found)
            {
                fm.StartPosition = FormStartPosition.CenterScreen;
            }
            DialogResult result = fm.ShowDialog();
            // ShowDialog does not dispose the form on close, so the result is kept before
            // disposing.
            fm.Dispose();
            return result;
        }
    }
}
