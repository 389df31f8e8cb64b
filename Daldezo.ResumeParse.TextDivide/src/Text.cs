/*
 * Splits the full text into lines and keeps only the lines that yield at least one phrase.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.TextDivide
{
    /// <summary>
    /// 简历全文：按换行切成行，每行再切成短语并打标签
    /// </summary>
    public class Text
    {
        /// <summary>
        /// 一行：换行符之间的非空文本
        /// </summary>
        private static readonly Regex lineRegex = new Regex(@"[^\r\n]+", RegexOptions.Compiled);

        /// <summary>
        /// 全文
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 含有短语的行，按原文顺序
        /// </summary>
        public List<Line> Lines { get; set; }

        public Text(string content)
        {
            Content = content;
            Lines = new List<Line>();
            // Null or empty text gives an empty Lines list, never null.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            foreach (Match m in lineRegex.Matches(content))
            {
                // Newlines never fall inside a match, so blank lines are skipped: "a\r\n\r\nb"
                // gives lines at 0 and 4. m.Index becomes the line's offset in the full text.
                var line = new Line(m.Value, m.Index);
                if (line.Phrases.Count > 0)
                {
                    Lines.Add(line);
                }
            }
        }
    }
}
