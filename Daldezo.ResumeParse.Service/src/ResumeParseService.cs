/*
 * Exposes resume parsing as a service by passing each call to a provider created once in the
 * constructor and timing it with Timing.Start/Stop. The Parse methods hand their arguments
 * straight to the provider and cast its result to the contract type. The Extract methods instead
 * build a default ParseParameter and copy the incoming text into a new ResumeText. They wrap a
 * successful result in an extracted-result object marked NonTemplate and log any failure,
 * returning null.
 */
using System;
using System.ServiceModel;
using Garlavik.Diagnostics;
using Garlavik.Daldezo.Services.Clients.ResumeExtraction;
using Garlavik.Logging;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Service.Contract;
using Daldezo.ResumeParse.Service.Contract.Result;
using Daldezo.ResumeParse.Service.Provider;

namespace Daldezo.ResumeParse.Service
{
    [ServiceBehavior(
        AddressFilterMode = AddressFilterMode.Prefix)]
    public partial class ResumeParseService : IResumeParseService, Daldezo.ResumeParse.Service.Contract.IResumeExtraction
    {
        /// <summary>
        /// Assigned only in the constructor; every operation below goes through this instance.
        /// </summary>
        private ResumeParseServiceProvider serviceProvider;

        public RawResume ParseRawResume(
            ParseParameter parameter,
            ResumeText resumeText)
        {
            // The label passed to Timing.Start names the operation being timed, and Stop closes
            // the same timing handle.
            Timing timing = Timing.Start("ParseRawResume");
            object ret = serviceProvider.ParseRawResume(parameter, resumeText);
            Timing.Stop(timing);
            // The result is held as object, so a value of another type fails here with
            // InvalidCastException, while null passes through the cast.
            return (RawResume)ret;
        }

        public RawResume ParseRawResumeOld(
            ParseParameter parameter,
            ResumeText resumeText)
        {
            Timing timing = Timing.Start("ParseRawResumeOld");
            object ret = serviceProvider.ParseRawResumeOld(parameter, resumeText);
            Timing.Stop(timing);
            return (RawResume)ret;
        }

        public StandardResume ParseStandardResume(ParseParameter parameter, ResumeText resumeText)
        {
            Timing timing = Timing.Start("ParseStandardResume");
            object ret = serviceProvider.ParseStandardResume(parameter, resumeText);
            Timing.Stop(timing);
            return (StandardResume)ret;
        }

        public ResumeExtractedResultOfRawResume ExtractRawResume(ExtractParameter parameter, Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeText resumeText)
        {
            try
            {
                Timing timing = Timing.Start("ExtractRawResume");
                // The ExtractParameter is not passed on; a default ParseParameter is used, and
                // Language, Source and Text are copied across because the incoming ResumeText is a
                // different type from the provider's.
                RawResume result =
                    serviceProvider.ParseRawResume(
                        new ParseParameter(),
                        new ResumeText
                            {
                                Language = resumeText.Language,
                                Source = resumeText.Source,
                                Text = resumeText.Text,
                            });

                ResumeExtractedResultOfRawResume converted;
                // Status false means the provider did not produce a usable resume, and its Message
                // carries the reason.
                if (result.Status)
                {
                    // The provider's raw result goes through Converter before it is returned, and
                    // CompletionBoost becomes the reported Completion.
                    converted = new ResumeExtractedResultOfRawResume
                                    {
                                        Mode = ExtractMode.NonTemplate,
                                        Completion = result.CompletionBoost,
                                        Resume =
                                            Converter.AnalyseRawResume2OldRawResume(
                                              result.AnalyseRawResume)
                                    };
                }
                else
                {
                    // This is caught by the handler below, so callers get null rather than this
                    // exception.
                    throw new Exception(result.Message);
                }

                Timing.Stop(timing);
                return converted;
            }
            catch (Exception ex)
            {
                // Any failure, including a provider exception or a false Status, is logged and
                // turned into a null result.
                LoggerHelper.WriteException(ex);
                return null;
            }
        }

        public ResumeExtractedResultOfResume ExtractResume(ExtractParameter parameter, ResumeText resumeText)
        {
            try
            {
                Timing timing = Timing.Start("ExtractResume");
                // Same flow as ExtractRawResume, but the standard Resume is returned as is, with
                // no conversion.
                StandardResume result =
                    serviceProvider.ParseStandardResume(
                        new ParseParameter(),
                        new ResumeText
                        {
                            Language = resumeText.Language,
                            Source = resumeText.Source,
                            Text = resumeText.Text,
                        });

                ResumeExtractedResultOfResume converted;
                if (result.Status)
                {
                    converted = new ResumeExtractedResultOfResume
                    {
                        Mode = ExtractMode.NonTemplate,
                        Resume = result.Resume,
                        Completion = result.CompletionBoost,
                    };
                }
                else
                {
                    throw new Exception(result.Message);
                }

                Timing.Stop(timing);
                return converted;
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Runs once per service instance.
        /// </summary>
        public ResumeParseService()
        {
            // The provider comes from ProviderFactory and is in place before Initialize is called
            // with this instance.
            serviceProvider = ProviderFactory.Create<ResumeParseServiceProvider>();
            Initialize(this);
        }
    }
}
