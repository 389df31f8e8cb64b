/*
 * Holds the keywords that labelled each personal-information field. BaseInfoViewModel pairs it
 * with RawPersonalInformation, and each MatchFields value names the value field a keyword belongs
 * to. There is only a Resume_Id and no Info_Id, and AnalyseRawResume holds a single
 * BaseInfoViewModel, so a resume has at most one of these. Field lookups use the ResumeField name
 * where one is given, while serialization always uses the property name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 基本信息关键字
    /// </summary>
    [DataContract]
    public sealed class KeytPersonalInformation
    {
        [DataMember]
        public int Resume_Id { get; set; }

        /// <summary>
        /// The field name PersonalInformationKeyName keeps this apart from
        /// KeyCertification.KeyName, which is named CertificationKeyName.
        /// </summary>
        [DataMember]
        [Description("姓名关键字")]
        [ResumeField("PersonalInformationKeyName"), MatchFields("Name")]
        public string KeyName { get; set; }

        [DataMember]
        [Description("电子邮件关键字")]
        [ResumeField, MatchFields("Email")]
        public string KeyEmail { get; set; }

        [DataMember]
        [Description("电话关键字")]
        [ResumeField, MatchFields("Phone")]
        public string KeyPhone { get; set; }

        [DataMember]
        [Description("性别关键字")]
        [ResumeField, MatchFields("Gender")]
        public string KeyGender { get; set; }

        /// <summary>
        /// The field name is KeyBirthday, but it matches the generic Date. Date is the same value
        /// the certification, education and project date keywords match.
        /// </summary>
        [DataMember]
        [Description("出生日期关键字")]
        [ResumeField("KeyBirthday"), MatchFields("Date")]
        public string KeyDateOfBirth { get; set; }

        [DataMember]
        [Description("年龄关键字")]
        [ResumeField, MatchFields("Age")]
        public string KeyAge { get; set; }

        [DataMember]
        [Description("身高关键字")]
        [ResumeField, MatchFields("Height")]
        public string KeyHeight { get; set; }

        [DataMember]
        [Description("地址关键字")]
        [ResumeField, MatchFields("Address")]
        public string KeyAddress { get; set; }

        /// <summary>
        /// The property is spelled KeyHoKou and matches HuKou; the match uses the MatchFields
        /// string.
        /// </summary>
        [DataMember]
        [Description("户口关键字")]
        [ResumeField, MatchFields("HuKou")]
        public string KeyHoKou { get; set; }

        [DataMember]
        [Description("证件类型关键字")]
        [ResumeField, MatchFields("IDType")]
        public string KeyIDType { get; set; }

        [DataMember]
        [Description("证件号码关键字")]
        [ResumeField, MatchFields("IDNumber")]
        public string KeyIDNumber { get; set; }

        /// <summary>
        /// The property KeyMariatalStatus is named KeyMariage in the field lists and matches
        /// MaritalStatus.
        /// </summary>
        [DataMember]
        [Description("婚姻状况关键字")]
        [ResumeField("KeyMariage"), MatchFields("MaritalStatus")]
        public string KeyMariatalStatus { get; set; }

        [DataMember]
        [Description("国籍关键字")]
        [ResumeField, MatchFields("Nationality")]
        public string KeyNationality { get; set; }

        [DataMember]
        [Description("民族关键字")]
        [ResumeField, MatchFields("Nation")]
        public string KeyNation { get; set; }

        [DataMember]
        [Description("政治面貌关键字")]
        [ResumeField, MatchFields("PoliticalStatus")]
        public string KeyPoliticalStatus { get; set; }

        [DataMember]
        [Description("即时通讯帐号关键字")]
        [ResumeField, MatchFields("IMAccount")]
        public string KeyIMAccount { get; set; }

        [DataMember]
        [Description("个人主页关键字")]
        [ResumeField, MatchFields("HomePage")]
        public string KeyHomePage { get; set; }

        [DataMember]
        [Description("住房要求关键字")]
        [ResumeField, MatchFields("HousingRequirement")]
        public string KeyHousingRequirement { get; set; }

        [DataMember]
        [Description("邮政编码关键字")]
        [ResumeField, MatchFields("Postcode")]
        public string KeyPostCode { get; set; }

        /// <summary>
        /// The property KeyYearOfWorkExpeience is named KeyWorkYears in the field lists and matches
        /// YearsOfWorkExperience.
        /// </summary>
        [DataMember]
        [Description("工作年限关键字")]
        [ResumeField("KeyWorkYears"), MatchFields("YearsOfWorkExperience")]
        public string KeyYearOfWorkExpeience { get; set; }

        /// <summary>
        /// PersonalInformationKeyOther has no MatchFields, so it collects keywords that pair with
        /// no single value field.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("PersonalInformationKeyOther")]
        public string KeyOther { get; set; }
    }
}
