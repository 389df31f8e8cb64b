using System;

namespace Garlavik.Ats.Model.UserSocial
{
    /// <summary>
    /// 用户第三方账号
    /// </summary>
    public sealed class ThirdPartAccount
    {
        /// <summary>
        /// An outside account bound to a local user. BindStatus false keeps the row but marks it as
        /// unbound.
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// 用户
        /// </summary>
        public Int32 UserId { get; set; }
        /// <summary>
        /// 第三方系统里的用户 id
        /// </summary>
        public String ThirdPartUserId { get; set; }
        /// <summary>
        /// 第三方系统里的用户 昵称
        /// </summary>
        public String ThirdPartUserName { get; set; }
        /// <summary>
        /// 第三方系统里的平台 id
        /// </summary>
        public Int32 PlatformId { get; set; }
        /// <summary>
        /// 绑定状态
        /// </summary>
        public Boolean BindStatus { get; set; }
        /// <summary>
        /// 第三方系统 AccessToken
        /// </summary>
        public ThirdPartAccountAccessToken AccessToken { get; set; }
        /// <summary>
        /// 雇主
        /// </summary>
        public Int32 EmployerId { get; set; }
    }
}
