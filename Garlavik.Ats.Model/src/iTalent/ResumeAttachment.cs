using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历附件
    /// </summary>
    [Serializable]
    public sealed class ResumeAttachment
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
        /// 上传文件存储的Key值
        /// </summary>
        public string FileKey { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public int FileSize { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public ResumeAttachmentSouce Source { get; set; }

        /// <summary>
        /// 创建用户Id
        /// </summary>
        public int CreatedUserId { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// 公司Id
        /// </summary>
        public int EmployerId { get; set; }

        /// <summary>
        /// 可见性 true:可见 false:不可见
        /// </summary>
        public bool? Visible { get; set; }

        /// <summary>
        /// 是否已读
        /// </summary>
        public bool IsRead { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreatedDate { get; set; }
    }
}
