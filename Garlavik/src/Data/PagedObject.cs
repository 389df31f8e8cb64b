/*
 * Holds one page of data as a list together with its paging information, and lets callers
 * enumerate the items directly.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garlavik.Data
{
    /// <summary>
    /// 分页对象
    /// </summary>
    /// <typeparam name="T">数据列表中单项的类型.</typeparam>
    public sealed class PagedObject<T> : IEnumerable<T>
    {
        /// <summary>
        /// Passed on as IEnumerable&lt;T&gt;, so the query runs once, when ToList in the other
        /// constructor enumerates it.
        /// </summary>
        public PagedObject(IQueryable<T> dataSource, Paging paging)
            : this(dataSource as IEnumerable<T>, paging)
        { }
        public PagedObject(IEnumerable<T> dataSource, Paging paging)
        {
            if (dataSource == null)
                throw new System.ArgumentNullException("dataSource");
            if (paging == null)
                throw new System.ArgumentNullException("paging");
            // Copies the source into a list now. Later changes to the source are not seen, and
            // enumerating this object never runs the query again.
            this.Collection = dataSource.ToList();
            this.Paging = paging;
        }
        /// <summary>
        /// 数据列表
        /// </summary>
        public ICollection<T> Collection { get; private set; }
        /// <summary>
        /// 分页信息
        /// </summary>
        public Paging Paging { get; private set; }

        #region IEnumerable 成员

        public IEnumerator<T> GetEnumerator()
        {
            return this.Collection.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Collection.GetEnumerator();
        }

        #endregion
    }
}
