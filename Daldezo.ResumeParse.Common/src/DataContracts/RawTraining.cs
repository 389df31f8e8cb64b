/*
 * Describes one training entry of a resume as a data contract. It has ids linking it to its
 * resume, and text fields for the certificate, course, dates, location, institution and other
 * information. ExtensionData keeps members this type does not declare.
 */
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// Every property except the two ids is a string, so StartingDate and EndingDate keep whatever
    /// text was read. This type enforces no date format and no start-before-end order.
    /// </summary>
    [DataContract]
    public sealed class RawTraining:IExtensibleDataObject
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Refers to the owning resume by id; nothing here checks it against RawResume.Resume_Id.
        /// </summary>
        [DataMember]
        public int ResumeId { get; set; }

        /// <summary>
        /// 培训所得证书
        /// </summary>
        [ResumeField]
        [DataMember]
        [Description("培训所得证书")]
        public string AchievedCertification { get; set; }

        /// <summary>
        /// 课程
        /// </summary>
        [ResumeField]
        [DataMember]
        [Description("培训课程")]
        public string Course { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [ResumeField("Date")]
        [ResumeFieldParagraph("Date")]
        [DataMember]
        [Description("培训起始时间")]
        public string StartingDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [ResumeField("Date")]
        [ResumeFieldParagraph("Date")]
        [DataMember]
        [Description("培训截止时间")]
        public string EndingDate { get; set; }

        /// <summary>
        /// 培训地点
        /// </summary>
        [ResumeField("Location")]
        [Description("培训地点")]
        [DataMember]
        public string TrainingLocation { get; set; }

        /// <summary>
        /// 培训机构
        /// </summary>
        [ResumeField]
        [DataMember]
        [Description("培训机构")]
        public string TrainingInstitution { get; set; }

        /// <summary>
        /// 其他信息
        /// </summary>
        [ResumeField("TrainingOtherInfo")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        /// <summary>
        /// Holds elements this contract does not declare, so reserializing writes them back.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
