/*
 * Starts the application. It resolves the data folders and points Chromium at its native library
 * folders. It then initializes Chromium with scripting and clipboard access on and web security
 * off. A named mutex lets only one copy run: the first copy shows the login and runs the main
 * window only on OK, while a later copy signals the existing window instead. Chromium is shut down
 * once either path returns.
 */
using ryCommon;
using ryControls;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ZenriLia.Config
{
    class Init
    {
        public static void Show(string[] args)
        {
            Soft_ConstInfo.SysDataFolder = RyFiles.GetRealPath(Soft_ConstInfo.SysDataFolder);
            Soft_ConstInfo.UserDataFolder = RyFiles.GetRealPath(Soft_ConstInfo.UserDataFolder);

            // 64-bit processes load CEF from cef64, 32-bit ones from cef.
            if (Environment.Is64BitProcess)
            {
                Chromium.CfxRuntime.LibCefDirPath = Application.StartupPath + "\\SysDb\\cef64\\";
            }
            else
            {
                Chromium.CfxRuntime.LibCefDirPath = Application.StartupPath + "\\SysDb\\cef\\";
            }
            Chromium.CfxRuntime.LibCfxDirPath = Application.StartupPath + "\\SysDb\\dlls\\";

            Chromium.WebBrowser.ChromiumWebBrowser.Initialize();
            var s = Chromium.WebBrowser.ChromiumWebBrowser.DefaultBrowserSettings;
            s.JavascriptDomPaste = Chromium.CfxState.Enabled;
            s.JavascriptAccessClipboard = Chromium.CfxState.Enabled;
            s.Javascript = Chromium.CfxState.Enabled;
            //允许跨域
            s.WebSecurity = Chromium.CfxState.Disabled;

            bool first;
            // first is false when another process already owns the ZenriLia mutex.
            run = new Mutex(true, "ZenriLia", out first);
            if (!first)
            {
                Ini ini = new Ini(Soft_ConstInfo.UserDataFolder + "\\Win.dat");
                // Sends WM_SHOWME to the window handle the running copy saved in Win.dat, then
                // this copy exits without showing a login.
                Win32.SendMessage((IntPtr)ini.ReadIni("ZenriLia", "hwnd", 0), FrmMainUI_New.WM_SHOWME, 100, 100);
            }
            else
            {
                FrmLogin login = new FrmLogin();
                if (login.ShowDialog() == DialogResult.OK)
                    Application.Run(new FrmMainUI_New(args));
            }
            Chromium.WebBrowser.ChromiumWebBrowser.Shutdown();

        }
        /// <summary>
        /// Kept in a static field so the mutex stays referenced while the app runs.
        /// </summary>
        static Mutex run;
    }
}
