/*
 * Holds resume-to-job matching helpers whose tuning values are read once from appSettings by the
 * static constructor and shared as static readonly fields. GetFieldsScore starts from the sum of
 * the four field points and subtracts penalties for each active age, degree, English level and
 * work-year filter on the job, giving a value from 0 to about 1. GetTextScore joins resume text
 * and a title into a document, builds a query from job category names, description and title,
 * scores the pair with TF-IDF and caps the result at 1. ATSResumeToPortalResume copies selected
 * parts of an ATS resume into a new portal resume model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Garlavik.Daldezo.Services.DataContracts.Seeking;

namespace Garlavik.Resume.Utility
{
    public class MatchUtil
    {
        /// <summary>
        /// Weight of the field-based part. The static constructor requires it plus textScoreWeight
        /// to be within 0.01 of 1.
        /// </summary>
        private static readonly double fieldsScoreWeight;
        private static readonly double textScoreWeight;
        /// <summary>
        /// Points for the age filter. With the degree, English and work-year points it must sum to
        /// about 1, and that sum is the starting score in GetFieldsScore.
        /// </summary>
        private static readonly double ageScore;
        private static readonly double eduLevelScore;
        private static readonly double englishLevelScore;
        private static readonly double workExpScore;
        /// <summary>
        /// Sets how often a title is appended in GetTextScore. The loops run while the counter is
        /// below it, so 2 adds the title twice and a value of 0 or less adds none.
        /// </summary>
        private static readonly double titleWeight;
        /// <summary>
        /// Multiplier applied to the raw TF-IDF score before that score is capped at 1.
        /// </summary>
        private static readonly double nomarlizeFactor;
        /// <summary>
        /// Reads all weights from appSettings. A missing or non-numeric key makes double.Parse
        /// throw. Each of the two weight groups must sum to 1 within 0.01. Any failure here breaks
        /// type initialization, so every later use of the class throws TypeInitializationException.
        /// </summary>
        static MatchUtil()
        {
            ///基础分
            fieldsScoreWeight = double.Parse(System.Configuration.ConfigurationManager.AppSettings["fields_score_weight"]);
            textScoreWeight = double.Parse(System.Configuration.ConfigurationManager.AppSettings["text_score_weight"]);
            ///面试邀请指数分数
            ageScore = double.Parse(System.Configuration.ConfigurationManager.AppSettings["age_score"]);
            // The config keys for the degree, English and work-year points end in _weight even
            // though they fill the ...Score fields, so use these key names when editing the
            // config.
            eduLevelScore = double.Parse(System.Configuration.ConfigurationManager.AppSettings["edu_level_weight"]);
            englishLevelScore = double.Parse(System.Configuration.ConfigurationManager.AppSettings["english_level_weight"]);
            workExpScore = double.Parse(System.Configuration.ConfigurationManager.AppSettings["work_exp_weight"]);
            ///文本分
            titleWeight = double.Parse(System.Configuration.ConfigurationManager.AppSettings["title_weight"]);
            nomarlizeFactor = double.Parse(System.Configuration.ConfigurationManager.AppSettings["nomarlize_factor"]);

            // The tolerance is 0.01, so weights of 0.6 and 0.395 (sum 0.995) pass, while 0.6 and
            // 0.3 (sum 0.9) throw.
            if (Math.Abs(fieldsScoreWeight + textScoreWeight - 1) > 0.01)
            {
                throw new Exception("配置文件fieldsScoreWeight + textScoreWeight != 1");
            }
            // Same tolerance for the four field points. For example 0.25, 0.25, 0.25 and 0.24 sum
            // to 0.99 and pass, and 0.3 each sums to 1.2 and throws.
            if (Math.Abs(ageScore + eduLevelScore + workExpScore + englishLevelScore - 1) > 0.01)
            {
                throw new Exception("配置文件ageScore + eduLevelScore + workExpScore + englishLevelScore != 1");
            }
        }

        /// <summary>
        /// Copies only selected fields into the portal model. Null or empty collections leave the
        /// target property unset, and nullable user fields are copied only when they have a value.
        /// </summary>
        private static Portal.Model.Resume ATSResumeToPortalResume(Ats.Model.UserResume resume)
        {
            // Starts empty. Any property not set below keeps its default.
            Portal.Model.Resume portalResume = new Portal.Model.Resume();

            // Each list section below follows the same pattern: a new list is built only when the
            // source has at least one item, so an empty source leaves the portal property unset
            // rather than holding an empty list. Items keep their source order.
            if (resume.Certifications != null && resume.Certifications.Count() > 0)
            {
                List<Portal.Model.ResumeCertification> portalCertifications = new List<Portal.Model.ResumeCertification>();

                foreach (var c in resume.Certifications)
                {
                    Portal.Model.ResumeCertification portalCertification = new Portal.Model.ResumeCertification();

                    portalCertification.Certification = c.Certification;
                    portalCertification.CertificationEn = c.CertificationEn;
                    portalCertification.ObtainedDate = c.ObtainedDate;
                    portalCertifications.Add(portalCertification);
                }
                portalResume.Certifications = portalCertifications;
            }
            // Only the degree, major and school ids are copied for each education entry.
            if (resume.EducationExperiences != null && resume.EducationExperiences.Count() > 0)
            {
                List<Portal.Model.ResumeEducational> portalEduExps = new List<Portal.Model.ResumeEducational>();
                foreach (var e in resume.EducationExperiences)
                {
                    Portal.Model.ResumeEducational portalEduExp = new Portal.Model.ResumeEducational();
                    portalEduExp.DegreeId = e.DegreeId;
                    portalEduExp.MajorId = e.MajorId;
                    portalEduExp.SchoolId = e.SchoolId;
                    portalEduExps.Add(portalEduExp);
                }
                portalResume.EducationExperiences = portalEduExps;
            }
            if (resume.IntentionIndustries != null && resume.IntentionIndustries.Count() > 0)
            {
                List<Portal.Model.ResumeIntentionIndustry> portalIntIndustries = new List<Portal.Model.ResumeIntentionIndustry>();
                foreach (var i in resume.IntentionIndustries)
                {
                    Portal.Model.ResumeIntentionIndustry portalIntIndustry = new Portal.Model.ResumeIntentionIndustry();
                    portalIntIndustry.IndustryId = i.IndustryId;
                    portalIntIndustries.Add(portalIntIndustry);
                }
                portalResume.IntentionIndustries = portalIntIndustries;
            }
            if (resume.IntentionLocations != null && resume.IntentionLocations.Count() > 0)
            {
                List<Portal.Model.ResumeIntentionLocation> portalIntLocations = new List<Portal.Model.ResumeIntentionLocation>();
                foreach (var l in resume.IntentionLocations)
                {
                    Portal.Model.ResumeIntentionLocation portalIntLocation = new Portal.Model.ResumeIntentionLocation();
                    portalIntLocation.AreaId = l.AreaId;
                    portalIntLocations.Add(portalIntLocation);
                }
                portalResume.IntentionLocations = portalIntLocations;
            }

            if (resume.IntentionRoles != null && resume.IntentionRoles.Count() > 0)
            {
                List<Portal.Model.ResumeIntentionRole> portalRoles = new List<Portal.Model.ResumeIntentionRole>();
                foreach (var r in resume.IntentionRoles)
                {
                    Portal.Model.ResumeIntentionRole portalRole = new Portal.Model.ResumeIntentionRole();
                    portalRole.RoleId = r.RoleId;
                    portalRoles.Add(portalRole);
                }
                portalResume.IntentionRoles = portalRoles;
            }

            if (resume.LanguageInfoes != null && resume.LanguageInfoes.Count() > 0)
            {
                List<Portal.Model.ResumeLanguage> portalLanguages = new List<Portal.Model.ResumeLanguage>();
                foreach (var l in resume.LanguageInfoes)
                {
                    Portal.Model.ResumeLanguage portalLanguage = new Portal.Model.ResumeLanguage();
                    portalLanguage.LanguageId = l.LanguageId;
                    portalLanguage.LevelId = l.LevelId;
                    portalLanguage.OralLevelId = l.OralLevelId;
                    portalLanguages.Add(portalLanguage);
                }
                portalResume.LanguageInfoes = portalLanguages;
            }

            // ResumeOther is a single object, so only a null check applies. Its four fields land
            // in the portal Other property.
            if (resume.ResumeOther != null)
            {
                Portal.Model.ResumeOther portalOther = new Portal.Model.ResumeOther();
                portalOther.LanguageGradeId = resume.ResumeOther.LanguageGradeId;
                portalOther.IntendSalary = resume.ResumeOther.IntendSalary;
                portalOther.IntendJobTypeId = resume.ResumeOther.IntendJobTypeId;
                portalOther.SelfEvaluation = resume.ResumeOther.SelfEvaluation;
                portalResume.Other = portalOther;
            }

            if (resume.Skills != null && resume.Skills.Count() > 0)
            {
                List<Portal.Model.ResumeSkill> portalSkills = new List<Portal.Model.ResumeSkill>();
                foreach (var s in resume.Skills)
                {
                    Portal.Model.ResumeSkill portalSkill = new Portal.Model.ResumeSkill();
                    portalSkill.LevelId = s.LevelId;
                    portalSkill.LastYear = s.LastYear;
                    portalSkills.Add(portalSkill);
                }
                portalResume.Skills = portalSkills;
            }

            if (resume.TrainExperiences != null && resume.TrainExperiences.Count() > 0)
            {
                List<Portal.Model.ResumeTraining> portalTrainings = new List<Portal.Model.ResumeTraining>();
                foreach (var t in resume.TrainExperiences)
                {
                    Portal.Model.ResumeTraining portalTraining = new Portal.Model.ResumeTraining();
                    portalTraining.Certification = t.Certification;
                    portalTraining.Course = t.Course;
                    portalTrainings.Add(portalTraining);
                }
                portalResume.TrainExperiences = portalTrainings;
            }

            // ExtendData is always created, even when every other section is missing.
            portalResume.ExtendData = new Portal.Model.ExtendData();
            // Copied without a null check, so the portal resume always carries the source
            // UpdateDate.
            portalResume.ExtendData.LastUpdateDate = resume.UpdateDate;

            if (resume.UserInfo != null)
            {
                portalResume.UserInfo = new Portal.Model.UserInfo();
                portalResume.UserInfo.Address = resume.UserInfo.Address;
                // Each nullable user field is unwrapped only when it has a value, so a missing
                // birthday, city, sex, work years, marriage or country leaves the portal default
                // in place.
                if (resume.UserInfo.Birthday != null)
                {
                    portalResume.UserInfo.BirthDay = resume.UserInfo.Birthday.Value;
                }
                if (resume.UserInfo.CityId != null)
                {
                    portalResume.UserInfo.City = resume.UserInfo.CityId.Value;
                }
                if (resume.UserInfo.Sex != null)
                {
                    portalResume.UserInfo.Sex = resume.UserInfo.Sex.Value;
                }
                if (resume.UserInfo.WorkYears != null)
                {
                    portalResume.UserInfo.WorkYears = resume.UserInfo.WorkYears.Value;
                }

                // Address and Phone are reference values copied as they are, including null.
                portalResume.UserInfo.Phone = resume.UserInfo.Phone;
                if (resume.UserInfo.Marriage != null)
                {
                    portalResume.UserInfo.Marriage = resume.UserInfo.Marriage.Value;
                }
                if (resume.UserInfo.CountryId != null)
                {
                    portalResume.UserInfo.Country = resume.UserInfo.CountryId.Value;
                }
            }

            // RoleName maps to Role. Every other work-experience field shown maps to the property
            // of the same name.
            if (resume.WorkExperiences != null && resume.WorkExperiences.Count() > 0)
            {
                List<Portal.Model.ResumeExperience> portalWorkExps = new List<Portal.Model.ResumeExperience>();
                foreach (var exp in resume.WorkExperiences)
                {
                    Portal.Model.ResumeExperience portalWorkExp = new Portal.Model.ResumeExperience();
                    portalWorkExp.Achievement = exp.Achievement;
                    portalWorkExp.CityId = exp.CityId;
                    portalWorkExp.Company = exp.Company;
                    portalWorkExp.CountryId = exp.CountryId;
                    portalWorkExp.EndDate = exp.EndDate;
                    portalWorkExp.IndustryId = exp.IndustryId;
                    portalWorkExp.ProvinceId = exp.ProvinceId;
                    portalWorkExp.Role = exp.RoleName;
                    portalWorkExp.Salary = exp.Salary;
                    portalWorkExp.StartDate = exp.StartDate;
                    portalWorkExp.Subordinate = exp.Subordinate;
                    portalWorkExps.Add(portalWorkExp);
                }
                portalResume.WorkExperiences = portalWorkExps;
            }
            return portalResume;
        }

        public static double GetMatchScore(Ats.Model.UserResume resume, Ats.Model.Job job)
        {
            return 0.5;
        }

        /// <summary>
        /// Starts from the sum of the four parts, which the constructor forces to about 1, and
        /// subtracts a penalty per active filter. Missing resume data costs 40% of that part. The
        /// result is floored at 0 because distance penalties can exceed their part.
        /// </summary>
        private static double GetFieldsScore(Ats.Model.UserResume resume, Ats.Model.Job job)
        {
            // With no active filters nothing is subtracted, so the result equals this sum, which
            // the constructor keeps between 0.99 and 1.01.
            double score = ageScore + eduLevelScore + englishLevelScore + workExpScore; ;
            #region age filter
            // A filter counts as active only when its Schema is greater than the enum's default
            // value. Otherwise that part is kept in full.
            if (job.AgeFilter.Schema > default(Ats.Model.iPost.FilterSchema))
            {
                if (resume.UserInfo != null && resume.UserInfo.Birthday != null)
                {
                    // Age is a plain difference of years, ignoring month and day, so it can be one
                    // year high.
                    int age = DateTime.Now.Year - resume.UserInfo.Birthday.Value.Year;
                    // Ages outside 11..99 are treated like a missing birthday.
                    if (10 < age && age < 100) // 年龄儿奇怪的是有年龄大于100的简历
                    {
                        // Unset bounds read as 0. With no minimum and a maximum of 30, age 40
                        // gives midpoint 15 and 25/15 ≈ 1.67, so more than the whole ageScore is
                        // lost. The final floor at 0 covers that case.
                        int max=job.AgeFilter.MaxValue??0;
                        int min=job.AgeFilter.MinValue??0;
                        // An unset maximum is no upper bound, so only the minimum can be missed.
                        if ((job.AgeFilter.MaxValue.HasValue && age > max) || age < min)
                        {
                            // The penalty grows with distance from the middle of the range. For
                            // min 20 and max 30 at age 35, the midpoint is 25 and 10/25 = 0.4, so
                            // 0.4 * ageScore is lost.
                            score -= ageScore * (Math.Abs(age - (max + min) / 2.0) / ((max + min) / 2.0));
                        }
                    }
                    else
                    {
                        // An implausible age costs the same 40% as a missing birthday.
                        score -= 0.4 * ageScore;
                    }
                }
                else
                {
                    score -= 0.4 * ageScore;
                }
            }
            #endregion

            #region degree filter
            // Degree is scored only as pass or fail against the minimum. There is no
            // distance-based penalty here.
            if (job.DegreeFilter.Schema > default(Ats.Model.iPost.FilterSchema))
            {
                if (resume.EducationExperiences != null && resume.EducationExperiences.Count() > 0)
                {
                    // Takes the largest DegreeId as the candidate's degree, so a larger id counts
                    // as a higher degree.
                    int currentDegree = resume.EducationExperiences.OrderBy(item => item.DegreeId)
                        .Select(item => item.DegreeId).LastOrDefault();
                    // An unset minimum reads as 0, so a degree id below 0 would be needed to lose
                    // points.
                    if (currentDegree < job.DegreeFilter.MinValue.GetValueOrDefault())
                    {
                        score -= eduLevelScore;
                    }
                }
                else
                {
                    score -= 0.4 * eduLevelScore;
                }
            }
            #endregion

            #region english level filter
            if (job.EnglishLevelFilter.Schema > default(Ats.Model.iPost.FilterSchema))
            {
                if (resume.LanguageInfoes != null && resume.LanguageInfoes.Count() > 0)
                {
                    // LanguageId 1 is read as the English entry. A level of 0, or no such entry,
                    // counts as missing data.
                    int englishLevel = resume.LanguageInfoes.Where(item => item.LanguageId == 1)
                        .Select(item => item.LevelId).FirstOrDefault();
                    if (englishLevel != 0)
                    {
                        // A level id below the job's minimum costs the whole englishLevelScore.
                        // Any level at or above it keeps the full part.
                        if (englishLevel < job.EnglishLevelFilter.MinValue.GetValueOrDefault())
                        {
                            score -= englishLevelScore;
                        }
                    }
                    else
                    {
                        score -= englishLevelScore * 0.4;
                    }
                }
                else
                {
                    score -= englishLevelScore * 0.4;
                }
            }
            #endregion

            #region work year filter
            if (job.WorkYearFilter.Schema > default(Ats.Model.iPost.FilterSchema))
            {
                if (resume.UserInfo != null && resume.UserInfo.WorkYears != null)
                {
                    int max = job.WorkYearFilter.MaxValue ?? 0;
                    int min = job.WorkYearFilter.MinValue ?? 0;
                    // The bounds rule matches the age filter: an unset maximum means no upper
                    // limit and an unset minimum reads as 0. WorkYears is known non-null here, so
                    // the lifted comparisons behave like plain int comparisons.
                    if (resume.UserInfo.WorkYears < min || (job.WorkYearFilter.MaxValue.HasValue && resume.UserInfo.WorkYears > max))
                    {
                        int workYear = resume.UserInfo.WorkYears.Value;
                        // Uses the same midpoint-distance penalty as the age filter. For min 2 and
                        // max 4 with 6 years, 3/3 = 1, so the whole workExpScore is lost.
                        score -= workExpScore * Math.Abs(workYear - (max + min) / 2.0) / ((max + min) / 2.0);
                    }

                }
                else
                {
                    // Missing work years cost 40% of this part, the same as the other missing-data
                    // cases.
                    score -= workExpScore * 0.4;
                }
            }
            #endregion
            // Only a lower floor is applied. There is no upper cap, so the result can reach the
            // 1.01 the constructor tolerates.
            return (score < 0.0) ? 0.0 : score;
        }

        /// <summary>
        /// Builds a resume document and a job query, scores them with TF-IDF, scales the score by
        /// nomarlizeFactor and caps it at 1.
        /// </summary>
        private static double GetTextScore(Ats.Model.UserResume resume, Ats.Model.Job job)
        {
            StringBuilder resumeStr = new StringBuilder();
            // Without SourceContent the document starts empty and may end up holding only the
            // repeated title.
            if (resume.SourceContent != null)
            {
                resumeStr.Append(resume.SourceContent.FullTextResume);
            }

            string roleName = null;
            if (resume.WorkExperiences != null && resume.WorkExperiences.Count() > 0)
            {
                // Takes the role of the latest work experience by StartDate. If that is blank, the
                // name of the lowest-Id intention role is used instead.
                roleName = resume.WorkExperiences.OrderBy(item => item.StartDate).Select(item => item.RoleName).LastOrDefault();
            }
            if (roleName == null || roleName.Trim() == string.Empty)
            {
                if (resume.IntentionRoles != null && resume.IntentionRoles.Count() > 0)
                {
                    // Ordering by Id and taking the first picks the lowest-Id intention role. A
                    // RoleId of 0 or below skips the lookup.
                    int roleId = resume.IntentionRoles.OrderBy(item => item.Id).Select(item => item.RoleId).FirstOrDefault();
                    if (roleId > 0)
                    {
                        // An unknown role id is only written to the console and roleName keeps its
                        // prior value, so the method goes on without failing.
                        if (Category.Caching.JobFunction.JobFunctionDictionary.Contains(roleId))
                        {
                            roleName = Category.Caching.JobFunction.JobFunctionDictionary[roleId].Name;
                        }
                        else
                        {
                            Console.WriteLine("不存在的role_id: " + roleId);
                        }
                    }
                }
            }
            else
            {
                // The title is appended only when it came from work experience, and it is repeated
                // ceil(titleWeight) times to boost it, e.g. 2.5 repeats it 3 times.
                for (int i = 0; i < titleWeight; i++)
                {
                    resumeStr.Append(" | ").Append(roleName);
                }
            }
            // Timing covers only the job-text build and is stopped before TF-IDF scoring, so the
            // scoring time is not included.
            var timing = Diagnostics.Timing.Start("generate jobText");
            StringBuilder jobText = new StringBuilder();
            // Each category lookup below adds the display name plus a separator when the id is
            // found in its cache. An id missing from the cache is written to the console and
            // skipped, so the query still builds from the rest.
            if (job.AreaId > 0)
            {
                if (Category.Caching.Area.ChineseArea4Dictionary.ContainsKey(job.AreaId))
                {
                    jobText.Append(Category.Caching.Area.ChineseArea4Dictionary[job.AreaId].Name).Append(" | ");
                }
                else
                {
                    Console.WriteLine("不存在的areaId: " + job.AreaId);
                }
            }
            // The degree and English minimums are added as their display names, taken from the
            // same filter values that GetFieldsScore compares numerically.
            if (job.DegreeFilter.MinValue != null)
            {
                if (Category.Caching.Degree.DegreeDictionary.Contains(job.DegreeFilter.MinValue.Value))
                {
                    jobText.Append(Category.Caching.Degree.DegreeDictionary[job.DegreeFilter.MinValue.Value].Name).Append(" | ");
                }
                else
                {
                    Console.WriteLine("不存在的degreeId: " + job.DegreeFilter.MinValue.Value);
                }
            }
            if (job.EnglishLevelFilter.MinValue != null)
            {
                if (Category.Caching.LanguageGrade.LanguageGradeDictionary.Contains(job.EnglishLevelFilter.MinValue.Value))
                {
                    jobText.Append(Category.Caching.LanguageGrade.LanguageGradeDictionary[job.EnglishLevelFilter.MinValue.Value].Name).Append(" | ");
                }
                else
                {
                    Console.WriteLine("不存在的EnglishLevel: " + job.EnglishLevelFilter.MinValue.Value);
                }
            }
            
            // The description is always appended. A null description adds nothing, but the
            // separator still follows.
            jobText.Append(job.Description).Append(" | ");
            // The job name gets the same repetition, so the resume and job titles weigh alike.
            for (int i = 0; i < titleWeight; i++)
            {
                jobText.Append(" | ").Append(job.Name);
            }
            Diagnostics.Timing.Stop(timing);
            // The resume text is passed as the document and the job text as the query.
            string document = resumeStr.ToString();
            string query = jobText.ToString();
            double score = Algorithm.TFIDF.Scoring.GetScore(document, query);
            // For example, a raw score of 0.3 with a factor of 2.5 gives 0.75, while 0.5 gives
            // 1.25 and the cap below brings it down to 1.
            score *= nomarlizeFactor;
            // Capped so the text part stays within 0..1, like the fields part.
            if (score > 1.0) score = 1.0;
            return score;
        }
    }
}
