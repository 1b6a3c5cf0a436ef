/*
 * Builds one Excel workbook from several HTML tables, one worksheet each, and returns it as bytes.
 * AddSheet hands each table to ClosedXmlUtilities with either the sheet's own settings or the
 * builder's, and returns the builder so calls can be chained. Dispose releases the underlying
 * ClosedXML workbook.
 */
using ClosedXML.Excel;
using System;
using System.IO;
using TowerSoft.HtmlToExcel.Utilities;

namespace TowerSoft.HtmlToExcel
{
    /// <summary>
    /// 由HTML表格逐个添加工作表并生成工作簿
    /// </summary>
    public class WorkbookBuilder : IDisposable
    {
        private HtmlToExcelSettings Settings { get; }

        private IXLWorkbook Workbook { get; }

        public WorkbookBuilder()
        {
            Settings = HtmlToExcelSettings.Defaults;
            Workbook = new XLWorkbook();
        }

        public WorkbookBuilder(HtmlToExcelSettings settings)
        {
            Settings = settings;
            Workbook = new XLWorkbook();
        }

        /// <summary>
        /// 添加工作表
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="htmlString">HTML表格</param>
        /// <param name="settings">本表设置,为空时使用构造时的设置</param>
        public WorkbookBuilder AddSheet(string sheetName, string htmlString, HtmlToExcelSettings settings = null)
        {
            // A null settings argument falls back to the settings given at construction, or the
            // defaults.
            new ClosedXmlUtilities(settings ?? Settings).CreateWorksheet(Workbook, sheetName, htmlString);
            return this;
        }

        /// <summary>
        /// 获取工作簿的字节数组
        /// </summary>
        public byte[] GetAsByteArray()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Saves the whole current workbook, so it can be called again after more sheets
                // are added.
                Workbook.SaveAs(stream);
                return stream.ToArray();
            }
        }

        public void Dispose()
        {
            Workbook.Dispose();
        }
    }
}
