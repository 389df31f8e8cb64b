using System;

namespace Garlavik.Ats.Model.UserSocial
{
    /// <summary>
    /// 用户第三方账号授权信息
    /// </summary>
    public sealed class ThirdPartAccountAccessToken
    {
        /// <summary>
        /// Matches ThirdPartAccount.Id.
        /// </summary>
        public Int32 AccountId { get; set; }
        /// <summary>
        /// 令牌
        /// </summary>
        public String Token { get; set; }
        /// <summary>
        /// 令牌密钥
        /// </summary>
        public String TokenSecret { get; set; }
        /// <summary>
        /// 令牌过期日期
        /// </summary>
        public DateTime ExpiredDate { get; set; }
    }
}
