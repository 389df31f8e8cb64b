/*
 * Bundles ten Key* keyword objects, one for each resume section, into a single data contract so
 * they can be serialized and passed around together. Each property is a plain get/set over its
 * field, and no field is initialized. Any section that is not assigned, or is absent from the
 * serialized input, therefore stays null, and callers must check it before use. Unlike
 * RawWorkExperience, this class does not implement IExtensibleDataObject. Elements it does not
 * declare are dropped on deserialization and will not appear when the object is written again.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// The default contract name is the class name within a namespace taken from the CLR namespace.
    /// Renaming or moving this class therefore breaks compatibility with data already serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public sealed class ResumeKeys
    {
        /// <summary>
        /// Field names do not always match their property names (itSkill sits behind ITSkill,
        /// training behind TGraining). Only the property names reach the serialized form, because
        /// the DataMember attributes sit on the properties.
        /// </summary>
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyAdditionalInformation addInformation;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyCareerIntension careerIntension;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyEducation education;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyWorkExperience workExperience;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyResume resume;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeytPersonalInformation personalInfo;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyLanguageSkill languageSkill;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeySkill itSkill;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyProjectExperience projectExperience;
        private global::Daldezo.ResumeParse.Common.DataContracts.KeyTraining training;
        #region Prop
        /// <summary>
        /// With no Order set, the serializer writes members in alphabetical order: AddInformation,
        /// CareerIntension, Education, ITSkill, LanguageSkill, PersonalInfo, ProjectExperience,
        /// Resume, TGraining, WorkExperience. Adding a property slots it into that sequence by
        /// name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("附加信息关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyAdditionalInformation AddInformation
        {
            get
            {
                return this.addInformation;
            }
            set
            {
                this.addInformation = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("求职意向关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyCareerIntension CareerIntension
        {
            get
            {
                return this.careerIntension;
            }
            set
            {
                this.careerIntension = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("教育关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyEducation Education
        {
            get
            {
                return this.education;
            }
            set
            {
                this.education = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("工作经验关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyWorkExperience WorkExperience
        {
            get
            {
                return this.workExperience;
            }
            set
            {
                this.workExperience = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("简历大模块关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyResume Resume
        {
            get
            {
                return this.resume;
            }
            set
            {
                this.resume = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("个人信息关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeytPersonalInformation PersonalInfo
        {
            get
            {
                return this.personalInfo;
            }
            set
            {
                this.personalInfo = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("语言技能关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyLanguageSkill LanguageSkill
        {
            get
            {
                return this.languageSkill;
            }
            set
            {
                this.languageSkill = value;
            }
        }
        /// <summary>
        /// The element is written as "ITSkill" and holds a KeySkill. Changing the capitalization
        /// changes the element name, because data contract names are case-sensitive.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("IT技能关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeySkill ITSkill
        {
            get
            {
                return this.itSkill;
            }
            set
            {
                this.itSkill = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("项目经验关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyProjectExperience ProjectExperience
        {
            get
            {
                return this.projectExperience;
            }
            set
            {
                this.projectExperience = value;
            }
        }
        /// <summary>
        /// The serialized element is named "TGraining", so renaming this property to match its
        /// training field would change the wire name. Payloads written under the old name would
        /// then deserialize with this section left null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.Description("培训关键字")]
        public global::Daldezo.ResumeParse.Common.DataContracts.KeyTraining TGraining
        {
            get
            {
                return this.training;
            }
            set
            {
                this.training = value;
            }
        }
        #endregion
    }
}
