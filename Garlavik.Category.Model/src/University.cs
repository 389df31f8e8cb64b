namespace Garlavik.Category.Model
{
    /// <summary>
    /// 甄选标准院校
    /// </summary>
    public class University : BaseModel
    {
        /// <summary>
        /// 省市
        /// </summary>
        public int AreaId { get; set; }
    }
}
