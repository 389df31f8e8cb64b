/*
 * Builds an AnalyseRawResume from tokenized text and a list of detected paragraph ranges.
 * DoGetResume pairs every phrase with its line index, keeps the ranges that pass a filter, maps
 * each kept range to the lines it spans, and attaches the field list for its paragraph name. The
 * paragraphs then go to IterativeResumeBuilder.GetResume. After that, the section text properties
 * of the result are assigned by paragraph name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using Daldezo.ResumeParse.Common.ParagraphCommon;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    using ParagraphKeys = Daldezo.ResumeParse.NewResumeParser.ParagraphCommon.ParagraphKeys;
    /// <summary>
    /// 根原始上生成简历
    /// </summary>
    internal sealed class RawResumeBuilder
    {
        internal AnalyseRawResume DoGetResume(Text text, LinkedList<ParagraphRange> linkedRangeList)
        {
            List<Paragraph> paragraphList = new List<Paragraph>();

            //获取所有的短语
            List<Phrase> allPhraseList = text.ToPhraseList();

            // Phrases in line order, each paired with its line's Index. A range's MinIndex and
            // MaxIndex are used as positions both in this list and in allPhraseList.
            List<KeyValuePair<int, Phrase>> lineNum_phrase_list = new List<KeyValuePair<int, Phrase>>();
            foreach (Line line in text.Lines)
            {
                foreach (Phrase phrase in line.Phreses)
                {
                    lineNum_phrase_list.Add(new KeyValuePair<int, Phrase>(line.Index, phrase));
                }
            }

            foreach (ParagraphRange item in linkedRangeList)
            {
                // A range is kept only if its State is not Paragraph. A 教育经历 range is also dropped
                // when the phrase at its MinIndex has a FieldName containing 学校. It is dropped as
                // well when any phrase after MaxIndex has FieldName Key_Education with
                // FieldProbability at or above the default threshold, so a later education section
                // takes precedence.
                if (item.State != RangeState.Paragraph &&
                    (item.ParagraphName != "教育经历" || !text.ToPhraseList()[item.MinIndex].FieldName.Contains("学校")) &&
                    //处理为："20080901 - 20140509                                 信电 | 电子系 | 电子技术与智能控制系统（本科）"
                    //的情况
                    (item.ParagraphName != "教育经历" || allPhraseList.Where(
                    //1.必须在当前段落之后才能生成教育经历段落
                    //2.之后的Phrase是FieldName等于"教育经历"
                    //3.该Phrase的FieldName概率大于默认概率
                        (p, i) => i > item.MaxIndex &&
                            p.FieldName.Equals(ParagraphKeys.Key_Education) &&
                            p.FieldProbability >= ParagraphKeys.ParagraphKey_DefaultProbabilityThreshold).Count() <= 0)
                    )
                {
                    Paragraph paragraph = new Paragraph(item.ParagraphName, null);
                    try
                    {
                        // A paragraph name missing from the dictionary throws. The exception is
                        // logged and the paragraph is still added without that field list.
                        paragraph.FieldList = ParagraphFieldHelper.SubParagraphFieldListDic[item.ParagraphName];
                    }
                    catch (Exception e)
                    {
                        Garlavik.Logging.LoggerHelper.WriteException(e);
                    }

                    //算出段落的LineIndex范围
                    int minLineIndex = lineNum_phrase_list[item.MinIndex].Key;
                    int maxLineIndex = lineNum_phrase_list[item.MaxIndex].Key;

                    paragraph.Lines = text.Lines.Where(
                        delegate(Line line)
                        {
                            return line.Index >= minLineIndex && line.Index <= maxLineIndex;
                        }).ToList();

                    paragraphList.Add(paragraph);
                }
            }

            AnalyseRawResume rawResume = IterativeResumeBuilder.GetResume(text, paragraphList);

            // Runs after GetResume so that the section text properties are set on the object it
            // returned.
            DoGetParagraphText(rawResume, lineNum_phrase_list);

            return rawResume;
        }

        /// <summary>
        /// Fills eight section text properties, each looked up by the Chinese paragraph name passed
        /// to the overload below.
        /// </summary>
        private void DoGetParagraphText(AnalyseRawResume rawResume, List<KeyValuePair<int, Phrase>> phraseLineList)
        {
            rawResume.WorkExperienceText = DoGetParagraphText("工作经历", phraseLineList);

            rawResume.EducationText = DoGetParagraphText("教育经历", phraseLineList);

            rawResume.LanguageSkillText = DoGetParagraphText("语言能力", phraseLineList);

            rawResume.SkillText = DoGetParagraphText("技能特长", phraseLineList);

            rawResume.TrainingInfoText = DoGetParagraphText("培训信息", phraseLineList);

            rawResume.CertificationText = DoGetParagraphText("证书奖励", phraseLineList);

            rawResume.ProjectExperienceText = DoGetParagraphText("项目经历", phraseLineList);

            rawResume.RewardsText = DoGetParagraphText("所获奖励", phraseLineList);
        }
        private string DoGetParagraphText(string paragraphName, List<KeyValuePair<int, Phrase>> phraseLineList)
        {
            return string.Empty;
        }
    }
}
