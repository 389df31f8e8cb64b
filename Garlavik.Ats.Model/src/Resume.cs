/*
 * Converts a parsed standard résumé from the Seeking data contracts into a storable applicant
 * résumé model, and defines a few of the child records it carries through data contract
 * serialization. The UserResume conversion constructor reads the source language once and passes
 * the resulting Chinese and English flags to helper setters that build UserInfo, ResumeOther and
 * ParagraphText. Inline LINQ projections then fill the certification, education, work, intention,
 * language, skill and training lists. Text lands in either a plain field or its En counterpart
 * according to the language, while ids, dates and numbers are copied regardless. The SourceUri
 * setter strips path and query, and GetNameOrEmail later reads the finished UserInfo to pick a
 * display label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garlavik.Common;
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ITSkill = Garlavik.Daldezo.Services.DataContracts.Seeking.ITSkill;
using Training = Garlavik.Daldezo.Services.DataContracts.Seeking.Training;
using SeekingResumeLanguage = Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage;
using System.Xml.Serialization;
using Garlavik.Text.Extracting;

namespace Garlavik.Ats.Model
{
    #region 简历相关model
    /// <summary>
    /// Aggregate résumé model. The conversion constructor fills it from a standard résumé, and the
    /// parameterless one leaves every child object and list null. Collection properties are typed
    /// IEnumerable, but the constructor assigns materialized Lists to them.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserResume
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int PersonalId { get; set; }
        /// <summary>
        /// Completion and CompletionEn carry no DataMember attribute, so data contract
        /// serialization leaves them out.
        /// </summary>
        public int Completion { get; set; }
        public int CompletionEn { get; set; }

        /// <summary>
        /// The conversion constructor stamps CreateDate, UpdateDate and AccessionDate with three
        /// separate DateTime.Now calls, so they can differ by a few ticks. All three are local time
        /// rather than UTC.
        /// </summary>
        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public DateTime UpdateDate { get; set; }

        [DataMember]
        public DateTime AccessionDate { get; set; }

        /// <summary>
        /// Starts empty, so an unset source reads as an empty string rather than null.
        /// </summary>
        string sourceUri = String.Empty;
        /// <summary>
        /// Every assignment, including one made during deserialization, goes through the
        /// normalizing setter below, so the stored value can differ from the one assigned.
        /// </summary>
        [DataMember]
        public string SourceUri
        {
            get
            {

                return sourceUri;
            }
            set
            {
                try
                {
                    sourceUri = value;
                    // UriBuilder treats a value with no scheme as http and throws on text it
                    // cannot parse; in that case the catch leaves the raw value stored.
                    UriBuilder uri = new UriBuilder(sourceUri);
                    // Clearing the path makes UriBuilder emit a lone "/", which the TrimEnd below
                    // removes. A non-default port stays in the result, and a default one is
                    // dropped by Uri formatting.
                    uri.Path = string.Empty;
                    uri.Query = string.Empty;
                    // The try block has already stored the raw value, so if UriBuilder throws the
                    // raw string is kept as given.
                    sourceUri = uri.Uri.ToString().TrimEnd('/');
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Holds 1 or 2 when set by the conversion constructor, matching the branches there.
        /// </summary>
        [DataMember]
        public int LanguageStatus { get; set; }
        [DataMember]
        public decimal CompletionBoost { get; set; }

        [DataMember]
        public int SourceSite { get; set; }
        [DataMember]
        public int Channel { get; set; }
        [DataMember]
        public string ResumeSource { get; set; }

        [DataMember]
        public ResumeSearchStatus SearchStatus { get; set; }

        /// <summary>
        /// After the conversion constructor, UserInfo, ResumeOther and ParagraphText are always
        /// non-null, unlike the list properties.
        /// </summary>
        [DataMember]
        public UserInfo UserInfo { get; set; }

        [DataMember]
        public ResumeOther ResumeOther { get; set; }

        /// <summary>
        /// Each list is left null rather than empty when its source has no entries, so readers must
        /// check for null before enumerating.
        /// </summary>
        [DataMember]
        public IEnumerable<ResumeCertification> Certifications { get; set; }

        [DataMember]
        public IEnumerable<ResumeEducation> EducationExperiences { get; set; }

        [DataMember]
        public IEnumerable<ResumeIntentionIndustry> IntentionIndustries { get; set; }

        [DataMember]
        public IEnumerable<ResumeIntentionLocation> IntentionLocations { get; set; }

        [DataMember]
        public IEnumerable<ResumeIntentionRole> IntentionRoles { get; set; }

        [DataMember]
        public IEnumerable<ResumeLanguage> LanguageInfoes { get; set; }

        [DataMember]
        public IEnumerable<ResumeSkill> Skills { get; set; }

        [DataMember]
        public IEnumerable<ResumeTraining> TrainExperiences { get; set; }

        [DataMember]
        public IEnumerable<ResumeExperience> WorkExperiences { get; set; }

        /// <summary>
        /// XmlIgnore keeps the source content out of XML serialization while the data contract
        /// still carries it.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public ResumeSourceContent SourceContent { get; set; }

        /// <summary>
        /// Has neither DataMember nor XmlIgnore, so data contract serialization omits it while XML
        /// serialization of the public property still includes it.
        /// </summary>
        public string SourceFileName { get; set; }

        [DataMember]
        public int EmployerId { get; set; }

        [DataMember]
        public ResumeCreationInfo CreationInfo { get; set; }

        [DataMember]
        public ResumeAvatar Avatar { get; set; }

        [DataMember]
        public ParagraphText ParagraphText { get; set; }

        /// <summary>
        /// Both constructors set ForceReplace to true; it stays null only when a deserializer skips
        /// constructors.
        /// </summary>
        public UserResume()
        {
            ForceReplace = true;
        }
        /// <summary>
        /// Delegates to the string overload. A null Uri throws at ToString here, before that
        /// overload runs.
        /// </summary>
        public UserResume(Resume standardResume, Uri sourceURI)
            : this(standardResume, sourceURI.ToString())
        { }
        /// <summary>
        /// Maps a parsed standard résumé onto this model. Text goes to the plain fields for a
        /// Chinese résumé and the En fields for an English one; numeric ids are copied either way.
        /// A list stays null when its source is null or empty.
        /// </summary>
        public UserResume(Resume standardResume, string sourceURI)
        {
            // standardResume must not be null. This first dereference throws otherwise, because
            // only SetCareerObjective checks the résumé itself for null.
            SeekingResumeLanguage language = standardResume.Language;
            // At most one of these flags is true. For any other language both are false: the
            // language-specific text fields then get empty strings or stay unset, while ids, dates
            // and numbers still copy.
            bool chineseResume = language == SeekingResumeLanguage.SimplifiedChinese;
            bool englishResume = language == SeekingResumeLanguage.English;

            // Unknown leaves LanguageStatus at its default of zero.
            if (language == SeekingResumeLanguage.English)
            {
                this.LanguageStatus = 2;
            }
            else if (language == SeekingResumeLanguage.SimplifiedChinese)
            {
                this.LanguageStatus = 1;
            }
            // Both completion scores start at zero. Nothing in this class computes them.
            this.Completion = 0;
            this.CompletionEn = 0;
            this.CreateDate = DateTime.Now;
            this.UpdateDate = DateTime.Now;
            this.AccessionDate = DateTime.Now;

            this.ForceReplace = true;

            // Lower-cased and trimmed before the setter strips path and query, so the same site
            // always yields the same stored value.
            sourceURI = sourceURI.ToLower().TrimEnd('/');

            // sourceURI must be non-null, because ToLower on the line above throws otherwise.
            this.SourceUri = sourceURI;

            #region 求职意向
            // Sets IntentionLocations and IntentionRoles, which the later career objective block
            // sets again with the same contents.
            SetCareerObjective(standardResume);
            #endregion

            #region 基本信息
            // The four setters write disjoint properties, so their order among themselves does not
            // change the result.
            SetUserInfo(standardResume, chineseResume, englishResume);
            #endregion

            #region 其他信息
            SetResumeOther(standardResume, chineseResume, englishResume);
            #endregion

            #region 段落信息
            SetParagraphText(standardResume, chineseResume);
            #endregion

            #region 证书信息
            // AdditionalInformation is checked for null here, as SetResumeOther does.
            if (standardResume.AdditionalInformation != null && standardResume.AdditionalInformation.Certifications != null && standardResume.AdditionalInformation.Certifications.Count() > 0)
            {
                // Name goes to Certification or CertificationEn by language, while Score and
                // ReceivingDate copy unchanged. ToList materializes the projection once, so later
                // enumeration does not rerun the lambda.
                this.Certifications = standardResume.AdditionalInformation.Certifications.Select(p => new ResumeCertification
                {
                    Certification = chineseResume ? p.Name : string.Empty,
                    CertificationEn = englishResume ? p.Name : string.Empty,
                    Mark = p.Score,
                    ObtainedDate = p.ReceivingDate,
                }).ToList();
            }
            #endregion

            #region 教育经历
            if (standardResume.Educations != null && standardResume.Educations.Count() > 0)
            {
                // Major and School are coalesced to empty only on the Chinese side. On an English
                // résumé MajorNameEn and SchoolNameEn take the source values as they are, which
                // can be null.
                this.EducationExperiences = standardResume.Educations.Select(p => new ResumeEducation
                {
                    DegreeId = p.Degree,
                    MajorName = chineseResume ? (p.Major ?? "") : string.Empty,
                    MajorNameEn = englishResume ? p.Major : string.Empty,
                    SchoolName = chineseResume ? (p.School ?? "") : string.Empty,
                    SchoolNameEn = englishResume ? p.School : string.Empty,
                    StartDate = p.StartingDate.ToValidDbDateTime(),
                    EndDate = p.EndingDate.ToValidDbDateTime(),
                }).ToList();
            }
            #endregion

            #region 工作经历
            if (standardResume.WorkExperiences != null && standardResume.WorkExperiences.Count() > 0)
            {
                // CountryId and ProvinceId are always null, and CityId takes the source Location.
                // Responsibility is coalesced to empty in both languages. Achievement,
                // ReportObject and the En company and title fields pass null through.
                this.WorkExperiences = standardResume.WorkExperiences.Select(p => new ResumeExperience
                {
                    Achievement = chineseResume ? p.Achievement : string.Empty,
                    AchievementEn = englishResume ? p.Achievement : string.Empty,
                    CityId = p.Location,
                    Company = chineseResume ? (p.Company ?? "") : string.Empty,
                    CompanyEn = englishResume ? p.Company : string.Empty,
                    CompanyTypeId = p.CompanyType,
                    CountryId = null,
                    StartDate = p.StartingDate.ToValidDbDateTime(),
                    EndDate = p.EndingDate.ToValidDbDateTime(),
                    IndustryId = p.Industry,
                    ProvinceId = null,
                    ReportObject = chineseResume ? (p.DirectReportTo) : string.Empty,
                    ReportObjectEn = englishResume ? (p.DirectReportTo) : string.Empty,
                    Responsibility = chineseResume ? (p.JobDescription ?? "") : string.Empty,
                    ResponsibilityEn = englishResume ? (p.JobDescription ?? "") : string.Empty,
                    RoleName = chineseResume ? (p.JobTitle ?? "") : string.Empty,
                    RoleNameEn = englishResume ? p.JobTitle : string.Empty,
                    Salary = p.MonthlySalary,
                    Subordinate = p.NumberOfSubordinates,
                }).ToList();
            }

            #endregion

            #region 意向和语言
            if (standardResume.CareerObjective != null && standardResume.CareerObjective.DesiredLocation != null && standardResume.CareerObjective.DesiredLocation.Count() > 0)
            {
                this.IntentionLocations = standardResume.CareerObjective.DesiredLocation.Select(p => new ResumeIntentionLocation { AreaId = p }).ToList();
            }
            // DesiredPosition is checked with Length here and with Any() in SetCareerObjective.
            // Both treat an empty array as no roles, so the two blocks agree.
            if (standardResume.CareerObjective != null && standardResume.CareerObjective.DesiredPosition != null && standardResume.CareerObjective.DesiredPosition.Length > 0)
            {
                this.IntentionRoles = standardResume.CareerObjective.DesiredPosition.Select(p => new ResumeIntentionRole { RoleId = p }).ToList();
            }
            #endregion
            #region 语言技能
            if (standardResume.AdditionalInformation != null && standardResume.AdditionalInformation.LanguageSkills != null && standardResume.AdditionalInformation.LanguageSkills.Count() > 0)
            {
                // Creates one ResumeLanguage per source skill, copying ids as they are.
                // Separately, ResumeOther.LanguageGradeId holds only the first skill's level.
                this.LanguageInfoes = standardResume.AdditionalInformation.LanguageSkills.Select(p => new ResumeLanguage
                {
                    LanguageId = p.Language,
                    LevelId = p.LanguageLevel,
                    OralLevelId = p.OralLevel,
                }).ToList();
            }
            #endregion

            #region IT技能
            if (standardResume.AdditionalInformation != null && standardResume.AdditionalInformation.ITSkills != null && standardResume.AdditionalInformation.ITSkills.Count() > 0)
            {
                // Experience is treated as a month count. UsedYears rounds it up to whole years:
                // 13 months gives ceiling(1.083) = 2, 12 gives 1 and 0 gives 0. LastYear is now
                // minus that many months, so it marks when use began. Skill is stored as its
                // ToString text.
                this.Skills = standardResume.AdditionalInformation.ITSkills.Select(p => new ResumeSkill
                {
                    LevelId = p.Level,
                    Skill = p.Skill.ToString(),
                    UsedYears = (int)Math.Ceiling((decimal)p.Experience / 12),
                    LastYear = DateTime.Now.AddMonths(-p.Experience),
                }).ToList();
            }
            #endregion

            #region 培训经历
            if (standardResume.AdditionalInformation != null && standardResume.AdditionalInformation.Trainings != null && standardResume.AdditionalInformation.Trainings.Count() > 0)
            {
                // No text field here is null-coalesced, so a null Course, AchievedCertification or
                // TrainingInstitution stays null in the field for the matching language.
                this.TrainExperiences = standardResume.AdditionalInformation.Trainings.Select(p => new ResumeTraining
                {
                    CeritificationEn = englishResume ? p.AchievedCertification : string.Empty,
                    Certification = chineseResume ? p.AchievedCertification : string.Empty,
                    Course = chineseResume ? p.Course : string.Empty,
                    CourseEn = englishResume ? p.Course : string.Empty,
                    LocationId = p.TrainingLocation,
                    Organization = chineseResume ? p.TrainingInstitution : string.Empty,
                    OrganizationEn = englishResume ? p.TrainingInstitution : string.Empty,
                    StartDate = p.StartingDate.ToValidDbDateTime(),
                    EndDate = p.EndingDate.ToValidDbDateTime(),
                }).ToList();
            }
            #endregion
        }

        /// <summary>
        /// Each list is assigned even when it stays null, so an empty source clears any earlier
        /// value.
        /// </summary>
        private void SetCareerObjective(Resume standardResume)
        {
            // Returns without touching any property when the résumé or its CareerObjective is
            // null, so intention lists already present survive in that case.
            if (standardResume != null)
                if (standardResume.CareerObjective != null)
                {
                    IList<ResumeIntentionIndustry> resumeIndustry = null;
                    // Each DesiredIndustry entry becomes one ResumeIntentionIndustry. Duplicate
                    // ids are kept, because nothing here removes them.
                    if (standardResume.CareerObjective.DesiredIndustry != null && standardResume.CareerObjective.DesiredIndustry.Count() > 0)
                    {
                        resumeIndustry = new List<ResumeIntentionIndustry>();
                        foreach (var industryId in standardResume.CareerObjective.DesiredIndustry)
                        {
                            resumeIndustry.Add(new ResumeIntentionIndustry { IndustryId = industryId });
                        }
                    }
                    this.IntentionIndustries = resumeIndustry;

                    IList<ResumeIntentionLocation> resumeLocation = null;
                    if (standardResume.CareerObjective.DesiredLocation != null && standardResume.CareerObjective.DesiredLocation.Count() > 0)
                    {
                        resumeLocation = new List<ResumeIntentionLocation>();
                        foreach (var locationId in standardResume.CareerObjective.DesiredLocation)
                        {
                            resumeLocation.Add(new ResumeIntentionLocation { AreaId = locationId });
                        }
                    }
                    this.IntentionLocations = resumeLocation;

                    IList<ResumeIntentionRole> resumeRole = null;
                    if (standardResume.CareerObjective.DesiredPosition != null && standardResume.CareerObjective.DesiredPosition.Any())
                    {
                        resumeRole = new List<ResumeIntentionRole>();
                        foreach (var roleId in standardResume.CareerObjective.DesiredPosition)
                        {
                            resumeRole.Add(new ResumeIntentionRole { RoleId = roleId });
                        }
                    }
                    this.IntentionRoles = resumeRole;
                }
        }

        /// <summary>
        /// Always creates a ParagraphText. Unlike the other setters, a résumé of unknown language
        /// fills the En fields, because the English branch runs whenever chineseResume is false.
        /// </summary>
        private void SetParagraphText(Resume standardResume, bool chineseResume)
        {
            ParagraphText = new ParagraphText();
            // A null source ParagraphText leaves every field of the new object at its default.
            if (standardResume.ParagraphText != null)
            {
                if (chineseResume)
                {
                    ParagraphText.ProjectExperience = standardResume.ParagraphText.ProjectExperience;
                    ParagraphText.LanguageSkill = standardResume.ParagraphText.LanguageSkill;
                    ParagraphText.TrainingInfo = standardResume.ParagraphText.TrainingInfo;
                    ParagraphText.Skill = standardResume.ParagraphText.Skill;
                    ParagraphText.Reward = standardResume.ParagraphText.Reward;
                    ParagraphText.Hobby = standardResume.ParagraphText.Hobby;
                    ParagraphText.CareerObject = standardResume.ParagraphText.CareerObject;
                    ParagraphText.Certification = standardResume.ParagraphText.Certification;
                }
                else
                {
                    ParagraphText.ProjectExperienceEn = standardResume.ParagraphText.ProjectExperience;
                    ParagraphText.LanguageSkillEn = standardResume.ParagraphText.LanguageSkill;
                    ParagraphText.TrainingInfoEn = standardResume.ParagraphText.TrainingInfo;
                    ParagraphText.SkillEn = standardResume.ParagraphText.Skill;
                    ParagraphText.RewardEn = standardResume.ParagraphText.Reward;
                    ParagraphText.HobbyEn = standardResume.ParagraphText.Hobby;
                    ParagraphText.CareerObjectEn = standardResume.ParagraphText.CareerObject;
                    ParagraphText.CertificationEn = standardResume.ParagraphText.Certification;
                }
            }
        }

        /// <summary>
        /// Always creates a ResumeOther, so it is never null after this constructor even when the
        /// source sections are missing.
        /// </summary>
        private void SetResumeOther(Resume standardResume, bool chineseResume, bool englishResume)
        {
            this.ResumeOther = new ResumeOther();
            if (standardResume.AdditionalInformation != null)
            {
                // For a résumé that is neither Chinese nor English, WorkExperienceDetail and
                // SelfAssessment are dropped, while LanguageGradeId below still copies.
                if (chineseResume)
                {
                    this.ResumeOther.ExperienceDetail = standardResume.AdditionalInformation.WorkExperienceDetail;
                }
                if (englishResume)
                {
                    this.ResumeOther.ExperienceDetailEn = standardResume.AdditionalInformation.WorkExperienceDetail;
                }
                if (standardResume.AdditionalInformation.LanguageSkills != null && standardResume.AdditionalInformation.LanguageSkills.Length > 0)
                {
                    // Only the first language skill's level is kept as the overall grade.
                    this.ResumeOther.LanguageGradeId = standardResume.AdditionalInformation.LanguageSkills[0].LanguageLevel;
                }

                if (chineseResume)
                {
                    this.ResumeOther.SelfEvaluation = standardResume.AdditionalInformation.SelfAssessment;
                }
                if (englishResume)
                {
                    this.ResumeOther.SelfEvaluationEn = standardResume.AdditionalInformation.SelfAssessment;
                }


            }
            if (standardResume.CareerObjective != null)
            {
                // Currency, salary and availability copy whenever CareerObjective exists.
                // IntendJobTypeId stays null when no employment type is given.
                this.ResumeOther.IntendCurrenyTypeId = standardResume.CareerObjective.DesiredSalaryCurrency;

                if (standardResume.CareerObjective.DesiredTypeOfEmployment != null && standardResume.CareerObjective.DesiredTypeOfEmployment.Length > 0)
                {
                    // Only the first desired employment type is kept.
                    this.ResumeOther.IntendJobTypeId = standardResume.CareerObjective.DesiredTypeOfEmployment[0];
                }
                this.ResumeOther.IntendSalary = standardResume.CareerObjective.DesiredSalary;
                this.ResumeOther.StartWorkId = standardResume.CareerObjective.Availability;
            }
        }

        /// <summary>
        /// Always creates a UserInfo; AccessionDate is stamped even when PersonalInfomation is
        /// null.
        /// </summary>
        private void SetUserInfo(Resume standardResume, bool chineseResume, bool englishResume)
        {
            this.UserInfo = new UserInfo();
            if (standardResume.PersonalInfomation != null)
            {
                if (chineseResume)
                {
                    // Name is coalesced to empty on whichever language side applies. For any other
                    // language both Name and NameEn stay unset.
                    this.UserInfo.Name = standardResume.PersonalInfomation.Name == null ? "" : standardResume.PersonalInfomation.Name;
                }
                if (englishResume)
                {
                    this.UserInfo.NameEn = standardResume.PersonalInfomation.Name == null ? "" : standardResume.PersonalInfomation.Name;
                }
                // Gender and MaritalStatus are cast to int, so their numeric values are what get
                // stored.
                this.UserInfo.Sex = (int)standardResume.PersonalInfomation.Gender;
                this.UserInfo.Birthday = standardResume.PersonalInfomation.DateOfBirth.ToValidDbDateTime();
                this.UserInfo.Marriage = (int)standardResume.PersonalInfomation.MaritalStatus;
                this.UserInfo.HukouId = standardResume.PersonalInfomation.HuKou;
                this.UserInfo.NationalityId = standardResume.PersonalInfomation.Nationality;
                this.UserInfo.DocumentTypeId = standardResume.PersonalInfomation.IDType;
                this.UserInfo.DocumentNumber = standardResume.PersonalInfomation.IDNumber;
                this.UserInfo.Phone = standardResume.PersonalInfomation.Phone;
                this.UserInfo.AlternativePhone = standardResume.PersonalInfomation.AlternativePhone;
                // CountryId takes the nationality value, and ProvinceId is cleared.
                this.UserInfo.CountryId = standardResume.PersonalInfomation.Nationality;
                this.UserInfo.ProvinceId = null;
                this.UserInfo.CityId = standardResume.PersonalInfomation.Residency;
                // IDNumber and DocumentNumber both receive the source IDNumber.
                this.UserInfo.IDNumber = standardResume.PersonalInfomation.IDNumber;

                if (chineseResume)
                {
                    this.UserInfo.Address = standardResume.PersonalInfomation.Address;
                }
                if (englishResume)
                {
                    this.UserInfo.AddressEn = standardResume.PersonalInfomation.Address;
                }
                this.UserInfo.Postcode = standardResume.PersonalInfomation.Postcode;
                // The null check keeps any Email value already present when the source has none.
                if (standardResume.PersonalInfomation.Email != null)
                {
                    this.UserInfo.Email = standardResume.PersonalInfomation.Email;
                }
                this.UserInfo.WorkYears = standardResume.PersonalInfomation.YearsOfWorkExperience;
            }

            #region 特殊参数
            this.UserInfo.AccessionDate = DateTime.Now;
            #endregion

        }

        /// <summary>
        /// Returns the first non-empty of Name, NameEn and Email, passed through the
        /// IllegalCharacters extractor, or an empty string when none is set or UserInfo is null.
        /// </summary>
        public String GetNameOrEmail()
        {
            if (this.UserInfo != null)
            {
                // The extractor is created on each call, and only when UserInfo exists. Whatever
                // Extract returns is returned without a second check, so if a non-empty Name comes
                // back empty, NameEn and Email are not tried.
                var extracting = TextExtractingFactory.Create("IllegalCharacters");
                string name = this.UserInfo.Name;
                if (!string.IsNullOrEmpty(name))
                {
                    name = extracting.Extract(name);
                    return name;
                }
                string nameEn = this.UserInfo.NameEn;
                if (!string.IsNullOrEmpty(nameEn))
                {
                    name = extracting.Extract(nameEn);
                    return name;
                }
                string email = this.UserInfo.Email;
                if (!string.IsNullOrEmpty(email))
                {
                    return extracting.Extract(email);
                }
            }

            // Reached when UserInfo is null, or when Name, NameEn and Email are all null or empty.
            return String.Empty;
        }

        /// <summary>
        /// Nullable, so a contract payload can carry true, false or no value.
        /// </summary>
        [DataMember]
        public Boolean? ForceReplace { get; set; }
    }

    /// <summary>
    /// One language row of a résumé. It is this namespace's ResumeLanguage, distinct from the
    /// SeekingResumeLanguage alias used for the source language. The conversion constructor sets
    /// LanguageId, LevelId and OralLevelId and leaves Id and UserResumeId at 0.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeLanguage
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int UserResumeId { get; set; }
        [DataMember]
        public int LevelId { get; set; }
        [DataMember]
        public int LanguageId { get; set; }
        [DataMember]
        public int OralLevelId { get; set; }
    }

    /// <summary>
    /// Every id is nullable, so an absent value stays null rather than zero. The conversion
    /// constructor fills fields only from AdditionalInformation and CareerObjective, and never sets
    /// Id or UserResumeId.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeOther
    {
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        public int? UserResumeId { get; set; }

        [DataMember]
        public int? StartWorkId { get; set; }
        [DataMember]
        public int? LanguageGradeId { get; set; }
        [DataMember]
        public int? IntendJobTypeId { get; set; }
        [DataMember]
        public int? IntendCurrenyTypeId { get; set; }
        [DataMember]
        public int? IntendSalary { get; set; }
        [DataMember]
        public string ExperienceDetail { get; set; }

        [DataMember]
        public string SelfEvaluation { get; set; }

        [DataMember]
        public string SelfEvaluationEn { get; set; }

        [DataMember]
        public string ExperienceDetailEn { get; set; }
    }

    /// <summary>
    /// One IT skill row. LastYear and UsedYears are nullable here, but the conversion constructor
    /// always fills both from the source month count. Id and UserResumeId stay 0 there.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeSkill
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int UserResumeId { get; set; }
        [DataMember]
        public int LevelId { get; set; }
        [DataMember]
        public DateTime? LastYear { get; set; }
        [DataMember]
        public int? UsedYears { get; set; }
        [DataMember]
        public string Skill { get; set; }
    }

    #endregion
}
