using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 招聘计划审批历史
    /// </summary>
    public class RecruitmentPlanAuditHistory : BaseModel
    {
        /// <summary>
        /// 招聘计划Id
        /// </summary>
        public virtual Int32 PlanId { get; set; }
        /// <summary>
        /// 审批人
        /// </summary>
        public virtual Int32 AuditBy { get; set; }
        /// <summary>
        /// 审批结果
        /// </summary>
        public virtual Boolean Result { get; set; }
        /// <summary>
        /// 审批意见
        /// </summary>
        public virtual String Remark { get; set; }
    }
}
