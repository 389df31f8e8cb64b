using System;

namespace Garlavik.Ats.Model.UserSocial
{
    /// <summary>
    /// 用户关注对应
    /// </summary>
    public sealed class UserFollow
    {
        /// <summary>
        /// UserId follows FollowUserId, within one employer.
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// 用户
        /// </summary>
        public Int32 UserId { get; set; }
        /// <summary>
        /// 关注的用户
        /// </summary>
        public Int32 FollowUserId { get; set; }
        /// <summary>
        /// 加关注日期
        /// </summary>
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// 雇主
        /// </summary>
        public Int32 EmployerId { get; set; }
    }
}
