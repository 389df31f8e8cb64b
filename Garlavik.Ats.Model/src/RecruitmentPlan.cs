using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 招聘计划
    /// </summary>
    public class RecruitmentPlan : BaseModel
    {
        /// <summary>
        /// 编码
        /// </summary>
        [StringLength(5)]
        public string Code { get; set; }
        /// <summary>
        /// 职位
        /// </summary>
        [StringLength(50, ErrorMessage = "职位名称长度不能超过{1}字")]
        [Required(ErrorMessage = "请输入职位名称")]
        public string JobName { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        [Required(ErrorMessage = "请选择部门")]
        public int DeptId { get; set; }
        /// <summary>
        /// 工作地
        /// </summary>
        [Required(ErrorMessage = "请选择工作地")]
        public int AreaId { get; set; }
        /// <summary>
        /// 学历要求
        /// </summary>
        [Required(ErrorMessage = "请选择学历")]
        public int DegreeId { get; set; }
        /// <summary>
        /// 性别要求
        /// </summary>
        public int? Gender { get; set; }
        /// <summary>
        /// 招工数量
        /// </summary>
        public int? RecruitCount { get; set; }
        /// <summary>
        /// 期望入职时间
        /// </summary>
        public Nullable<System.DateTime> OnboardDate { get; set; }
        /// <summary>
        /// 招聘类型
        /// </summary>
        [Required(ErrorMessage = "请选择招聘类别")]
        public int RecruitType { get; set; }
        /// <summary>
        /// 职位要求
        /// </summary>
        [Required(ErrorMessage = "请输入职位要求")]
        [StringLength(1000, ErrorMessage = "职位要求不能超过{1}字")]
        public string JobRequirements { get; set; }

        /// <summary>
        /// 创建人UserId（冗余字段）
        /// </summary>
        public int CreatedUserId { get; set; }

        /// <summary>
        /// 招聘计划审批结果
        /// </summary>
        public RecruitmentPlanAudit AuditInfo { get; set; }
        /// <summary>
        /// 招聘计划审批记录集合
        /// </summary>
        public IEnumerable<RecruitmentPlanAuditHistory> AuditHistories { get; set; }
    }
}
