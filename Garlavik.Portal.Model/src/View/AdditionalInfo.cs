using System.Collections.Generic;

namespace Garlavik.Portal.Model.View
{
    /// <summary>
    /// 附加信息
    /// </summary>
    public class AdditionalInfo
    {
        /// <summary>
        /// 资格证列表
        /// </summary>
        public List<ResumeCertification> Certifications { get; set; }

        /// <summary>
        /// 培训经历列表
        /// </summary>
        public List<ResumeTraining> Trainings { get; set; }

        /// <summary>
        /// Skill列表
        /// </summary>
        public List<Skill> Skills { get; set; }
    }
}
