/*
 * Turns a résumé produced by a text parser into the portal's résumé model in two stages.
 * RawResumeToResume copies each present section and runs free-text fields such as areas,
 * industries, grades and languages through parsing helpers to get numeric codes.
 * ResumeToPortalResume then reshapes that coded résumé into portal records, sending every
 * free-text field to its Chinese or English slot by the résumé's language. RawResumeToPortalResume
 * chains the two, and the second stage reads the Language value that the first stage passes
 * through unchanged. Both stages return null for null input, and each array copied into an output
 * array keeps its length and order.
 */
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using Garlavik.Portal.Model;
using Garlavik.Resume.NewParser.Util;
using System.Linq;
using RawResume = Garlavik.Daldezo.Services.DataContracts.Seeking.RawResume;
using Language = Garlavik.Daldezo.Services.DataContracts.Seeking;

namespace Garlavik.Resume.Utility
{
    /// <summary>
    /// Declares no fields, so calls share no state and each call builds its own output objects.
    /// </summary>
    public static class ConvertUtil
    {
        /// <summary>
        /// Runs both stages in order: free text is turned into codes first, then the coded résumé
        /// is mapped to the portal model. A null input gives null.
        /// </summary>
        public static Garlavik.Portal.Model.Resume RawResumeToPortalResume(RawResume raw)
        {
            // A null raw résumé yields a null coded résumé here, which the next call turns into a
            // null result. The coded résumé is not returned, so callers that need the codes call
            // RawResumeToResume themselves.
            var daldezo = RawResumeToResume(raw);
            return ResumeToPortalResume(daldezo);
        }

