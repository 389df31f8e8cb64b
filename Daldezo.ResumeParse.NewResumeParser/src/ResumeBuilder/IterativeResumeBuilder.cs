/*
 * Builds a parsed resume from the resume's text and its detected paragraphs. GetResume links a
 * ParagraphResumeMatcher to the same resume and paragraph list, then fills the resume one section
 * at a time. It first sets the key data, then personal details and the per-thread name boundary,
 * then education, work, objective and current job, additional and self-description text, skills,
 * certifications, training and projects. It finishes with the other-info steps. Helper delegates
 * are created on first use and cached in static PhraseSelectors fields.
 */
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public partial class IterativeResumeBuilder
    {
        /// <summary>
        /// Static and not thread-static, so one list starts empty and is shared by every thread and
        /// call.
        /// </summary>
        private static List<string> descriptionFieldKeyList = new List<string>();// 自我描述
        /// <summary>
        /// This is kept per thread and reset to 1 at the start of each GetResume call. When no
        /// name phrase is found, it stays 1.
        /// </summary>
        [ThreadStatic]
        private static int nameBoundary = 1;

        /// <summary>
        /// Matches only an empty position right after a four-digit year, an optional separator and
        /// a month from 1 to 12, with an optional month suffix, and only when no digit follows. For
        /// "1990.05" the match sits after "05"; for "1990-123" there is no match.
        /// </summary>
        private static readonly Regex BirthRegex = new Regex(@"(?<=\d{4}(年|\.|-)?(0?[1-9]|1[0-2])(月)?)(?!\d)");//可能含有出生年月开始的位置


        /// <summary>
        /// Captures the text after a name label and optional spaces or colons, stopping before
        /// whitespace. It excludes quotes, CR/LF and the listed characters, and whitespace must
        /// follow the captured text.
        /// </summary>
        private static readonly Regex regex1 = new Regex(@"(?<=(姓名|名字)\s*[:|：]*\s*)[^""二，。；\r\n]*(?=\s)");//(姓名|名字){空格} [开头 ^开头[内{空格}]*{空格}]结尾

        /// <summary>
        /// Accepts a whole string of 2 to 5 characters, none of them a quote, CR/LF or one of the
        /// listed characters.
        /// </summary>
        private static readonly Regex regex2 = new Regex(@"^[^""二，。；\r\n]{2,5}$");//开头[内{空格}]{校正位数}结尾

        /// <summary>
        /// NoInlining makes this method always run as its own call frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static AnalyseRawResume GetResume(Text text, List<Paragraph> paragraphList)
        {
            // Empty input yields null rather than an empty resume, so callers must check for null.
            if (text == null || text.Lines == null || text.Lines.Count <= 0)
            {
                return null;
            }

            // Needed because the field is thread-static and would otherwise carry a value over
            // from an earlier call on the same thread.
            IterativeResumeBuilder.nameBoundary = 1;
            AnalyseRawResume resume = new AnalyseRawResume();
            // The matcher shares this resume object, so what the setters write can be seen by
            // later lookups.
            ParagraphResumeMatcher matcher = new ParagraphResumeMatcher();
            matcher.paragraphList = paragraphList;
            matcher.resume = resume;
            Func<string, List<Paragraph>> findParagraphFunc = matcher.FindParagraphFunc = new Func<string, List<Paragraph>>(matcher.FindParagraphs);
            // The ?? pattern creates the merge delegate once and reuses the cached one on later
            // calls.
            matcher.ParagraphUniteFunc = IterativeResumeBuilder.PhraseSelectors.MergeParagraphsFunc ?? (IterativeResumeBuilder.PhraseSelectors.MergeParagraphsFunc = new Func<List<Paragraph>, Paragraph>(IterativeResumeBuilder.PhraseSelectors.Instance.MergeParagraphs));

            // Sections read as one paragraph go through add, while sections that may repeat get
            // the whole list from findParagraphFunc.
            Func<string, Paragraph> add = new Func<string, Paragraph>(matcher.GetUniteParagraph);
            // Sets resume.KeyResume before any paragraph is requested from the matcher that holds
            // this resume.
            IterativeResumeBuilder.SetParagraphKey(resume, text);

            Paragraph paragraph1 = add(nameof (KeyResume.ParagraphKeyResume.Personal));
            IterativeResumeBuilder.SetPersonalInfomation(resume, paragraph1, text);
            // The boundary search runs only when SetPersonalInfomation produced a non-blank name;
            // otherwise nameBoundary stays 1.
            if (resume != null && resume.PersonalInfomation != null && (resume.PersonalInfomation.BaseInfo != null && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Name)))
            {
                // Each line of the personal paragraph is mapped to a name-phrase candidate, and
                // only candidates that pass HasPhrasePair are kept.
                List<IndexedPhrase<Phrase, int>> list = Enumerable.ToList<IndexedPhrase<Phrase, int>>(Enumerable.Where<IndexedPhrase<Phrase, int>>(Enumerable.Select<Line, IndexedPhrase<Phrase, int>>((IEnumerable<Line>) paragraph1.Lines, new Func<Line, IndexedPhrase<Phrase, int>>(matcher.FindNamePhrase)), IterativeResumeBuilder.PhraseSelectors.PhraseIndexPairFilter ?? (IterativeResumeBuilder.PhraseSelectors.PhraseIndexPairFilter = new Func<IndexedPhrase<Phrase, int>, bool>(IterativeResumeBuilder.PhraseSelectors.Instance.HasPhrasePair))));
                if (list != null && list.Count > 0)
                {
                    if (list.Count == 1)
                    {
                        // With exactly one candidate its line index is used directly, for example
                        // index 3 gives nameBoundary 3.
                        IterativeResumeBuilder.nameBoundary = list[0].Index;
                    }
                    else
                    {
                        // With several name candidates, the personal lines are searched again for
                        // phrase pairs that have a value, which give a reference index.
                        List<IndexedPhrase<Phrase, int>> list1 = Enumerable.ToList<IndexedPhrase<Phrase, int>>(Enumerable.Where<IndexedPhrase<Phrase, int>>(Enumerable.Select<Line, IndexedPhrase<Phrase, int>>((IEnumerable<Line>) paragraph1.Lines, IterativeResumeBuilder.PhraseSelectors.LineToPhraseIndexPair ?? (IterativeResumeBuilder.PhraseSelectors.LineToPhraseIndexPair = new Func<Line, IndexedPhrase<Phrase, int>>(IterativeResumeBuilder.PhraseSelectors.Instance.FindPhrasePairInLine))), IterativeResumeBuilder.PhraseSelectors.PhraseIndexPairHasValue ?? (IterativeResumeBuilder.PhraseSelectors.PhraseIndexPairHasValue = new Func<IndexedPhrase<Phrase, int>, bool>(IterativeResumeBuilder.PhraseSelectors.Instance.HasPhrasePairValue))));
                        if (list1 != null && list1.Count > 0)
                        {
                            IterativeResumeBuilder.GenderIndexDistance genderDistance = new IterativeResumeBuilder.GenderIndexDistance();
                            // Only the first such line's index is used as the reference.
                            genderDistance.genderIndex = list1[0].Index;
                            // Each name candidate is ranked by ComputeGenderDistance and ordered
                            // by GetSpace. The index of the first one is taken; OrderBy is stable,
                            // so ties keep line order.
                            IterativeResumeBuilder.nameBoundary = Enumerable.First<RankedPhrase<int, IndexedPhrase<Phrase, int>>>(Enumerable.OrderBy<RankedPhrase<int, IndexedPhrase<Phrase, int>>, int>(Enumerable.Select<IndexedPhrase<Phrase, int>, RankedPhrase<int, IndexedPhrase<Phrase, int>>>((IEnumerable<IndexedPhrase<Phrase, int>>) list, new Func<IndexedPhrase<Phrase, int>, RankedPhrase<int, IndexedPhrase<Phrase, int>>>(genderDistance.ComputeGenderDistance)), IterativeResumeBuilder.PhraseSelectors.SpacedPhraseSelector ?? (IterativeResumeBuilder.PhraseSelectors.SpacedPhraseSelector = new Func<RankedPhrase<int, IndexedPhrase<Phrase, int>>, int>(IterativeResumeBuilder.PhraseSelectors.Instance.GetSpace)))).nameItem.Index;
                        }
                        else
                        {
                            // With no reference line, the first name candidate in line order is
                            // used.
                            IterativeResumeBuilder.nameBoundary = list[0].Index;
                        }
                    }
                }
            }
            List<Paragraph> paragraphList1 = findParagraphFunc(nameof (KeyResume.ParagraphKeyResume.Education));
            IterativeResumeBuilder.SetEducations(resume, paragraphList1);
            List<Paragraph> paragraphList2 = findParagraphFunc(nameof (KeyResume.ParagraphKeyResume.WorkExperiences));
            IterativeResumeBuilder.SetWorkExperiencesNew(resume, paragraphList2);
            Paragraph paragraph2 = add(nameof (KeyResume.ParagraphKeyResume.CareerObjective));
            IterativeResumeBuilder.SetCareerObjective(resume, paragraph2);
            Paragraph paragraph3 = add(nameof (KeyResume.ParagraphKeyResume.CurrentJob));
            IterativeResumeBuilder.SetCurrentJob(resume, paragraph3);

            IterativeResumeBuilder.SetAdditionalInformation(resume, text);
            // Any self-assessment set by SetAdditionalInformation is dropped, so it only comes
            // from the self-description paragraph below.
            if (resume.AdditionalInformation != null && resume.AdditionalInformation.AddInfo != null && resume.AdditionalInformation.AddInfo.SelfAssessment != null)
            {
                resume.AdditionalInformation.AddInfo.SelfAssessment = null;
            }
            Paragraph paragraph4 = add(nameof (KeyResume.ParagraphKeyResume.SelfDescription));
            if (paragraph4 != null && paragraph4.Lines != null && paragraph4.Lines.Count > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                foreach (Line line in paragraph4.Lines)
                {
                    foreach (Phrase phrase in line.Phreses)
                    {
                        // Only the first three keys of FieldProbabilityDic, in dictionary order,
                        // are tested with KeyMatches.
                        if (Enumerable.ToList<string>(Enumerable.Take<string>((IEnumerable<string>) phrase.FieldProbabilityDic.Keys, 3)).Exists(IterativeResumeBuilder.PhraseSelectors.StringMatcher ?? (IterativeResumeBuilder.PhraseSelectors.StringMatcher = new Predicate<string>(IterativeResumeBuilder.PhraseSelectors.Instance.KeyMatches))))
                        {
                            // Each matching phrase is added with a trailing newline, so the result
                            // ends with one.
                            stringBuilder.Append(phrase.Content + Environment.NewLine);
                        }
                    }
                }
                // If no phrase matched, SelfAssessment stays null after the clearing above.
                if (stringBuilder.Length > 0)
                {
                    resume.AdditionalInformation.AddInfo.SelfAssessment = stringBuilder.ToString();
                }
            }
            IterativeResumeBuilder.SetOtherInfomation(resume, text);
            List<Paragraph> paragraphList3 = findParagraphFunc(nameof (KeyResume.ParagraphKeyResume.LanguageSkill));
            IterativeResumeBuilder.SetLanguageSkill(resume, paragraphList3);
            List<Paragraph> paragraphList4 = findParagraphFunc(nameof (KeyResume.ParagraphKeyResume.ITSkill));
            IterativeResumeBuilder.SetITSkill(resume, paragraphList4);
            List<Paragraph> paragraphList5 = findParagraphFunc(nameof (KeyResume.ParagraphKeyResume.Certification));
            IterativeResumeBuilder.SetCertifications(resume, paragraphList5);
            List<Paragraph> paragraphList6 = findParagraphFunc(nameof (KeyResume.ParagraphKeyResume.TrainingRecord));
            IterativeResumeBuilder.SetTraingInfo(resume, paragraphList6);
            List<Paragraph> paragraphList7 = findParagraphFunc(nameof (KeyResume.ParagraphKeyResume.ProjectExperience));
            IterativeResumeBuilder.SetProjectExperience(resume, paragraphList7);
            IterativeResumeBuilder.SetOtherInfo(resume, text);
            // Runs after every section setter has filled the resume.
            IterativeResumeBuilder.CalculateOtherInfo(resume);
            return resume;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetParagraphKey(AnalyseRawResume resume, Text text)
        {
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            // Any existing KeyResume is replaced, not merged.
            resume.KeyResume = new KeyResume();
            TextHelper.SetPropertyValue((object) resume.KeyResume, (object) text, 0);
        }
    }
}
