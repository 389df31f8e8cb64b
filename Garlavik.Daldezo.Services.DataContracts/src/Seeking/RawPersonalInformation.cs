using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 代表元数据载体单位的个人资料数据对象。
    /// </summary>
    [DataContract]
    public sealed class RawPersonalInformation : IExtensibleDataObject
    {
        #region 个人资料。
        /// <summary>
        /// 获取或设置联系地址。
        /// </summary>
        /// <value>联系地址。</value>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// 获取或设置备用联系电话。
        /// </summary>
        /// <value>备用联系电话。</value>
        [DataMember]
        public string AlternativePhone { get; set; }

        /// <summary>
        /// 获取或设置生日。
        /// </summary>
        /// <value>生日。</value>
        [DataMember]
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// 获取或设置居住地。
        /// </summary>
        /// <value>居住地。</value>
        [DataMember]
        public string Residency { get; set; }

        /// <summary>
        /// 获取或设置证件类型。
        /// </summary>
        /// <value>证件类型。</value>
        [DataMember]
        public string IDType { get; set; }

        /// <summary>
        /// 获取或设置证件号。
        /// </summary>
        /// <value>证件号。</value>
        [DataMember]
        public string IDNumber { get; set; }

        /// <summary>
        /// 获取或设置户口类型。
        /// </summary>
        /// <value>户口类型。</value>
        [DataMember]
        public string HuKou { get; set; }

        /// <summary>
        /// 获取或设置婚姻状态。
        /// </summary>
        /// <value>婚姻状态。</value>
        [DataMember]
        public string MaritalStatus { get; set; }

        /// <summary>
        /// 获取或设置国籍。
        /// </summary>
        /// <value>国籍。</value>
        [DataMember]
        public string Nationality { get; set; }

        /// <summary>
        /// 获取或设置联系电话。
        /// </summary>
        /// <value>联系电话。</value>
        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// 获取或设置邮政编码。
        /// </summary>
        /// <value>邮政编码。</value>
        [DataMember]
        public string Postcode { get; set; }

        /// <summary>
        /// 获取或设置性别。
        /// </summary>
        /// <value>性别。</value>
        [DataMember]
        public string Gender { get; set; }

        /// <summary>
        /// 获取或设置姓名。
        /// </summary>
        /// <value>姓名。</value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 获取或设置邮箱。
        /// </summary>
        /// <value>邮箱。</value>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// 获取或设置工作经验。
        /// </summary>
        /// <value>工作经验年限。值为正数则已表示工作年限，值为 0 则表示刚毕业，值为负数则表示还在读书。默认为 0。</value>
        [DataMember]
        public int YearsOfWorkExperience { get; set; }
        #endregion

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
