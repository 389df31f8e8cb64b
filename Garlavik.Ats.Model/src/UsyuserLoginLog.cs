using System;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 用户登录日志
    /// </summary>
    public class UsyuserLoginLog
    {
        /// <summary>
        /// 编号
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// 企业编号
        /// </summary>
        public Int32 EmployerId { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public String UserAccount { get; set; }
        /// <summary>
        /// 登录时间
        /// </summary>
        public DateTime LoginDate { get; set; }
        /// <summary>
        /// IP
        /// </summary>
        public String IpAddress { get; set; }
        /// <summary>
        /// 登录类型
        /// </summary>
        public LoginType Type { get; set; }
    }
}
