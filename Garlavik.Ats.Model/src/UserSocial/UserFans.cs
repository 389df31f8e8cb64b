using System;

namespace Garlavik.Ats.Model.UserSocial
{
    /// <summary>
    /// 用户粉丝
    /// </summary>
    public sealed class UserFans
    {
        /// <summary>
        /// Reverse side of UserFollow: UserId is followed by FansUserId.
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// 被关注用户
        /// </summary>
        public Int32 UserId { get; set; }
        /// <summary>
        /// 粉丝用户
        /// </summary>
        public Int32 FansUserId { get; set; }
        /// <summary>
        /// 加入（开始成为粉丝）日期
        /// </summary>
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// 雇主
        /// </summary>
        public Int32 EmployerId { get; set; }
    }
}
