using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    ///  招聘计划审批
    /// </summary>
    public class RecruitmentPlanAudit : BaseModel
    {
        /// <summary>
        /// 招聘计划Id
        /// </summary>
        public Int32 PlanId { get; set; }
        /// <summary>
        /// 审批人
        /// </summary>
        public Int32 AuditBy { get; set; }
        /// <summary>
        /// 审批状态
        /// </summary>
        public RecruitmentPlanAuditStatus Status { get; set; }
        
    }
}
