using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 代表元数据载体单位的教育背景数据对象。
    /// </summary>
    [DataContract]
    public sealed class RawEducation : IExtensibleDataObject
    {

        #region 教育背景信息。
        /// <summary>
        /// 获取或设置学历类型。
        /// </summary>
        /// <value>学历类型。</value>
        [DataMember]
        public string Degree { get; set; }

        /// <summary>
        /// 获取或设置在学校学习的开始时间。
        /// </summary>
        /// <value>在学校学习的开始时间。</value>
        [DataMember]
        public DateTime StartingDate { get; set; }

        /// <summary>
        /// 获取或设置在学校学习的结束时间。
        /// </summary>
        /// <value>在学校学习的结束时间。</value>
        [DataMember]
        public DateTime EndingDate { get; set; }

        /// <summary>
        /// 获取或设置就学时所学习的专业。
        /// </summary>
        /// <value>就学时所学习的专业。</value>
        [DataMember]
        public string Major { get; set; }

        /// <summary>
        /// 获取或设置学校名。
        /// </summary>
        /// <value>学校名。</value>
        [DataMember]
        public string School { get; set; }
        #endregion

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
