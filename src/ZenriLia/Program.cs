/*
 * Entry point that passes the command-line arguments to Config.Init.Show on a single-threaded
 * apartment thread, which Windows Forms requires.
 */
using System;

namespace ZenriLia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Config.Init.Show(args);
        }
    }
}
