// Stand-in for the WinAPI helpers (user32 calls), answered from the program's own forms.
using System;
using System.Windows.Forms;

namespace WinAPI
{
    public static class User32
    {
        public static IntPtr GetActiveWindow()
        {
            return ryCommon.RyForm.GetActiveWindow();
        }

        /// <summary>
        /// The parent window's handle, or zero for a top-level window.
        /// </summary>
        public static IntPtr GetParent(IntPtr hWnd)
        {
            Control parent = Control.FromHandle(hWnd)?.Parent;
            return parent == null ? IntPtr.Zero : parent.Handle;
        }
    }
}
