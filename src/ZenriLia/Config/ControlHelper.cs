/*
 * Extension methods that switch a control's painting off and on with the WM_SETREDRAW message; a
 * SuspendDrawing call needs a matching ResumeDrawing, or the control stays unpainted.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenriLia.Config
{
    public static class ControlHelper
    {
        [DllImport("user32.dll", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public static void SuspendDrawing(this Control target)
        {
            SendMessage(target.Handle, WM_SETREDRAW, 0, 0);
        }
        private const int WM_SETREDRAW = 0xB;

        public static void ResumeDrawing(this Control target)
            => ResumeDrawing(target, redraw: true);

        public static void ResumeDrawing(this Control target, bool redraw)
        {
            // Turning redraw back on does not repaint what changed while it was off; Refresh
            // invalidates and repaints at once, and passing redraw false leaves repainting to the
            // caller.
            SendMessage(target.Handle, WM_SETREDRAW, 1, 0);
            if (redraw)
            {
                target.Refresh();
            }
        }
    }
}
