/*
 * Resume section contracts for DataContractSerializer. Most numeric fields are int codes, and the
 * Raw types carry the same sections with string values instead. RawITSkill and RawLanguageSkill
 * mirror ITSkill and LanguageSkill field for field, except that Experience stays an int in both
 * skill forms. AdditionalInformation and RawAdditionalInformation hold arrays of those entries. No
 * member is IsRequired, so an absent int reads as 0, an absent DateTime as DateTime.MinValue and
 * an absent string or array as null. Every class here keeps unknown members in ExtensionData.
 */
using System;
using System.Runtime.Serialization;


namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// Coded form of the extra resume sections. Each array may be null or empty, and nothing here
    /// checks its entries.
    /// </summary>
    [DataContract]
    public sealed class AdditionalInformation : IExtensibleDataObject
    {
        [DataMember]
        public string SelfAssessment { get; set; }

        [DataMember]
        public string WorkExperienceDetail { get; set; }

        [DataMember]
        public Certification[] Certifications { get; set; }


        [DataMember]
        public LanguageSkill[] LanguageSkills { get; set; }

        /// <summary>
        /// The entries of ITSkills and LanguageSkills carry int codes, not display text.
        /// </summary>
        [DataMember]
        public ITSkill[] ITSkills { get; set; }

        [DataMember]
        public Training[] Trainings { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    [DataContract]
    public sealed class CareerObjective : IExtensibleDataObject
    {
        /// <summary>
        /// DesiredSalary is a single int, not a RangeItem like the job's MonthlySalary, and its
        /// currency is a separate code.
        /// </summary>
        [DataMember]
        public int DesiredSalary { get; set; }

        [DataMember]
        public int DesiredSalaryCurrency { get; set; }

        /// <summary>
        /// Each of these int[] lists allows several choices and is null when absent.
        /// </summary>
        [DataMember]
        public int[] DesiredTypeOfEmployment { get; set; }

        [DataMember]
        public int[] DesiredLocation { get; set; }

        [DataMember]
        public int[] DesiredIndustry { get; set; }

        [DataMember]
        public int[] DesiredPosition { get; set; }

        [DataMember]
        public int Availability { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    [DataContract]
    public sealed class Certification : IExtensibleDataObject
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime ReceivingDate { get; set; }

        [DataMember]
        public int Score { get; set; }
        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    [DataContract]
    public sealed class Education : IExtensibleDataObject
    {
        [DataMember]
        public int Degree { get; set; }

        /// <summary>
        /// Unlike Job, nothing here checks that StartingDate comes before EndingDate.
        /// </summary>
        [DataMember]
        public DateTime StartingDate { get; set; }

        [DataMember]
        public DateTime EndingDate { get; set; }

        [DataMember]
        public string Major { get; set; }

        [DataMember]
        public string School { get; set; }
        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Skill and Level are int codes, and RawITSkill holds the same two as strings.
    /// </summary>
    [DataContract]
    public sealed class ITSkill : IExtensibleDataObject
    {
        [DataMember]
        public int Skill { get; set; }

        [DataMember]
        public int Level { get; set; }

        [DataMember]
        public int Experience { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    [DataContract]
    public sealed class LanguageSkill : IExtensibleDataObject
    {
        [DataMember]
        public int Language { get; set; }

        [DataMember]
        public int LanguageLevel { get; set; }

        [DataMember]
        public int OralLevel { get; set; }
        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Mixes int codes (Residency, IDType, HuKou, Nationality) with the typed MaritalStatus and
    /// Gender members and free strings.
    /// </summary>
    [DataContract]
    public sealed class PersonalInformation:IExtensibleDataObject
    {
        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string AlternativePhone { get; set; }

        /// <summary>
        /// This field is not nullable, so an omitted birth date cannot be told apart from an
        /// explicit DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DateOfBirth { get; set; }

        [DataMember]
        public int Residency { get; set; }

        [DataMember]
        public int IDType { get; set; }

        [DataMember]
        public string IDNumber { get; set; }

        [DataMember]
        public int HuKou { get; set; }

        [DataMember]
        public MaritalStatus MaritalStatus { get; set; }

        [DataMember]
        public int Nationality { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Postcode { get; set; }

        [DataMember]
        public Gender Gender { get; set; }
        /// <summary>
        /// Name, Email and Phone are plain strings with no format check in this contract.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public int YearsOfWorkExperience { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Same shape as AdditionalInformation, with arrays of the Raw entry types in place of the
    /// coded ones.
    /// </summary>
    [DataContract]
    public sealed class RawAdditionalInformation : IExtensibleDataObject
    {
        [DataMember]
        public string SelfAssessment { get; set; }

        [DataMember]
        public string WorkExperienceDetail { get; set; }

        [DataMember]
        public RawCertification[] Certifications { get; set; }


        [DataMember]
        public RawLanguageSkill[] LanguageSkills { get; set; }

        [DataMember]
        public RawITSkill[] ITSkills { get; set; }

        [DataMember]
        public RawTraining[] Trainings { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    [DataContract]
    public sealed class RawITSkill:IExtensibleDataObject
    {
        /// <summary>
        /// Skill is a string where ITSkill has an int code, while Experience keeps the int form in
        /// both.
        /// </summary>
        [DataMember]
        public string Skill { get; set; }

        [DataMember]
        public string Level { get; set; }

        [DataMember]
        public int Experience { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }

    [DataContract]
    public sealed class RawLanguageSkill:IExtensibleDataObject
    {
        /// <summary>
        /// All three fields are strings here, against int codes in LanguageSkill.
        /// </summary>
        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string LanguageLevel { get; set; }

        [DataMember]
        public string OralLevel { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }
}
