/*
 * Holds the keywords that labelled a training entry. TrainingViewModel pairs it with RawTraining,
 * and each MatchFields value names the value field a keyword belongs to. Info_Id and Resume_Id
 * carry no tags.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 培训经历关键字
    /// </summary>
    [DataContract]
    public sealed class KeyTraining
    {
        [DataMember]
        public int Info_Id { get; set; }

        [DataMember]
        public int Resume_Id { get; set; }

        [DataMember]
        [Description("培训课程关键字")]
        [ResumeField, MatchFields("Course")]
        public string KeyCourse { get; set; }

        [DataMember]
        [Description("培训机构关键字")]
        [ResumeField, MatchFields("TrainingInstitution")]
        public string KeyTrainingInstitution { get; set; }

        [DataMember]
        [Description("培训地点关键字")]
        [ResumeField, MatchFields("Location")]
        public string KeyTrainingLocation { get; set; }

        /// <summary>
        /// The property is spelled KeyArchievedCertification, while its MatchFields value is
        /// AchievedCertification; the match uses the MatchFields string.
        /// </summary>
        [DataMember]
        [Description("培训所得证书关键字")]
        [ResumeField, MatchFields("AchievedCertification")]
        public string KeyArchievedCertification { get; set; }

        /// <summary>
        /// Both dates share the field name KeyDate and match Date, so the tags alone do not tell
        /// start from end; only the property does.
        /// </summary>
        [DataMember]
        [Description("起始时间关键字")]
        [ResumeField("KeyDate"), MatchFields("Date")]
        public string KeyStartingDate { get; set; }

        [DataMember]
        [Description("截止时间关键字")]
        [ResumeField("KeyDate"), MatchFields("Date")]
        public string KeyEndingDate { get; set; }

        /// <summary>
        /// TrainingKeyOther has no MatchFields, so it pairs with no single value field.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("TrainingKeyOther")]
        public string KeyOther { get; set; }
    }
}
