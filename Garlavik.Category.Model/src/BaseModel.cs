namespace Garlavik.Category.Model
{
    /// <summary>
    /// 数据对象基类
    /// </summary>
    [System.Serializable]
    public abstract class BaseModel
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 英文名称
        /// </summary>
        public string NameEn { get; set; }
    }
}
