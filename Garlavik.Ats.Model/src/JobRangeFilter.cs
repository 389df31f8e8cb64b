using System;
using Garlavik.Ats.Model.iPost;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位的范围过滤条件：年龄、工作年限、英语等级、学历或性别的上下限。
    /// A bound left null is open; Schema tells how a résumé outside the range is treated.
    /// </summary>
    [Serializable]
    public class JobRangeFilter
    {
        public JobRangeFilter()
        {
        }

        public JobRangeFilter(JobRangeFilterType filterType)
        {
            this.FilterType = filterType;
        }

        /// <summary>
        /// 过滤条件的类型
        /// </summary>
        public virtual JobRangeFilterType FilterType { get; set; }

        /// <summary>
        /// 下限
        /// </summary>
        public virtual int? MinValue { get; set; }

        /// <summary>
        /// 上限
        /// </summary>
        public virtual int? MaxValue { get; set; }

        /// <summary>
        /// 过滤模式
        /// </summary>
        public virtual FilterSchema Schema { get; set; }
    }
}
