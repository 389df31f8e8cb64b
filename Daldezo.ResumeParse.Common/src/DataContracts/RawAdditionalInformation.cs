/*
 * Holds the text of the additional-information sections, which
 * AditionalInfomationViewModel.AddInfo pairs with its keywords. Every value property carries
 * ResumeField. Only SelfAssessment, Hobbies, Rewards and Letter also carry a ResumeFieldParagraph
 * tag; Patents, Thesis and Works have none. ExtensionData keeps serialized members this contract
 * does not know.
 */
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 简历附加信息对象; the paragraph tags follow KeyAdditionalInformation and KeyResume.
    /// </summary>
    [DataContract]
    public sealed class RawAdditionalInformation : IExtensibleDataObject
    {
        [ResumeField]
        [ResumeFieldParagraph("SelfAssessment")]
        [DataMember]
        [Description("自我评价")]
        public string SelfAssessment { get; set; }

        [ResumeField]
        [DataMember]
        [Description("专利")]
        public string Patents { get; set; }

        [ResumeField]
        [DataMember]
        [Description("发表论文")]
        public string Thesis { get; set; }

        [ResumeField]
        [DataMember]
        [Description("著作")]
        public string Works { get; set; }

        [ResumeField]
        [ResumeFieldParagraph("Hobbies")]
        [DataMember]
        [Description("兴趣爱好")]
        public string Hobbies { get; set; }

        [ResumeField]
        [ResumeFieldParagraph("Rewards")]
        [DataMember]
        [Description("获得奖励")]
        public string Rewards { get; set; }

        [ResumeField]
        [ResumeFieldParagraph("Letter")]
        [DataMember]
        [Description("推荐信")]
        public string Letter { get; set; }

        /// <summary>
        /// The field name AdditionalInformationOtherInfo keeps this apart from the OtherInfo fields
        /// of the other sections.
        /// </summary>
        [ResumeField("AdditionalInformationOtherInfo")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
