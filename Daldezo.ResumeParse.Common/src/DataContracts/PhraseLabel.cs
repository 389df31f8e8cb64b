/*
 * Holds the fixed set of string labels used to tag analysed resume text, and builds three label
 * sets from them through reflection. Each label is a public constant whose value is the same as
 * its own name. The helper methods read these constants back with reflection, not from a hand-kept
 * list, so a new constant is included without editing them. A label counts as a keyword label when
 * its value contains the substring "Key" anywhere, and as a value label otherwise. GetAllKeys and
 * GetAllValues split the constants on that test, and GetAllFields returns both groups together.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// Define the meaning of each analysed text
    /// </summary>
    [DataContract]
    public class PhraseLabel
    {
        /// <summary>
        /// The constants fall into two groups by their text alone. A value that contains "Key" in
        /// any position, such as "KeyAge", "CertificationKeyName" or "OtherKey", is returned by
        /// GetAllKeys. Any other value, such as "Age", is returned by GetAllValues. Changing a
        /// constant's value can therefore move it from one set to the other.
        /// </summary>
        public const string AchievedCertification = "AchievedCertification"; // 证书过期日期
        public const string Achievement = "Achievement"; // 成就
        public const string AdditionalInformationKeyOther = "AdditionalInformationKeyOther"; //个人信息中的其他关键字
        public const string AdditionalInformationOtherInfo = "AdditionalInformationOtherInfo"; // 其他信息
        public const string Address = "Address"; // 地址
        public const string Age = "Age"; // 年龄
        public const string AppliedPositionOther = "AppliedPositionOther"; // 应聘其他信息
        public const string Availability = "Availability"; // 工作方式（全职，兼职等）
        public const string CareerIntensionKeyOther = "CareerIntensionKeyOther"; // 意向中的其他关键字
        public const string CareerIntensionOtherInfo = "CareerIntensionOtherInfo"; // 意向中的其他信息
        /// <summary>
        /// This is a keyword label, because the "Key" test in GetAllKeys matches anywhere inside
        /// the string, not only at its start.
        /// </summary>
        public const string CertificationKeyName = "CertificationKeyName";//证书中的名称关键字
        public const string CertificationKeyOtherInfo = "CertificationKeyOtherInfo"; // 证书中的其他关键字
        public const string CertificationName = "CertificationName"; // 获得证书的名称
        public const string CertificationOtherInfo = "CertificationOtherInfo"; // 证书中的其他信息
        public const string Company = "Company"; // 工作单位（曾就职）
        public const string CompanyType = "CompanyType"; // 企业性质
        public const string Course = "Course"; // 所读课程
        public const string Currency = "Currency"; // 留学经历期间所获得的货币标识（币种）
        public const string CurrentJobOther = "CurrentJobOther"; //目前工作其他信息
        public const string Date = "Date"; // 日期
        public const string Degree = "Degree"; // 学位
        public const string Description = "Description"; // 描述
        public const string EducationKeyOther = "EducationKeyOther"; // 学历后其他关键字
        public const string EducationOtherInfo = "EducationOtherInfo"; // 学历中的其他信息
        public const string Email = "Email"; // Email
        public const string Experience = "Experience"; // 经验
        public const string Gender = "Gender"; // 性别
        public const string Height = "Height"; // 身高
        public const string Hobbies = "Hobbies"; // 爱好
        public const string HomePage = "HomePage"; // 个人主页
        public const string HousingRequirement = "HousingRequirement"; // 住房要求
        public const string HuKou = "HuKou";//户口
        public const string IDNumber = "IDNumber";//证件号码
        public const string IDType = "IDType";//证件类型
        public const string IMAccount = "IMAccount"; // 即时通讯账号
        public const string Industry = "Industry"; // 行业
        public const string ITSkillKeyOther = "ITSkillKeyOther"; // IT技能中的其他关键字
        public const string ITSkillOtherInfo = "ITSkillOtherInfo"; // IT技能中的其他信息
        public const string JobDescription = "JobDescription"; // 工作描述
        public const string JobDuty = "JobDuty"; // 工作职责
        public const string JobTitle = "JobTitle"; // 职位描述
        public const string KeyAchievement = "KeyAchievement";//成就关键字
        public const string KeyAddInfo = "KeyAddInfo"; // 个人信息中的地址关键字
        public const string KeyAddress = "KeyAddress"; // 地址关键字
        public const string KeyAge = "KeyAge"; //年龄关键字
        public const string KeyAppliedCompany = "KeyAppliedCompany"; // 应聘公司关键字
        public const string KeyAppliedDate = "KeyAppliedDate"; //应聘日期关键字
        public const string KeyAppliedPositionTitle = "KeyAppliedPositionTitle"; // 应聘职位关键字
        public const string KeyAppliedPostionOther = "KeyAppliedPostionOther"; // 应聘职位其他关键字
        public const string KeyArchievedCertification = "KeyArchievedCertification"; // 证书过期关键字
        public const string KeyBirthday = "KeyBirthday"; //出生日期关键字
        public const string KeyCareerObjective = "KeyCareerObjective"; // 意向关键字
        public const string KeyCertification = "KeyCertification"; // 证书关键字
        public const string KeyCompany = "KeyCompany"; // 工作单位关键字
        public const string KeyCompanyType = "KeyCompanyType"; // 企业性质关键字
        public const string KeyContactInfo = "KeyContactInfo"; // 个人信息中的联系方式关键字
        public const string KeyCourse = "KeyCourse"; // 课程关键字
        public const string KeyCurrentCompany = "KeyCurrentCompany"; // 现在的公司
        public const string KeyCurrentIndustry = "KeyCurrentIndustry"; // 现在从事的行业
        public const string KeyCurrentJobOther = "KeyCurrentJobOther"; // 当前工作的其他关键字
        public const string KeyCurrentJobStartDate = "KeyCurrentJobStartDate"; // 目前工作的开始日期关键字
        public const string KeyCurrentSalary = "KeyCurrentSalary"; //当前工作薪酬
        public const string KeyCurrentTitle = "KeyCurrentTitle"; // 当前职位
        public const string KeyCurrentWorkInfo = "KeyCurrentWorkInfo"; // 目前工作职责和成就
        /// <summary>
        /// Pairs with Date above, but the two end up in different sets: "KeyDate" goes to
        /// GetAllKeys and "Date" goes to GetAllValues.
        /// </summary>
        public const string KeyDate = "KeyDate"; // 日期关键字
        public const string KeyDegree = "KeyDegree"; //学位关键字
        public const string KeyDescription = "KeyDescription"; // 描述关键字
        public const string KeyDesiredAvailability = "KeyDesiredAvailability"; // 工作方式关键字
        public const string KeyDesiredIndustry = "KeyDesiredIndustry"; // 希望的从事的行业关键字
        public const string KeyDesiredLocation = "KeyDesiredLocation"; // 期望工作地点关键字
        public const string KeyDesiredPosition = "KeyDesiredPosition"; // 期望的职位
        public const string KeyDesiredSalary = "KeyDesiredSalary"; // 期望的薪水
        public const string KeyDesiredSalaryCurrency = "KeyDesiredSalaryCurrency"; //期望薪水的币种
        public const string KeyDesiredTypeOfEmployment = "KeyDesiredTypeOfEmployment"; //期望的聘用方式
        public const string KeyDirectReport = "KeyDirectReport"; //直接汇报关键字
        public const string KeyEducation = "KeyEducation"; // 学历关键字
        public const string KeyEmail = "KeyEmail"; // 个人信息中的邮箱关键字
        public const string KeyExperience = "KeyExperience"; // 经验关键字
        public const string KeyGender = "KeyGender"; // 性别关键字
        public const string KeyHeight = "KeyHeight"; // 身高关键字
        public const string KeyHighestEducation = "KeyHighestEducation"; // 最高学历关键字
        public const string KeyHobbies = "KeyHobbies"; // 爱好关键字
        public const string KeyHoKou = "KeyHoKou";//户口关键字
        public const string KeyHomePage = "KeyHomePage"; // 个人主页关键字
        public const string KeyHousingRequirement = "KeyHousingRequirement"; // 住宿要求关键字
        public const string KeyIDNumber = "KeyIDNumber"; //证件号码关键字
        public const string KeyIDType = "KeyIDType"; //证件类型关键字
        public const string KeyIMAccount = "KeyIMAccount"; // 即时通讯账号关键字
        public const string KeyIndustry = "KeyIndustry"; // 行业关键字
        public const string KeyInternExperience = "KeyInternExperience"; //实习经验关键字
        public const string KeyJobDescription = "KeyJobDescription"; // 职位描述关键字
        public const string KeyJobDuty = "KeyJobDuty"; // 工作职责关键字
        public const string KeyJobTitle = "KeyJobTitle"; // 职位名称关键字
        public const string KeyLanguage = "KeyLanguage"; // 语言关键字
        public const string KeyLanguageLevel = "KeyLanguageLevel"; // 语言水平关键字
        public const string KeyLanguageSkill = "KeyLanguageSkill"; // 语言技能
        public const string KeyLetter = "KeyLetter"; // 信件关键字
        public const string KeyLevel = "KeyLevel"; // 等级关键字
        public const string KeyLocation = "KeyLocation"; // 住宿关键字
        public const string KeyMajor = "KeyMajor"; // 学历专业关键字
        public const string KeyMariage = "KeyMariage"; // 婚姻状况关键字
        public const string KeyMonthlysalary = "KeyMonthlysalary"; // 薪酬关键字
        public const string KeyNation = "KeyNation"; // 民族关键字
        public const string KeyNationality = "KeyNationality"; // 国籍关键字
        public const string KeyNumberOfSubordinate = "KeyNumberOfSubordinate"; //下属数量关键字
        public const string KeyOralLevel = "KeyOralLevel"; // 口语水平关键字
        public const string KeyOther = "KeyOther"; // 其他关键字
        public const string KeyPatents = "KeyPatents"; //专利关键字
        public const string KeyPersonInfo = "KeyPersonInfo"; // 个人信息关键字
        public const string KeyPhone = "KeyPhone"; // 个人信息中的电话关键字
        public const string KeyPoliticalStatus = "KeyPoliticalStatus"; // 政治面貌关键字
        public const string KeyPostCode = "KeyPostCode";// 邮编
        public const string KeyProjectExperience = "KeyProjectExperience"; // 项目经验关键字
        public const string KeyProjectName = "KeyProjectName"; // 项目名称关键字
        public const string KeyReceiveDate = "KeyReceiveDate"; // 接受日期关键字
        public const string KeyRewards = "KeyRewards"; // 获得奖项关键字
        public const string KeySchool = "KeySchool"; // 院校关键字
        public const string KeyScore = "KeyScore"; // 分数关键字
        public const string KeySelfAssessment = "KeySelfAssessment"; // 自我评价关键字
        public const string KeySkill = "KeySkill"; // IT 技能关键字
        public const string KeySkillName = "KeySkillName"; //技能名称关键字
        public const string KeyThesis = "KeyThesis"; //论文关键字
        public const string KeyTraining = "KeyTraining"; // 培训情况关键字
        public const string KeyTrainingInstitution = "KeyTrainingInstitution"; // 培训机构关键字
        public const string KeyTrainingLocation = "KeyTrainingLocation"; //培训地点关键字
        public const string KeyWorkExperience = "KeyWorkExperience"; // 工作经历关键字
        public const string KeyWorks = "KeyWorks";//作品关键字
        public const string KeyWorkYears = "KeyWorkYears"; // 工作年数
        public const string Language = "Language"; // 语言
        public const string LanguageLevel = "LanguageLevel"; // 语言等级
        public const string LanguageSkillKeyOther = "LanguageSkillKeyOther"; // 语言中的其他关键字
        public const string LanguageSkillOtherInfo = "LanguageSkillOtherInfo"; // 语言中的其他信息
        public const string Letter = "Letter"; // 信件
        public const string Level = "Level"; // 等级
        public const string Location = "Location"; // 住宿
        public const string Major = "Major"; // 学习专业
        public const string MaritalStatus = "MaritalStatus"; // 婚姻状况
        public const string Name = "Name";  // 姓名
        public const string Nation = "Nation"; // 民族
        public const string Nationality = "Nationality"; // 国籍
        public const string OralLevel = "OralLevel"; // 口语水平
        public const string OtherInformation = "OtherInformation"; // 其他信息
        /// <summary>
        /// This is also a keyword label, because the substring match in GetAllKeys finds "Key" at
        /// the end of the value.
        /// </summary>
        public const string OtherKey = "OtherKey"; // 其他关键词
        public const string Patents = "Patents";//专利
        public const string PersonalInformationKeyName = "PersonalInformationKeyName"; // 个人信息中的姓名关键字
        public const string PersonalInformationKeyOther = "PersonalInformationKeyOther"; // 个人信息中的其他关键字
        public const string PersonalInformationOtherInfo = "PersonalInformationOtherInfo"; // 个人信息中的其他信息
        public const string Phone = "Phone"; // 电话
        public const string PoliticalStatus = "PoliticalStatus"; // 政治面貌
        public const string Postcode = "Postcode";// 邮政编码
        public const string ProjectExperienceKeyOther = "ProjectExperienceKeyOther"; // 项目经验中的其他关键字
        public const string ProjectExperienceOtherInfo = "ProjectExperienceOtherInfo"; // 项目经验中的其他信息
        public const string ProjectName = "ProjectName"; // 项目名称
        public const string ResumeOtherInfo = "ResumeOtherInfo"; // 简历中的其他信息
        public const string Rewards = "Rewards"; // 获得奖项
        public const string Salary = "Salary"; // 薪资
        public const string School = "School"; // 学校
        public const string Score = "Score"; // 分数
        public const string SelfAssessment = "SelfAssessment"; // 自我评价
        public const string Skill = "Skill"; // 技能
        public const string Subordinates = "Subordinates"; // 下属人数
        public const string Thesis = "Thesis";//论文
        public const string TrainingInstitution = "TrainingInstitution"; // 培训机构
        public const string TrainingKeyOther = "TrainingKeyOther"; // 培训中的其他关键字
        public const string TrainingOtherInfo = "TrainingOtherInfo"; // 培训中的其他信息
        public const string TypeOfEmployment = "TypeOfEmployment"; // 聘任类型
        public const string WorkExperienceKeyOther = "WorkExperienceKeyOther"; // 工作经历中的其他关键字
        public const string WorkExperienceOtherInfo = "WorkExperienceOtherInfo"; // 工作经历中的其他信息
        public const string Works = "Works";//作品
        public const string YearsOfWorkExperience = "YearsOfWorkExperience"; // 工作年数

        /// <summary>
        /// Gets all keys.
        /// </summary>
        /// <returns></returns>
        public static HashSet<string> GetAllKeys()
        {
            // A new set is built on every call, so a caller may change the returned set without
            // affecting other callers; each call repeats the reflection scan.
            HashSet<string> keyset = new HashSet<string>();
            // The instance is only passed to GetValue. The constant fields are static, so their
            // values are read from the type and the same strings come back.
            PhraseLabel label = new PhraseLabel();
            System.Type type = label.GetType();
            // With no binding flags, GetFields returns every public field, static and instance,
            // including the const labels above. A public field of any other type added later would
            // also be read and turned into text by ToString. The order of the returned fields is
            // not defined, which has no effect because the result is an unordered set.
            FieldInfo[] infos = type.GetFields();
            foreach (FieldInfo info in infos)
            {
                // ToString on a string returns the same text. A public field holding null would
                // make this line throw NullReferenceException.
                string fieldValue = info.GetValue(label).ToString();
                // string.Contains is ordinal and case-sensitive, so "Key" must appear with a
                // capital K: "KeyEmail" passes and "Email" fails. The Contains check on keyset
                // only skips values already present, so if two constants shared a value it would
                // still be stored once.
                if (fieldValue.Contains("Key") && !keyset.Contains(fieldValue))
                {
                    keyset.Add(fieldValue);
                }
            }
            // Holds every label whose value contains "Key". This set and the one from GetAllValues
            // have no label in common, and together they cover all the labels.
            return keyset;
        }

        /// <summary>
        /// Gets all values.
        /// </summary>
        /// <returns></returns>
        public static HashSet<string> GetAllValues()
        {
            // Same scan as GetAllKeys with the test reversed, so each label lands in exactly one
            // of the two sets.
            HashSet<string> keyset = new HashSet<string>();
            PhraseLabel label = new PhraseLabel();
            System.Type type = label.GetType();
            FieldInfo[] infos = type.GetFields();
            foreach (FieldInfo info in infos)
            {
                // As in GetAllKeys, a public field holding null would throw here.
                string fieldValue = info.GetValue(label).ToString();
                // A label is kept only when "Key" appears nowhere in it. "Degree" is kept, while
                // "EducationKeyOther" is left out even though it does not start with "Key".
                if (!fieldValue.Contains("Key") && !keyset.Contains(fieldValue))
                {
                    keyset.Add(fieldValue);
                }
            }
            // Holds labels such as "Name", "Phone" and "Salary".
            return keyset;
        }



        /// <summary>
        /// Gets all fields.
        /// </summary>
        /// <returns></returns>
        public static HashSet<string> GetAllFields()
        {
            // Same reflection scan with no filter, so the result is the union of GetAllKeys and
            // GetAllValues.
            HashSet<string> keyset = new HashSet<string>();
            PhraseLabel label = new PhraseLabel();
            System.Type type = label.GetType();
            FieldInfo[] infos = type.GetFields();
            foreach (FieldInfo info in infos)
            {
                string fieldValue = info.GetValue(label).ToString();
                if (!keyset.Contains(fieldValue))
                {
                    keyset.Add(fieldValue);
                }
            }
            // The set's count equals the number of distinct public field values in the class.
            return keyset;
        }
    }

}
