using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 设置问题答案
    /// </summary>
    [Serializable]
    public class MatchSettingAnswer:BaseModel
    {
        /// <summary>
        /// 问题 Id
        /// </summary>
        public virtual Int32 QuestionId { get; set; }
        /// <summary>
        /// 答案内容
        /// </summary>
        [Required(ErrorMessage = "答案不能为空")]
        [StringLength(250, ErrorMessage = "答案字数不能大于250")]
        public virtual String Answer { get; set; }
        /// <summary>
        /// 分值
        /// </summary>
        public virtual Int32 Point { get; set; }
    }
}
