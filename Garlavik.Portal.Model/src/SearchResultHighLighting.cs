namespace Garlavik.Portal.Model
{
    /// <summary>
    /// 某个简历的标亮查询结果
    /// </summary>
    public sealed class SearchResultHighLighting
    {
        /// <summary>
        /// 简历ID
        /// </summary>
        /// <value></value>
        public string Id { get; set; }

        /// <summary>
        /// 标亮的简历标题
        /// </summary>
        /// <value></value>
        public string Title { get; set; }

        /// <summary>
        /// 标亮的简历摘要
        /// </summary>
        /// <value></value>
        public string Detail { get; set; }
    }
}
