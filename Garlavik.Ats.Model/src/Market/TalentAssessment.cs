using System;
using System.Collections.Generic;
using Garlavik.Daldezo.AppsPlatform.Contracts;
using Garlavik.Daldezo.AppsPlatform.Contracts.TalentAssessment;

namespace Garlavik.Ats.Model.Market
{
    /// <summary>
    /// 候选人测评
    /// </summary>
    [Serializable]
    public sealed class TalentAssessment
    {
        /// <summary>
        /// 编号
        /// </summary>
        public Int32 AssId { get; set; }
        /// <summary>
        /// 应用Id
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public Int32 EmployerId { get; set; }
        /// <summary>
        /// 简历Id
        /// </summary>
        public Int32 ResumeId { get; set; }
        /// <summary>
        /// 申请者UserID
        /// </summary>
        public Int32 ApplyUser { get; set; }
        /// <summary>
        /// 申请者用户名
        /// </summary>
        /// <remarks>辅助显示字段，本身在表中未包含此字段。为了与其他应用保持一致，所以在此增加此字段。不影响数据结构和整体设计。</remarks>
        public String ApplyUserName { get; set; }
        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime ApplyDate { get; set; } 
        /// <summary>
        /// 应用Id
        /// </summary>
        public Guid ApplicationId { get; set; }
        /// <summary>
        /// 应用名称
        /// </summary>
        public String ApplicationName { get; set; }
        /// <summary>
        /// 产品Id
        /// </summary>
        public String ProductId { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public String ProductName { get; set; }
        /// <summary>
        /// 评测状态
        /// </summary>
        public Garlavik.Daldezo.AppsPlatform.Contracts.TalentAssessment.TestStatus TestStatus { get; set; }
        /// <summary>
        /// 测评URL
        /// <remarks>
        /// <br />
        /// <b>当StatueId == (byte)TestStatus.WaitToTest时有效。</b>
        /// </remarks>
        /// </summary>
        public String TestAddress { get; set; }
        /// <summary>
        /// 测评链接令牌
        /// <remarks>
        /// <br />
        /// <b>测评完成后报告链接需要的参数。当StatueId == (byte)TestStatus.Tested时有效。</b>
        /// </remarks>
        /// </summary>
        public String TestToken { get; set; }
        /// <summary>
        /// 登录到评鉴系统的SessionId
        /// </summary>
        public string SessionId { get; set; }
        /// <summary>
        /// 登陆到评鉴系统的候选人CandidateId
        /// </summary>
        public Int32 CandidateId { get; set; }
        /// <summary>
        /// 测评链接分配者
        /// </summary>
        public Int32 CareersiteId { get; set; }
        /// <summary>
        /// 测评套题的明细
        /// </summary>
        public List<AssessmentTest> AssessmentTestList { get; set; }
        /// <summary>
        /// 报告总分
        /// <remarks>
        /// <br />
        /// <b>当StatueId == (byte)TestStatus.Reported时有效。</b>
        /// </remarks>
        /// </summary>
        public Int32 ReportScore { get; set; }
        /// <summary>
        /// 报告结果
        /// <remarks>
        /// <br />
        /// <b>评测的结果摘要。当StatueId == (byte)TestStatus.Reported时有效。</b>
        /// </remarks>
        /// </summary>
        public String ReportResult { get; set; }
        /// <summary>
        /// 报告文件类型
        /// <remarks>
        /// <br />
        /// <b>指定ReportContent中报告的文件类型。当StatueId == (byte)TestStatus.Reported时有效。</b>
        /// </remarks>
        /// </summary>
        public ReportContentType ReportContentType { get; set; }
        /// <summary>
        ///  报告文件
        /// <remarks>
        /// <br />
        /// <b>实际的报告内容。当StatueId == (byte)TestStatus.Reported时有效。</b>
        /// </remarks>
        /// </summary>
        public Byte[] ReportData { get; set; }
        /// <summary>
        /// 报告生成日期
        /// </summary>
        /// <remarks><b>报告的生成日期。当StatueId == (byte)TestStatus.Reported时有效。</b></remarks>
        public DateTime? ReportDate { get; set; }
        /// <summary>
        /// 重新申请需要删掉原来的测评记录，提交申请记录评测记录Id，原评测记录需要保存一个新测评记录的引用
        /// </summary>
        public Int32? ReapplyAssessmentId { get; set; }
    }
}
