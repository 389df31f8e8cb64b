namespace Garlavik.Portal.Model
{
    /// <summary>
    /// One skill of a resume, with its level and the years it was used.
    /// </summary>
    public class ResumeSkill
    {
        /// <summary>
        /// 标识
        /// </summary>
        /// <value></value>
        public int Id { get; set; }
        /// <summary>
        /// 简历ID
        /// </summary>
        /// <value></value>
        public int ResumeId { get; set; }
        /// <summary>
        /// 技能ID
        /// </summary>
        /// <value></value>
        public int SkillId { get; set; }
        /// <summary>
        /// 掌握程度ID
        /// </summary>
        /// <value></value>
        public int LevelId { get; set; }
        /// <summary>
        /// 使用年限
        /// </summary>
        /// <value></value>
        public int UsedYears { get; set; }
        /// <summary>
        /// 最后使用年份
        /// </summary>
        /// <value></value>
        public System.DateTime? LastYear { get; set; }
    }
}