        /// <summary>
        /// Builds the coded résumé from the parser's free text. Each section is copied only when
        /// the source section is non-null, otherwise it stays null. Arrays keep the source length
        /// and order, one output entry per input entry, with text turned into codes by the Parse*
        /// helpers.
        /// </summary>
        public static Language.Resume RawResumeToResume(RawResume raw)
        {
            if (raw == null)
                return null;

            // Sections that the checks below skip are left at whatever the new Language.Resume
            // holds by default.
            var result = new Language.Resume();
            if (raw.AdditionalInformation != null)
            {
                // The section object is created whenever the source section exists, even if all of
                // its arrays are null. The portal stage then sees a non-null section and copies
                // its self-assessment and detail text.
                result.AdditionalInformation = new AdditionalInformation();
                if (raw.AdditionalInformation.Certifications != null)
                {
                    // Each array below is sized to the source and filled by index, so output slot
                    // i always comes from source entry i. A null entry in a source array throws as
                    // soon as its members are read, because no entry is checked for null.
                    result.AdditionalInformation.Certifications = new Certification[raw.AdditionalInformation.Certifications.Length];
                    // Certification dates and scores are copied as they are, unlike training
                    // dates, which go through ParseDate.
                    raw.AdditionalInformation.Certifications.ForEach((r, i) => result.AdditionalInformation.Certifications[i] = new Certification
                    {
                        Name = r.Name,
                        ReceivingDate = r.ReceivingDate,
                        Score = r.Score
                    });
                }
                if (raw.AdditionalInformation.ITSkills != null)
                {
                    result.AdditionalInformation.ITSkills = new ITSkill[raw.AdditionalInformation.ITSkills.Length];
                    // Experience is passed through unchanged here and is only rounded in the
                    // portal stage. The level and skill texts are parsed into codes.
                    raw.AdditionalInformation.ITSkills.ForEach((r, i) => result.AdditionalInformation.ITSkills[i] = new ITSkill
                    {
                        Experience = r.Experience,
                        Level = r.Level.ParseGrade(),
                        Skill = r.Skill.ParseSkill()
                    });
                }
                if (raw.AdditionalInformation.LanguageSkills != null)
                {
                    result.AdditionalInformation.LanguageSkills = new LanguageSkill[raw.AdditionalInformation.LanguageSkills.Length];
                    // The written and the oral level both go through the same grade parser, so
                    // they share one code scale.
                    raw.AdditionalInformation.LanguageSkills.ForEach((r, i) => result.AdditionalInformation.LanguageSkills[i] = new LanguageSkill
                    {
                        Language = r.Language.ParseLanguage(),
                        LanguageLevel = r.LanguageLevel.ParseLanguageGrade(),
                        OralLevel = r.OralLevel.ParseLanguageGrade()
                    });
                }
                result.AdditionalInformation.SelfAssessment = raw.AdditionalInformation.SelfAssessment;
                if (raw.AdditionalInformation.Trainings != null)
                {
                    result.AdditionalInformation.Trainings = new Training[raw.AdditionalInformation.Trainings.Length];
                    // Only the training start and end dates are parsed. The certification text,
                    // course and institution stay as free text for the portal stage to sort by
                    // language. The location is parsed into an area code, but the portal stage
                    // does not carry it over.
                    raw.AdditionalInformation.Trainings.ForEach((r, i) => result.AdditionalInformation.Trainings[i] = new Training
                    {
                        AchievedCertification = r.AchievedCertification,
                        Course = r.Course,
                        EndingDate = r.EndingDate.ParseDate(),
                        StartingDate = r.StartingDate.ParseDate(),
                        TrainingInstitution = r.TrainingInstitution,
                        TrainingLocation = r.TrainingLocation.ParseArea()
                    });
                }
                result.AdditionalInformation.WorkExperienceDetail = raw.AdditionalInformation.WorkExperienceDetail;
            }
            if (raw.CareerObjective != null)
            {
                result.CareerObjective = new CareerObjective();
                // Availability text is parsed into an integer. The portal stage treats 0 as "not
                // given" and stores null for it.
                result.CareerObjective.Availability = raw.CareerObjective.Availability.ParseInt();
                if (raw.CareerObjective.DesiredIndustry != null)
                {
                    result.CareerObjective.DesiredIndustry = new int[raw.CareerObjective.DesiredIndustry.Length];
                    // Each desired industry is parsed on its own, so duplicate or unparseable
                    // entries still take a slot in the output.
                    raw.CareerObjective.DesiredIndustry.ForEach((r, i) => result.CareerObjective.DesiredIndustry[i] = r.ParseIndustry());
                }
                if (raw.CareerObjective.DesiredLocation != null)
                {
                    result.CareerObjective.DesiredLocation = new int[raw.CareerObjective.DesiredLocation.Length];
                    raw.CareerObjective.DesiredLocation.ForEach((r, i) => result.CareerObjective.DesiredLocation[i] = r.ParseArea());
                }
                if (raw.CareerObjective.DesiredPosition != null)
                {
                    result.CareerObjective.DesiredPosition = new int[raw.CareerObjective.DesiredPosition.Length];
                    raw.CareerObjective.DesiredPosition.ForEach((r, i) => result.CareerObjective.DesiredPosition[i] = r.ParseRole());
                }
                // The salary amount is copied as it is, while the currency text is parsed to a
                // code. In the portal stage, a zero amount or a zero currency code leaves the
                // matching field unset.
                result.CareerObjective.DesiredSalary = raw.CareerObjective.DesiredSalary;
                result.CareerObjective.DesiredSalaryCurrency = raw.CareerObjective.DesiredSalaryCurrency.ParseCurrency();
                if (raw.CareerObjective.DesiredTypeOfEmployment != null)
                {
                    result.CareerObjective.DesiredTypeOfEmployment = new int[raw.CareerObjective.DesiredTypeOfEmployment.Length];
                    raw.CareerObjective.DesiredTypeOfEmployment.ForEach((r, i) => result.CareerObjective.DesiredTypeOfEmployment[i] = r.ParseJobType());
                }
            }
            if (raw.Educations != null)
            {
                result.Educations = new Education[raw.Educations.Length];
                // The degree is parsed through the global:: qualified normalizer, not an extension
                // helper. The global:: prefix is needed because, inside this namespace, a bare
                // Daldezo would resolve to Garlavik.Daldezo. Education dates, major and school are
                // copied unchanged.
                raw.Educations.ForEach((r, i) => result.Educations[i] = new Education()
                {
                    Degree = global::Daldezo.ResumeParse.TextDivide.Util.NewNormalizer.ParseQualification(r.Degree),
                    EndingDate = r.EndingDate,
                    Major = r.Major,
                    School = r.School,
                    StartingDate = r.StartingDate
                });
            }
            // The language is copied as is; the portal mapping uses it to choose between the
            // Chinese and English fields.
            result.Language = raw.Language;
            if (raw.PersonalInfomation != null)
            {
                // Hukou and residency both go through the area parser, so they land in one shared
                // code space that the portal reads as HuKouId and City. The parsed gender and
                // marital status values are cast to the data-contract enums. Marital status goes
                // through a byte cast first.
                result.PersonalInfomation = new PersonalInformation()
                {
                    Address = raw.PersonalInfomation.Address,
                    AlternativePhone = raw.PersonalInfomation.AlternativePhone,
                    DateOfBirth = raw.PersonalInfomation.DateOfBirth,
                    Email = raw.PersonalInfomation.Email,
                    Gender = (Garlavik.Daldezo.Services.DataContracts.Gender)raw.PersonalInfomation.Gender.ParseGender(),
                    HuKou = raw.PersonalInfomation.HuKou.ParseArea(),
                    IDNumber = raw.PersonalInfomation.IDNumber,
                    IDType = raw.PersonalInfomation.IDType.ParseIdType(),
                    MaritalStatus = (Garlavik.Daldezo.Services.DataContracts.MaritalStatus)(byte)raw.PersonalInfomation.MaritalStatus.ParseMarriage(),
                    Name = raw.PersonalInfomation.Name,
                    Nationality = raw.PersonalInfomation.Nationality.ParseNationality(),
                    Phone = raw.PersonalInfomation.Phone,
                    Postcode = raw.PersonalInfomation.Postcode,
                    Residency = raw.PersonalInfomation.Residency.ParseArea(),
                    YearsOfWorkExperience = raw.PersonalInfomation.YearsOfWorkExperience
                };
            }
            if (raw.WorkExperiences != null)
            {
                result.WorkExperiences = new WorkExperience[raw.WorkExperiences.Length];
                // Company type, industry and location are parsed to codes. Dates, salary and
                // subordinate count are copied as they are. The first entry's industry later
                // becomes the portal's current industry.
                raw.WorkExperiences.ForEach((r, i) => result.WorkExperiences[i] = new WorkExperience()
                {
                    Achievement = r.Achievement,
                    Company = r.Company,
                    CompanyType = r.CompanyType.ParseCompanyType(),
                    DirectReportTo = r.DirectReportTo,
                    EndingDate = r.EndingDate,
                    Industry = r.Industry.ParseIndustry(),
                    JobDescription = r.JobDescription,
                    JobTitle = r.JobTitle,
                    Location = r.Location.ParseArea(),
                    MonthlySalary = r.MonthlySalary,
                    NumberOfSubordinates = r.NumberOfSubordinates,
                    StartingDate = r.StartingDate
                });
            }
            // The result may have every section null when the raw résumé had none, but it is never
            // null itself here.
            return result;
        }

