namespace Garlavik.Category.Model
{
    
    /// <summary>
    /// 专业
    /// </summary>
    public class Major : BaseModel
    {
        /// <summary>
        /// 级别
        /// </summary>
        public short Level { get; set; }

        /// <summary>
        /// 父级ID
        /// </summary>
        public int ParentId { get; set; }
    }
}
