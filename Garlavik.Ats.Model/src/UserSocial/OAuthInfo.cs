using System;
using Garlavik.SocialNetwork;

namespace Garlavik.Ats.Model.UserSocial
{
    /// <summary>
    /// Result of linking an outside account: the token, the profile it returned, and its expiry.
    /// </summary>
    [Serializable]
    public class OAuthInfo
    {
        /// <summary>
        /// 平台 id
        /// </summary>
        public Int32 PlatformId { get; set; }
        /// <summary>
        /// 令牌
        /// </summary>
        public AccessToken Token { get; set; }
        /// <summary>
        /// 第三方用户信息
        /// </summary>
        public UserInfo UserInfo { get; set; }
        /// <summary>
        /// 令牌过期日期
        /// </summary>
        public DateTime TokenExpiredDate { get; set; }
    }
}
