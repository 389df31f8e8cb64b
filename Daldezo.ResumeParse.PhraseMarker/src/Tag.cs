/*
 * Holds the tag names as string constants whose values equal their identifiers. A tag check is
 * therefore a plain string comparison, and each value can be read straight from its constant's
 * name.
 */
namespace Daldezo.ResumeParse.PhraseMarker
{
    /// <summary>
    /// TextPhraseMarker 给短语打的标签
    /// </summary>
    public static class Tag
    {
        public const string WorkExperienceDuration = "WorkExperienceDuration";
        public const string SchoolPhrase = "SchoolPhrase";
        public const string DegreePhrase = "DegreePhrase";
        public const string CompanyPhrase = "CompanyPhrase";
        public const string JobTitle = "JobTitle";
        public const string WorkExperiencePhrase = "WorkExperiencePhrase";
        public const string WorkExperienceKeyPhrase = "WorkExperienceKeyPhrase";
        public const string EnglishName = "EnglishName";
        public const string ChineseName = "ChineseName";
    }
}
