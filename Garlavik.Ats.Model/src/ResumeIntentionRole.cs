/*
 * Links one résumé to one intended role. Only RoleId carries DataMember, so data-contract
 * serialization writes just that id.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 意向职位
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeIntentionRole
    {
        public int Id { get; set; }

        public int ResumeId { get; set; }

        /// <summary>
        /// 职位名称Id
        /// </summary>
        [DataMember]
        public int RoleId { get; set; }
    }
}
