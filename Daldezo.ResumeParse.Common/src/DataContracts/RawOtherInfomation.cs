using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 简历中未归入其他部分的信息 (names spelled as in the database layer)
    /// </summary>
    [DataContract]
    public sealed class RawOtherInfomation : IExtensibleDataObject
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ResumeId { get; set; }

        [ResumeField("OtherInformation")]
        [DataMember]
        [Description("其他信息")]
        public string Infomation { get; set; }

        [ResumeField]
        [DataMember]
        [Description("其他关键词")]
        public string OtherKey { get; set; }

        /// <summary>
        /// No phrase label stands for it, so it carries no ResumeField tag.
        /// </summary>
        [DataMember]
        [Description("标点")]
        public string Puncation { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
