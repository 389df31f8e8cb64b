/*
 * Scores how complete a parsed resume is and judges whether text counts as a resume at all. Both
 * checks convert the analysed form into the older raw resume shape and score it with BoostUtil's
 * completion boost. The judgement compares that score with a threshold read from the IsResumeNum
 * app setting on every access.
 */
using System;
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using Daldezo.ResumeParse.Resume.Utility;
using Daldezo.ResumeParse.Common.DataContracts;
using System.Configuration;
using Daldezo.ResumeParse.Service.Common;
using RawResume = Garlavik.Daldezo.Services.DataContracts.Seeking.RawResume;

namespace Daldezo.ResumeParse.Service.Provider
{
    public class ResumeJudgerHelper
    {
        /// <summary>
        /// 获取简历判定数 可通过配置修改
        /// </summary>
        public static double IsResumeNum
        {
            get
            {
                double result = 0;
                // A missing, blank or unparsable setting leaves the threshold at 0, so any
                // positive score counts as a resume.
                if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["IsResumeNum"]))
                    Double.TryParse(ConfigurationManager.AppSettings["IsResumeNum"], out result);
                return result;
            }
        }

        /// <summary>
        /// 获取简历完整度
        /// </summary>
        public static double GetAnalyseResumeIntegrity(AnalyseRawResume resume)
        {
            return GetRawResumeIntegrity(Daldezo.ResumeParse.Service.Common.Converter.AnalyseRawResume2OldRawResume(resume));
        }

        public static double GetRawResumeIntegrity(RawResume resume)
        {
            try
            {
                return BoostUtil.GetCompletionBoostForStandardRaw(resume, true);
            }
            catch (Exception ex)
            {
                LogHelper.AddLog(ex);
                // A scoring failure is logged and yields this fixed value instead of reaching the
                // caller.
                return 0.6111;
            }
        }

        public static bool IsResume(AnalyseRawResume resume)
        {
            return IsResume(Daldezo.ResumeParse.Service.Common.Converter.AnalyseRawResume2OldRawResume(resume));
        }

        public static bool IsResume(RawResume resume)
        {
            // Unlike GetRawResumeIntegrity, a scoring exception is not caught here, and a score
            // equal to the threshold is not a resume.
            return BoostUtil.GetCompletionBoostForStandardRaw(resume, true) > IsResumeNum;

        }
    }
}
