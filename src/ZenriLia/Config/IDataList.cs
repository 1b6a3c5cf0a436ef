
namespace ZenriLia.Config
{
    /// <summary>
    /// 通行证列表接口
    /// </summary>
    public interface IDataList
    {
        /// <summary>
        /// 记录所对应的ID
        /// </summary>
        string Id { get; }
        /// <summary>
        /// 名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Total number of records across all pages, used with PageIndex for paging.
        /// </summary>
        int TotalCount { get; }
        /// <summary>
        /// 页面索引
        /// </summary>
        int PageIndex { get; set; }

        /// <summary>
        /// 页面数据json
        /// </summary>
        string JsonDatas { get; }
        /// <summary>
        /// 表头json
        /// </summary>
        string JsonTitle { get; }
    }
}
