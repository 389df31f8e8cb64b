using System;

namespace Garlavik.Ats.Model.iPost
{
    /// <summary>
    /// 匹配简历所返回的结果
    /// </summary>
    [Serializable]
    public class MatchResumeResult
    {
        /// <summary>
        /// 被匹配的项目名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 是否匹配
        /// </summary>
        public bool IsMatch { get; set; }

        /// <summary>
        /// 匹配的规则，主要适用于年龄和工作年限，如果无值，则表示无模式
        /// </summary>
        public FilterSchema Schema { get; set; }
    }
}
