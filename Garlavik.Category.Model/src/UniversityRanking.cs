namespace Garlavik.Category.Model
{
    /// <summary>
    /// 甄选标准院校等级
    /// </summary>
    public class UniversityRanking
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Does not derive from BaseModel, so rankings carry no English name.
        /// </summary>
        public string Name { get; set; }
    }
}
