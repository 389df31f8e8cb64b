using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.ResumeParser;
using Daldezo.ResumeParse.ResumeScore.ResumeHelper;
using Garlavik.Resume.NewParser.Util;

namespace Daldezo.ResumeParse.ResumeScore
{
    /// <summary>
    /// 简历解析与合并：
    /// parses one resume text with the old paragraph builder (039) and the new tree builder (036)
    /// and merges the two by the field weights. Where the old builder gives nothing an empty resume
    /// takes its place, and where the new one gives nothing the old parse does.
    /// </summary>
    public class ResumeScoreService
    {
        /// <summary>
        /// 老简历
        /// </summary>
        public AnalyseRawResume OldResume { get; private set; }

        /// <summary>
        /// 新简历
        /// </summary>
        public AnalyseRawResume NewResume { get; private set; }

        /// <summary>
        /// 合并简历
        /// </summary>
        public AnalyseRawResume Resume { get; private set; }

        public ResumeScoreService(string text, ResumeLanguage lang)
        {
            var parser = new Parser(text);
            if (lang == ResumeLanguage.Unknown)
            {
                // A text with a CJK ideograph is taken as Chinese when the caller names no language.
                lang = text.HasChinese() ? ResumeLanguage.Chinese : ResumeLanguage.English;
            }

            var labelledText = parser.Parse();
            // The old builder runs first, since the new one writes its own marks into the text.
            OldResume = parser.Convert2AnalyseRawResume(labelledText) ?? new AnalyseRawResume();
            // Where the new builder gives nothing, the old parse stands in for it.
            NewResume = parser.Convert2AnalyseRawResume2(labelledText) ?? OldResume;
            OldResume.ResumeLanguage = lang;
            NewResume.ResumeLanguage = lang;

            Resume = new ScoreModelHelper(OldResume, NewResume).Resume;
        }
    }
}
