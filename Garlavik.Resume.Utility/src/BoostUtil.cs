/*
 * Computes a ranking boost for resumes by turning resume content into seven component scores and
 * combining them with weights loaded from the database. The static constructor reads configuration
 * and loads two weight tables before any method can run. Callers pass either a service Resume or a
 * RawResume, which is converted to a Portal resume first, or a Portal resume directly. The hasName
 * flag picks the table: resumeRankConfiguration when true, resumeRankConfigurationOld when false.
 * The completion score also uses this flag to decide whether contact fields count. When a log name
 * is given, the boost, the completion score and the per-field presence flags are reported through
 * Timing.
 */
namespace Garlavik.Resume.Utility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Reflection;
    using Garlavik.Diagnostics;
    using Garlavik.Daldezo.Database.Linq;
    using Garlavik.Daldezo.Services.DataContracts.Seeking;
    using Portal = Garlavik.Portal.Model;

    /// <summary>
    /// Every member is static, and the static constructor fills all shared state. If that
    /// constructor throws, any later use of the class fails with a TypeInitializationException.
    /// </summary>
    public static class BoostUtil
    {
        /// <summary>
        /// This table holds weights as section to key to value, for example
        /// ["weight"]["completion"]. CaculateBoost reads the "weight" section, GetCompletionBoost
        /// reads "completion", and the component methods read "boost". A missing key raises
        /// KeyNotFoundException at the point of lookup.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, double>> resumeRankConfiguration =
            null;

        /// <summary>
        /// This table has the same shape as resumeRankConfiguration but is loaded from the old
        /// config table. It is chosen when hasName is false.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, double>> resumeRankConfigurationOld =
            null;

        /// <summary>
        /// The connection string is read once in the static constructor.
        /// CreateResumeSearchConnection applies it to every connection it builds.
        /// </summary>
        private static readonly string resumeSearchConnectionString =
            null;

        /// <summary>
        /// This value is passed to ResumeUtil.GetUniversityRank as its second argument. It stays 1
        /// unless the app setting parses as an int.
        /// </summary>
        private static readonly int universityDomesticRankId =
            1;

        /// <summary>
        /// When true, CaculateBoost also logs a 1 or 0 for every extracted resume field.
        /// </summary>
        private static readonly bool printFieldDetail =
            false;

        /// <summary>
        /// The order of steps matters. The connection string must be set before
        /// CreateResumeSearchConnection runs, because that method copies it onto each connection.
        /// </summary>
        static BoostUtil()
        {
            try
            {
                resumeSearchConnectionString =
                    ConfigurationManager.ConnectionStrings["Garlavik.Resume.ResumeSearch"].ConnectionString;
            }
            catch (Exception)
            {
                // A missing connection-string entry is reported as a configuration error. Because
                // this happens inside the static constructor, the error aborts type
                // initialization.
                throw new ConfigurationErrorsException("数据库连接字符串Garlavik.Resume.ResumeSearch配置有问题");
            }

            try
            {
                // A missing setting makes int.Parse receive null, and bad text makes it fail to
                // parse. In both cases the exception is swallowed and the default of 1 stays.
                universityDomesticRankId =
                    int.Parse(ConfigurationManager.AppSettings["university_domestic_rank_id"]);
            }
            catch (Exception)
            {
            }

            try
            {
                var printFieldDetailSetting =
                    (ConfigurationManager.AppSettings["printFieldDetail"]);
                // The comparison is exact and case-sensitive. Only "1" and "true" turn detail
                // logging on, so "True" leaves it off.
                if (printFieldDetailSetting == "1" || printFieldDetailSetting == "true")
                {
                    printFieldDetail = true;
                }
            }
            catch (Exception)
            {
            }

            // Each row's name is a dotted pair. For example, the row "boost.salary_average" with
            // value 8000 becomes resumeRankConfiguration["boost"]["salary_average"] = 8000.
            using (var dataContext =
                    new ResumeSearchDataContext(CreateResumeSearchConnection()))
            {
                resumeRankConfiguration =
                    new Dictionary<string, Dictionary<string, double>>();
                var query =
                    from r in dataContext.t_resume_rank_config
                    select r;
                // Rows are applied in query order. When two rows share the same name, the later
                // row's value overwrites the earlier one.
                foreach (var resumeRankConfig in query)
                {
                    // RemoveEmptyEntries drops empty pieces, so "weight..completion" still gives
                    // two items. Any parts after the second are ignored. A name without two
                    // non-empty parts has no items[1], and the constructor then throws.
                    var items =
                        resumeRankConfig.name.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // The first row of a new section raises KeyNotFoundException on the outer
                    // lookup. The catch creates that section's inner dictionary and then stores
                    // the value.
                    try
                    {
                        resumeRankConfiguration[items[0]][items[1]] = resumeRankConfig.value;
                    }
                    catch (KeyNotFoundException)
                    {
                        resumeRankConfiguration[items[0]] =
                            new Dictionary<string, double>();
                        resumeRankConfiguration[items[0]][items[1]] = resumeRankConfig.value;
                    }
                }
            }

            // The old table is loaded on its own connection with the same parsing rules. The same
            // section and key names must exist there, because callers with hasName false look them
            // up.
            using (var dataContext =
                    new ResumeSearchDataContext(CreateResumeSearchConnection()))
            {
                resumeRankConfigurationOld =
                    new Dictionary<string, Dictionary<string, double>>();
                var query =
                    from r in dataContext.t_resume_rank_config_old
                    select r;
                foreach (var resumeRankConfig in query)
                {
                    var items =
                        resumeRankConfig.name.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    try
                    {
                        resumeRankConfigurationOld[items[0]][items[1]] =
                            resumeRankConfig.value;
                    }
                    catch (KeyNotFoundException)
                    {
                        resumeRankConfigurationOld[items[0]] =
                            new Dictionary<string, double>();
                        resumeRankConfigurationOld[items[0]][items[1]] =
                            resumeRankConfig.value;
                    }
                }
            }
        }

        /// <summary>
        /// A connection of the provider that the connection string's providerName names (SQL Server when
        /// empty), so that the context reads the weights from SQLite as well.
        /// </summary>
        private static IDbConnection CreateResumeSearchConnection()
        {
            // The same connection-string entry is read again, here only for its providerName
            // attribute.
            var providerName = ConfigurationManager.ConnectionStrings["Garlavik.Resume.ResumeSearch"].ProviderName;
            // A null or empty provider name falls back to System.Data.SqlClient. Any other name
            // must be registered with DbProviderFactories, or GetFactory throws.
            var connection = DbProviderFactories.GetFactory(
                string.IsNullOrEmpty(providerName) ? "System.Data.SqlClient" : providerName).CreateConnection();
            connection.ConnectionString = resumeSearchConnectionString;
            return connection;
        }

        /// <summary>
        /// The resume is converted to the Portal model first, and then scored by the full
        /// CaculateBoost.
        /// </summary>
        public static double CaculateBoostForStandard(
            string logName, Resume resume, bool hasName)
        {
            var portalResume =
                ConvertUtil.ResumeToPortalResume(resume);
            return CaculateBoost(
                logName, portalResume, hasName);
        }

        public static double CaculateBoostForStandardRaw(
            string logName, RawResume rawResume, bool hasName)
        {
            var portalResume = ConvertUtil.RawResumeToPortalResume(rawResume);
            return CaculateBoost(
                logName, portalResume, hasName);
        }

        /// <summary>
        /// This overload always scores with hasName true, so it uses the current table and counts
        /// contact fields.
        /// </summary>
        public static double CaculateBoost(
            string logName, Portal::Resume portalResume)
        {
            return CaculateBoost(
                logName, portalResume, true);
        }

        /// <summary>
        /// The result is a weighted sum of seven component scores. Each component is a tanh value
        /// or a table value, and completion is capped at 1.0. The weights come from the "weight"
        /// section of the chosen table, so the result has no fixed upper bound.
        /// </summary>
        public static double CaculateBoost(
            string logName, Portal::Resume portalResume, bool hasName)
        {
            // A null resume throws here. By contrast, GetCompletionBoost returns 0 for null.
            if (portalResume == null)
            {
                throw new Exception("resume==null,无法计算boost值");
            }

            Dictionary<string, Dictionary<string, double>> rankConfiguration =
                null;
            if (hasName)
            {
                rankConfiguration =
                    resumeRankConfiguration;
            }
            else
            {
                rankConfiguration =
                    resumeRankConfigurationOld;
            }

            // GetCompletionBoost looks up its table again from the same hasName. This keeps it
            // consistent with rankConfiguration.
            double completionBoost =
                GetCompletionBoost(portalResume, hasName);
            double expectedSalaryBoost =
                GetExpectedSalaryBoost(
                    portalResume.Other, rankConfiguration);
            double currentSalaryBoost = 0;
            if (portalResume.WorkExperiences != null)
            {
                // Only the experience with the latest StartDate is scored. An empty list gives
                // null from FirstOrDefault, which the salary method treats like a missing salary.
                currentSalaryBoost =
                    GetCurrentSalaryBoost(
                        portalResume.WorkExperiences.OrderByDescending(r => r.StartDate).
                                     FirstOrDefault(),
                        rankConfiguration);
            }
            else
            {
                currentSalaryBoost =
                    GetCurrentSalaryBoost(
                        null,
                        rankConfiguration);
            }

            double workYearsBoost =
                GetWorkYearsBoost(
                    portalResume.UserInfo, rankConfiguration);
            double qualificationBoost = 0;
            double universityRankBoost = 0;
            // Qualification and university rank both use the education entry with the latest
            // StartDate. A null list, or an empty one, falls back to the defaults for a missing
            // entry.
            if (portalResume.EducationExperiences != null)
            {
                qualificationBoost =
                    GetQualificationBoost(
                        portalResume.EducationExperiences.OrderByDescending(r => r.StartDate).
                                     FirstOrDefault(),
                        rankConfiguration);
                universityRankBoost =
                    GetUniversityRankBoost(
                        portalResume.EducationExperiences.OrderByDescending(r => r.StartDate).FirstOrDefault(),
                        rankConfiguration);
            }
            else
            {
                qualificationBoost =
                    GetQualificationBoost(
                        null,
                        rankConfiguration);
                universityRankBoost =
                    GetUniversityRankBoost(
                        null,
                        rankConfiguration);
            }

            double englishLevelBoost = 0;
            if (portalResume.LanguageInfoes != null)
            {
                // The first language entry is taken whatever its LanguageId. GetCompletionBoost,
                // in contrast, looks only at LanguageId 1.
                englishLevelBoost =
                    GetEnglishLevelBoost(
                        portalResume.LanguageInfoes.
                                     Select(r => r).
                                     FirstOrDefault(), rankConfiguration);
            }
            else
            {
                englishLevelBoost =
                    GetEnglishLevelBoost(
                        null, rankConfiguration);
            }

            var rankWeight = rankConfiguration["weight"];
            // Suppose every weight is 1 and the components are 0.8, 0.32, 0.32, 0.32, 0.5, 0.2 and
            // 0.1. The boost is then 2.56.
            var boost = completionBoost * rankWeight["completion"] +
                        expectedSalaryBoost * rankWeight["boost_expected_salary"] +
                        currentSalaryBoost * rankWeight["boost_current_salary"] +
                        workYearsBoost * rankWeight["boost_work_years"] +
                        qualificationBoost * rankWeight["boost_qualification"] +
                        universityRankBoost * rankWeight["boost_university"] +
                        englishLevelBoost * rankWeight["boost_english_level"];

            // Logging only happens for a non-empty log name. Values are scaled by 1000 and
            // truncated to int, so a boost of 0.6234 is logged as 623.
            if (!string.IsNullOrEmpty(logName))
            {
                var color = string.Format("{0}:boost", logName);
                Timing.SetValue(Timing.Start(color), (int)(boost * 1000));

                // This collects the resume's fields without their values. Entries with a non-null
                // value, meaning present and non-empty, are counted as extracted fields.
                var resumeFields =
                    GetResumeFields(portalResume);
                color = string.Format("{0}:提取到字段(个)", logName);
                Timing.SetValue(
                    Timing.Start(color),
                    resumeFields.Where(r => r.Value != null).Count());

                color = string.Format("{0}:完整度", logName);
                Timing.SetValue(Timing.Start(color), (int)(completionBoost * 1000));
                // Each field name gets its own timing entry: 1 when the field has content, and 0
                // when it is empty.
                if (printFieldDetail)
                {
                    foreach (var rf in resumeFields)
                    {
                        if (rf.Value != null)
                        {
                            Timing.SetValue(
                                Timing.Start(logName + ":" + rf.Key), 1);
                        }
                        else
                        {
                            Timing.SetValue(
                                Timing.Start(logName + ":" + rf.Key), 0);
                        }
                    }
                }
            }

            return boost;
        }

        /// <summary>
        /// This converts the service resume and returns only the completion part, without weights
        /// or logging.
        /// </summary>
        public static double GetCompletionBoostForStandard(
            Resume resume, bool hasName)
        {
            var portalResume =
                ConvertUtil.ResumeToPortalResume(resume);
            return GetCompletionBoost(portalResume, hasName);
        }

        public static double GetCompletionBoostForStandardRaw(
            RawResume rawResume, bool hasName)
        {
            var portalResume =
                ConvertUtil.RawResumeToPortalResume(rawResume);
            return GetCompletionBoost(portalResume, hasName);
        }

        /// <summary>
        /// This overload scores with hasName true.
        /// </summary>
        public static double GetCompletionBoost(Portal::Resume portalResume)
        {
            return GetCompletionBoost(portalResume, true);
        }

        /// <summary>
        /// The completion score adds configured amounts for each piece of resume content that is
        /// present. Skills and the full-text length add computed amounts. The sum is then divided
        /// by 1.5 when hasName is true and capped at 1.0.
        /// </summary>
        public static double GetCompletionBoost(
            Portal::Resume portalResume, bool hasName)
        {
            // Null input scores 0 instead of throwing.
            if (portalResume == null)
            {
                return 0;
            }

            Dictionary<string, Dictionary<string, double>> rankConfiguration =
                null;
            if (hasName)
            {
                rankConfiguration =
                    resumeRankConfiguration;
            }
            else
            {
                rankConfiguration =
                    resumeRankConfigurationOld;
            }

            var completionRankConfig =
                rankConfiguration["completion"];
            var completionBoost =
                0d;

            if (portalResume.UserInfo != null)
            {
                var userInfo = portalResume.UserInfo;
                if (hasName)
                {
                    // A Chinese name needs at least 2 characters and an English name at least 3.
                    // Either one earns the name points.
                    if ((userInfo.UserName != null && userInfo.UserName.Length > 1) ||
                        (userInfo.UserNameEn != null && userInfo.UserNameEn.Length > 2))
                    {
                        completionBoost +=
                            completionRankConfig["name"];
                    }

                    // A phone number must be longer than 5 characters to count. The same rule
                    // applies to the alternative phone.
                    if (userInfo.Phone != null && userInfo.Phone.Length > 5)
                    {
                        completionBoost +=
                            completionRankConfig["phone"];
                    }

                    if (userInfo.AlternativePhone != null && userInfo.AlternativePhone.Length > 5)
                    {
                        completionBoost +=
                            completionRankConfig["alternative_phone"];
                    }
                }

                // Sex, birthday, work years and city count whatever hasName is. Name, phone and
                // email count only when hasName is true.
                if (userInfo.Sex > 0)
                {
                    completionBoost +=
                        completionRankConfig["gender"];
                }

                if (userInfo.BirthDay != DateTime.MinValue)
                {
                    var totalDays =
                        (DateTime.Now - userInfo.BirthDay).TotalDays;
                    // The age is measured in days and must lie strictly between 18×365 and 70×365.
                    // A birthday 20 years ago counts, while one 17 years ago does not.
                    if (18 * 365 < totalDays && totalDays < 70 * 365)
                    {
                        completionBoost +=
                            completionRankConfig["birthday"];
                    }
                }

                if (userInfo.WorkYears > 0)
                {
                    completionBoost +=
                        completionRankConfig["work_years"];
                }

                if (userInfo.City > 0)
                {
                    completionBoost +=
                        completionRankConfig["city"];
                }
            }

            if (portalResume.ExtendData != null)
            {
                var extendData = portalResume.ExtendData;
                // The email must be longer than 3 characters and counts only when hasName is true.
                if (hasName && extendData.Email != null &&
                    extendData.Email.Length > 3)
                {
                    completionBoost +=
                        completionRankConfig["email"];
                }

                if (extendData.CurrentIndustryId > 0)
                {
                    completionBoost +=
                        completionRankConfig["current_industry"];
                }
            }

            // Title, salary and employer points are based on the most recent experience by
            // StartDate.
            if (portalResume.WorkExperiences != null &&
                portalResume.WorkExperiences.Count() > 0)
            {
                var workExperiences =
                    portalResume.WorkExperiences;
                var lastWorkExp =
                    workExperiences.OrderByDescending(r => r.StartDate).First();
                if ((lastWorkExp.Role != null && lastWorkExp.Role.Length > 1) ||
                    (lastWorkExp.RoleEn != null && lastWorkExp.RoleEn.Length > 1))
                {
                    completionBoost += completionRankConfig["current_title"];
                }

                if (lastWorkExp.Salary != null && lastWorkExp.Salary > 0)
                {
                    completionBoost +=
                        completionRankConfig["current_salary"];
                }

                if (lastWorkExp.Company != null && lastWorkExp.Company.Length > 1 ||
                    lastWorkExp.CompanyEn != null && lastWorkExp.CompanyEn.Length > 1)
                {
                    completionBoost +=
                        completionRankConfig["recent_employer"];
                }

                // Previous employers earn points once, when any older experience has a company
                // name longer than 1 character in either language.
                var rawPreviousWorkExps =
                    workExperiences.OrderByDescending(r => r.StartDate).Skip(1);
                var hasWorkExp2 = false;
                foreach (var rpwe in rawPreviousWorkExps)
                {
                    if (rpwe.Company != null && rpwe.Company.Length > 1 ||
                        rpwe.CompanyEn != null && rpwe.CompanyEn.Length > 1)
                    {
                        hasWorkExp2 = true;
                        break;
                    }
                }

                if (hasWorkExp2)
                {
                    completionBoost +=
                        completionRankConfig["previous_employers"];
                }

                // At most two older experiences can earn work_exp points: the second and third
                // most recent by StartDate.
                var previousWorkExps =
                    workExperiences.OrderByDescending(r => r.StartDate).Skip(1).Take(2);
                foreach (
                    var pwe in
                    previousWorkExps)
                {
                    // Because && binds tighter than ||, an older experience earns work_exp in
                    // three cases. One is a Chinese company name longer than 1 character. Another
                    // is an English company name with both dates set and a Role. The third is a
                    // RoleEn longer than 1 character together with any responsibility or
                    // achievement text longer than 20 characters. Otherwise the entry is skipped.
                    if ((pwe.Company == null || pwe.Company.Length <= 1)
                        &&
                        !(
                            pwe.CompanyEn != null && pwe.CompanyEn.Length > 1
                            && pwe.StartDate != DateTime.MinValue
                            && pwe.StartDate != default(DateTime)
                            && pwe.EndDate != DateTime.MinValue
                            && pwe.EndDate != default(DateTime)
                            && pwe.Role != null && pwe.Role.Length > 1
                        )
                        &&
                        (
                            pwe.RoleEn == null || pwe.RoleEn.Length <= 1 ||
                            (pwe.Responsibility == null || pwe.Responsibility.Length <= 20) &&
                            (pwe.Achievement == null || pwe.Achievement.Length <= 20) &&
                            (pwe.ResponsibilityEn == null || pwe.ResponsibilityEn.Length <= 20) &&
                            (pwe.AchievementEn == null || pwe.AchievementEn.Length <= 20)
                        )
                        )
                    {
                        continue;
                    }

                    completionBoost += completionRankConfig["work_exp"];
                }
            }

            // Each intention list earns its points once when it has any entries, whatever their
            // content.
            if (portalResume.IntentionLocations != null &&
                portalResume.IntentionLocations.Count() > 0)
            {
                completionBoost += completionRankConfig["expected_location"];
            }

            if (portalResume.IntentionRoles != null &&
                portalResume.IntentionRoles.Count() > 0)
            {
                completionBoost += completionRankConfig["expected_role"];
            }

            if (portalResume.IntentionIndustries != null &&
                portalResume.IntentionIndustries.Count() > 0)
            {
                completionBoost += completionRankConfig["expected_industry"];
            }

            if (portalResume.Other != null)
            {
                var other = portalResume.Other;
                if (other.IntendSalary != null && other.IntendSalary > 0)
                {
                    completionBoost +=
                        completionRankConfig["expected_salary"];
                }

                if (
                    other.SelfEvaluation != null && other.SelfEvaluation.Length > 30 ||
                    other.SelfEvaluationEn != null && other.SelfEvaluationEn.Length > 30
                    )
                {
                    completionBoost +=
                        completionRankConfig["self_evaluation"];
                }

                // The experience detail, employer list and title list count only when hasName is
                // true.
                if (hasName)
                {
                    if (other.ExperienceDetail != null)
                    {
                        // Text over 200 characters earns both halves, and text of 61 to 200
                        // characters earns one half. For example, 150 characters adds
                        // other_experience_detail / 2.
                        if (other.ExperienceDetail.Length > 200)
                        {
                            completionBoost += completionRankConfig["other_experience_detail"] / 2;
                        }

                        if (other.ExperienceDetail.Length > 60)
                        {
                            completionBoost += completionRankConfig["other_experience_detail"] / 2;
                        }
                    }
                    else if (other.ExperienceDetailEn != null)
                    {
                        // The English detail is used only when the Chinese detail is null. An
                        // empty Chinese string still blocks it and earns nothing.
                        if (other.ExperienceDetailEn.Length > 200)
                        {
                            completionBoost += completionRankConfig["other_experience_detail"] / 2;
                        }

                        if (other.ExperienceDetailEn.Length > 60)
                        {
                            completionBoost += completionRankConfig["other_experience_detail"] / 2;
                        }
                    }

                    if (other.EmployerList != null && other.EmployerList.Length > 1 ||
                        other.EmployerListEn != null && other.EmployerListEn.Length > 1)
                    {
                        completionBoost +=
                            completionRankConfig["company_list"];
                    }

                    if (other.TitleList != null && other.TitleList.Length > 1 ||
                        other.TitleListEn != null && other.TitleListEn.Length > 1)
                    {
                        completionBoost +=
                            completionRankConfig["title_list"];
                    }
                }
            }

            if (portalResume.EducationExperiences != null &&
                portalResume.EducationExperiences.Count() > 0)
            {
                var educationExperiences =
                    portalResume.EducationExperiences;
                // Qualification, university and major points are based on the education entry with
                // the latest StartDate.
                var lastEdu =
                    educationExperiences.OrderByDescending(r => r.StartDate).First();
                if (lastEdu.DegreeId > 0)
                {
                    completionBoost += completionRankConfig["qualification"];
                }

                if (lastEdu.SchoolId > 0 ||
                    (lastEdu.School != null && lastEdu.School.Length > 1) ||
                    (lastEdu.SchoolEn != null && lastEdu.SchoolEn.Length > 1))
                {
                    completionBoost += completionRankConfig["university"];
                }

                if (lastEdu.MajorId > 0 ||
                    (lastEdu.Major != null && lastEdu.Major.Length > 1) ||
                    (lastEdu.MajorEn != null && lastEdu.MajorEn.Length > 1))
                {
                    completionBoost += completionRankConfig["major"];
                }

                if (educationExperiences.Count() > 1)
                {
                    // ElementAt(1) is the second entry in stored order, not the second most
                    // recent. It earns second_edu only when it has a degree and a school.
                    var edu2 = educationExperiences.ElementAt(1);
                    if (edu2.DegreeId > 0)
                    {
                        if (edu2.SchoolId > 0 ||
                            (edu2.School != null && edu2.School.Length > 1) ||
                            (edu2.SchoolEn != null && edu2.SchoolEn.Length > 1))
                        {
                            completionBoost += completionRankConfig["second_edu"];
                        }
                    }
                }
            }

            if (portalResume.LanguageInfoes != null &&
                portalResume.LanguageInfoes.Count() > 0)
            {
                var languages =
                    portalResume.LanguageInfoes;
                // Only an entry with LanguageId 1 and a positive level earns english_level.
                var lastLanguage =
                    languages.Where(r => r.LanguageId == 1).FirstOrDefault();

                if (lastLanguage != null && lastLanguage.LevelId > 0)
                {
                    completionBoost += completionRankConfig["english_level"];
                }
            }

            if (portalResume.Skills != null &&
                portalResume.Skills.Count() > 0)
            {
                var skills =
                    portalResume.Skills;
                var skillBoost =
                    0d;
                // Each skill with a positive SkillId adds 0.01. The loop stops once the sum passes
                // 0.04, so the skill part is capped near 0.05 however many skills exist.
                foreach (var skill in skills)
                {
                    if (skill.SkillId > 0)
                    {
                        skillBoost += 0.01;
                        if (skillBoost > 0.04)
                        {
                            break;
                        }
                    }
                }

                completionBoost += skillBoost;
            }

            if (portalResume.ExtendData != null &&
                !string.IsNullOrEmpty(portalResume.ExtendData.OriginalText))
            {
                var length =
                    portalResume.ExtendData.OriginalText.Length;
                // A text length within two variances of the average adds tanh(length / variance).
                // With an average of 3000 and a variance of 1000, a length of 2500 passes and adds
                // tanh(2.5), about 0.987. A length of 5500 adds nothing.
                if (Math.Abs(completionRankConfig["full_text_average"] - length) <=
                    (2 * completionRankConfig["full_text_variance"]))
                {
                    completionBoost +=
                        Math.Tanh(length / completionRankConfig["full_text_variance"]);
                }
            }

            // Scoring with a name allows more fields, so the sum is scaled down. A raw sum of 1.2
            // becomes 0.8.
            if (hasName)
            {
                completionBoost /= 1.5;
            }

            // The result is capped at 1.0. A sum of 1.6 with hasName false returns 1.0.
            if (completionBoost > 1.0)
            {
                return 1.0;
            }

            return completionBoost;
        }

        /// <summary>
        /// The result is tanh(salary / (3 × average)), so a salary equal to the average scores
        /// about 0.322. With an average of 10000, an expected salary of 30000 gives tanh(1), about
        /// 0.762.
        /// </summary>
        private static double GetExpectedSalaryBoost(
            Portal::ResumeOther other,
            Dictionary<string, Dictionary<string, double>> rankConfiguration)
        {
            var salaryAverage =
                rankConfiguration["boost"]["salary_average"];
            // A missing or non-positive expected salary scores as the average, so it neither helps
            // nor hurts relative to the average.
            var expectedSalary =
                salaryAverage;
            if (other != null && other.IntendSalary != null &&
                other.IntendSalary > 0)
            {
                // The cast to int drops any fractional part before scaling.
                expectedSalary =
                    (int)other.IntendSalary;
            }

            return Math.Tanh(expectedSalary / (3 * salaryAverage));
        }

        /// <summary>
        /// This uses the same formula and fallback as the expected salary, applied to the given
        /// experience's Salary. A null experience scores as the average.
        /// </summary>
        private static double GetCurrentSalaryBoost(
            Portal::ResumeExperience exp,
            Dictionary<string, Dictionary<string, double>> rankConfiguration)
        {
            var salaryAverage =
                rankConfiguration["boost"]["salary_average"];
            var currentSalary =
                salaryAverage;
            if (exp != null && exp.Salary != null &&
                exp.Salary > 0)
            {
                currentSalary =
                    (int)exp.Salary;
            }

            return Math.Tanh(currentSalary / (3 * salaryAverage));
        }

        private static double GetWorkYearsBoost(
            Portal::UserInfo userInfo,
            Dictionary<string, Dictionary<string, double>> rankConfiguration)
        {
            var workYearsThreshold =
                rankConfiguration["boost"]["work_years_threshold"];
            // Missing work years default to a third of the threshold, which scores tanh(0.33),
            // about 0.319.
            var workYears =
                0.33 * workYearsThreshold;
            if (userInfo != null && userInfo.WorkYears > 0)
            {
                workYears =
                    userInfo.WorkYears;
            }

            // With a threshold of 5, a person with 10 years scores tanh(2), about 0.964. The score
            // rises toward 1 and never reaches it.
            return Math.Tanh(workYears / workYearsThreshold);
        }

        /// <summary>
        /// This returns the configured value for the degree, read from the key "qualification_"
        /// followed by the degree id.
        /// </summary>
        private static double GetQualificationBoost(
            Portal::ResumeEducational edu,
            Dictionary<string, Dictionary<string, double>> rankConfiguration)
        {
            var qualificationRankConfig =
                rankConfiguration["boost"];
            var degreeId =
                1;
            if (edu != null)
            {
                degreeId =
                    edu.DegreeId;
                // A degree id outside 1 to 6, or a null entry, is scored as degree 1. The keys
                // qualification_1 through qualification_6 must all exist.
                if (degreeId <= 0 || degreeId > 6)
                {
                    degreeId = 1;
                }
            }

            return qualificationRankConfig["qualification_" + degreeId];
        }

        /// <summary>
        /// This maps the school's domestic rank to one of five configured values.
        /// </summary>
        private static double GetUniversityRankBoost(
            Portal::ResumeEducational edu,
            Dictionary<string, Dictionary<string, double>> rankConfiguration)
        {
            var universityRankConfig =
                rankConfiguration["boost"];

            // A degree below Bachelor, or no education entry at all, scores university_not without
            // looking up any rank.
            if (edu == null || edu.DegreeId < (short)Portal::DegreeType.Bachelor)
            {
                return universityRankConfig["university_not"];
            }

            var rank =
                ResumeUtil.GetUniversityRank(edu.SchoolId, universityDomesticRankId);

            // Ranks 1 to 10, 11 to 30 and 31 to 100 map to the three top tiers. Zero, negative
            // ranks and ranks above 100 score university_other. For example, rank 25 gets
            // university_domestic_top_30.
            if (rank <= 0)
            {
                return universityRankConfig["university_other"];
            }
            if (rank <= 10)
            {
                return universityRankConfig["university_domestic_top_10"];
            }
            if (rank > 10 && rank <= 30)
            {
                return universityRankConfig["university_domestic_top_30"];
            }
            if (rank > 30 && rank <= 100)
            {
                return universityRankConfig["university_domestic_top_100"];
            }
            return universityRankConfig["university_other"];
        }

        /// <summary>
        /// The level is compared with Grade6 by its numeric value: a higher level scores high,
        /// Grade6 itself scores medium, and anything lower, or a null entry, scores other.
        /// </summary>
        private static double GetEnglishLevelBoost(
            Portal::ResumeLanguage english,
            Dictionary<string, Dictionary<string, double>> rankConfiguration)
        {
            var englishLevelBoost =
                rankConfiguration["boost"];
            if (english == null)
            {
                return englishLevelBoost["english_level_other"];
            }
            if (english.LevelId > (short)Portal::EnglishLevel.Grade6)
            {
                return englishLevelBoost["english_level_high"];
            }
            if (english.LevelId == (short)Portal::EnglishLevel.Grade6)
            {
                return englishLevelBoost["english_level_medium"];
            }
            return englishLevelBoost["english_level_other"];
        }

        /// <summary>
        /// This returns the field names only. Each value is "" when present and null when empty.
        /// </summary>
        public static Dictionary<string, string> GetResumeFields(Portal::Resume resume)
        {
            return GetResumeFields(resume, false);
        }

        /// <summary>
        /// Reflection walks two levels. Every public property of the resume is treated as a list of
        /// child objects, and every public property of each child becomes an entry. Child
        /// properties that are null are left out entirely.
        /// </summary>
        public static Dictionary<string, string> GetResumeFields(
            Portal::Resume resume, bool withValue)
        {
            var result =
                new Dictionary<string, string>();

            var type =
                resume.GetType();
            var properties =
                type.GetProperties();
            foreach (var pi in properties)
            {
                var value =
                    pi.GetValue(resume, null);
                if (value != null)
                {
                    // A single object, such as UserInfo, is wrapped in a one-element array so it
                    // is walked like a list. Strings implement IEnumerable and are not wrapped.
                    if (!(value is IEnumerable))
                    {
                        value =
                            new[] { value };
                    }

                    // The index counts children within one property. It is used to number repeated
                    // entries in the key.
                    var index = -1;
                    foreach (var child in (IEnumerable)value)
                    {
                        index++;

                        var childType =
                            child.GetType();
                        var childProperties =
                            childType.GetProperties();
                        foreach (var childPi in childProperties)
                        {

                            var childValue =
                                childPi.GetValue(child, null);
                            if (childValue != null)
                            {
                                var childValueType =
                                    childValue.GetType();
                                var childHasValue =
                                    false;

                                // Only boxed int zeros, DateTime.MinValue and blank strings count
                                // as empty. Every other type with a non-null value counts as
                                // present, including a short with the value 0.
                                if (childValueType == 0.GetType())
                                {
                                    if ((int)childValue != 0)
                                    {
                                        childHasValue = true;
                                    }
                                }
                                else if (childValueType == DateTime.Now.GetType())
                                {
                                    if ((DateTime)childValue != DateTime.MinValue)
                                    {
                                        childHasValue = true;
                                    }
                                }
                                else if (childValueType == "".GetType())
                                {
                                    if (((
                                        string)childValue).Trim() != String.Empty)
                                    {
                                        childHasValue = true;
                                    }
                                }
                                else
                                {
                                    childHasValue = true;
                                }

                                // The first child gets no number and later ones are numbered from
                                // 2. For example, the keys are "WorkExperiences-Company" and
                                // "WorkExperiences2-Company".
                                var key = string.Format(
                                    "{0}{1}-{2}",
                                    pi.Name,
                                    index == 0 ? "" : (index + 1).ToString(),
                                    childPi.Name);
                                // An empty child value is stored under its key with a null value.
                                // Callers can then tell missing content apart from present
                                // content.
                                string value2 =
                                    null;
                                if (childHasValue)
                                {
                                    if (withValue)
                                    {
                                        value2 = childValue.ToString();
                                    }
                                    else
                                    {
                                        value2 = "";
                                    }
                                }

                                // Dictionary.Add throws if a key repeats.
                                result.Add(key, value2);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike GetCompletionBoost(resume), this overload defaults hasName to false, so it uses
        /// the old table and ignores contact fields.
        /// </summary>
        public static double GetCompletionBoostWithLog(
            string logName, Portal::Resume portalResume)
        {
            return GetCompletionBoostWithLog(logName, portalResume, false);
        }

        public static double GetCompletionBoostWithLog(
            string logName, Portal::Resume portalResume, bool hasName)
        {
            // The hasName argument selects the rank table and rules used for the score.
            var completionBoost =
                GetCompletionBoost(portalResume, hasName);

            // The score is logged under the log name, scaled by 1000 and truncated. A score of
            // 0.4567 is logged as 456.
            var color = string.Format("{0}:完整度", logName);
            Timing.SetValue(Timing.Start(color), (int)(completionBoost * 1000));

            return completionBoost;
        }
    }
}
