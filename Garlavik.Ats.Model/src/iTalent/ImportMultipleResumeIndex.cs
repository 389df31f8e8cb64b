using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 批量导入简历索引表
    /// </summary>
    public class ImportMultipleResumeIndex
    {
        /// <summary>
        /// 索引Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 企业Id
        /// </summary>
        public int EmployerId { get; set; }

        /// <summary>
        /// 渠道Id
        /// </summary>
        public int ChannelId { get; set; }

        /// <summary>
        /// 简历来源
        /// </summary>
        public string ResumeSource { get; set; }

        /// <summary>
        /// 上传总数
        /// </summary>
        public int UploadCount { get; set; }

        /// <summary>
        /// 成功总数
        /// </summary>
        public int SuccessCount { get; set; }

        /// <summary>
        /// 失败总数
        /// </summary>
        public int FailCount { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// 操作完成时间
        /// </summary>
        public DateTime FinishedDate { get; set; }

        /// <summary>
        /// 关联职位失败总数
        /// </summary>
        public int FailAssociateJobCount { get; set; }
    }
}
