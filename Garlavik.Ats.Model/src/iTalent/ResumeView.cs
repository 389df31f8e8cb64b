/*
 * A resume detail view that gathers basic info, work intention, lists of certifications,
 * education, languages, skills, training and work experience, and other sections. HideContact
 * masks the contact fields of the basic info and records the masking in IsContactHidden.
 * ResumeWorkIntendView.IsNull reports whether the candidate gave any work intention at all. The
 * sections are plain properties that may be null, and only BasicInfo is checked before use.
 */
using System.Collections.Generic;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 获取简历详情视图实体
    /// </summary>
    public sealed class ResumeView
    {
        /// <summary>
        /// 简历ID
        /// </summary>
        public int ResumeId { get; set; }

        public string WorkExperienceDetailsEn { get; set; }
        public string WorkExperienceDetails { get; set; }

        /// <summary>
        /// 简历来源
        /// </summary>
        public string ResumeSource { get; set; }

        /// <summary>
        /// 招聘渠道
        /// </summary>
        public string RecruitChannel { get; set; }

        /// <summary>
        /// 基本信息
        /// </summary>
        public ResumeBasicInfoView BasicInfo { get; set; }

        /// <summary>
        /// 期望工作
        /// </summary>
        public ResumeWorkIntendView WorkIntend { get; set; }

        /// <summary>
        /// 资格证书列表
        /// </summary>
        public List<ResumeCertificationView> Certifications { get; set; }

        /// <summary>
        /// 教育经历列表
        /// </summary>
        public List<ResumeEducationView> EducationExperiences { get; set; }

        /// <summary>
        /// 外语信息列表
        /// </summary>
        public List<ResumeLanguageView> LanguageInfoes { get; set; }

        /// <summary>
        /// 技能信息列表
        /// </summary>
        public List<ResumeSkillView> Skills { get; set; }

        /// <summary>
        /// 培训经历列表
        /// </summary>
        public List<ResumeTrainingView> TrainExperiences { get; set; }

        /// <summary>
        /// 工作经历列表
        /// </summary>
        public List<ResumeExperienceView> WorkExperiences { get; set; }

        /// <summary>
        /// 其他信息
        /// </summary>
        public ResumeOther ResumeOther { get; set; }

        /// <summary>
        /// 简历正文信息
        /// </summary>
        public ParagraphText ParagraphText { get; set; }

        /// <summary>
        /// 简历联系方式变成*，标记联系方式已经隐藏
        /// </summary>
        public void HideContact()
        {
            // Without basic info nothing is masked, but the flag below is still set.
            if (BasicInfo != null)
            {
                // Each non-empty field becomes exactly "***" whatever its original length, and a
                // null or empty field becomes an empty string. A filled phone shows "***", while a
                // missing one shows nothing. Six fields are masked: the address in both languages,
                // both phones, the document number and the email.
                this.BasicInfo.Address = string.IsNullOrEmpty(this.BasicInfo.Address)
                    ? string.Empty
                    : "***";
                this.BasicInfo.AddressEn = string.IsNullOrEmpty(this.BasicInfo.AddressEn)
                    ? string.Empty
                    : "***";
                this.BasicInfo.AlternativePhone = string.IsNullOrEmpty(this.BasicInfo.AlternativePhone)
                    ? string.Empty
                    : "***";
                this.BasicInfo.DocumentNumber = string.IsNullOrEmpty(this.BasicInfo.DocumentNumber)
                    ? string.Empty
                    : "***";
                this.BasicInfo.Email = string.IsNullOrEmpty(this.BasicInfo.Email)
                   ? string.Empty
                   : "***";
                this.BasicInfo.Phone = string.IsNullOrEmpty(this.BasicInfo.Phone)
                   ? string.Empty
                   : "***"; 
            }
            // The flag is set even when BasicInfo was null, so callers treat the view as hidden in
            // either case.
            this.IsContactHidden = true;
        }

        /// <summary>
        /// 联系方式是否被隐藏
        /// </summary>
        public bool IsContactHidden { get; set; }
    }

    /// <summary>
    /// 简历的期望工作
    /// </summary>
    public class ResumeWorkIntendView
    {
        /// <summary>
        /// 期望工作地点
        /// </summary>
        public string IntentionLocations { get; set; }

        /// <summary>
        /// 期望职位
        /// </summary>
        public string IntentionRoles { get; set; }

        /// <summary>
        /// 期望行业
        /// </summary>
        public string IntentionIndustries { get; set; }

        /// <summary>
        /// 期望工作类型
        /// </summary>
        public string IntentionJobType { get; set; }

        /// <summary>
        /// 到岗时间(候选人最快到岗时间)
        /// </summary>
        public string StartWork { get; set; }

        /// <summary>
        /// 期望薪资，值代表候选人可接受的薪资范围(单选值)
        /// </summary>
        public int? IntentionSalary { get; set; }

        /// <summary>
        /// 期望薪资类型
        /// </summary>
        public string SalaryCurrency { get; set; }

        /// <summary>
        /// 简历的期望工作是否为空
        /// </summary>
        public bool IsNull()
        {
            // Returns false at the first field that carries content. Strings made only of
            // whitespace count as empty.
            if (!string.IsNullOrWhiteSpace(IntentionLocations))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(IntentionRoles))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(IntentionIndustries))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(IntentionJobType))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(StartWork))
            {
                return false;
            }
            // A salary of zero or below counts as not given, the same as null. For example, 0 with
            // every other field blank yields true, while 8000 yields false.
            if (this.IntentionSalary != null)
            {
                if (IntentionSalary.Value > 0)
                {
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(SalaryCurrency))
            {
                return false;
            }
            // Reached only when every text field is null or whitespace and the salary is null or
            // not positive.
            return true;
        }
    }
}
