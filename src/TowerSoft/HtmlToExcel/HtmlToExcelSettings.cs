/*
 * Three switches for HTML-to-Excel export: autofit columns, row stripes and filter buttons, with
 * stripes and filter on by default.
 */
namespace TowerSoft.HtmlToExcel
{
    /// <summary>
    /// HTML转Excel的设置
    /// </summary>
    public class HtmlToExcelSettings
    {
        /// <summary>自动调整列宽</summary>
        public bool AutofitColumns { get; set; }

        /// <summary>显示行条纹</summary>
        public bool ShowRowStripes { get; set; }

        /// <summary>显示筛选</summary>
        public bool ShowFilter { get; set; }

        /// <summary>
        /// 默认设置
        /// </summary>
        public static HtmlToExcelSettings Defaults
        {
            // Each read builds a new instance, so changing the returned object never changes later
            // defaults.
            get
            {
                return new HtmlToExcelSettings
                {
                    AutofitColumns = false,
                    ShowRowStripes = true,
                    ShowFilter = true
                };
            }
        }

        public HtmlToExcelSettings()
        {
        }
    }
}
