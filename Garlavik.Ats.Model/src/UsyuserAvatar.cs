/*
 * Holds a user's avatar URLs and sizes in mini, middle and large form, and IsEmpty tells whether
 * the avatar counts as unset.
 */
using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 用户头像
    /// </summary>
    [Serializable]
    public sealed class UsyuserAvatar : BaseModel
    {
        /// <summary>
        /// 用户 Id
        /// </summary>
        public Int32 UserId { get; set; }

        public String MiniAvatarUrl { get; set; }

        public Int32 MiniAvatarSize { get; set; }

        public String MiddleAvatarUrl { get; set; }

        public Int32 MiddleAvatarSize { get; set; }

        public String LargeAvatarUrl { get; set; }

        public Int32 LargeAvatarSize { get; set; }

        /// <summary>
        /// 头像信息是否为空（未进行设置）
        /// </summary>
        public Boolean IsEmpty()
        {
            // True when any one of the three URLs is blank, not only when all are; a record with
            // mini and middle URLs but no large URL counts as empty.
            return String.IsNullOrWhiteSpace(MiniAvatarUrl)
                || String.IsNullOrWhiteSpace(MiddleAvatarUrl)
                || String.IsNullOrWhiteSpace(LargeAvatarUrl);
        }
    }
}
