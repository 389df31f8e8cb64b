/*
 * Turns one line of resume text into tagged phrases. The constructor splits the line at separators
 * and runs every regex in MetaData.regexDict, then the Company corpus, through Tagger, each pass
 * taking the previous pass's list. It then gives each phrase its position in the full text and
 * marks the last phrase as the line end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.TextDivide
{
    /// <summary>
    /// 简历的一行：按分隔符切成原子短语，再用 MetaData 的正则与语料经 Tagger 切分、打标签
    /// </summary>
    public class Line
    {
        /// <summary>
        /// 短语分隔：两个以上空白、制表符、全角空格、竖线、冒号（网址与时刻中的冒号除外）
        /// </summary>
        private static readonly Regex separatorRegex = new Regex(@"\s{2,}|[\t\u3000|｜：]|:(?!//|\d)", RegexOptions.Compiled);

        /// <summary>
        /// 行内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 该行在全文中的首字符下标
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// 行内短语，按原文顺序
        /// </summary>
        public List<Phrase> Phrases { get; set; }

        public Line(string content, int startIndex)
        {
            Content = content;
            StartIndex = startIndex;
            var phrases = separatorRegex.Split(content)
                .Where(s => !string.IsNullOrWhiteSpace(s))
                .Select(s => new Phrase(s))
                .ToList();
            foreach (var regexes in MetaData.regexDict.Values)
            {
                foreach (var resumeRegex in regexes)
                {
                    phrases = Tagger.TagByRegex(phrases, resumeRegex, resumeRegex.Name);
                }
            }
            phrases = Tagger.TagByCorpusReserveValue(phrases, "Company", "Company");
            Phrases = phrases.Where(p => !string.IsNullOrWhiteSpace(p.Content)).ToList();

            // Tagger 生成的新短语没有下标：按顺序在行内查找其内容，得到在全文中的下标
            int cursor = 0;
            foreach (var phrase in Phrases)
            {
                // Searching from the cursor keeps repeated phrases apart: in "A|A" the second A is
                // found at 2, not 0.
                int index = content.IndexOf(phrase.Content, cursor);
                if (index < 0)
                {
                    // If the text is not found after the cursor, the first match anywhere is used,
                    // and failing that the cursor itself.
                    index = content.IndexOf(phrase.Content);
                }
                if (index < 0)
                {
                    index = cursor;
                }
                phrase.StartIndex = startIndex + index;
                // Min keeps the cursor inside the line. After the cursor fallback, cursor plus
                // length can pass the end, and IndexOf throws on a start beyond the string.
                cursor = System.Math.Min(index + phrase.Content.Length, content.Length);
            }
            if (Phrases.Count > 0)
            {
                Phrases[Phrases.Count - 1].IsLineEnd = true;
            }
        }
    }
}
