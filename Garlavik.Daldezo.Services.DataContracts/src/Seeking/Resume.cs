using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 代表简历的数据对象。
    /// </summary>
    [DataContract]
    public class Resume : IExtensibleDataObject
    {
        #region 简历元数据。
        /// <summary>
        /// 获取或设置简历的语种。
        /// </summary>
        /// <value>简历语种。默认值为 <see cref="ResumeLanguage.Unknown"/>。</value>
        [DataMember]
        public ResumeLanguage Language { get; set; }

        /// <summary>
        /// 获取或设置个人信息。
        /// </summary>
        /// <value>个人信息。</value>
        [DataMember(IsRequired = true)]
        public PersonalInformation PersonalInfomation { get; set; }

        /// <summary>
        /// 获取或设置包含学历信息的数组。
        /// </summary>
        /// <value>包含学历信息的数组。</value>
        [DataMember(IsRequired = true)]
        public Education[] Educations { get; set; }

        /// <summary>
        /// 获取或设置包含工作简历的数组。
        /// </summary>
        /// <value>包含工作简历的数组。</value>
        [DataMember(IsRequired = true)]
        public WorkExperience[] WorkExperiences { get; set; }

        /// <summary>
        /// 获取或设置求职意向。
        /// </summary>
        /// <value>求职意向。</value>
        [DataMember(IsRequired = true)]
        public CareerObjective CareerObjective { get; set; }

        /// <summary>
        /// 获取或设置附加信息。
        /// </summary>
        /// <value>附加信息。</value>
        [DataMember]
        public AdditionalInformation AdditionalInformation { get; set; }

        /// <summary>
        /// 获取或设置简历的文本解析对象。
        /// </summary>
        /// <value>简历的文本解析对象。</value>
        [DataMember]
        public ParagraphText ParagraphText { get; set; }
        #endregion

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
