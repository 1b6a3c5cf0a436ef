/*
 * Chromium browser control that shows an HTML fragment. LoadContentHtml stores the fragment and
 * loads it wrapped in a UTF-8 page, while Init reloads whatever ContentHtml holds. Setting
 * ContentHtml by itself therefore shows nothing until Init or LoadContentHtml runs.
 */
using Chromium.WebBrowser;

namespace ZenriLia.OTools
{
    /// <summary>
    /// 显示HTML内容的浏览器控件
    /// </summary>
    public class MyWeb : ChromiumWebBrowser
    {
        /// <summary>
        /// 当前显示的内容
        /// </summary>
        public string ContentHtml { get; set; } = "";

        public void Init()
        {
            LoadContentHtml(ContentHtml);
        }

        public void LoadContentHtml(string html)
        {
            ContentHtml = html;
            LoadString("<html><head><meta charset=\"utf-8\"/></head><body>" + html + "</body></html>");
        }
    }
}
