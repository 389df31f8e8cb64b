using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 技能信息
    /// </summary>
    public sealed class ResumeSkillView
    {
        /// <summary>
        /// 技能
        /// </summary>
        public string Skill { get; set; }

        /// <summary>
        /// 使用年数
        /// </summary>
        public int UsedYears { get; set; }

        /// <summary>
        /// 最近使用年份
        /// </summary>
        public DateTime LastYear { get; set; }

        /// <summary>
        /// 技能水平
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// 技能名称
        /// </summary>
        public string SkillName { get; set; }
    }
}
