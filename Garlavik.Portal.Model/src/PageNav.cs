namespace Garlavik.Portal.Model
{
    /// <summary>
    /// All fields are nullable, so null means not set rather than zero. PageCount is stored, not
    /// computed from RowCount and PageSize.
    /// </summary>
    public class PageNav
    {
        /// <summary>
        /// 页面条目数
        /// </summary>
        /// <value></value>
        public int? PageSize { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        /// <value></value>
        public int? PageCount { get; set; }

        /// <summary>
        /// 总条目数
        /// </summary>
        /// <value></value>
        public int? RowCount { get; set; }

        /// <summary>
        /// 当前页码
        /// </summary>
        /// <value></value>
        public int? CurrentPage { get; set; }
    }
}
