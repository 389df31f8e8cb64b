/*
 * Scores how complete a parsed resume is by adding configured weights for each filled-in field.
 * The static constructor reads the search database connection string and two optional app
 * settings, then loads two weight tables from SQLite into nested group-to-field dictionaries; both
 * loads finish before any scoring method can run. The two public wrappers convert a
 * service-contract resume or raw resume into the portal model and pass it to GetCompletionBoost.
 * That method picks one table by hasName, sums the weights under its Completion group, scales the
 * sum when hasName is set and caps it at 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Configuration;
using Garlavik.Portal.Model;
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using Garlavik.Resume.Utility;

namespace Daldezo.ResumeParse.Resume.Utility
{
    public static class BoostUtil
    {
        /// <summary>
        /// Weights keyed first by the part of a Key before the dot (such as Completion) and then by
        /// the part after it, loaded from the [Configuration] table and used when hasName is true.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, double>> resumeRankConfiguration;
        /// <summary>
        /// Same layout as resumeRankConfiguration but loaded from the [Configuration-dev.0] table,
        /// and used when hasName is false.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, double>> resumeRankConfigurationOld;
        static readonly string resumeSearchConnectionString;
        static readonly int universityDomesticRankId = 1;
        static readonly bool printFieldDetail;
        /// <summary>
        /// Runs once before the first use of any member; an exception thrown here leaves the whole
        /// class unusable for the rest of the process.
        /// </summary>
        static BoostUtil()
        {
            printFieldDetail = false;
            try
            {
                // The connection string must be read before the GetRanks calls below, which open
                // connections with it.
                resumeSearchConnectionString =
                    ConfigurationManager.ConnectionStrings["CompositeResumeSearchDB"].ConnectionString;
            }
            catch (Exception)
            {
                // A missing CompositeResumeSearchDB entry makes the indexer return null, so
                // reading ConnectionString fails and is rethrown as a configuration error.
                throw new ConfigurationErrorsException("从 app.config/web.config 载入 简历检索 配置文件 失败");
            }

            try
            {
                // A missing or non-numeric setting makes Parse throw, which is swallowed, so the
                // field keeps its initial value of 1.
                universityDomesticRankId = Int32.Parse(ConfigurationManager.AppSettings["UniversityDomesticRankId"]);
            }
            catch (Exception)
            {
            }

            try
            {
                var printFieldDetailConfig = ConfigurationManager.AppSettings["PrintFieldDetail"];
                // Only the exact, case-sensitive strings "1" and "true" turn the flag on; any
                // other value, including "True", leaves it false.
                if ("1" == printFieldDetailConfig || "true" == printFieldDetailConfig)
                {
                    printFieldDetail = true;
                }
            }
            catch (Exception)
            {
            }

            resumeRankConfiguration = GetRanks(@"[Configuration]");
            resumeRankConfigurationOld = GetRanks(@"[Configuration-dev.0]");
        }

        /// <summary>
        /// Reads every row of the given table and splits its Key column on dots. For example, a row
        /// with Key "Completion.Phone" and Weight 0.05 ends up as ret["Completion"]["Phone"] =
        /// 0.05.
        /// </summary>
        private static Dictionary<string, Dictionary<string, double>> GetRanks(object configTable)
        {
            var ret = new Dictionary<string, Dictionary<string, double>>();

            #region 从数据表加载数据

            var resumeSearchConnection = new SQLiteConnection(resumeSearchConnectionString);
            resumeSearchConnection.Open();
            try
            {
                var m_DbCmd = resumeSearchConnection.CreateCommand();
                // The table name is joined into the SQL as given; the square brackets in the
                // callers' arguments let SQLite accept names that contain a dot or a dash.
                m_DbCmd.CommandText = "select * from " + configTable;

                using (var sr = m_DbCmd.ExecuteReader())
                {

                    while (sr.Read())
                    {
                        var weight = Convert.ToDouble(sr["Weight"]);

                        // RemoveEmptyEntries drops empty pieces, so "Completion..Phone" still
                        // yields two parts. A key with no dot yields one part, so key[1] throws,
                        // and that exception escapes through the finally block.
                        var key = sr["Key"].ToString().Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        try
                        {
                            // When the group already exists, assigning a field overwrites any
                            // earlier row with the same key, so the last duplicate row wins.
                            ret[key[0]][key[1]] = weight;
                        }
                        catch (KeyNotFoundException)
                        {
                            // The first row of a new group makes the outer lookup throw; the inner
                            // dictionary is created here and the row is then stored.
                            ret[key[0]] = new Dictionary<string, double>();
                            ret[key[0]][key[1]] = weight;
                        }
                    }
                }
            }
            finally
            {
                // Runs whether the read succeeds or fails, so a bad row does not leave the
                // connection open.
                resumeSearchConnection.Close();
                resumeSearchConnection.Dispose();
            }

            #endregion

            return ret;
        }

        /// <summary>
        /// Maps the service-contract resume to the portal model, then scores it exactly as
        /// GetCompletionBoost does.
        /// </summary>
        public static double GetCompletionBoostForStandard(Garlavik.Daldezo.Services.DataContracts.Seeking.Resume resume, bool hasName)
        {
            var portalResume = ConvertUtil.ResumeToPortalResume(resume);
            return GetCompletionBoost(portalResume, hasName);
        }

        /// <summary>
        /// Same as GetCompletionBoostForStandard, but starts from a raw resume.
        /// </summary>
        public static double GetCompletionBoostForStandardRaw(Garlavik.Daldezo.Services.DataContracts.Seeking.RawResume rawResume, bool hasName)
        {
            var portalResume = ConvertUtil.RawResumeToPortalResume(rawResume);
            return GetCompletionBoost(portalResume, hasName);
        }

        public static double GetCompletionBoost(Garlavik.Portal.Model.Resume portalResume, bool hasName)
        {
            // 给完备度打分，范围在0 - 1之间

            if (null == portalResume)
            {
                // 简历对象为空，分数为 0
                return 0;
            }

            // Choosing the table by hasName means both tables must have a Completion group holding
            // every field name used below. A missing name throws KeyNotFoundException instead of
            // scoring zero.
            var rank = hasName ? resumeRankConfiguration : resumeRankConfigurationOld;
            var completionRank = rank["Completion"];

            double retVal = 0;

            // 个人基础信息
            var userInfo = portalResume.UserInfo;
            if (null != userInfo)
            {
                if (hasName)
                {
                    // A name counts if the native form has at least 2 characters or the English
                    // form has at least 3.
                    if ((userInfo.UserName != null && userInfo.UserName.Length > 1)
                        || (userInfo.UserNameEn != null && userInfo.UserNameEn.Length > 2))
                    {
                        retVal += completionRank["UserName"];
                    }

                    // 基本信息中，有“手机号”才算
                    if (null != userInfo.Phone && userInfo.Phone.Length > 5)
                    {
                        retVal += completionRank["Phone"];
                    }

                    if (null != userInfo.AlternativePhone && userInfo.AlternativePhone.Length > 5)
                    {
                        retVal += completionRank["AlternativePhone"];
                    }
                }

                // 性别
                if (userInfo.Sex > 0)
                {
                    retVal += completionRank["Sex"];
                }

                // 年龄， 检查个人基本信息中是否填写出生日期
                if (userInfo.BirthDay != DateTime.MinValue)
                {
                    // 6570 and 25550 are 18×365 and 70×365 days. For example, a birthday 30 years
                    // ago gives about 10957 days, which is inside the range and earns the weight.
                    var days = (DateTime.Now - userInfo.BirthDay).TotalDays;
                    // 年龄在 18 到 70 岁之间
                    if (6570d < days && days < 25550d)
                    {
                        retVal += completionRank["BirthDay"];
                    }
                }

                // 工作年限
                if (userInfo.WorkYears > 0)
                {
                    retVal += completionRank["WorkYears"];
                }

                // 当前城市
                if (userInfo.City > 0)
                {
                    retVal += completionRank["City"];
                }
            }

            var extData = portalResume.ExtendData;
            if (null != extData)
            {
                // 邮件
                if (hasName && null != extData.Email && extData.Email.Length > 3)
                {
                    retVal += completionRank["Email"];
                }

                // 当前行业
                if (extData.CurrentIndustryId > 0)
                {
                    retVal += completionRank["CurrentIndustry"];
                }
            }

            // 工作经验
            var wrokExps = portalResume.WorkExperiences;
            if (null != wrokExps && wrokExps.Count() > 0)
            {
                // The latest job is the one with the greatest StartDate; ties keep their original
                // order.
                var theFirstWork = wrokExps.OrderByDescending(r => r.StartDate).First();

                if ((theFirstWork.Role != null && theFirstWork.Role.Length > 1)
                    || (theFirstWork.RoleEn != null && theFirstWork.RoleEn.Length > 1))
                {
                    retVal += completionRank["Role"];
                }

                if (theFirstWork.Salary.HasValue && theFirstWork.Salary > 0)
                {
                    retVal += completionRank["Salary"];
                }

                if ((theFirstWork.Company != null && theFirstWork.Company.Length > 1)
                    || (theFirstWork.CompanyEn != null && theFirstWork.CompanyEn.Length > 1))
                {
                    retVal += completionRank["Company"];
                }

                // 其余工作经验中有公司的加分
                var otherWorkHasCompany = wrokExps.OrderByDescending(r => r.StartDate).Skip(1)
                    .Any(exp => (exp.Company != null && exp.Company.Length > 1)
                                || (exp.CompanyEn != null && exp.CompanyEn.Length > 1));
                if (otherWorkHasCompany)
                {
                    retVal += completionRank["OtherCompany"];
                }

                // 倒数两条工作经验
                foreach (var exp in wrokExps.OrderByDescending(r => r.StartDate).Skip(1).Take(2))
                {
                    // A job passes if it has a native company name. It also passes with an English
                    // company name plus both dates and a native role, or with an English role plus
                    // any responsibility or achievement text over 20 characters.
                    if ((exp.Company != null && exp.Company.Length > 1)
                        || (exp.CompanyEn != null && exp.CompanyEn.Length > 1
                            && exp.StartDate != DateTime.MinValue && exp.StartDate != default(DateTime)
                            && exp.EndDate != DateTime.MinValue && exp.EndDate != default(DateTime)
                            && exp.Role != null && exp.Role.Length > 1)
                        || (exp.RoleEn != null && exp.RoleEn.Length > 1
                            && ((exp.Responsibility != null && exp.Responsibility.Length > 20)
                                || (exp.Achievement != null && exp.Achievement.Length > 20)
                                || (exp.ResponsibilityEn != null && exp.ResponsibilityEn.Length > 20)
                                || (exp.AchievementEn != null && exp.AchievementEn.Length > 20))))
                    {
                        retVal += completionRank["LastTwoWork"];
                    }
                }
            }

            // 意向工作地点
            if (portalResume.IntentionLocations != null && portalResume.IntentionLocations.Count() > 0)
            {
                retVal += completionRank["IntentionLocation"];
            }

            // 意向工作岗位
            if (portalResume.IntentionRoles != null && portalResume.IntentionRoles.Count() > 0)
            {
                retVal += completionRank["IntentionRole"];
            }

            // 期望行业
            if (portalResume.IntentionIndustries != null && portalResume.IntentionIndustries.Count() > 0)
            {
                retVal += completionRank["IntentionIndustry"];
            }

            // 期望信息检查
            var intention = portalResume.Other;
            if (null != intention)
            {
                if (intention.IntendSalary.HasValue && intention.IntendSalary > 0)
                {
                    retVal += completionRank["IntendSalary"];
                }

                // 自我评价
                if ((intention.SelfEvaluation != null && intention.SelfEvaluation.Length > 30)
                    || (intention.SelfEvaluationEn != null && intention.SelfEvaluationEn.Length > 30))
                {
                    retVal += completionRank["SelfEvaluation"];
                }

                if (hasName)
                {
                    // 工作总结
                    var experienceDetail = intention.ExperienceDetail ?? intention.ExperienceDetailEn;
                    if (experienceDetail != null)
                    {
                        // Text over 200 characters earns both halves below, that is the full
                        // weight. Text of 61 to 200 characters earns only the second half.
                        if (experienceDetail.Length > 200)
                        {
                            retVal += completionRank["ExperienceDetail"] / 2d;
                        }

                        if (experienceDetail.Length > 60)
                        {
                            retVal += completionRank["ExperienceDetail"] / 2d;
                        }
                    }

                    // 雇主列表
                    if ((intention.EmployerList != null && intention.EmployerList.Length > 1)
                        || (intention.EmployerListEn != null && intention.EmployerListEn.Length > 1))
                    {
                        retVal += completionRank["EmployerList"];
                    }

                    // 职位列表
                    if ((intention.TitleList != null && intention.TitleList.Length > 1)
                        || (intention.TitleListEn != null && intention.TitleListEn.Length > 1))
                    {
                        retVal += completionRank["TitleList"];
                    }
                }
            }

            // 教育背景
            var educationals = portalResume.EducationExperiences;
            if (null != educationals && educationals.Count() > 0)
            {
                // The degree, school and major are taken from the education entry with the latest
                // StartDate.
                var education = educationals.OrderByDescending(r => r.StartDate).First();

                if (education.DegreeId > 0)
                {
                    retVal += completionRank["Degree"];
                }

                if (education.SchoolId > 0
                    || (education.School != null && education.School.Length > 1)
                    || (education.SchoolEn != null && education.SchoolEn.Length > 1))
                {
                    retVal += completionRank["School"];
                }

                if (education.MajorId > 0
                    || (education.Major != null && education.Major.Length > 1)
                    || (education.MajorEn != null && education.MajorEn.Length > 1))
                {
                    retVal += completionRank["Major"];
                }

                if (educationals.Count() > 1)
                {
                    // ElementAt(1) takes the second entry in source order, not the second by
                    // StartDate as in the sorted lookup above.
                    var secondEducation = educationals.ElementAt(1);
                    if (secondEducation.DegreeId > 0
                        && (secondEducation.SchoolId > 0
                            || (secondEducation.School != null && secondEducation.School.Length > 1)
                            || (secondEducation.SchoolEn != null && secondEducation.SchoolEn.Length > 1)))
                    {
                        retVal += completionRank["SecondEducation"];
                    }
                }
            }

            // 语言能力，检查语言id是1的是否有等级
            var languageInfoes = portalResume.LanguageInfoes;
            if (null != languageInfoes && languageInfoes.Count() > 0)
            {
                // Only the entry with LanguageId 1 is checked; when several share that id, the
                // first one in order decides.
                var languaeInfo = languageInfoes.Where(r => r.LanguageId == 1).FirstOrDefault();

                if (null != languaeInfo && languaeInfo.LevelId > 0)
                {
                    retVal += completionRank["LanguageId"];
                }
            }

            // 技能，每项 0.01 分
            var skills = portalResume.Skills;
            if (null != skills && skills.Count() > 0)
            {
                double skillTotalScore = 0;
                foreach (var skill in skills)
                {
                    // Skills without a positive SkillId add nothing and do not advance the cap.
                    if (skill.SkillId > 0)
                    {
                        skillTotalScore += 0.01;
                        // Counting stops once the running total goes over 0.04, so later skills
                        // are ignored however many there are.
                        if (skillTotalScore > 0.04)
                        {
                            break;
                        }
                    }
                }

                retVal += skillTotalScore;
            }

            // 原文长度
            if (null != extData && !string.IsNullOrEmpty(extData.OriginalText))
            {
                int textLength = extData.OriginalText.Length;
                // The length bonus applies only when the text length is within two TextScale units
                // of TextLength. For example, with TextLength 3000 and TextScale 1000, lengths
                // from 1000 to 5000 qualify.
                if (Math.Abs(completionRank["TextLength"] - textLength) <= 2d * completionRank["TextScale"])
                {
                    // The bonus is tanh of the length in TextScale units, not a configured weight.
                    // With TextScale 1000, a 2000-character text adds tanh(2), about 0.96.
                    retVal += Math.Tanh(textLength / completionRank["TextScale"]);
                }
            }

            if (hasName)
            {
                // The hasName table also scores the contact fields, name, email and summary lists,
                // so its sum is divided by 1.5. For example, a raw sum of 1.2 becomes 0.8.
                retVal /= 1.5;
            }

            // Caps the score at 1. For example, a raw sum of 1.8 with hasName is 1.2 after
            // dividing and is returned as 1.
            if (retVal > 1.0)
            {
                return 1;
            }

            return retVal;
        }
    }
}
