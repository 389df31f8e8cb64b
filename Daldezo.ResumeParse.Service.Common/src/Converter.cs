/*
 * Maps one AnalyseRawResume onto the Seeking contracts in a single pass: language, personal
 * information, list sections, career objective, additional information, then paragraph texts. List
 * sections go through Values, which orders entries by key and skips nulls. Text dates and numbers
 * in each item then go through ParseDate, ParseInt or NewNormalizer.ParseSalary.
 * AnalyseRawResume2OldStandardResume builds on this raw result: it hands it to
 * ConvertUtil.RawResumeToResume and copies ParagraphText across afterwards. Nothing is shared
 * between calls, and each call creates new contract objects.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Service.Common.PersonalNameConverters;
using Garlavik.Resume.NewParser.Util;
using Garlavik.Resume.Utility;
using Seeking = Garlavik.Daldezo.Services.DataContracts.Seeking;

namespace Daldezo.ResumeParse.Service.Common
{
    /// <summary>
    /// Turns the parser's resume, whose fields are all text, into the old contracts: the raw
    /// resume with typed dates and numbers, and from it the coded resume. The personal information
    /// and career objective stay null when the parse has none; list sections keep their key order.
    /// </summary>
    public static class Converter
    {
        public static Seeking.RawResume AnalyseRawResume2OldRawResume(AnalyseRawResume resume)
        {
            if (resume == null)
            {
                return null;
            }

            var result = new Seeking.RawResume();
            // English maps to English and Chinese maps to SimplifiedChinese. Any other
            // ResumeLanguage value becomes Unknown.
            result.Language = resume.ResumeLanguage == ResumeLanguage.English ? Seeking.ResumeLanguage.English
                : resume.ResumeLanguage == ResumeLanguage.Chinese ? Seeking.ResumeLanguage.SimplifiedChinese
                : Seeking.ResumeLanguage.Unknown;

            // Both the view model and its BaseInfo must be present, or nothing is assigned. Only
            // BaseInfo is read, not any key labels.
            if (resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null)
            {
                result.PersonalInfomation = ToOldPersonalInformation(resume.PersonalInfomation.BaseInfo);
            }

            // Educations is always an array. It is empty when the section is null or holds no
            // non-null EduInfo, and its text dates go through ParseDate.
            result.Educations = Values(resume.Educations, v => v.EduInfo).Select(e => new Seeking.RawEducation
            {
                Degree = e.Degree,
                School = e.School,
                Major = e.Major,
                StartingDate = e.StartingDate.ParseDate(),
                EndingDate = e.EndingDate.ParseDate(),
            }).ToArray();

            // Salary text goes through NewNormalizer.ParseSalary and the subordinate count through
            // ParseInt. All other fields are copied as text.
            result.WorkExperiences = Values(resume.WorkExperiences, v => v.workExpInfo).Select(w => new Seeking.RawWorkExperience
            {
                Achievement = w.Achievement,
                Company = w.Company,
                CompanyType = w.CompanyType,
                DirectReportTo = w.DirectReportTo,
                Industry = w.Industry,
                JobDescription = w.JobDescription,
                JobTitle = w.JobTitle,
                Location = w.Location,
                StartingDate = w.StartingDate.ParseDate(),
                EndingDate = w.EndingDate.ParseDate(),
                MonthlySalary = NewNormalizer.ParseSalary(w.Salary),
                NumberOfSubordinates = w.Subordinates.ParseInt(),
            }).ToArray();

            // The career objective follows the same both-present rule as the personal information.
            if (resume.CareerObjective != null && resume.CareerObjective.CareerInfo != null)
            {
                var career = resume.CareerObjective.CareerInfo;
                result.CareerObjective = new Seeking.RawCareerObjective
                {
                    Availability = career.Availability,
                    DesiredIndustry = SplitLines(career.Industry),
                    DesiredLocation = SplitLines(career.Location),
                    DesiredPosition = SplitLines(career.Position),
                    DesiredTypeOfEmployment = SplitLines(career.TypeOfEmployment),
                    DesiredSalary = NewNormalizer.ParseSalary(career.DesiredSalary),
                    DesiredSalaryCurrency = career.DesiredSalaryCurrency,
                };
            }

            // AdditionalInformation is always built. Without parsed additional information only
            // SelfAssessment is null, and the lists still come from their own sections.
            // Certification dates are parsed, while training dates are copied as text.
            result.AdditionalInformation = new Seeking.RawAdditionalInformation
            {
                SelfAssessment = resume.AdditionalInformation == null || resume.AdditionalInformation.AddInfo == null ? null : resume.AdditionalInformation.AddInfo.SelfAssessment,
                WorkExperienceDetail = resume.WorkExperienceText,
                Certifications = Values(resume.Certifications, v => v.certificationInfo).Select(c => new Seeking.RawCertification
                {
                    Name = c.Name,
                    ReceivingDate = c.ReceivingDate.ParseDate(),
                    Score = c.Score.ParseInt(),
                }).ToArray(),
                LanguageSkills = Values(resume.LanguageSkill, v => v.LanguageList).Select(l => new Seeking.RawLanguageSkill
                {
                    Language = l.Language,
                    LanguageLevel = l.LanguageLevel,
                    OralLevel = l.OralLevel,
                }).ToArray(),
                ITSkills = Values(resume.ITSkill, v => v.ITInfo).Select(s => new Seeking.RawITSkill
                {
                    Skill = s.Skill,
                    Level = s.Level,
                    Experience = s.Experience.ParseInt(),
                }).ToArray(),
                Trainings = Values(resume.TraingInfo, v => v.trainInfo).Select(t => new Seeking.RawTraining
                {
                    AchievedCertification = t.AchievedCertification,
                    Course = t.Course,
                    StartingDate = t.StartingDate,
                    EndingDate = t.EndingDate,
                    TrainingInstitution = t.TrainingInstitution,
                    TrainingLocation = t.TrainingLocation,
                }).ToArray(),
            };

            // The paragraph texts are copied unchanged. This same object is what
            // AnalyseRawResume2OldStandardResume later sets on the coded resume.
            result.ParagraphText = new Seeking.ParagraphText
            {
                ProjectExperience = resume.ProjectExperienceText,
                LanguageSkill = resume.LanguageSkillText,
                TrainingInfo = resume.TrainingInfoText,
                Skill = resume.SkillText,
                Reward = resume.RewardsText,
                Certification = resume.CertificationText,
            };
            return result;
        }

        /// <summary>
        /// The raw resume coded by ConvertUtil, with the paragraph texts that ConvertUtil leaves out.
        /// </summary>
        public static Seeking.Resume AnalyseRawResume2OldStandardResume(AnalyseRawResume resume)
        {
            // When resume is null, raw is null and is passed to ConvertUtil as it is.
            var raw = AnalyseRawResume2OldRawResume(resume);
            var result = ConvertUtil.RawResumeToResume(raw);
            // The check skips the copy when ConvertUtil returns null.
            if (result != null)
            {
                result.ParagraphText = raw.ParagraphText;
            }
            return result;
        }

        private static Seeking.RawPersonalInformation ToOldPersonalInformation(RawPersonalInformation info)
        {
            int yearsOfWorkExperience;
            // The success result of ParseYearsOfWorkExperience is ignored. Whatever it writes to
            // the out value becomes YearsOfWorkExperience.
            FieldConverter.ParseYearsOfWorkExperience(info.YearsOfWorkExperience, out yearsOfWorkExperience);
            // A converter is built only for a non-null name. When there is no name, or Create
            // returns null, the raw name is kept as Name.
            var nameConverter = info.Name == null ? null : PersonalNameConverter.Create(info.Name);
            return new Seeking.RawPersonalInformation
            {
                Name = nameConverter == null ? info.Name : nameConverter.Name,
                Address = info.Address,
                AlternativePhone = info.AlternativePhone,
                DateOfBirth = info.DateOfBirth.ParseDate(),
                Email = info.Email,
                Gender = info.Gender,
                HuKou = info.HuKou,
                IDNumber = info.IDNumber,
                IDType = info.IDType,
                MaritalStatus = info.MaritalStatus,
                Nationality = info.Nationality,
                Phone = info.Phone,
                Postcode = info.Postcode,
                YearsOfWorkExperience = yearsOfWorkExperience,
            };
        }

        /// <summary>
        /// The non-null parts of a list section, in key order; none when the section is null.
        /// </summary>
        private static IEnumerable<T> Values<TViewModel, T>(Dictionary<int, TViewModel> section, System.Func<TViewModel, T> part)
            where TViewModel : class
            where T : class
        {
            // A null section yields an empty sequence, so a caller's ToArray gives an empty array
            // rather than null.
            if (section == null)
            {
                return Enumerable.Empty<T>();
            }
            // Orders by key, drops null view models, projects the part and then drops null parts.
            // For example, keys 3, 1, 2 with key 2's part null give the parts of 1 and then 3.
            return section.OrderBy(p => p.Key).Where(p => p.Value != null).Select(p => part(p.Value)).Where(v => v != null);
        }

        /// <summary>
        /// The parsers put one entry a line in the career objective's list fields.
        /// </summary>
        private static string[] SplitLines(string text)
        {
            // Empty entries are removed only at the split, which runs before Trim. So "a\n  \nb"
            // gives "a", "", "b", while "a\r\nb\n" gives "a", "b".
            return string.IsNullOrWhiteSpace(text) ? null : text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }
    }
}
