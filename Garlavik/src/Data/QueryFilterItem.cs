/*
 * A plain data holder for one filter choice, pairing a category with display text and a value, all
 * unvalidated strings.
 */
namespace Garlavik.Data
{
    public class QueryFilterItem
    {
        /// <summary>
        /// 类别
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 文本
        /// </summary>
        public string ItemText { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string ItemValue { get; set; }
    }
}
