// Stand-in for ChromiumFX (Chromium, Chromium.WebBrowser): no browser engine; the runtime
// settings are kept, and ChromiumWebBrowser shows the text of the HTML it is given in a
// read-only text box (tags dropped, table cells separated by tabs, rows by new lines).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace Chromium
{
    public static class CfxRuntime
    {
        public static string LibCefDirPath { get; set; }
        public static string LibCfxDirPath { get; set; }
    }

    public enum CfxState
    {
        Default,
        Enabled,
        Disabled
    }

    public class CfxBrowserSettings
    {
        public CfxState JavascriptDomPaste { get; set; }
        public CfxState JavascriptAccessClipboard { get; set; }
        public CfxState Javascript { get; set; }
        public CfxState WebSecurity { get; set; }
    }
}

namespace Chromium.WebBrowser
{
    public enum JSInvokeMode
    {
        Inherit,
        Invoke,
        DontInvoke
    }

    public class ChromiumWebBrowser : Control
    {
        private readonly TextBox textBox = new TextBox();

        public ChromiumWebBrowser()
        {
            textBox.ReadOnly = true;
            textBox.Multiline = true;
            textBox.WordWrap = false;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.BackColor = SystemColors.Window;
            textBox.Dock = DockStyle.Fill;
            Controls.Add(textBox);
        }

        public static CfxBrowserSettings DefaultBrowserSettings { get; } = new CfxBrowserSettings();

        // There is no engine to start or stop.
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }

        public JSInvokeMode RemoteCallbackInvokeMode { get; set; }

        // The text box fills the control (Mono's plain Control does not apply Dock here).
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            textBox.Bounds = ClientRectangle;
        }

        // The text the control shows for the last HTML loaded.
        public string ShownText { get; private set; } = "";

        public void LoadString(string html)
        {
            ShownText = HtmlToText(html ?? "");
            textBox.Text = ShownText;
        }

        private static readonly Regex Dropped = new Regex(@"<!--.*?-->|<(script|style|head)\b.*?</\1\s*>|<![^>]*>",
            RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private static readonly Regex TagPattern = new Regex(@"<(/?)([a-zA-Z0-9]+)[^>]*>");
        private static readonly Regex Space = new Regex(@"\s+");

        // Tags become line and cell breaks; text runs keep single spaces; entities are decoded.
        private static string HtmlToText(string html)
        {
            html = Dropped.Replace(html, "");
            StringBuilder sb = new StringBuilder();
            bool firstCell = true;
            int pos = 0;
            foreach (Match m in TagPattern.Matches(html))
            {
                sb.Append(HttpUtility.HtmlDecode(Space.Replace(html.Substring(pos, m.Index - pos), " ")));
                pos = m.Index + m.Length;
                string name = m.Groups[2].Value.ToLowerInvariant();
                bool closing = m.Groups[1].Value == "/";
                if (name == "tr" || name == "table")
                {
                    sb.Append('\n');
                    firstCell = true;
                }
                else if ((name == "td" || name == "th") && !closing)
                {
                    if (!firstCell)
                    {
                        sb.Append('\t');
                    }
                    firstCell = false;
                }
                else if (name == "br" || name == "p" || name == "div" || name == "li"
                    || (name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1])))
                {
                    sb.Append('\n');
                }
            }
            sb.Append(HttpUtility.HtmlDecode(Space.Replace(html.Substring(pos), " ")));

            // Trim each cell and drop lines that hold no text.
            List<string> lines = new List<string>();
            foreach (string line in sb.ToString().Split('\n'))
            {
                string[] cells = line.Split('\t');
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = cells[i].Trim(' ');
                }
                string joined = string.Join("\t", cells);
                if (joined.Trim('\t').Length > 0)
                {
                    lines.Add(joined);
                }
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
