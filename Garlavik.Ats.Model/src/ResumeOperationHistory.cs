using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    ///  操作履历(time line)
    /// </summary>
    public class ResumeOperationHistory : BaseModel
    {
        /// <summary>
        /// 简历
        /// </summary>
        public UserResume UserResume { get; set; }

        /// <summary>
        /// 处理职位
        /// </summary>
        public Job RelatedJob { get; set; }

        /// <summary>
        /// 执行人备注
        /// </summary>
        public String Remark { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        public ResumeOperationType OperationType { get; set; }

        /// <summary>
        /// 操作用户
        /// </summary>
        public Int32? OperUserId { get; set; }

        /// <summary>
        /// Every new history entry starts as a Common operation until a more specific type is set.
        /// </summary>
        public ResumeOperationHistory()
        {
            // Object initializers run after this, so a type set there replaces the default.
            OperationType = ResumeOperationType.Common;
        }
    }
}
