using System.Text.RegularExpressions;

namespace Garlavik.Resume.NewParser.Util
{
    /// <summary>
    /// RegxStr and Regx are separate properties; setting one does not update the other.
    /// </summary>
    public class ResumeRegex
    {
        /// <summary>
        /// 语料名称，供索引使用
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 语料字符串
        /// </summary>
        public string RegxStr { get; set; }
        /// <summary>
        /// 语料正则表达式
        /// </summary>
        public Regex Regx { get; set; }
    }
}
