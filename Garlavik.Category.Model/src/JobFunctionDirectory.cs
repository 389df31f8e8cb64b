namespace Garlavik.Category.Model
{
    /// <summary>
    /// 职位类别目录
    /// </summary>
    public sealed class JobFunctionDirectory : BaseModel
    {
        /// <summary>
        /// 职位类别列表
        /// </summary>
        public System.Collections.Generic.IEnumerable<int> JobFunctions { get; set; }
    }
}
