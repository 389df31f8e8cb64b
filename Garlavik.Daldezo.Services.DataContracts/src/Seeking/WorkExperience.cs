using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 代表某份工作经历的数据对象。
    /// </summary>
    [DataContract]
    public sealed class WorkExperience : IExtensibleDataObject
    {
        /// <summary>
        /// 获取或设置最大的成就。
        /// </summary>
        /// <value>最大的成就。</value>
        [DataMember]
        public string Achievement { get; set; }

        /// <summary>
        /// 获取或设置该工作的场所。
        /// </summary>
        /// <value>该工作的场所。</value>
        [DataMember]
        public int Location { get; set; }

        /// <summary>
        /// 获取或设置工作单位。
        /// </summary>
        /// <value>工作单位。</value>
        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// 获取或设置单位类型。
        /// </summary>
        /// <value>单位类型</value>
        [DataMember]
        public int CompanyType { get; set; }

        /// <summary>
        /// 获取或设置工作开始时间。
        /// </summary>
        /// <value>工作开始时间。</value>
        [DataMember]
        public DateTime StartingDate { get; set; }

        /// <summary>
        /// 获取或设置工作结束时间。
        /// </summary>
        /// <value>工作结束时间。</value>
        [DataMember]
        public DateTime EndingDate { get; set; }

        /// <summary>
        /// 获取或设置行业（国际分类）。
        /// </summary>
        /// <value>行业（国际分类）。</value>
        [DataMember]
        public int Industry { get; set; }

        /// <summary>
        /// 获取或设置直接领导人。
        /// </summary>
        /// <value>直接领导人。</value>
        [DataMember]
        public string DirectReportTo { get; set; }

        /// <summary>
        /// 获取或设置工作描述。
        /// </summary>
        /// <value>工作描述。</value>
        [DataMember]
        public string JobDescription { get; set; }

        /// <summary>
        /// 获取或设置职位。
        /// </summary>
        /// <value>职位。</value>
        [DataMember]
        public string JobTitle { get; set; }

        /// <summary>
        /// 获取或设置工资。
        /// </summary>
        /// <value>工资。</value>
        [DataMember]
        public int MonthlySalary { get; set; }       

        /// <summary>
        /// 获取或设置下属人数。 
        /// </summary>
        /// <value>下属人数。</value>
        [DataMember]
        public int NumberOfSubordinates { get; set; }

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
