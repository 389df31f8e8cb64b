namespace Garlavik.Category.Model
{
    /// <summary>
    /// 地区
    /// </summary>
    [System.Serializable]
    public class Area : BaseModel
    {
        /// <summary>
        /// 代号
        /// </summary>
        public string Code { get; set; }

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
