/*
 * Turns one HTML string into Excel workbook bytes in a single call, using settings fixed at
 * construction. When no settings are given, a fresh copy of the defaults is used.
 */
using TowerSoft.HtmlToExcel.Utilities;

namespace TowerSoft.HtmlToExcel
{
    /// <summary>
    /// 由HTML表格生成工作簿
    /// </summary>
    public class WorkbookGenerator
    {
        public HtmlToExcelSettings HtmlToExcelSettings { get; }

        public WorkbookGenerator()
        {
            this.HtmlToExcelSettings = TowerSoft.HtmlToExcel.HtmlToExcelSettings.Defaults;
        }

        public WorkbookGenerator(HtmlToExcelSettings settings)
        {
            this.HtmlToExcelSettings = settings;
        }

        /// <summary>
        /// 由HTML字符串生成工作簿字节数组
        /// </summary>
        public byte[] FromHtmlString(string htmlString)
        {
            return ProcessDocument(htmlString);
        }

        private byte[] ProcessDocument(string htmlTable)
        {
            // A new ClosedXmlUtilities is built per call, so repeated calls share nothing but the
            // settings object.
            return new ClosedXmlUtilities(this.HtmlToExcelSettings).GenerateWorkbookFromHtmlNode(htmlTable);
        }
    }
}
