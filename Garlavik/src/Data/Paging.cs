/*
 * Computes page numbers for a result set from a 1-based current page, a page size and a total
 * record count, then cuts that page out of an IEnumerable or IQueryable source. The constructor
 * validates the three inputs and derives every navigation property once; the setters are private,
 * so an instance does not change afterwards. The instance Page methods apply Skip and Take with
 * those values and pass the slice, together with this instance, to a PagedObject. The static Page
 * helpers first count the source, build an instance from that count and then call the instance
 * method, so the source is read twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garlavik.Data
{
    /// <summary>
    /// 提供对象集合分页功能支持
    /// </summary>
    public sealed class Paging
    {
        #region 字段

        /// <summary>
        /// 默认分页大小
        /// </summary>
        public static readonly int DefaultPageSize = 20;

        #endregion

        #region 构造函数

        /// <summary>
        /// 初始化分页算法提供程序。
        /// </summary>
        /// <param name="currentPageIndex"></param>
        /// <param name="count"></param>
        public Paging(int currentPageIndex, int count):this(currentPageIndex, DefaultPageSize, count)
        {

        }

        /// <summary>
        /// 初始化分页算法提供程序。
        /// </summary>
        /// <param name="currentPageIndex">当前页编号</param>
        /// <param name="pageSize">苗版大小</param>
        /// <param name="count">数据源总记录数，此值可以由存储过程提供</param>
        public Paging(int currentPageIndex, int pageSize, int count)
        {
            // Pages are numbered from 1, so zero or a negative page is rejected. A page past the
            // last one is accepted, and Skip then yields an empty slice.
            if (currentPageIndex < 1)
                throw new ArgumentOutOfRangeException("currentPage");

            // A page size of at least 1 keeps the page-count division below from dividing by zero.
            if (pageSize < 1)
                throw new ArgumentOutOfRangeException("pageSize");

            // Zero records is allowed and gives a single empty page; see LastPageIndex.
            if (count < 0)
                throw new ArgumentOutOfRangeException("totalCount");

            CurrentPageIndex = currentPageIndex;
            PageSize = pageSize;
            Count = count;
            FirstPageIndex = 1;
            // On the first page, Previous stays at 1 instead of going to 0.
            PreviousPageIndex = (currentPageIndex == 1) ? 1 : (currentPageIndex - 1);
            // This is the ceiling of the real quotient. For example, 45 records at 20 per page
            // give 2.25, so 3 pages; 40 records give exactly 2; 0 records give 0.
            PageCount = (int)Math.Ceiling(count * 1.0 / pageSize);
            // With no records there are no pages, but LastPageIndex is held at 1 so that the first
            // page is also the last.
            LastPageIndex = (PageCount == 0) ? 1 : PageCount;
            // Next stops at the last page. With 3 pages, page 2 gives 3, and page 3 also gives 3.
            NextPageIndex = (currentPageIndex == LastPageIndex) ? LastPageIndex : (currentPageIndex + 1);
        }

        #endregion

        #region 属性

        /// <summary>
        /// 获取第一页索引
        /// </summary>
        public int FirstPageIndex { get; private set; }

        /// <summary>
        /// 获取一个值用于判断当前页是否为首页
        /// </summary>
        public bool IsFirstPage
        {
            // FirstPageIndex is only ever set to 1, so this is true only on page 1.
            get { return FirstPageIndex == CurrentPageIndex; }
        }

        /// <summary>
        /// 最后一页页码
        /// </summary>
        public int LastPageIndex { get; private set; }

        /// <summary>
        /// 获取一个值用于判断当前页是否为末页
        /// </summary>
        public bool IsLastPage
        {
            // With zero records LastPageIndex is 1, so page 1 reports being both the first and the
            // last page.
            get { return CurrentPageIndex == LastPageIndex; }
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int CurrentPageIndex { get; private set; }

        /// <summary>
        /// 上一页页码
        /// </summary>
        public int PreviousPageIndex { get; private set; }

        /// <summary>
        /// 获取下一页页码
        /// </summary>
        public int NextPageIndex { get; private set; }

        /// <summary>
        /// 获取或设置符合查询条件的项数
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// 获取总的页数
        /// </summary>
        public int PageCount { get; private set; }

        /// <summary>
        /// 分页大小
        /// </summary>
        public int PageSize { get; private set; }

        #endregion

        #region 公共方法

        /// <summary>
        /// 根据调用参数进行分页。
        /// </summary>
        /// <param name="dataSource">数据源</param>
        /// <returns>
        /// <see cref="PagedObject{T}"/>的实例。
        /// </returns>
        public PagedObject<T> Page<T>(IEnumerable<T> dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            // The IEnumerable overload of PageDataSource is chosen here, so Skip and Take run
            // through LINQ to Objects and are deferred until the caller enumerates the result.
            var resultData = PageDataSource(dataSource);

            var retValue = new PagedObject<T>(resultData, this);
            return retValue;
        }

        /// <summary>
        /// 根据调用参数进行分页。
        /// </summary>
        /// <param name="dataSource">数据源，需要实现<see cref="IQueryable{T}"/>接口。</param>
        /// <returns>
        /// <see cref="PagedObject{T}"/>的实例。
        /// </returns>
        public PagedObject<T> Page<T>(IQueryable<T> dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            // Here the IQueryable overload is chosen, so Skip and Take are added to the query
            // expression and the query provider can translate them into its own paging.
            var resultData = PageDataSource(dataSource);

            var retValue = new PagedObject<T>(resultData, this);
            return retValue;
        }


        /// <summary>
        /// 对< paramref name="dataSource" /> 分页。
        /// </summary>
        /// <param name="dataSource">数据源/ </param>
        /// <returns> 分页后的结果集 </returns>
        private IQueryable<T> PageDataSource<T>(IQueryable<T> dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException("datasource");

            // For example, page 3 with 20 per page skips 40 items and takes items 41 to 60. The
            // last page may hold fewer than PageSize items.
            var result = dataSource.Skip(PageSize * (CurrentPageIndex - 1)).Take(PageSize);

            return result;
        }


        /// <summary>
        /// 对< paramref name="dataSource" /> 分页。
        /// </summary>
        /// <param name="dataSource">数据源/ </param>
        /// <returns> 分页后的结果集 </returns>
        private IEnumerable<T> PageDataSource<T>(IEnumerable<T> dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException("datasource");

            // This uses the same arithmetic as the IQueryable overload, applied with
            // Enumerable.Skip and Enumerable.Take.
            var result = dataSource.Skip(PageSize * (CurrentPageIndex - 1)).Take(PageSize);

            return result;
        }

        /// <summary>
        /// 对集合数据进行分页
        /// </summary>
        /// <typeparam name="T">集合元素类型</typeparam>
        /// <param name="dataSource">待分页的数据源</param>
        /// <param name="currentPageIndex">当前索引页码，有效范围是大等于1</param>
        /// <returns>分页结果</returns>
        public static PagedObject<T> Page<T>(IQueryable<T> dataSource, int currentPageIndex)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            // Count() runs the query once to get the total, and the paging query runs again when
            // the result is enumerated. The page size is DefaultPageSize.
            var paging = new Paging(currentPageIndex, dataSource.Count());

            return paging.Page(dataSource);
        }

        /// <summary>
        /// 对集合数据进行分页
        /// </summary>
        /// <typeparam name="T">集合元素类型</typeparam>
        /// <param name="dataSource">待分页的数据源</param>
        /// <param name="currentPageIndex">当前索引页码，有效范围是大等于1</param>
        /// <returns>分页结果</returns>
        public static PagedObject<T> Page<T>(IEnumerable<T> dataSource, int currentPageIndex)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            // Count() enumerates the whole sequence unless it is a collection, and the page is
            // then taken by a second enumeration, so the sequence must be re-enumerable.
            var paging = new Paging(currentPageIndex, dataSource.Count());

            return paging.Page(dataSource);
        }

        /// <summary>
        /// 对集合数据进行分页
        /// </summary>
        /// <typeparam name="T">集合元素类型</typeparam>
        /// <param name="dataSource">待分页的数据源</param>
        /// <param name="currentPageIndex">当前索引页码，有效范围是大等于1</param>
        /// <param name="pageSize">每页大小，有效范围是大等于1</param>
        /// <returns>分页结果</returns>
        public static PagedObject<T> Page<T>(IQueryable<T> dataSource, int currentPageIndex, int pageSize)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            // This works like the two-argument form but uses the caller's page size, which the
            // constructor validates only after the count has been taken.
            var paging = new Paging(currentPageIndex, pageSize, dataSource.Count());

            return paging.Page(dataSource);
        }

        /// <summary>
        /// 对集合数据进行分页
        /// </summary>
        /// <typeparam name="T">集合元素类型</typeparam>
        /// <param name="dataSource">待分页的数据源</param>
        /// <param name="currentPageIndex">当前索引页码，有效范围是大等于1</param>
        /// <param name="pageSize">每页大小，有效范围是大等于1</param>
        /// <returns>分页结果</returns>
        public static PagedObject<T> Page<T>(IEnumerable<T> dataSource, int currentPageIndex, int pageSize)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            // The count comes from enumerating the source before the constructor validates
            // currentPageIndex and pageSize.
            var paging = new Paging(currentPageIndex, pageSize, dataSource.Count());

            return paging.Page(dataSource);
        }
        #endregion
    }
}
