using System.Net;
using System.Text.RegularExpressions;

namespace Garlavik.DocumentExtractService.Extractor
{
    /// <summary>
    /// Turns an HTML source into its text.
    /// </summary>
    static class HtmlExtractor
    {
        private static readonly Regex _HiddenRegex = new Regex(@"<(script|style|head)\b.*?</\1\s*>|<!--.*?-->", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex _LineBreakRegex = new Regex(@"<(br|/p|/div|/li|/tr|/h[1-6])\b[^>]*>", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex _TagRegex = new Regex(@"<[^>]*>", RegexOptions.Compiled);
        private static readonly Regex _SpaceRegex = new Regex(@"[ \t\r\f]*\n\s*|[ \t\r\f]+", RegexOptions.Compiled);

        /// <summary>
        /// Drops scripts, styles, the head and comments, ends a line at each break, paragraph, block,
        /// list item, row and heading, drops the other tags, decodes entities and collapses white space.
        /// </summary>
        public static string HtmlToText(string htmlSource)
        {
            if (string.IsNullOrEmpty(htmlSource))
                return htmlSource;
            string text = _HiddenRegex.Replace(htmlSource, "");
            text = _LineBreakRegex.Replace(text, "\n");
            text = WebUtility.HtmlDecode(_TagRegex.Replace(text, ""));
            return _SpaceRegex.Replace(text, m => m.Value.Contains("\n") ? "\n" : " ").Trim();
        }
    }
}
