using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    #region 工作经历关键字
    
    /// <summary>
    /// 工作经历关键字
    /// </summary>
    [DataContract]
    public sealed class KeyWorkExperience
    {
        /// <summary>
        /// 简历信息Id
        /// </summary>
        [DataMember]
        public int Info_Id { get; set; }
        /// <summary>
        /// 简历基本信息Id
        /// </summary>
        [DataMember]
        public int Resume_Id { get; set; }
        /// <summary>
        /// 成绩关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("成绩关键字")]
        [ResumeField, MatchFieldsAttribute("Achievement")]
        public string KeyAchievement { get; set; }
        /// <summary>
        /// 公司名称关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("公司名称关键字")]
        [ResumeField, MatchFieldsAttribute("Company")]
        public string KeyCompany { get; set; }
        /// <summary>
        /// 行业关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("行业关键字")]
        [ResumeField, MatchFieldsAttribute("Industry")]
        public string KeyIndustry { get; set; }
        /// <summary>
        /// 公司类型关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("公司类型关键字")]
        [ResumeField, MatchFieldsAttribute("CompanyType")]
        public string KeyCompanyType { get; set; }
        /// <summary>
        /// 汇报对象关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("汇报对象关键字")]
        [ResumeField, JobInfoType("WorkExperience"), MatchFieldsAttribute("JobTitle")]
        public string KeyDirectReport { get; set; }
        /// <summary>
        /// 工作职位关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("工作职位关键字")]
        [ResumeField, MatchFieldsAttribute("JobTitle")]
        public string KeyJobTitle { get; set; }
        /// <summary>
        /// 工作职责关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("工作职责关键字")]
        [ResumeField, JobInfoType("WorkExperience"), MatchFields("JobDescription, Description")]
        public string KeyJobDescription { get; set; }
        /// <summary>
        /// 工作地点关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("工作地点关键字")]
        [ResumeField, MatchFields("Location, Address")]
        public string KeyLocation { get; set; }
        /// <summary>
        /// 月薪关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("月薪关键字")]
        [MatchFields("Salary")][ResumeField]        
        public string KeyMonthlysalary { get; set; }
        /// <summary>
        /// 下属人数关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("下属人数关键字")]
        [ResumeField, MatchFields("Subordinates"),JobInfoType("WorkExperience")]
        public string KeyNumberOfSubordinate { get; set; }
        /// <summary>
        /// 项目经验关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("项目经验关键字")]
        [ResumeField, ResumeFieldParagraph("ProjectExperience"), ResumeFieldSubParagraph("ProjectExperience")]
       public string KeyProjectExperience { get; set; }
       /// <summary>
       /// 其他信息关键字
       /// </summary>
       [DataMember]
       [System.ComponentModel.Description("其他信息关键字")]
       [ResumeField("WorkExperienceKeyOther")]
       public string KeyOther { get; set; }
    }
    #endregion

}
