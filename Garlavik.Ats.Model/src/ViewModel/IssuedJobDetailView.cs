namespace Garlavik.Ats.Model.ViewModel
{
    /// <summary>
    /// 发布到第三方网站情况 详细
    /// <remarks>在简历列表中</remarks>
    /// </summary>
    public class IssuedJobDetailView
    {
        /// <summary>
        /// 职位名称
        /// </summary>
        public string JobName { get; set; }
        /// <summary>
        /// 职位部门
        /// </summary>
        public string DeptName { get; set; }
        /// <summary>
        /// 职位地区
        /// </summary>
        public string AreaName { get; set; }
        /// <summary>
        /// 职位数量
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// 职位发布站点
        /// </summary>
        public string PostSite { get; set; }
        /// <summary>
        /// 职位发布人
        /// </summary>
        public string IssuedBy { get; set; }
    }
}
