/*
 * Holds one work-experience entry from a parsed resume as two integer keys plus free-text fields,
 * and is shaped for the data contract serializer. Every property is a bare wrapper over its
 * backing field with no validation, so any text a caller assigns is stored and serialized exactly
 * as given, including null or empty. Besides a Description label, most text properties carry
 * ResumeField tags, and the date and description-like ones also carry paragraph tags. Those tag
 * strings are part of the type's metadata, so editing one changes what any reflection over these
 * properties finds.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// With no Name or Namespace given, the contract name is the class name and its namespace comes
    /// from the CLR namespace, so renaming or moving the class changes the serialized form that
    /// peers expect.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public sealed class RawWorkExperience : System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// id and resumeId are ints, so a payload that omits them deserializes to 0, which cannot
        /// be told apart from a real key of 0.
        /// </summary>
        private int id;
        private int resumeId;
        /// <summary>
        /// Dates, salary and counts are all kept as strings with no format enforced, so sorting or
        /// comparing them requires the caller to parse them first.
        /// </summary>
        private string startingDate;
        private string endingDate;
        private string company;
        private string companyType;
        private string industry;
        private string jobTitle;
        private string jobDescription;
        private string location;
        private string currencyType;
        private string salary;
        private string directReportTo;
        private string subordinates;
        private string achievement;
        private string otherInfo;
        /// <summary>
        /// Receives serialized members that this contract does not declare, so they can be written
        /// back out unchanged.
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionData;
        #region  Prop
        /// <summary>
        /// DataMember without a Name uses the property name as the element name, and without an
        /// Order members are written alphabetically, so renaming any property changes the wire
        /// contract.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ResumeId
        {
            get
            {
                return this.resumeId;
            }
            set
            {
                this.resumeId = value;
            }
        }
        /// <summary>
        /// StartingDate and EndingDate carry the same "Date" value in both tags, so only the
        /// property itself tells a start from an end.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [Description("起始时间")]
        [ResumeField("Date")]
        [ResumeFieldParagraph("Date")]
        public string StartingDate
        {
            get
            {
                return this.startingDate;
            }
            set
            {
                this.startingDate = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [Description("截止时间")]
        [ResumeField("Date")]
        [ResumeFieldParagraph("Date")]
        public string EndingDate
        {
            get
            {
                return this.endingDate;
            }
            set
            {
                this.endingDate = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField()]
        [Description("雇主公司")]
        public string Company
        {
            get
            {
                return this.company;
            }
            set
            {
                this.company = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField()]
        [Description("公司类型")]
        public string CompanyType
        {
            get
            {
                return this.companyType;
            }
            set
            {
                this.companyType = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField("Industry")]
        [Description("所属行业")]
        public string Industry
        {
            get
            {
                return this.industry;
            }
            set
            {
                this.industry = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField("JobTitle")]
        [Description("职位名称")]
        public string JobTitle
        {
            get
            {
                return this.jobTitle;
            }
            set
            {
                this.jobTitle = value;
            }
        }
        /// <summary>
        /// JobDescription, Achievement and OtherInfo share "DescriptionInfomation" in both
        /// paragraph attributes. Only OtherInfo gives its ResumeField a value of its own.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeFieldSubParagraph("DescriptionInfomation")]
        [ResumeField()]
        [ResumeFieldParagraph("DescriptionInfomation")]
        [Description("工作描述")]
        public string JobDescription
        {
            get
            {
                return this.jobDescription;
            }
            set
            {
                this.jobDescription = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField("Location")]
        [Description("工作地点")]
        public string Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField("Currency")]
        [Description("货币类型")]
        public string CurrencyType
        {
            get
            {
                return this.currencyType;
            }
            set
            {
                this.currencyType = value;
            }
        }
        /// <summary>
        /// Salary is plain text; the currency sits in CurrencyType, and nothing here links the two
        /// or checks either one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField()]
        [Description("月薪")]
        public string Salary
        {
            get
            {
                return this.salary;
            }
            set
            {
                this.salary = value;
            }
        }
        /// <summary>
        /// DirectReportTo uses the same "JobTitle" tag value as JobTitle, so that tag alone does
        /// not separate the two properties.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField("JobTitle")]
        [Description("汇报对象")]
        public string DirectReportTo
        {
            get
            {
                return this.directReportTo;
            }
            set
            {
                this.directReportTo = value;
            }
        }
        /// <summary>
        /// Although the label describes a count, this is a string, so a non-numeric value is
        /// accepted as is.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField()]
        [Description("下属人数")]
        public string Subordinates
        {
            get
            {
                return this.subordinates;
            }
            set
            {
                this.subordinates = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeField()]
        [ResumeFieldSubParagraph("DescriptionInfomation")]
        [ResumeFieldParagraph("DescriptionInfomation")]
        [Description("工作业绩")]
        public string Achievement
        {
            get
            {
                return this.achievement;
            }
            set
            {
                this.achievement = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ResumeFieldSubParagraph("DescriptionInfomation")]
        [ResumeField("WorkExperienceOtherInfo")]
        [ResumeFieldParagraph("DescriptionInfomation")]
        [Description("其他信息")]
        public string OtherInfo
        {
            get
            {
                return this.otherInfo;
            }
            set
            {
                this.otherInfo = value;
            }
        }
        /// <summary>
        /// Deliberately left without DataMember because it implements IExtensibleDataObject: the
        /// serializer fills it with unrecognized elements on read and emits them again on write.
        /// This lets a payload from a newer contract pass through this type without losing its
        /// extra fields.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionData;
            }
            set
            {
                this.extensionData = value;
            }
        }
        #endregion
    }
}
