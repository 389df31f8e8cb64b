using System;

namespace Garlavik.Ats.Model.UserSocial
{
    /// <summary>
    /// 关注请求
    /// </summary>
    public sealed class FollowRequest
    {
        /// <summary>
        /// A request to follow another user that waits for a response.
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// 请求用户
        /// </summary>
        public Int32 RequestUserId { get; set; }
        /// <summary>
        /// 被关注用户
        /// </summary>
        public Int32 FollowUserId { get; set; }
        /// <summary>
        /// 请求关注日期
        /// </summary>
        public DateTime RequestDate { get; set; }
        /// <summary>
        /// 请求状态
        /// </summary>
        public FollowRequestStatus Status { get; set; }
        /// <summary>
        /// 处理日期
        /// </summary>
        public DateTime? ResponseDate { get; set; }
        /// <summary>
        /// 雇主
        /// </summary>
        public Int32 EmployerId { get; set; }
    }
}
