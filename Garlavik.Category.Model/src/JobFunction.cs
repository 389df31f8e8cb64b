namespace Garlavik.Category.Model
{
    /// <summary>
    /// 职能
    /// </summary>
    [System.Serializable]
    public class JobFunction : BaseModel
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
