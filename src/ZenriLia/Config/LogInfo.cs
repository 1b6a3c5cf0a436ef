/*
 * Plain data for one operation-log entry: an id, the log text and a time that defaults to when the
 * object is created.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using ZenriLia;
using ZenriLia.DbOp;
namespace ZenriLia.Config
{
    public class LogInfo
    {
        /// <summary>
        /// 操作日志ID
        /// </summary>
        public string LogId { get; set; } = "";

        /// <summary>
        /// 操作日志时间
        /// </summary>
        public DateTime LogTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 操作记录
        /// </summary>
        public string LogStr { get; set; } = "";
    }
}
