// Stand-in for the WinAPI helpers (user32 calls), answered from the program's own forms.
using System;

namespace WinAPI
{
    public static class User32
    {
        public static IntPtr GetActiveWindow()
        {
            return ryCommon.RyForm.GetActiveWindow();
        }
    }
}
