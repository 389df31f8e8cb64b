/*
 * Links one résumé to one desired work area. Only AreaId is marked DataMember, so data-contract
 * serialization leaves out Id and ResumeId.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 期望工作地点
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeIntentionLocation
    {
        public int Id { get; set; }

        public int ResumeId { get; set; }

        /// <summary>
        /// 期望工作地区Id
        /// </summary>
        [DataMember]
        public int AreaId { get; set; }
    }
}
