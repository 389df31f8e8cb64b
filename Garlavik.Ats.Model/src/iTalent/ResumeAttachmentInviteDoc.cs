namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历附件明细
    /// </summary>
    public class ResumeAttachmentInviteDoc
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 公司Id
        /// </summary>
        public int EmployerId { get; set; }

        /// <summary>
        /// 附件邀请Id
        /// </summary>
        public int InviteId { get; set; }

        /// <summary>
        /// 文档Id
        /// </summary>
        public int DocId { get; set; }

        /// <summary>
        /// 文档实体
        /// </summary>
        public StandardDoc StandardDocModel { get; set; }
    }
}
