using System.Collections.Generic;

namespace Daldezo.ResumeParse.Common.ParseModel
{
    /// <summary>
    /// 短语：分词之后带字段概率的一段文本
    /// </summary>
    public class Phrase
    {
        /// <summary>
        /// Whitespace, byte-order marks, brackets and '|' that TrimContent drops at both ends.
        /// </summary>
        private static readonly char[] TrimChars = { ' ', '\t', '\r', '\n', '\f', '\v', '\u00a0', '\u3000', '\uFEFF', '（', '）', '(', ')', '|' };

        private string content;

        public Phrase()
        {
            Tags = new List<string>();
            KeyValuePairMappedKey = -1;
            KeyValuePairMappedValue = -1;
            TimeRangeMappedStart = -1;
            TimeRangeMappedEnd = -1;
        }

        /// <summary>
        /// 分词内容；赋值时同时得到 TrimContent
        /// </summary>
        public string Content
        {
            get { return content; }
            set
            {
                content = value;
                TrimContent = value == null ? null : value.Trim(TrimChars);
            }
        }

        /// <summary>
        /// 去空白、括号之后的内容
        /// </summary>
        public string TrimContent { get; private set; }

        /// <summary>
        /// 段内标签
        /// </summary>
        public List<string> Tags { get; set; }

        /// <summary>
        /// 在全文短语中的序号，即在 Text.ToPhraseList() 中的位置
        /// </summary>
        public int Index { get; set; }

        public int LineIndex { get; set; }

        /// <summary>
        /// 该短语在全文中的首字符下标
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// 最可能的字段
        /// </summary>
        public string FieldName { get; set; }

        public double FieldProbability { get; set; }

        /// <summary>
        /// 字段概率，按概率从高到低插入，First() 即最可能的字段
        /// </summary>
        public Dictionary<string, double> FieldProbabilityDic { get; set; }

        public Dictionary<string, double> SubFieldProbabilityDic { get; set; }

        /// <summary>
        /// 是否已赋给简历中的某个字段
        /// </summary>
        public bool Assigned { get; set; }

        public string AssignedField { get; set; }

        /// <summary>
        /// 键值对中对应的值（或键）短语的序号；-1 表示没有
        /// </summary>
        public int KeyValuePairMappedKey { get; set; }

        public int KeyValuePairMappedValue { get; set; }

        /// <summary>
        /// 时间段起止短语的序号；-1 表示没有
        /// </summary>
        public int TimeRangeMappedStart { get; set; }

        public int TimeRangeMappedEnd { get; set; }

        /// <summary>
        /// A copy with its own tag list and probability dictionaries, in the same order.
        /// </summary>
        internal Phrase Copy()
        {
            Phrase phrase = (Phrase)MemberwiseClone();
            phrase.Tags = Tags == null ? null : new List<string>(Tags);
            phrase.FieldProbabilityDic = FieldProbabilityDic == null ? null : new Dictionary<string, double>(FieldProbabilityDic);
            phrase.SubFieldProbabilityDic = SubFieldProbabilityDic == null ? null : new Dictionary<string, double>(SubFieldProbabilityDic);
            return phrase;
        }
    }
}
