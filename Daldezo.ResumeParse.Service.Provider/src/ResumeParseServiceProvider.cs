/*
 * Exposes resume parsing as a remotable service. Each call maps the caller's language to the
 * scorer's, runs ResumeScoreService over the text, scores completeness with ResumeJudgerHelper and
 * wraps the parsed resume in a result. The current path returns the analysed resume while scoring
 * its NewResume form; the old path returns and scores OldResume and skips the text cleanup.
 * Standard resumes come from running the current raw parse and converting its output. Every
 * operation logs the input text with any exception and rethrows it.
 */
using System;
using System.Runtime.Remoting;
using Garlavik.Diagnostics;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.ResumeScore;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Service.Contract;
using Daldezo.ResumeParse.Service.Contract.Result;
using Daldezo.ResumeParse.Service.Provider.PublicControl;
using RawResume = Daldezo.ResumeParse.Service.Contract.Result.RawResume;

namespace Daldezo.ResumeParse.Service.Provider
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets remoting clients call this instance through a proxy
    /// rather than receiving a copy.
    /// </summary>
    public class ResumeParseServiceProvider : MarshalByRefObject, IResumeParseService
    {

        [PublicControl]
        public RawResume ParseRawResume(ParseParameter parameter, ResumeText resumeText)
        {
            try
            {
                // Strips every "&#38;" sequence before scoring, so the parser never sees that
                // text; null or whitespace text is passed on unchanged.
                resumeText.Text = TrimOtherInvalidSubString(resumeText.Text);

                // Any input language other than Chinese or English stays Unknown for the scorer.
                ResumeLanguage lang = ResumeLanguage.Unknown;

                Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage language = resumeText.Language;

                if (language == Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage.SimplifiedChinese)
                {
                    lang = ResumeLanguage.Chinese;
                }

                if (language == Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage.English)
                {
                    lang = ResumeLanguage.English;
                }

                // Resume, NewResume and OldResume are all read from this one scorer instance.
                ResumeScoreService s = new ResumeScoreService(resumeText.Text, lang);

                // Completeness is scored on NewResume, while the resume handed back below is
                // s.Resume.
                double boost = ResumeJudgerHelper.GetAnalyseResumeIntegrity(s.NewResume);

                RawResume result = new RawResume();

                // Status is true on every successful return; failures reach the caller as
                // exceptions rather than as a false Status.
                result.Status = true;
                result.AnalyseRawResume = s.Resume;
                result.CompletionBoost = boost;
                // Overwrites the returned resume's language with the one NewResume settled on, so
                // callers see the detected language even when the input was Unknown.
                result.AnalyseRawResume.ResumeLanguage = s.NewResume.ResumeLanguage;
                return result;
            }
            catch (Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(resumeText.Text, ex);
                // Logging the input text first ties the failure to the resume that caused it
                // before the caller receives the exception.
                throw ex;
            }
        }


        private string TrimOtherInvalidSubString(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                text = text.Replace("&#38;", "");
            }

            return text;
        }




        [PublicControl]
        public RawResume ParseRawResumeOld(ParseParameter parameter, ResumeText resumeText)
        {
            try
            {
                // Unlike ParseRawResume, the text is not stripped of "&#38;" before scoring.
                ResumeLanguage lang = ResumeLanguage.Unknown;
                Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage language = resumeText.Language;

                if (language == Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage.SimplifiedChinese)
                {
                    lang = ResumeLanguage.Chinese;
                }

                if (language == Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage.English)
                {
                    lang = ResumeLanguage.English;
                }

                ResumeScoreService s = new ResumeScoreService(resumeText.Text, lang);

                // Here the old-format resume is both the one scored and the one returned.
                double boost = ResumeJudgerHelper.GetAnalyseResumeIntegrity(s.OldResume);

                RawResume result = new RawResume();

                result.Status = true;
                result.AnalyseRawResume = s.OldResume;
                result.CompletionBoost = boost;
                result.AnalyseRawResume.ResumeLanguage = s.OldResume.ResumeLanguage;
                return result;
            }
            catch (Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(resumeText.Text, ex);
                throw ex;
            }
        }

        [PublicControl]
        public StandardResume ParseStandardResume(ParseParameter parameter, ResumeText resumeText)
        {
            try
            {
                // The timer is stopped only on the normal path; an exception skips the Stop call.
                var timer = Timing.Start("ParseStandardResume");

                StandardResume result = new StandardResume();
                // Reuses the current raw parse, so the "&#38;" stripping and NewResume scoring
                // apply to standard resumes too.
                RawResume raw = ParseRawResume(parameter, resumeText);

                // A null raw result would leave result with its default fields and no message.
                if (raw != null)
                {
                    if (raw.Status == true)
                    {
                        result.Status = true;
                        // Converts the analysed resume into the older standard form before its
                        // language is set.
                        result.Resume = Converter.AnalyseRawResume2OldStandardResume(raw.AnalyseRawResume);
                        result.CompletionBoost = raw.CompletionBoost;
                        // Only English maps to English; Unknown and every other value are
                        // reported as Chinese.
                        result.Resume.Language = raw.AnalyseRawResume.ResumeLanguage == ResumeLanguage.English ? Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage.English : Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeLanguage.SimplifiedChinese;
                    }
                    else
                    {
                        result.Status = false;
                        // Passing on the raw result's message tells callers why the parse failed.
                        result.Message = raw.Message;
                    }
                }

                Timing.Stop(timer);
                return result;
            }
            catch (Exception ex)
            {
                // ParseRawResume has already logged and rethrown its own failures, so such an
                // exception is logged twice.
                Garlavik.Logging.LoggerHelper.WriteException(resumeText.Text, ex);
                throw ex;
            }
        }
    }
}
