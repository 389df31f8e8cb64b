using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// One row per file in a bulk import, tied to its ImportMultipleResumeIndex through IndexId;
    /// ResumeId and AssociateJobStatus record the outcome for that file.
    /// </summary>
    public class ImportMultipleResumeDetail
    {
        /// <summary>
        /// 明细Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 索引Id
        /// </summary>
        public int IndexId { get; set; }

        /// <summary>
        /// 企业Id
        /// </summary>
        public int EmployerId { get; set; }

        /// <summary>
        /// 简历文件名
        /// </summary>
        public string ResumeFileName { get; set; }

        /// <summary>
        /// 简历候选人姓名
        /// </summary>
        public string ResumeUserName { get; set; }

        /// <summary>
        /// 简历ID
        /// </summary>
        public int ResumeId { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// 更新职位操作状态
        /// </summary>
        public int AssociateJobStatus { get; set; }
    }
}
