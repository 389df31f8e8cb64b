/*
 * Checks that converting a fully filled raw resume maps each Chinese text field to the expected
 * category id. It also checks that a full resume earns a higher completion boost than one with
 * only a name. Both tests share FullRawResume and rely on the category rows that the id constants
 * name.
 */
using System;
using System.Linq;
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using Garlavik.Resume.Utility;
using Xunit;

namespace Resume.Tests
{
    /// <summary>
    /// The completion score's route: 038 BoostUtil → 016 ConvertUtil → the Parse* string methods → 002 category
    /// caches → 003 readers → the category database the build makes from 003's shipped script.
    /// </summary>
    public class CategoryTests
    {
        // Ids of the shipped category rows (003 sql/GarlavikCategory.sql, sql/GarlavikAtsCommon.sql).
        private const int Beijing = 1, Shanghai = 2, Chaoyang = 101, Shenzhen = 601, China = 41;

        /// <summary>
        /// Builds a new resume on each call with every section filled. DateOfBirth is relative to
        /// now, so the age stays 30 whenever the test runs.
        /// </summary>
        private static RawResume FullRawResume()
        {
            return new RawResume
            {
                Language = ResumeLanguage.SimplifiedChinese,
                PersonalInfomation = new RawPersonalInformation
                {
                    Name = "张三", Phone = "13800138000", Email = "zhangsan@example.com", Gender = "男",
                    DateOfBirth = DateTime.Now.AddYears(-30), Residency = "上海", HuKou = "北京", IDType = "身份证",
                    MaritalStatus = "已婚", Nationality = "中国", YearsOfWorkExperience = 8
                },
                WorkExperiences = new[]
                {
                    new RawWorkExperience
                    {
                        Company = "上海某某软件有限公司", CompanyType = "民营", Industry = "计算机软件", Location = "深圳",
                        JobTitle = "高级软件工程师", MonthlySalary = 20000, StartingDate = new DateTime(2015, 3, 1)
                    }
                },
                Educations = new[] { new RawEducation { School = "复旦大学", Major = "计算机科学与技术", Degree = "本科", StartingDate = new DateTime(2008, 9, 1) } },
                CareerObjective = new RawCareerObjective
                {
                    DesiredLocation = new[] { "朝阳区" }, DesiredPosition = new[] { "高级软件工程师" }, DesiredIndustry = new[] { "计算机软件" },
                    DesiredSalary = 25000, DesiredSalaryCurrency = "人民币", DesiredTypeOfEmployment = new[] { "全职" }
                },
                AdditionalInformation = new RawAdditionalInformation
                {
                    LanguageSkills = new[] { new RawLanguageSkill { Language = "英语", LanguageLevel = "大学英语六级", OralLevel = "良好" } },
                    ITSkills = new[] { new RawITSkill { Skill = "C#", Level = "精通", Experience = 60 } }
                }
            };
        }

        [Fact]
        public void RawResumeToPortalResumeTurnsTextFieldsIntoCategoryIds()
        {
            var portal = ConvertUtil.RawResumeToPortalResume(FullRawResume());

            // Gender "男" becomes 1, Residency "上海" becomes the City, and HuKou "北京" becomes the
            // HuKouId.
            Assert.Equal(1, portal.UserInfo.Sex);
            Assert.Equal(Shanghai, portal.UserInfo.City);
            Assert.Equal(Beijing, portal.UserInfo.HuKouId);
            // IDType "身份证" becomes 1 and Nationality "中国" becomes China.
            Assert.Equal(1, portal.UserInfo.DocumentType);
            Assert.Equal(China, portal.UserInfo.NationalityId);
            var work = portal.WorkExperiences.Single();
            Assert.Equal(101, work.IndustryId);
            Assert.Equal(5, work.CompanyTypeId);
            // The work city comes from Location "深圳", not from the "上海" in the company name.
            Assert.Equal(Shenzhen, work.CityId);
            // Degree "本科" becomes 4, the same id NewNormalizer.ParseQualification gives it in
            // LibrariesTests.
            Assert.Equal(4, portal.EducationExperiences.Single().DegreeId);
            // The desired district "朝阳区" becomes Chaoyang, and the desired position becomes role
            // 101.
            Assert.Equal(Chaoyang, portal.IntentionLocations.Single().AreaId);
            Assert.Equal(101, portal.IntentionRoles.Single().RoleId);
            // Currency "人民币" and employment type "全职" both become 1.
            Assert.Equal(1, portal.Other.IntendCurrenyTypeId);
            Assert.Equal(1, portal.Other.IntendJobTypeId);
            var language = portal.LanguageInfoes.Single();
            // Read in the order language, level, oral level: "英语" gives 1, "大学英语六级" gives 4 and
            // "良好" gives 2.
            Assert.Equal(new[] { 1, 4, 2 }, new[] { language.LanguageId, language.LevelId, language.OralLevelId });
            var skill = portal.Skills.Single();
            // "C#" becomes skill 2 and "精通" becomes level 4. Experience 60 becomes UsedYears 5,
            // that is, 60 divided by 12.
            Assert.Equal(new[] { 2, 4, 5 }, new[] { skill.SkillId, skill.LevelId, skill.UsedYears });
        }

        [Fact]
        public void CompletionBoostScoresAFullerResumeHigher()
        {
            // Only a name is set and the other sections stay null, so the boost must accept null
            // sections without throwing.
            var empty = new RawResume { PersonalInfomation = new RawPersonalInformation { Name = "张三" } };

            double full = Daldezo.ResumeParse.Resume.Utility.BoostUtil.GetCompletionBoostForStandardRaw(FullRawResume(), true);
            double sparse = Daldezo.ResumeParse.Resume.Utility.BoostUtil.GetCompletionBoostForStandardRaw(empty, true);

            // The message prints both scores when the full resume does not score higher.
            Assert.True(full > sparse, full + " <= " + sparse);
        }
    }
}
