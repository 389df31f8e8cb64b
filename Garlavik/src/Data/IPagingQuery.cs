namespace Garlavik.Data
{
    /// <summary>
    /// 分页查询
    /// </summary>
    public interface IPagingQuery
    {
        /// <summary>
        /// 分页索引
        /// </summary>
        int PageIndex { get; set; }
    }
}
