using System;

namespace Garlavik.Ats.Model.UserSocial
{
    /// <summary>
    /// 请求处理信息
    /// </summary>
    public sealed class FollowRequestHandleInfo
    {
        /// <summary>
        /// 加关注我的未处理数量
        /// </summary>
        public Int32 NonResponseFollowMeRequestCount { get; set; }
        /// <summary>
        /// 关注他人未处理的数量
        /// </summary>
        public Int32 NonResponseFollowOtherRequestCount { get; set; }
    }
}
