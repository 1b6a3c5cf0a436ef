using System;

namespace ZenriLia.Config
{
    /// <summary>
    /// 报表类型
    /// </summary>
    public enum ReportType { Year, Month }
    /// <summary>
    /// 报表接口
    /// </summary>
    public interface IReport
    {
        /// <summary>
        /// 报表ID，报表代码是唯一的就行了
        /// </summary>
        string Id { get; }
        /// <summary>
        /// 报表名称
        /// </summary>
        string Name { get; }
        /// <summary>
        /// 报表类型
        /// </summary>
        ReportType Type { get; }
        /// <summary>
        /// 报表时间
        /// </summary>
        DateTime ReportDt { get; set; }
        /// <summary>
        /// 生成报表的Html代码
        /// </summary>
        string Html { get; }
    }
}
