using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Sealed, and holds no En fields, so the language copy walks it without changing anything.
    /// </summary>
    public sealed class ExtendData
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        /// <value></value>
        public string Email { get; set; }
        /// <summary>
        /// LastUpdateDate and CurrentIndustryId are not nullable, so an unset value reads as
        /// DateTime.MinValue or 0.
        /// </summary>
        public DateTime LastUpdateDate { get; set; }
        public int CurrentIndustryId { get; set; }

        /// <summary>
        /// 简历原始内容
        /// </summary>
        /// <value></value>
        public string OriginalText { get; set; }

        /// <summary>
        /// 简历语种
        /// </summary>
        /// <value></value>
        public Language ResumeLanguage { get; set; }
    }
}
