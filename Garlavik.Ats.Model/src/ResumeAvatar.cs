/*
 * Holds the file keys of a resume's avatar in original, large and mini form, all serialized as
 * data members, and IsNull tells whether none of the three keys is set.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    [Serializable]
    [DataContract]
    public class ResumeAvatar
    {
        [DataMember]
        public int ResumeId { get; set; }

        [DataMember]

        public int EmployerId { get; set; }

        [DataMember]

        public DateTime CreatedDate { get; set; }

        [DataMember]

        public DateTime UpdatedData { get; set; }

        /// <summary>
        /// 原始 Avatar
        /// </summary>
        [DataMember]
        public string OriginAvatarFileKey { get; set; }

        /// <summary>
        /// 大头像地址
        /// </summary>
        [DataMember]
        public string LargeAvatarFileKey { get; set; }

        /// <summary>
        /// 小头像地址
        /// </summary>
        [DataMember]
        public string MiniAvatarFileKey { get; set; }

        /// <summary>
        /// Returns false as soon as any key has non-whitespace text, and true only when all three
        /// are null, empty or whitespace; a record with only MiniAvatarFileKey set is therefore not
        /// null.
        /// </summary>
        public bool IsNull()
        {
            if (!string.IsNullOrWhiteSpace(OriginAvatarFileKey))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(LargeAvatarFileKey))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(MiniAvatarFileKey))
            {
                return false;
            }
            return true;
        }
    }
}
