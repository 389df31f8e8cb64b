using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParagraphCommon;

namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// Field and paragraph names that the work-experience subsection helper looks up; each value
    /// is the name used by the field probabilities (PhraseLabel) and by the paragraph lists.
    /// </summary>
    internal static class FieldType
    {
        public const string Company = PhraseLabel.Company;
        public const string JobTitle = PhraseLabel.JobTitle;
        public const string WorkExperience = ResumeParagraphNames.WorkExperience_Paragraph;
        public const string KeyWorkExperience = PhraseLabel.KeyWorkExperience;
    }
}
