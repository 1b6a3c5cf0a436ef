/*
 * Holds two settable folder names, SysDb and UserDb, which other code, such as the main form,
 * joins into file paths.
 */
namespace ZenriLia
{
    /// <summary>
    /// 软件数据目录,启动时由 Init 转为程序目录下的完整路径
    /// </summary>
    public static class Soft_ConstInfo
    {
        public static string SysDataFolder { get; set; } = "SysDb";
        public static string UserDataFolder { get; set; } = "UserDb";
    }
}
