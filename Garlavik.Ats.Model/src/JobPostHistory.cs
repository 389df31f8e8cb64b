/*
 * Stores each posting of a job to a site. It records the outcome, the failure reason, the creator,
 * the service plan, the returned link and target job id, refresh and expiry dates, and the owning
 * employer. EmployerId lets lists of postings be grouped by company.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class JobPostHistory
    {
        public int Id { get; set; }
        public int JobId { get; set; }
        public string Site { get; set; }
        /// <summary>
        /// Stores success as a bool, whereas JobHipostResult keeps its Result as text.
        /// </summary>
        public bool Result { get; set; }
        public string FailedReason { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// The creator is stored as a string here, unlike the nullable int ids Job uses for
        /// CreatedBy.
        /// </summary>
        public string CreatedBy { get; set; }
        /// <summary>
        /// 服务方案
        /// </summary>
        public string ServicePlan { get; set; }
        /// <summary>
        /// 发布的职位的具体链接
        /// </summary>
        public string PostedLink { get; set; }
        /// <summary>
        /// 发布后系统为匹配返回的站点一方的职位ID
        /// </summary>
        public string TargetJobId { get; set; }
        /// <summary>
        /// 最近刷处日期
        /// </summary>
        public DateTime? LatestRefreshDate { get; set; }
        /// <summary>
        /// 此前职位到期日期（现在以修改为送审完毕后的日期）
        /// </summary>
        public DateTime? ExpiredDate { get; set; }
        /// <summary>
        /// 此条记录所属的公司ID  ： 主要用于处理发布信息的列表
        /// </summary>
        public int EmployerId { get; set; }
    }
}