        /// <summary>
        /// Maps a coded résumé to the portal model. Each section is mapped only when its source is
        /// non-null, and a null résumé gives null.
        /// </summary>
        public static Garlavik.Portal.Model.Resume ResumeToPortalResume(Language.Resume resume)
        {
            // This null check lets the chained call above return null without any further checks.
            if (resume == null)
                return null;
            // Every free-text field goes to exactly one of the paired Chinese or English portal
            // fields, chosen by this flag; the other of the pair stays null. Any language other
            // than English counts as Chinese.
            var isEn = resume.Language == Language.ResumeLanguage.English;
            // Portal sections whose source is missing are not assigned below and keep whatever the
            // new portal résumé holds by default.
            var result = new Garlavik.Portal.Model.Resume();
            // Other is created up front because several unrelated sections below write into it,
            // each only when its own source is present.
            result.Other = new ResumeOther();
            // Certifications need both the section and its array present. Score is carried into
            // Mark and the receiving date into ObtainedDate, with no conversion.
            if (resume.AdditionalInformation != null && resume.AdditionalInformation.Certifications != null)
            {
                var certifications = new ResumeCertification[resume.AdditionalInformation.Certifications.Length];
                resume.AdditionalInformation.Certifications.ForEach((r, i) => certifications[i] = new ResumeCertification
                {
                    Certification = isEn ? null : r.Name,
                    CertificationEn = isEn ? r.Name : null,
                    ObtainedDate = r.ReceivingDate,
                    Mark = r.Score
                });
                result.Certifications = certifications;
            }
            // Both self-evaluation fields are null when there is no additional information,
            // whatever the language.
            result.Other.SelfEvaluation = isEn || resume.AdditionalInformation == null ? null : resume.AdditionalInformation.SelfAssessment;
            result.Other.SelfEvaluationEn = isEn && resume.AdditionalInformation != null ? resume.AdditionalInformation.SelfAssessment : null;
            // UsedYears is computed as (Experience + 6) / 12. Under integer arithmetic, 18 gives
            // 24 / 12 = 2 and 17 gives 23 / 12 = 1, so values round to the nearest multiple of 12,
            // with halves rounding up. Anything from 0 to 5 gives 0.
            if (resume.AdditionalInformation != null && resume.AdditionalInformation.ITSkills != null)
            {
                var skills = new ResumeSkill[resume.AdditionalInformation.ITSkills.Length];
                resume.AdditionalInformation.ITSkills.ForEach((r, i) => skills[i] = new ResumeSkill()
                {
                    LevelId = r.Level,
                    SkillId = r.Skill,
                    UsedYears = (r.Experience + 6) / 12
                });
                result.Skills = skills;
            }
            if (resume.AdditionalInformation != null && resume.AdditionalInformation.Trainings != null)
            {
                var trainings = new ResumeTraining[resume.AdditionalInformation.Trainings.Length];
                // The training location is not mapped: both location fields are set to null, so
                // the area code parsed in the first stage is dropped here. Start and end dates
                // come straight from the parsed dates.
                resume.AdditionalInformation.Trainings.ForEach((r, i) => trainings[i] = new ResumeTraining()
                {
                    Certification = isEn ? null : r.AchievedCertification,
                    CertificationEn = isEn ? r.AchievedCertification : null,
                    Course = isEn ? null : r.Course,
                    CourseEn = isEn ? r.Course : null,
                    EndDate = r.EndingDate,
                    Location = null,
                    LocationEn = null,
                    Organization = isEn ? null : r.TrainingInstitution,
                    OrganizationEn = isEn ? r.TrainingInstitution : null,
                    StartDate = r.StartingDate
                });
                result.TrainExperiences = trainings;
            }
            // Residency fills City. Marital status and gender are cast from their enums to int, so
            // the portal receives the enums' numeric values.
            if (resume.PersonalInfomation != null)
            {
                // Fields with no source value here are set to 0 or null explicitly, so the portal
                // sees them as empty rather than parsed.
                result.UserInfo = new UserInfo
                {
                    Address = isEn ? null : resume.PersonalInfomation.Address,
                    AddressEn = isEn ? resume.PersonalInfomation.Address : null,
                    AlternativePhone = resume.PersonalInfomation.AlternativePhone,
                    BirthDay = resume.PersonalInfomation.DateOfBirth,
                    City = resume.PersonalInfomation.Residency,
                    Country = 0,
                    DocumentNumber = resume.PersonalInfomation.IDNumber,
                    DocumentType = resume.PersonalInfomation.IDType,
                    HuKouId = resume.PersonalInfomation.HuKou,
                    IsShowPhoto = 0,
                    Marriage = (int)resume.PersonalInfomation.MaritalStatus,
                    NationalityId = resume.PersonalInfomation.Nationality,
                    Phone = resume.PersonalInfomation.Phone,
                    PhotoUrl = null,
                    Postcode = resume.PersonalInfomation.Postcode,
                    Province = 0,
                    Sex = (int)resume.PersonalInfomation.Gender,
                    Status = 0,
                    UserName = isEn ? null : resume.PersonalInfomation.Name,
                    UserNameEn = isEn ? resume.PersonalInfomation.Name : null,
                    WorkYears = resume.PersonalInfomation.YearsOfWorkExperience
                };
            }
            // DegreeId takes the qualification code from the first stage. Major and school are
            // free text and follow the language flag.
            if (resume.Educations != null)
            {
                var educations = new ResumeEducational[resume.Educations.Length];
                resume.Educations.ForEach((r, i) => educations[i] = new ResumeEducational()
                {
                    DegreeId = r.Degree,
                    EndDate = r.EndingDate,
                    Major = isEn ? null : r.Major,
                    MajorEn = isEn ? r.Major : null,
                    School = isEn ? null : r.School,
                    SchoolEn = isEn ? r.School : null,
                    StartDate = r.StartingDate
                });
                result.EducationExperiences = educations;
            }
            // ExtendData is always created, even when every source section is missing. In that
            // case CurrentIndustryId is 0 and Email is null. The current industry is taken from
            // WorkExperiences[0], so it depends on the order the parser produced. LastUpdateDate
            // is fixed at DateTime.MinValue, not the time of conversion.
            result.ExtendData = new ExtendData
            {
                CurrentIndustryId = resume.WorkExperiences == null || resume.WorkExperiences.Length < 1 ? 0 : resume.WorkExperiences[0].Industry,
                Email = resume.PersonalInfomation != null ? resume.PersonalInfomation.Email : null,
                LastUpdateDate = System.DateTime.MinValue,
                OriginalText = null,
                ResumeLanguage = resume.Language.ToPortalLanguage()
            };
            // None of the intention lists or the Other intention fields are written without a
            // career objective. StartWorkId then stays as the portal model leaves it, which may
            // differ from the explicit null used for an availability of 0.
            if (resume.CareerObjective != null)
            {
                if (resume.CareerObjective.DesiredIndustry != null)
                {
                    // Each desired code becomes one intention record in the same order, so
                    // duplicates from the first stage show up as duplicate records.
                    var industries = new ResumeIntentionIndustry[resume.CareerObjective.DesiredIndustry.Length];
                    resume.CareerObjective.DesiredIndustry.ForEach((r, i) => industries[i] = new ResumeIntentionIndustry
                    {
                        IndustryId = r,
                    });
                    result.IntentionIndustries = industries;
                }
                if (resume.CareerObjective.DesiredLocation != null)
                {
                    var locations = new ResumeIntentionLocation[resume.CareerObjective.DesiredLocation.Length];
                    resume.CareerObjective.DesiredLocation.ForEach((r, i) => locations[i] = new ResumeIntentionLocation()
                    {
                        AreaId = r
                    });
                    result.IntentionLocations = locations;
                }
                if (resume.CareerObjective.DesiredPosition != null)
                {
                    // One role record is made per desired position code, at the same index.
                    var postions = new ResumeIntentionRole[resume.CareerObjective.DesiredPosition.Length];
                    resume.CareerObjective.DesiredPosition.ForEach((r, i) => postions[i] = new ResumeIntentionRole()
                    {
                        RoleId = r,
                    });
                    result.IntentionRoles = postions;
                }
                // A currency code of 0 is treated as "not given" and leaves the portal field unset
                // rather than writing 0.
                if (resume.CareerObjective.DesiredSalaryCurrency != 0)
                {
                    result.Other.IntendCurrenyTypeId = resume.CareerObjective.DesiredSalaryCurrency;
                }
                if (resume.CareerObjective.DesiredTypeOfEmployment != null && resume.CareerObjective.DesiredTypeOfEmployment.Length > 0)
                {
                    // The portal keeps a single intended job type, so only the first desired type
                    // of employment is kept and the rest are dropped.
                    result.Other.IntendJobTypeId = resume.CareerObjective.DesiredTypeOfEmployment[0];
                }
                // A salary of exactly 0 is treated as "not given" and leaves the field unset.
                if (resume.CareerObjective.DesiredSalary != 0)
                {
                    result.Other.IntendSalary = resume.CareerObjective.DesiredSalary;
                }
                // An availability of 0 becomes null, so "not given" stays distinct from any real
                // code.
                result.Other.StartWorkId = resume.CareerObjective.Availability == 0 ? default(int?) : resume.CareerObjective.Availability;
            }
            if (resume.AdditionalInformation != null)
            {
                if (resume.AdditionalInformation.LanguageSkills != null)
                {
                    // One portal language record is made per language skill, carrying the
                    // language, written level and oral level codes unchanged.
                    var languages = new Garlavik.Portal.Model.ResumeLanguage[resume.AdditionalInformation.LanguageSkills.Length];
                    resume.AdditionalInformation.LanguageSkills.ForEach((r, i) => languages[i] = new Garlavik.Portal.Model.ResumeLanguage()
                    {
                        LanguageId = r.Language,
                        LevelId = r.LanguageLevel,
                        OralLevelId = r.OralLevel
                    });
                    result.LanguageInfoes = languages;
                    // Only the first language skill whose code is 1 sets the summary grade; later
                    // entries with the same code are ignored, and with no match the grade is left
                    // unset.
                    var eng = resume.AdditionalInformation.LanguageSkills.FirstOrDefault(ls => ls.Language == 1);
                    if (eng != null)
                    {
                        // The summary grade uses the written LanguageLevel of that entry, not its
                        // OralLevel.
                        result.Other.LanguageGradeId = eng.LanguageLevel;
                    }
                }
            }
            if (resume.WorkExperiences != null)
            {
                // Employer and title lists keep one entry per work experience in the same order,
                // nulls included, so index i lines up with WorkExperiences[i].
                result.Other.EmployerList = isEn ? null : resume.WorkExperiences.Select(we => we.Company).ToArray();
                result.Other.EmployerListEn = isEn ? resume.WorkExperiences.Select(we => we.Company).ToArray() : null;
                result.Other.TitleList = isEn ? null : resume.WorkExperiences.Select(we => we.JobTitle).ToArray();
                result.Other.TitleListEn = isEn ? resume.WorkExperiences.Select(we => we.JobTitle).ToArray() : null;
                // Country, province and salary type have no source and are set to null. CityId
                // comes from the parsed location and Salary from the monthly salary.
                var workExps = new ResumeExperience[resume.WorkExperiences.Length];
                resume.WorkExperiences.ForEach((r, i) => workExps[i] = new ResumeExperience
                {
                    Achievement = isEn ? null : r.Achievement,
                    AchievementEn = isEn ? r.Achievement : null,
                    CityId = r.Location,
                    Company = isEn ? null : r.Company,
                    CompanyEn = isEn ? r.Company : null,
                    CompanyTypeId = r.CompanyType,
                    CountryId = null,
                    EndDate = r.EndingDate,
                    IndustryId = r.Industry,
                    ProvinceId = null,
                    ReportObject = isEn ? null : r.DirectReportTo,
                    ReportObjectEn = isEn ? r.DirectReportTo : null,
                    Responsibility = isEn ? null : r.JobDescription,
                    ResponsibilityEn = isEn ? r.JobDescription : null,
                    Role = isEn ? null : r.JobTitle,
                    RoleEn = isEn ? r.JobTitle : null,
                    Salary = r.MonthlySalary,
                    SalaryType = null,
                    StartDate = r.StartingDate,
                    Subordinate = r.NumberOfSubordinates,
                });
                result.WorkExperiences = workExps;
            }
            // As with self-evaluation, the detail text lands in only one of the two fields and
            // both stay null without additional information.
            result.Other.ExperienceDetail = isEn || resume.AdditionalInformation == null ? null : resume.AdditionalInformation.WorkExperienceDetail;
            result.Other.ExperienceDetailEn = isEn && resume.AdditionalInformation != null ? resume.AdditionalInformation.WorkExperienceDetail : null;
            // Other and ExtendData are always non-null in the returned model. The other sections
            // are null or unset wherever their source was missing.
            return result;
        }
    }
}
