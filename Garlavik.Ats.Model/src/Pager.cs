using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 泛型类型IList分页结果集
    /// </summary>
    /// <typeparam name="T">查询数据类型</typeparam>
    public class Pager<T>
    {
        /// <summary>
        /// 构造动态分页数据
        /// </summary>
        public Pager() { }

        /// <summary>
        /// 构造分页数据
        /// </summary>
        /// <param name="data">分页数据集</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">一页几条数据</param>
        /// <param name="rowCount">数据总行数</param>
        public Pager(IEnumerable<T> data, int pageIndex, int pageSize, int rowCount)
        {
            // Zero rows means no data even if data was passed in.
            HaveData = (rowCount > 0);
            PageIndex = pageIndex;
            PageSize = pageSize;
            RowCount = rowCount;
            // Rounds up so a partial last page still counts, e.g. 21 rows at 10 per page gives 3
            // pages. A pageSize of zero makes the decimal division throw DivideByZeroException.
            PageCount = Convert.ToInt32(Math.Ceiling((decimal)rowCount / pageSize));
            Data = data;
            // This constructor always reports success; the parameterless one leaves Success false
            // until set.
            Success = true;
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 一页几条数据
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount { get; set; }

        /// <summary>
        /// 总行数
        /// </summary>
        public int RowCount { get; set; }

        /// <summary>
        /// 是否有数据
        /// </summary>
        public bool HaveData { get; set; }

        /// <summary>
        /// 是否搜索成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message { set; get; }
        /// <summary>
        /// 数据
        /// </summary>
        public IEnumerable<T> Data { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data1 { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data2 { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data3 { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data4 { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data5 { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data6 { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data7 { get; set; }

        /// <summary>
        /// 额外数据
        /// </summary>
        public Object Data8 { get; set; }
    }
}
