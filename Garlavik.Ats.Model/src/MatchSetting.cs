using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// Inherits its key and audit fields from BaseModel; members are virtual so a proxying mapper
    /// can override them.
    /// </summary>
    [Serializable]
    public class MatchSetting : BaseModel
    {
        /// <summary>
        /// 职位名称
        /// </summary>
        public virtual String JobName { get; set; }
        /// <summary>
        /// 所属行业Category
        /// </summary>
        public virtual Int32 Industry { get; set; }
        /// <summary>
        /// 所属职能Category
        /// </summary>
        public virtual Int32 JobFunction { get; set; }
        /// <summary>
        /// 浏览量
        /// </summary>
        public virtual Int32 BrowsedCount { get; set; }
        /// <summary>
        /// 引用量
        /// </summary>
        public virtual Int32 ReferencedCount { get; set; }
        /// <summary>
        /// 创建人 UserId
        /// </summary>
        public virtual Int32 CreatedUserId { get; set; }
        /// <summary>
        /// 多个设置问题（无答案关联）
        /// </summary>
        public virtual IEnumerable<MatchSettingQuestion> Questions { get; set; }

    }
}
