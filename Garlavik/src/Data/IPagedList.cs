using System.Collections;

namespace Garlavik.Data
{
    /// <summary>
    /// 表示分页结果集接口
    /// </summary>
    public interface IPagedList : IList
    {
        #region 属性
        /// <summary>
        /// 获取总页数
        /// </summary>
        int PageCount { get; }

        /// <summary>
        /// 获取数据总数
        /// </summary>
        int TotalItemCount { get; }

        /// <summary>
        /// 获取当前页码
        /// </summary>
        int PageIndex { get; }

        /// <summary>
        /// Unlike PageIndex, no base is documented for this page number.
        /// </summary>
        int PageNumber { get; }

        /// <summary>
        /// 获取每页数据数
        /// </summary>
        int PageSize { get; }

        /// <summary>
        /// 获取是否有前一页
        /// </summary>
        bool HasPreviousPage { get; }

        /// <summary>
        /// 获取是否有下一页
        /// </summary>
        bool HasNextPage { get; }

        /// <summary>
        /// 获取是否为第一页
        /// </summary>
        bool IsFirstPage { get; }

        /// <summary>
        /// 获取是否为最后一页
        /// </summary>
        bool IsLastPage { get; }

        #endregion
    }
}
