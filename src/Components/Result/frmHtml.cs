using System;
using System.Net;
using System.Text.RegularExpressions;

namespace dbView.Components.Result
{
    /// <summary>
    /// An HTML result tab: a text result tab whose page shows as formatted text (headings and list items
    /// on lines of their own, table cells in tab-separated columns), since Mono's browser control has no
    /// engine here.
    /// </summary>
    public class frmHtml : frmText
    {
        public frmHtml(string name, string html)
            : base(name, usrHtmlToText(html))
        {
        }

        public static string usrHtmlToText(string html)
        {
            // Head, style and script blocks go first, content included, so their text never
            // reaches the output; the lazy match with the backreference stops at the first
            // matching close tag.
            string text = Regex.Replace(html, @"<(head|style|script)[^>]*>.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // Source line breaks become spaces before any tag is turned into a newline, so only
            // structural tags break lines.
            text = Regex.Replace(text, @"\s*\n\s*", " ");
            // Runs before the generic tag strip, which would otherwise glue adjacent cells
            // together.
            text = Regex.Replace(text, @"</t[dh]>\s*<t[dh][^>]*>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s*<(br|/tr|/h\d|/p|/li|/table|/ul|/div)[^>]*>\s*", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @" *<li[^>]*>", "  - ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]+>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim().Replace("\n", Environment.NewLine);
        }
    }
}
