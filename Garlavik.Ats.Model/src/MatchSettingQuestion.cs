using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 匹配人才 设置管理
    /// </summary>
    [Serializable]
    public class MatchSettingQuestion:BaseModel
    {
        /// <summary>
        /// 设置题目 Id
        /// </summary>
        public virtual Int32 MatchSettingId { get; set; }
        /// <summary>
        /// 问题名称
        /// </summary>
        [Required(ErrorMessage = "问题内容不能为空")]
        [StringLength(500, ErrorMessage = "问题内容字数不能大于500")]
        public virtual String Question { get; set; }
        /// <summary>
        /// 0为单选，1为多选，业务类型中使用枚举对象
        /// </summary>
        public virtual Int32 QuestionType { get; set; }
        /// <summary>
        /// 问题答案。
        /// </summary>
        public virtual IList<MatchSettingAnswer> Answers { get; set; }
    }

}
