using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位下载的中转任务表
    /// </summary>
    public class JobHiPostTask : BaseModel
    {
        /// <summary>
        /// Every new instance gets a fresh TaskId. Because the setter is private, only this class
        /// can change the id afterwards.
        /// </summary>
        public JobHiPostTask()
        {
            TaskId = Guid.NewGuid();
        }

        /// <summary>
        /// 唯一Id
        /// </summary>
        public Guid TaskId { get; private set; }
        /// <summary>
        /// 职位ID
        /// </summary>
        public int JobId { get; set; }
        /// <summary>
        /// 发布平台
        /// </summary>
        public string Site { get; set; }
        /// <summary>
        /// 是否已完成
        /// </summary>
        public bool Finished { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }
    }
}
