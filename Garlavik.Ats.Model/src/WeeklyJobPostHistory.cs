using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    ///每周定时推送职位计划表
    /// </summary>
    public class WeeklyJobPostHistory
    {
        /// <summary>
        ///Id
        /// </summary>		
        public int Id { get; set; }

        /// <summary>
        ///公司Id
        /// </summary>		
        public int EmployerId { get; set; }

        /// <summary>
        ///订阅者列表Id
        /// </summary>		
        public int ListId { get; set; }

        /// <summary>
        ///发送时间
        /// </summary>		
        public DateTime PostedDate { get; set; }

        /// <summary>
        ///任务Id
        /// </summary>		
        public string TaskId { get; set; }

        /// <summary>
        ///职位数量
        /// </summary>		
        public int JobCount { get; set; }

        /// <summary>
        ///发送数量
        /// </summary>		
        public int SentCount { get; set; }

        /// <summary>
        ///创建人
        /// </summary>		
        public int Originator { get; set; }

        /// <summary>
        ///创建名
        /// </summary>		
        public string OriginatorName { get; set; }
    }
}
