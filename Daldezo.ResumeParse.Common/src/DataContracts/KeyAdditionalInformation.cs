/*
 * Holds the keyword strings found in a resume's additional-information part, with one string per
 * topic: patents, theses, works, hobbies, rewards, self-assessment, letter and other. All are
 * serialized as data members. Custom attributes on each property tag it with names; only hobbies
 * and rewards carry both a MatchFields and a ResumeFieldParagraph name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    [DataContract]
    public sealed class KeyAdditionalInformation
    {
        /// <summary>
        /// Same name and type as FileModel.Resume_Id, but with no ResumeField attribute.
        /// </summary>
        [DataMember]
        public int Resume_Id { get; set; }


        [DataMember]
        [Description("专利关键字")]
        [ResumeField]
        [MatchFields("Patents")]
        public string KeyPatents { get; set; }

        [DataMember]
        [Description("发表论文关键字")]
        [ResumeField]
        [MatchFields("Thesis")]
        public string KeyThesis { get; set; }

        [DataMember]
        [Description("著作关键字")]
        [ResumeField]
        [MatchFields("Works")]
        public string KeyWorks { get; set; }

        [DataMember]
        [Description("兴趣爱好")]
        [ResumeField]
        [MatchFields("Hobbies")]
        [ResumeFieldParagraph("Hobbies")]
        public string KeyHobbies { get; set; }

        [DataMember]
        [Description("获得奖励")]
        [ResumeField]
        [MatchFields("Rewards")]
        [ResumeFieldParagraph("Rewards")]
        public string KeyRewards { get; set; }

        /// <summary>
        /// Unlike its neighbours, it has no ResumeField or MatchFields attribute, only a
        /// description.
        /// </summary>
        [DataMember]
        [Description("自我评价")]
        public string KeySelfAssessment { get; set; }

        [DataMember]
        [Description("其他关键字")]
        [ResumeField("AdditionalInformationKeyOther")]
        public string KeyOther { get; set; }

        /// <summary>
        /// Carries a ResumeFieldParagraph name but no MatchFields name.
        /// </summary>
        [DataMember]
        [Description("推荐信关键字")]
        [ResumeField]
        [ResumeFieldParagraph("Letter")]
        public string KeyLetter { get; set; }
    }

}
