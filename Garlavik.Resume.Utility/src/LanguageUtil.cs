/*
 * Extension that converts a resume language to a portal language: English maps to English and
 * SimplifiedChinese to Chinese, and any other value falls back to the portal enum's default.
 */
using Garlavik.Daldezo.Services.DataContracts.Seeking;

namespace Garlavik.Resume.Utility
{
    public static class LanguageUtil
    {
        public static Portal.Model.Language ToPortalLanguage(this ResumeLanguage language)
        {
            if (language == ResumeLanguage.English) return Portal.Model.Language.English;
            else if (language == ResumeLanguage.SimplifiedChinese) return Portal.Model.Language.Chinese;
            return default(Portal.Model.Language);
        }
    }
}
