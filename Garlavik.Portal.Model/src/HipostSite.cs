namespace Garlavik.Portal.Model
{
    /// <summary>
    /// A target site for posting. UserNameIsEmail tells the caller whether the login name must be
    /// in email form.
    /// </summary>
    public class HipostSite
    {
        /// <summary>
        /// 招聘网站ID
        /// </summary>
        /// <value></value>
        public int Id { get; set; }
        /// <summary>
        /// 网站名称
        /// </summary>
        /// <value></value>
        public string Name { get; set; }
        /// <summary>
        /// 用户名是否使用email格式。如果要求用户名是email格式，值为1；否则值为0
        /// </summary>
        /// <value></value>
        public bool UserNameIsEmail { get; set; }
        /// <summary>
        /// 网站注释
        /// </summary>
        /// <value></value>
        public string Comment { get; set; }
    }
}
