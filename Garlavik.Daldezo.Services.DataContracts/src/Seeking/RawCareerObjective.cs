using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 代表元数据载体单位的求职意向数据对象。
    /// </summary>
    [DataContract]
    public sealed class RawCareerObjective : IExtensibleDataObject
    {
        /// <summary>
        /// 获取或设置求职意向的薪水。
        /// </summary>
        /// <value>求职意向的薪水。值为 0 表示没有设定薪水。默认值为 0。</value>
        [DataMember]
        public int DesiredSalary { get; set; }

        /// <summary>
        /// 获取或设置求职意向的薪水的货币种类。
        /// </summary>
        /// <value>求职意向的薪水的货币种类。默认值为 null。</value>
        [DataMember]
        public string DesiredSalaryCurrency { get; set; }

        /// <summary>
        /// 获取或设置期望的就业类型。
        /// </summary>
        /// <value>期望的就业类型。</value>
        [DataMember]
        public string[] DesiredTypeOfEmployment { get; set; }

        /// <summary>
        /// 获取或设置期望的工作地点。
        /// </summary>
        /// <value>期望的工作地点。</value>
        [DataMember]
        public string[] DesiredLocation { get; set; }

        /// <summary>
        /// 获取或设置期望的行业。
        /// </summary>
        /// <value>期望的行业。</value>
        [DataMember]
        public string[] DesiredIndustry { get; set; }

        /// <summary>
        /// 获取或设置期望的职位。
        /// </summary>
        /// <value>期望的职位。</value>
        [DataMember]
        public string[] DesiredPosition { get; set; }

        /// <summary>
        /// 获取或设置到岗时间。
        /// </summary>
        /// <value>到岗时间。</value>
        [DataMember]
        public string Availability { get; set; }

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
