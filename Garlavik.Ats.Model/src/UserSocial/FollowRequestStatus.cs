/*
 * Status of a follow request, stored as a byte and starting at one.
 */
using System.ComponentModel;

namespace Garlavik.Ats.Model.UserSocial
{
    ///<summary>
    ///关注请求状态
    ///</summary>
    public enum FollowRequestStatus : byte
    {
        [Description("未响应")]
        NonResponse = 1,

        /// <summary>
        /// Implicitly 2, and Declined follows as 3.
        /// </summary>
        [Description("已接受")]
        Accepted,

        [Description("已拒绝")]
        Declined
    }
}
