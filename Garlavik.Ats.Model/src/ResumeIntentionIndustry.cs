/*
 * Links one résumé to one intended industry. Only IndustryId carries DataMember, so data-contract
 * serialization writes just that id.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 意向行业
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeIntentionIndustry
    {
        public int Id { get; set; }

        public int ResumeId { get; set; }

        /// <summary>
        /// 行业Id
        /// </summary>
        [DataMember]
        public int IndustryId { get; set; }
    }
}
