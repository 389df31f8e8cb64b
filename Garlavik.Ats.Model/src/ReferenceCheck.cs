using Garlavik.Daldezo.AppsPlatform.Contracts;

namespace Garlavik.Ats.Model
{
    using System;

    /// <summary>
    /// 背景 模拟推荐人反馈
    /// </summary>
    public sealed class ReferenceCheck
    {
        /// <summary>
        /// 投资服务的案件ID
        /// </summary>
        public Guid ProjectId { get; set; }

        /// <summary>
        /// 申请企业用户
        /// </summary>
        public Int32 EmployerId { get; set; }

        /// <summary>
        /// 被调查到人
        /// </summary>
        public Int32 ResumeId { get; set; }

        /// <summary>
        /// 申请用户
        /// </summary>
        public Int32 ApplyUser { get; set; }

        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime ApplyDate { get; set; }

        /// <summary>
        /// 响应结果DOC
        /// </summary>
        public Byte[] SurveyResult { get; set; }

        /// <summary>
        /// 调查报告生成时间
        /// </summary>
        public DateTime? ReportDate { get; set; }

        /// <summary>
        /// 文件类型
        /// </summary>
        public String ContentType { get; set; }

        /// <summary>
        /// 调查状态
        /// </summary>
        public Byte Status { get; set; }

        /// <summary>
        /// 筛选信息（科室，公司，电话等）
        /// </summary>
        public String ScreeningInformation { get; set; }

        /// <summary>
        /// 文件再次响应的 时间
        /// </summary>
        public DateTime? AnswerDate { get; set; }

        /// <summary>
        /// 应用名称
        /// </summary>
        public String ProductName { get; set; }

        /// <summary>
        /// 应用名称
        /// </summary>
        public String ApplicationName { get; set; }

        /// <summary>
        /// 产品类型
        /// </summary>
        public byte ProviderType { get; set; }

        /// <summary>
        /// 应用ID
        /// </summary>
        public Guid AppId { get; set; }

        /// <summary>
        /// 数据给某人
        /// </summary>
        public String CheckPart { get; set; }

        /// <summary>
        /// 企业提供的信息名
        /// </summary>
        public String InformantName { get; set; }

        /// <summary>
        /// 组织者名
        /// </summary>
        public String OrganizerName { get; set; }
    }
}
