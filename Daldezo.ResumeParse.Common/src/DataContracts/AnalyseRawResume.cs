/*
 * Holds one parsed resume: a view model per section, each pairing the values read from the resume
 * with the keywords that labelled them, plus the raw text of eight paragraphs. The section
 * properties carry paragraph, sub-paragraph and job-type tags, while the text properties are
 * filled by the second constructor through GetText from a dictionary keyed by paragraph name.
 * Every property except ExtensionData is a DataMember, so the object travels through
 * DataContractSerializer. ExtensionData keeps members this contract does not know, so they survive
 * a read and write-back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.ParagraphCommon;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 解析出的简历：每部分的内容与关键字，以及各段落的原文。
    /// The field lists of the parsers are built by reflecting over this type: every property
    /// without a ResumeField tag is walked into, so no member may lead to DateTime, Type or back
    /// to itself.
    /// </summary>
    [DataContract]
    public sealed class AnalyseRawResume : IExtensibleDataObject
    {
        /// <summary>
        /// Leaves every property at its default: references null and Resume_Id zero.
        /// </summary>
        public AnalyseRawResume()
        {
        }

        /// <summary>
        /// Takes each paragraph's text from a dictionary keyed by paragraph name.
        /// </summary>
        public AnalyseRawResume(Dictionary<string, string> paragraphTexts)
        {
            // A null dictionary leaves all eight text properties null rather than failing on the
            // lookups below.
            if (paragraphTexts == null)
            {
                return;
            }
            // Each lookup stands alone, so a missing paragraph leaves only its own property null.
            // For example, a dictionary holding only the education and skill names fills
            // EducationText and SkillText and nothing else. Other keys in the dictionary are
            // ignored, and keys match with whatever comparer the caller built the dictionary with.
            WorkExperienceText = GetText(paragraphTexts, ResumeParagraphNames.WorkExperience_Paragraph);
            EducationText = GetText(paragraphTexts, ResumeParagraphNames.Education_Paragraph);
            LanguageSkillText = GetText(paragraphTexts, ResumeParagraphNames.LanguageSkill_Paragraph);
            SkillText = GetText(paragraphTexts, ResumeParagraphNames.Skill_Paragraph);
            // The key constant is TraingInfo_Paragraph while the property is TrainingInfoText;
            // both names are used as they stand.
            TrainingInfoText = GetText(paragraphTexts, ResumeParagraphNames.TraingInfo_Paragraph);
            CertificationText = GetText(paragraphTexts, ResumeParagraphNames.Certification_Paragraph);
            ProjectExperienceText = GetText(paragraphTexts, ResumeParagraphNames.ProjectExperience_Paragraph);
            RewardsText = GetText(paragraphTexts, ResumeParagraphNames.Rewards_Paragraph);
        }

        /// <summary>
        /// Returns the text stored under paragraphName, or null when the key is absent. A key
        /// present with a null value also gives null, so the result cannot tell the two cases
        /// apart. The caller must pass a non-null dictionary.
        /// </summary>
        private static string GetText(Dictionary<string, string> paragraphTexts, string paragraphName)
        {
            string text;
            return paragraphTexts.TryGetValue(paragraphName, out text) ? text : null;
        }

        [DataMember]
        [Description("简历ID")]
        public int Resume_Id { get; set; }

        [DataMember]
        [Description("简历语言")]
        public ResumeLanguage ResumeLanguage { get; set; }

        [DataMember]
        [Description("简历文件")]
        public FileModel FileInfo { get; set; }

        [DataMember]
        [Description("简历关键字")]
        public KeyResume Resume { get; set; }

        /// <summary>
        /// The ResumeFieldParagraph value is the name this section is known by in the paragraph
        /// tags; here it matches the property name.
        /// </summary>
        [DataMember]
        [Description("基本信息")]
        [ResumeFieldParagraph("PersonalInfomation")]
        public BaseInfoViewModel PersonalInfomation { get; set; }

        /// <summary>
        /// Multi-entry sections are dictionaries keyed by int, one view model per entry. They stay
        /// null until a parser assigns them, so readers must check for null before enumerating.
        /// </summary>
        [DataMember]
        [Description("教育经历")]
        [ResumeFieldParagraph("Education")]
        public Dictionary<int, EduInfoViewModel> Educations { get; set; }

        /// <summary>
        /// The five job-related sections share the JobInfo paragraph and are told apart only by
        /// ResumeFieldSubParagraph. JobInfoType is on four of them but not on
        /// InternShipExperiences.
        /// </summary>
        [DataMember]
        [Description("工作经历")]
        [JobInfoType("WorkExperience"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("WorkExperience")]
        public Dictionary<int, WorkExperienceViewModel> WorkExperiences { get; set; }

        [DataMember]
        [Description("实习经历")]
        [ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("InternShipExperience")]
        public Dictionary<int, InternShipExperienceViewModel> InternShipExperiences { get; set; }

        [DataMember]
        [Description("项目经验")]
        [JobInfoType("ProjectExperience"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("ProjectExperience")]
        public Dictionary<int, ProjectExperienceViewModel> ProjectExperience { get; set; }

        /// <summary>
        /// CareerObjective and CurrentJob hold a single view model, not a dictionary, so a resume
        /// carries at most one of each.
        /// </summary>
        [DataMember]
        [Description("求职意向")]
        [JobInfoType("CareerObjective"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("CareerObjective")]
        public CareerIntensionViewModel CareerObjective { get; set; }

        [DataMember]
        [Description("目前工作")]
        [JobInfoType("CurrentJob"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("CurrentJob")]
        public CurrentJobViewModel CurrentJob { get; set; }

        /// <summary>
        /// Gives the parsers' job-type and sub-paragraph lists their AppliedPosition entry.
        /// </summary>
        [DataMember]
        [Description("应聘职位关键字")]
        [JobInfoType("AppliedPosition"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("AppliedPosition")]
        public KeyAppliedPosition AppliedPosition { get; set; }

        [DataMember]
        [Description("证书")]
        [ResumeFieldParagraph("Certification")]
        public Dictionary<int, CertificationViewModel> Certifications { get; set; }

        [DataMember]
        [Description("IT技能")]
        [ResumeFieldParagraph("ITSkill")]
        public Dictionary<int, ITSkillViewModel> ITSkill { get; set; }

        [DataMember]
        [Description("语言能力")]
        [ResumeFieldParagraph("LanguageSkill")]
        public Dictionary<int, LanguageSkillViewModel> LanguageSkill { get; set; }

        [DataMember]
        [Description("培训经历")]
        [ResumeFieldParagraph("TraingInfo")]
        public Dictionary<int, TrainingViewModel> TraingInfo { get; set; }

        /// <summary>
        /// AdditionalInformation, OtherInfomation and OtherInfo carry no paragraph tag, unlike the
        /// sections above.
        /// </summary>
        [DataMember]
        [Description("附加信息")]
        public AditionalInfomationViewModel AdditionalInformation { get; set; }

        [DataMember]
        [Description("其他信息")]
        public RawOtherInfomation OtherInfomation { get; set; }

        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        /// <summary>
        /// This and the seven text properties below hold raw paragraph text. They are set by the
        /// dictionary constructor or directly, and are null when that paragraph was absent.
        /// </summary>
        [DataMember]
        public string EducationText { get; set; }

        [DataMember]
        public string WorkExperienceText { get; set; }

        [DataMember]
        public string ProjectExperienceText { get; set; }

        [DataMember]
        public string CertificationText { get; set; }

        [DataMember]
        public string SkillText { get; set; }

        [DataMember]
        public string LanguageSkillText { get; set; }

        [DataMember]
        public string TrainingInfoText { get; set; }

        [DataMember]
        public string RewardsText { get; set; }

        /// <summary>
        /// This property is not a DataMember. The serializer fills it with elements it could not
        /// map and writes them back out.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
