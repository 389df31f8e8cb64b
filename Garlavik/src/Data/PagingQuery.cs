namespace Garlavik.Data
{
    /// <summary>
    /// 分页查询条件
    /// </summary>
    public class PagingQuery : IPagingQuery
    {
        /// <summary>
        /// 初始化<see cref="PagingQuery"/>实例
        /// </summary>
        public PagingQuery() {
            // Defaults to the first page because page numbers start at 1.
            PageIndex = 1;
        }

        /// <summary>
        /// 页码，从1开始
        /// </summary>
        public int PageIndex {
            get; set;
        }
    }
}
