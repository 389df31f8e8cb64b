/*
 * Language of an edited resume: 1 is Chinese and 2 is English.
 */
namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// MarketResume.Language
    /// </summary>
    public enum EditResumeLanguage
    {
        Chinese = 1,
        English = 2
    }
}
