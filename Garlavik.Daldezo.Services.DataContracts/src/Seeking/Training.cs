using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 代表职业培训的经历的数据对象。
    /// </summary>
    [DataContract]
    public sealed class Training : IExtensibleDataObject
    {
        /// <summary>
        /// 获取或设置获得的学历证书。
        /// </summary>
        /// <value>获得的学历证书。</value>
        [DataMember]
        public string AchievedCertification { get; set; }

        /// <summary>
        /// 获取或设置参加的课程。
        /// </summary>
        /// <value>参加的课程。</value>
        [DataMember]
        public string Course { get; set; }

        /// <summary>
        /// 获取或设置报名参加培训的时间。
        /// </summary>
        /// <value>报名参加培训的时间。</value>
        [DataMember]
        public DateTime StartingDate { get; set; }

        /// <summary>
        /// 获取或设置培训结束的时间。
        /// </summary>
        /// <value>培训结束的时间。</value>
        [DataMember]
        public DateTime EndingDate { get; set; }

        /// <summary>
        /// 获取或设置培训的地点。
        /// </summary>
        /// <value>培训的地点。</value>
        [DataMember]
        public int TrainingLocation { get; set; }

        /// <summary>
        /// 获取或设置培训机构。
        /// </summary>
        /// <value>培训机构。</value>
        [DataMember]
        public string TrainingInstitution { get; set; }

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
