using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历附件邀请
    /// </summary>
    public class ResumeAttachmentInvite
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 简历Id
        /// </summary>
        public int ResumeId { get; set; }

        /// <summary>
        /// 候选人Id
        /// </summary>
        public int CandidateId { get; set; }

        /// <summary>
        /// 应聘者名字
        /// </summary>
        public string CandidateName { get; set; }

        /// <summary>
        /// 邀请信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 公司Id
        /// </summary>
        public int EmployerId { get; set; }

        /// <summary>
        /// 邀请链接
        /// </summary>
        public string InviteLink { get; set; }

        /// <summary>
        /// 邀请Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnable { get; set; }

        /// <summary>
        /// 创建用户Id
        /// </summary>
        public int CreateUserId { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public string CreateBy { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 简历附件邀请文档集合
        /// </summary>
        public List<ResumeAttachmentInviteDoc> ResumeAttachmentInviteDocList { get; set; }
    }
}
