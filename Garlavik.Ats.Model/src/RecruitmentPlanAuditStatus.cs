namespace Garlavik.Ats.Model
{
    /// <summary>
    /// Values are powers of two, so they can be combined as bits even though no Flags attribute is
    /// declared.
    /// </summary>
    public enum RecruitmentPlanAuditStatus
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0x0,
        /// <summary>
        /// 待审核
        /// </summary>
        ToAudit =0x1,
        /// <summary>
        /// 审核通过
        /// </summary>
        AuditPassed =0x2,
        /// <summary>
        /// 审核不通过
        /// </summary>
        AuditFailed =0x4
    }
}
