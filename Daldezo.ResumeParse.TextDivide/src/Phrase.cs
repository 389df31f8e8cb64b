/*
 * Represents one segment of divided resume text with its position in the full text, its labels and
 * label probabilities. Assigning Content first strips punctuation through the shared utility, then
 * passes the result to the TrimContent setter, which also removes parentheses, pipes, whitespace
 * and character code 65279 from both ends. Tags is a set that holds a NONE placeholder for an
 * untagged phrase; AddTag drops the placeholder and RemoveTag restores it. A separate dictionary
 * holds the probabilities supplied per field by a Bayesian step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Util = Garlavik.Resume.NewParser.Util;

namespace Daldezo.ResumeParse.TextDivide
{
    public class Phrase
    {
        /// <summary>
        /// 判断是否会短语最末段，该值在文本分段处理之后得到，默认false
        /// </summary>
        bool isLineEnd;               
        /// <summary>
        /// 判断后文本是否过长，该值在多次分段之后得到，默认false
        /// </summary>
        bool isLongLine;     
        /// <summary>
        /// 短语去转折字符之后的内容
        /// </summary>
        private string trimContent;
        /// <summary>
        /// 分词内容
        /// </summary>
        private string content;


        /// <summary>
        /// 该分词在全文中的首字符下标
        /// </summary>
        private int startIndex;
        /// <summary>
        /// 短语末尾，是否有结束符，即判断是否为最末段
        /// </summary>
        public bool IsLineEnd
        {
            get { return isLineEnd; }
            set { isLineEnd = value; }
        }
        /// <summary>
        /// 是否超长
        /// </summary>
        public bool IsLongLine
        {
            get { return isLongLine; }
            set { isLongLine = value; }
        }
        /// <summary>
        /// 去转折去标点之后的内容
        /// </summary>
        public string TrimContent
        {
            get { return trimContent; }
            // The setter never stores the value as given; it runs PhraseTrim, so a null or
            // whitespace-only value becomes null.
            set { trimContent = PhraseTrim(value); }
        }

        /// <summary>
        /// 分段处理之后的内容
        /// </summary>
        public string Content
        {
            get { return content; }
            // Order matters: content is stored first and then passed through the TrimContent
            // setter, so TrimContent is derived from the punctuation-stripped text rather than
            // from the raw argument.
            set { content = Util.Util.TrimPunctuation(value); TrimContent = content; }
        }


        /// <summary>
        /// 该分词在全文中的首字符下标
        /// </summary>
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }

        /// <summary>
        /// 段内标签集合
        /// </summary>
        HashSet<String> tags;
        /// <summary>
        /// 段内标签集合
        /// </summary>
        public HashSet<String> Tags
        {
            get { return tags; }
            set { tags = value; }
        }

        public Phrase(string content)
        {
            Tags = new HashSet<String>();
            IsLineEnd = false;
            this.Content = content;
            TrimContent = Content;
            // The field initializer leaves this null, so both constructors must create the
            // dictionary that AddBayesianTag and GetBayesianTag use.
            bayesianTag = new Dictionary<string, double>();
            // This constructor gives an untagged phrase the NONE placeholder, so its set starts
            // non-empty; the second constructor adds the given tag instead and starts without
            // NONE.
            tags.Add(TextDivideConstant.Tags.NONE);
        }

        public Phrase(string content, string tag)
        {
            Tags = new HashSet<String>();
            IsLineEnd = false;
            this.Content = content;
            bayesianTag = new Dictionary<string, double>();
            Tags.Add(tag);
        }

        /// <summary>
        /// 替换标签
        /// </summary>
        public void ReplaceTag(string tag, string replacement)
        {
            // The replacement is added even when tag was not present, and a NONE placeholder
            // already in the set is left in place.
            Tags.Remove(tag);
            Tags.Add(replacement);
        }

        /// <summary>
        /// 删除标签
        /// </summary>
        /// <param name="tag"></param>
        public void RemoveTag(string tag)
        {
            Tags.Remove(tag);
            if (Tags.Count == 0)
            {
                // Restores the placeholder, so a phrase that has lost its last tag still reports
                // NONE through Tagged.
                Tags.Add(TextDivideConstant.Tags.NONE);
            }
        }

        /// <summary>
        /// 增加标签 
        /// </summary>
        public void AddTag(string tag)
        {
            // Dropping the placeholder first keeps NONE from sitting alongside a real tag added
            // here.
            if (Tags.Contains(TextDivideConstant.Tags.NONE))
            {
                Tags.Remove(TextDivideConstant.Tags.NONE);
            }
            Tags.Add(tag);
        }

        /// <summary>
        /// 是否关联了某标签
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public bool Tagged(string tag)
        {
            return Tags.Contains(tag);
        }

        public void AddBayesianTag(string field, double probability)
        {
            // Dictionary.Add throws ArgumentException when the same field is added twice, so each
            // field can carry only one probability.
            bayesianTag.Add(field, probability);
        }

        /// <summary>
        /// 获取贝叶斯标签集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, double> GetBayesianTag()
        {
            // Returns the dictionary object itself, so changes a caller makes to it affect this
            // phrase.
            return bayesianTag;
        }

        /**
        * 短语去标点、去转折、去空白
        */
        private static string PhraseTrim(object text)
        {
            // Null, empty or whitespace-only input returns null rather than an empty string.
            if (string.IsNullOrWhiteSpace((string)text))
            {
                return null;
            }
            // Moves forward past any leading character that is in avoidStringList, matches
            // BlankRegex, or has code 65279, and stops at the first other character.
            int startIndex = 0;
            //寻找起始位置
            while (startIndex < ((string)text).Length)
            {
                if (avoidStringList.Contains(((string)text)[startIndex]))
                {
                    startIndex++;
                    continue;
                }
                else if (BlankRegex.IsMatch(((string)text)[startIndex].ToString()))//空白
                {
                    startIndex++;
                    continue;
                }
                else if (((string)text)[startIndex] == 65279)
                {
                    startIndex++;
                    continue;
                }
                else
                {
                    break;
                }
            }
            int endIndex = ((string)text).Length - 1;
            // The end scan never passes startIndex, so a text made only of stripped characters
            // leaves startIndex past endIndex.
            while (startIndex <= endIndex)
            {
                if (avoidStringList.Contains(((string)text)[endIndex]))
                {
                    endIndex--;
                    continue;
                }
                else if (BlankRegex.IsMatch(((string)text)[endIndex].ToString()))//空白
                {
                    endIndex--;
                    continue;
                }
                else if (((string)text)[endIndex] == 65279)
                {
                    endIndex--;
                    continue;
                }
                else
                {
                    break;
                }
            }
            // This is the case where every character was stripped, so null is returned just as for
            // blank input.
            if (startIndex > endIndex)
            {
                return null;
            }
            // For "(Java) " the start scan skips '(' and stops at index 1, and the end scan skips
            // ' ' and ')' and stops at index 4, giving Substring(1, 4) = "Java"; characters
            // between the two ends are kept even if they are parentheses.
            return ((string)text).Substring(startIndex, endIndex - startIndex + 1);
        }

        private static string NumPhraseTrim(object text)
        {
            if (string.IsNullOrWhiteSpace((string)text))
            {
                return null;
            }
            int startIndex = 0;
            Func<char, bool> fun = (c) => { return c >= '0' && c <= '9'; };
            while (startIndex < text.ToString().Length)
            {
                if (!fun(text.ToString()[startIndex]))
                {
                    startIndex++;
                    continue;
                }
                else
                {
                    break;
                }
            }
            int endIndex = text.ToString().Length - 1;
            while (startIndex <= endIndex)
            {
                if (!fun(text.ToString()[endIndex]))
                {
                    endIndex--;
                    continue;
                }
                else
                {
                    break;
                }
            }
            if (startIndex > endIndex)
            {
                return null;
            }
            return text.ToString().Substring(startIndex, endIndex - startIndex + 1);
        }

        /// <summary>
        /// 空白
        /// </summary>
        private static Regex BlankRegex = new Regex(@"[\s\u00a0\u3000\f\n\r\t\v]", RegexOptions.Compiled);

        /// <summary>
        /// Full-width and ASCII parentheses plus the pipe; PhraseTrim removes these only at the two
        /// ends of a phrase, never in the middle.
        /// </summary>
        private static HashSet<char> avoidStringList = new HashSet<char>() { '（', '）', '(', ')','|' };

        /// <summary>
        /// 保存贝叶斯给出的标签集合
        /// </summary>
        Dictionary<string, double> bayesianTag = null;
    }
}
