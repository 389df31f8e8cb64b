/*
 * Eight optional free-text resume paragraphs, each a plain string that stays null when absent.
 */
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// Without IExtensibleDataObject, members this contract does not define are dropped when a
    /// message is read, unlike the other resume sections.
    /// </summary>
    [DataContract]
    public class ParagraphText
    {
        //精通的领域
        //语言技能
        //培训
        //技能
        //个人成就
        //兴趣爱好
        //职业目标
        //证书

        [DataMember]
        public string ProjectExperience { get; set; }

        [DataMember]
        public string LanguageSkill { get; set; }

        [DataMember]
        public string TrainingInfo { get; set; }

        [DataMember]
        public string Skill { get; set; }

        [DataMember]
        public string Reward { get; set; }

        [DataMember]
        public string Hobby { get; set; }

        [DataMember]
        public string CareerObject { get; set; }

        [DataMember]
        public string Certification { get; set; }
    }
}
