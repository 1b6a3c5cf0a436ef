/*
 * Builds report tables as HTML strings that the caller joins in order: a head, then cells, then
 * the foot. Every cell overload passes its width, spans and colors to Td. Td writes rowspan and
 * colspan only when they are above 1, puts any width first in the style, and HTML-encodes the cell
 * text. This code never writes <tr> except for the title row, so callers wrap their own rows of
 * cells.
 */
using System.Drawing;
using System.Web;

namespace ZenriLia.Config
{
    /// <summary>
    /// 生成报表用的HTML表格。单元格文本经过HTML编码;宽度为0或空时不设宽度。
    /// </summary>
    public static class RyHtml
    {
        /// <summary>
        /// The width goes into the style exactly as given, so "100%" gives "width:100%" and callers
        /// choose the unit.
        /// </summary>
        public static string GetTableHead(string width)
        {
            return "<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\" style=\"border-collapse:collapse;width:" + width + "\">";
        }

        /// <summary>
        /// 表格开头及跨 colCount 列的标题行
        /// </summary>
        public static string GetTableHead(string title, int colCount, string width)
        {
            // The title cell spans colCount columns and is HTML-encoded. The row is appended
            // directly after the opening table tag.
            return GetTableHead(width) + "\n\t\t<tr><th colspan=\"" + colCount + "\">" + HttpUtility.HtmlEncode(title) + "</th></tr>";
        }

        public static string GetTableFoot()
        {
            return "\n</table>";
        }

        /// <summary>
        /// Int widths pass through Px, so 0 or a negative width leaves the cell without a width.
        /// </summary>
        public static string GetTableTd(int width, string text)
        {
            return Td(Px(width), text, 1, 1, null);
        }

        public static string GetTableTd(string width, string text)
        {
            return Td(width, text, 1, 1, null);
        }

        public static string GetTableTd(int width, string text, Color foreColor, Color backColor)
        {
            return Td(Px(width), text, 1, 1, Style(foreColor, backColor));
        }

        public static string GetTableTdByCol(int width, string text, int colSpan)
        {
            return Td(Px(width), text, 1, colSpan, null);
        }

        public static string GetTableTdByCol(int width, string text, int colSpan, Color foreColor, Color backColor)
        {
            return Td(Px(width), text, 1, colSpan, Style(foreColor, backColor));
        }

        public static string GetTableTdByRow(int width, string text, int rowSpan)
        {
            return Td(Px(width), text, rowSpan, 1, null);
        }

        public static string GetTableTdByRow(int width, string text, int rowSpan, Color foreColor, Color backColor)
        {
            return Td(Px(width), text, rowSpan, 1, Style(foreColor, backColor));
        }

        public static string GetTableTdByRowCol(string width, string text, int rowSpan, int colSpan)
        {
            return Td(width, text, rowSpan, colSpan, null);
        }

        /// <summary>
        /// For example, 120 gives "120px". Any value of 0 or less gives "", and Td treats that as
        /// no width.
        /// </summary>
        private static string Px(int width)
        {
            return width > 0 ? width + "px" : "";
        }

        private static string Style(Color foreColor, Color backColor)
        {
            // Both colors go through ColorTranslator.ToHtml, which gives a color name or a #RRGGBB
            // value, ready for a style attribute.
            return "color:" + ColorTranslator.ToHtml(foreColor) + ";background-color:" + ColorTranslator.ToHtml(backColor) + ";";
        }

        /// <summary>
        /// For example, Td("120px", "a&lt;b", 1, 3, null) returns &lt;td colspan="3"
        /// style="width:120px;"&gt;a&amp;lt;b&lt;/td&gt;.
        /// </summary>
        private static string Td(string width, string text, int rowSpan, int colSpan, string style)
        {
            string td = "<td";
            // A span of 1 or less is the HTML default, so no attribute is written.
            if (rowSpan > 1)
            {
                td += " rowspan=\"" + rowSpan + "\"";
            }
            if (colSpan > 1)
            {
                td += " colspan=\"" + colSpan + "\"";
            }
            if (!string.IsNullOrEmpty(width))
            {
                // The width is placed in front of any color style, so a cell with both gives
                // "width:...;color:...;background-color:...;".
                style = "width:" + width + ";" + style;
            }
            if (!string.IsNullOrEmpty(style))
            {
                td += " style=\"" + style + "\"";
            }
            return td + ">" + HttpUtility.HtmlEncode(text) + "</td>";
        }
    }
}
