/*
 * The import column's field Id sent to the server, header Text and list width.
 */
namespace ZenriLia.Config
{
    /// <summary>
    /// 列信息:字段名、显示文本及列宽
    /// </summary>
    public class ColumnInfo
    {
        public string Id { get; set; } = "";
        public string Text { get; set; } = "";
        public int Width { get; set; } = 100;
    }
}
