using System;
namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Account row. IsValidate and State are int flags, not bools.
    /// </summary>
    public class UserAccount
    {

        public int Id { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        /// <value></value>
        public string Email { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        /// <value></value>
        public string Password { get; set; }
        /// <summary>
        /// 注册时间
        /// </summary>
        /// <value></value>
        public DateTime RegDate { get; set; }
        /// <summary>
        /// 注册IP
        /// </summary>
        /// <value></value>
        public string RegIp { get; set; }
        /// <summary>
        /// 最后登录时间
        /// </summary>
        /// <value></value>
        public DateTime LastLoginDate { get; set; }
        /// <summary>
        /// 最后登录IP
        /// </summary>
        /// <value></value>
        public string LastLoginIp { get; set; }
        /// <summary>
        /// 登录次数
        /// </summary>
        /// <value></value>
        public int LoginTimes { get; set; }
        /// <summary>
        /// 是否激活
        /// </summary>
        /// <value></value>
        public int IsValidate { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        /// <value></value>
        public int State { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        /// <value></value>
        public string Remark { get; set; }
        /// <summary>
        /// 激活KEY
        /// </summary>
        /// <value></value>
        public string ValidateKey { get; set; }
    }
}
