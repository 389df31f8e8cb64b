namespace Daldezo.ResumeParse.TextDivide
{
    /// <summary>
    /// 文本分段常量
    /// </summary>
    public static class TextDivideConstant
    {
        public static class Tags
        {
            /// <summary>
            /// 未打标签的原子短语；Tagger 只对带此标签的短语继续切分、打标签
            /// </summary>
            public const string NONE = "原子";
        }
    }
}
