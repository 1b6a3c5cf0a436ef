/*
 * Process-wide settings and login state shared by every form. It holds one QuickWeb instance, plus
 * the API and update addresses read from appSettings when the class is first used; a missing key
 * gives an empty string. Session fields start empty or zero until other code fills them.
 */
using RyWeb;
using System;
using System.Configuration;

namespace ZenriLia
{
    /// <summary>
    /// 全局配置与登陆信息。服务器地址取自程序配置文件(App.config)的 appSettings。
    /// </summary>
    public static class Public_Config
    {
        public static QuickWeb ry_api { get; } = new QuickWeb();
        public static string Api_Url { get; set; } = ConfigurationManager.AppSettings["Api_Url"] ?? "";
        public static string Update_Url { get; set; } = ConfigurationManager.AppSettings["Update_Url"] ?? "";
        public static string Cookie { get; set; } = "";
        public static string UserId { get; set; } = "";
        public static string CompanySN { get; set; } = "";
        public static string Pwd { get; set; } = "";
        public static string NickName { get; set; } = "";
        public static int IsAdmin { get; set; } = 0;
        public static string CompanyName { get; set; } = "";
        /// <summary>
        /// OutTime has no initialiser, so it is DateTime.MinValue until it is set.
        /// </summary>
        public static DateTime OutTime { get; set; }
        /// <summary>
        /// 0 不记住,1 记住用户ID,2 自动登陆
        /// </summary>
        public static int IsAutoLogin { get; set; } = 0;
        /// <summary>
        /// 上午、下午两道工序的默认工时
        /// </summary>
        public static int GZ1_Hours { get; set; } = 4;
        /// <summary>
        /// Both shifts default to 4 hours, and each can be changed on its own.
        /// </summary>
        public static int GZ2_Hours { get; set; } = 4;
    }
}
