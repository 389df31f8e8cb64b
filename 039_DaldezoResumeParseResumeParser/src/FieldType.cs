namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// Field and paragraph names that the work-experience subsection helper looks up; each value
    /// is the name used by the field probabilities (PhraseLabel) and by the paragraph lists.
    /// </summary>
    internal static class FieldType
    {
        public const string Company = "Company";
        public const string JobTitle = "JobTitle";
        public const string WorkExperience = "WorkExperience";
        public const string KeyWorkExperience = "KeyWorkExperience";
    }
}
