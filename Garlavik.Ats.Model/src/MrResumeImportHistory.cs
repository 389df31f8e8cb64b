using System;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// One row per mailbox import run; the counters are filled in as the run proceeds and are final
    /// only when IsFinished is true.
    /// </summary>
    public class MrResumeImportHistory
    {
        /// <summary>
        /// 编号
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// 企业编号
        /// </summary>
        public Int32 EmployerId { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public String CreatedBy { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public String UserName { get; set; }
        /// <summary>
        /// 开始导入时间
        /// </summary>
        public DateTime BeginTime { get; set; }
        /// <summary>
        /// 结束导入时间
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// 导入是否完成
        /// </summary>
        public Boolean IsFinished { get; set; }
        /// <summary>
        /// 成功数量
        /// </summary>
        public Int32 SuccessCount { get; set; }
        /// <summary>
        /// 失败数量
        /// </summary>
        public Int32 FailCount { get; set; }
        /// <summary>
        /// 备注
        /// </summary>

        public String Remark { get; set; }
        /// <summary>
        /// 是否导入成功
        /// </summary>
        public Boolean IsSuccess { get; set; }
        /// <summary>
        /// 已跟新的简历数
        /// </summary>
        public Int32 UpdateResumeCnt { get; set; }
        /// <summary>
        /// 已处理邮件数量
        /// </summary>
        public Int32 ProcessMailCnt { get; set; }
    }
}
