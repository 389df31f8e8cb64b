using System;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// Free-text resume sections, each in a Chinese and an English form. Nothing here is
    /// HTML-encoded, so callers must encode before display.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ParagraphText
    {
        /// <summary>
        /// ResumeId and EmployerId are not DataMembers and are lost in data-contract copies; set
        /// them again after deserializing.
        /// </summary>
        public int ResumeId { get; set; }

        public int EmployerId { get; set; }
        /// <summary>
        /// 项目经历
        /// </summary>
        [DataMember]
        public string ProjectExperience { get; set; }

        /// <summary>
        /// 语言能力
        /// </summary>
        [DataMember]
        public string LanguageSkill { get; set; }

        /// <summary>
        /// 培训背景
        /// </summary>
        [DataMember]
        public string TrainingInfo { get; set; }

        /// <summary>
        /// 专业技能
        /// </summary>
        [DataMember]
        public string Skill { get; set; }

        /// <summary>
        /// 奖惩情况
        /// </summary>
        [DataMember]
        public string Reward { get; set; }

        /// <summary>
        /// 兴趣爱好
        /// </summary>
        [DataMember]
        public string Hobby { get; set; }

        /// <summary>
        /// 自荐信
        /// </summary>
        [DataMember]
        public string CareerObject { get; set; }

        /// <summary>
        /// 项目经历-英文
        /// </summary>
        [DataMember]
        public string ProjectExperienceEn { get; set; }

        /// <summary>
        /// 语言能力-英文
        /// </summary>
        [DataMember]
        public string LanguageSkillEn { get; set; }

        /// <summary>
        /// 培训背景-英文
        /// </summary>
        [DataMember]
        public string TrainingInfoEn { get; set; }

        /// <summary>
        /// 专业技能-英文
        /// </summary>
        [DataMember]
        public string SkillEn { get; set; }

        /// <summary>
        /// 奖惩情况-英文
        /// </summary>
        [DataMember]
        public string RewardEn { get; set; }

        /// <summary>
        /// 兴趣爱好-英文
        /// </summary>
        [DataMember]
        public string HobbyEn { get; set; }

        /// <summary>
        /// 自荐信-英文
        /// </summary>
        [DataMember]
        public string CareerObjectEn { get; set; }

        /// <summary>
        /// 证书
        /// </summary>
        [DataMember]
        public string Certification { get; set; }

        /// <summary>
        /// 证书-英文
        /// </summary>
        [DataMember]
        public string CertificationEn { get; set; }
    }
}
