namespace Garlavik.Category.Model
{
    /// <summary>
    /// 行业
    /// </summary>
    [System.Serializable]
    public class Industry : BaseModel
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
