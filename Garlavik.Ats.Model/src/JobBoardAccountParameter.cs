namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 帐户相关参数
    /// </summary>
    public class JobBoardAccountParameter
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 职位发布平台
        /// </summary>
        public int JobboardId { get; set; }
        /// <summary>
        /// 参数名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 参数值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public int EmployerId { get; set; }
    }
}
