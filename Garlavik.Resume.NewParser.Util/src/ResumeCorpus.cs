using System.Text.RegularExpressions;

namespace Garlavik.Resume.NewParser.Util
{
    /// <summary>
    /// Named corpus entry for indexing, pairing a branch number in Count with a prebuilt Regex.
    /// </summary>
    public class ResumeCorpus
    {
        /// <summary>
        /// 语料名称，供索引使用
        /// </summary>
        public string Name { get; set; }

        /*************************
         *   支持识别或语法解析
         * ***********************/
        /// <summary>
        /// 对应的分支
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 语料对应的正则表达式
        /// </summary>
        public Regex Regex { get; set; }
    }
}
