/*
 * Builds a work experience view model from one parsed resume paragraph by filling its raw record
 * with dates, company, job title and description text. Date phrases are chosen first, and their
 * positions then steer which company phrase is picked, which job title candidates survive and
 * where the description begins. Company candidates come from scored target phrases, with a
 * fallback to phrases matching both regex1 and regex2. Job title candidates are filtered by the
 * dates, narrowed to the best line near the company, then widened to neighbouring high-probability
 * phrases. A JobTitleContext carries the chosen dates, title list and description start line, and
 * its predicate methods filter phrases and lines against them.
 */
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public partial class IterativeResumeBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WorkExperienceViewModel GetWorkExperience(Paragraph paragraph)
        {
            JobTitleContext context = new JobTitleContext();
            WorkExperienceViewModel returnWorkExperienceViewModel = new WorkExperienceViewModel();
            // Fresh raw and key records are attached before GetWorkExperienceInfo reads the raw
            // one back; every later setter writes into that same raw record, so it must exist
            // first.
            SetWorkExperienceInfo(returnWorkExperienceViewModel, new RawWorkExperience());
            SetWorkExperienceKey(returnWorkExperienceViewModel, new KeyWorkExperience());

            var raw = GetWorkExperienceInfo(returnWorkExperienceViewModel);

            // The company type, industry and direct-report values read further down are never set
            // elsewhere in this method, so whatever they hold comes from these two
            // SetPropertyValue calls or from the record constructors. The raw record's call gets a
            // list made by splitting a lookup entry on commas; the key record's call gets null.
            ParagraphHelper.SetPropertyValue(raw, paragraph, ((IEnumerable<string>)SplitText(LookupByIndex(4370), new char[] { ',' })).ToList());
            ParagraphHelper.SetPropertyValue(GetWorkExperienceKey(returnWorkExperienceViewModel), paragraph, null);

            // Both date phrases start as null because the company, title and description steps
            // below test them for null to decide whether the dates can be used as anchors.
            context.sDatePhrase = null;
            context.eDatePhrase = null;
            bool datePairFound = false;

            List<Phrase> dates = ParagraphHelper.GetDatePhrases(paragraph);
            if (dates != null && CountPhrases(dates) > 0)
            {
                if (CountPhrases(dates) >= 2)
                {
                    // Picks the first adjacent pair that shares a line or sits at most three
                    // phrase indices apart. Example: dates at phrase indices 2, 9 and 11 on
                    // separate lines give gaps of 7 and 2, so the pair (9, 11) is chosen.
                    for (int s = 0; s < CountPhrases(dates) - 1; s++)
                    {
                        context.sDatePhrase = dates[s];
                        context.eDatePhrase = dates[s + 1];
                        if (GetLineIndex(context.sDatePhrase) == GetLineIndex(context.eDatePhrase)
                            || GetPhraseIndex(context.eDatePhrase) - GetPhraseIndex(context.sDatePhrase) <= 3)
                        {
                            datePairFound = true;
                            break;
                        }
                    }

                    // When no adjacent pair is close enough, the first two dates become the start
                    // and end.
                    if (!datePairFound)
                    {
                        context.sDatePhrase = dates[0];
                        context.eDatePhrase = dates[1];
                    }

                    SetStartingDate(raw, GetPhraseContent(context.sDatePhrase));
                    SetEndingDate(raw, GetPhraseContent(context.eDatePhrase));
                }
                else
                {
                    // With a single date, the end phrase stays null, so the title filter on the
                    // end date and the end-date anchor for the description are both skipped.
                    context.sDatePhrase = dates[0];
                    SetStartingDate(raw, GetPhraseContent(context.sDatePhrase));
                    SetEndingDate(raw, "");
                }
            }
            else
            {
                SetStartingDate(raw, "");
                SetEndingDate(raw, "");
            }

            //Company
            Phrase companyPhrase = null;
            // Company candidates are requested with the arguments 1, 0.4 and true; the field name
            // and the list both come from the same lookup entry.
            List<Phrase> possibleCompanyName = ParagraphHelper.GetTargetPhrases(paragraph, (string)LookupByIndex(1814), (IEnumerable<string>)SplitText(LookupByIndex(1814), new char[] { ',' }), 1, 0.4, true);
            if (possibleCompanyName != null && CountPhrases(possibleCompanyName) > 0)
            {
                // With several candidates and a known start date, the first one within one line of
                // the start date is preferred; the equality test is already covered by the
                // distance test.
                if (CountPhrases(possibleCompanyName) >= 2 && context.sDatePhrase != null)
                {
                    foreach (var phrase in possibleCompanyName)
                    {
                        if (GetLineIndex(phrase) == GetLineIndex(context.sDatePhrase)
                            || AbsoluteValue(GetLineIndex(phrase) - GetLineIndex(context.sDatePhrase)) <= 1)
                        {
                            companyPhrase = phrase;
                            break;
                        }
                    }
                }

                // If no candidate is near the start date, or there is only one, the first
                // candidate is used.
                if (companyPhrase == null) companyPhrase = possibleCompanyName[0];

                SetCompany(raw, GetPhraseContent(companyPhrase));
            }

            // The fallback scan never breaks, so the last phrase in the paragraph that matches
            // both patterns becomes the company.
            if (companyPhrase == null)
            {
                foreach (var line in paragraph.Lines)
                {
                    foreach (var phrase in line.Phreses)
                    {
                        if (RegexMatches(regex1, GetPhraseContent(phrase)) && RegexMatches(regex2, GetPhraseContent(phrase)))
                        {
                            companyPhrase = phrase;
                            SetCompany(raw, GetPhraseContent(phrase));
                        }
                    }
                }
            }

            // Text matched by regex1 and regex2 is stripped from the company, whichever path
            // supplied it.
            if (!IsEmptyText(GetCompany(raw)))
            {
                SetCompany(raw, ReplaceByRegex(regex1, GetCompany(raw), ""));
                SetCompany(raw, ReplaceByRegex(regex2, GetCompany(raw), ""));
            }

            //Position
            int jobTitleLineIndex = 0;
            context.targetJobTitlePhraseList = new List<Phrase>();
            // Title candidates use one lookup entry as the field name and a different one for the
            // comma-split list, with the arguments 3, 0 and true.
            List<Phrase> possiblePositions = ParagraphHelper.GetTargetPhrases(paragraph, (string)LookupByIndex(1832), (IEnumerable<string>)SplitText(LookupByIndex(4420), new char[] { ',' }), 3, 0d, true);

            if (possiblePositions != null && CountPhrases(possiblePositions) > 0)
            {
                // These filters call predicates on the context, which read the date phrases stored
                // on it, so the date selection above must run first.
                if (context.sDatePhrase != null)
                {
                    possiblePositions = possiblePositions.Where(context.IsAfterStartDate).ToList();
                }

                if (CountPhrases(possiblePositions) > 0 && context.eDatePhrase != null)
                {
                    possiblePositions = possiblePositions.Where(context.IsAfterEndDate).ToList();
                }

                if (CountPhrases(possiblePositions) > 0)
                {
                    // Only when the candidates span more than one line is a single line or a
                    // single phrase chosen.
                    bool sameLine = true;
                    foreach (var phrase in possiblePositions)
                    {
                        if (GetLineIndex(phrase) != GetLineIndex(possiblePositions[0]))
                        {
                            sameLine = false;
                            break;
                        }
                    }

                    if (!sameLine)
                    {
                        if (companyPhrase != null)
                        {
                            MaxLineMatcher maxLineMatcher = new MaxLineMatcher();
                            Dictionary<int, List<Phrase>> phrasesByLine = new Dictionary<int, List<Phrase>>();
                            Dictionary<int, double> lineScores = new Dictionary<int, double>();

                            foreach (var phrase in possiblePositions)
                            {
                                if (!phrasesByLine.ContainsKey(GetLineIndex(phrase)))
                                {
                                    phrasesByLine.Add(GetLineIndex(phrase), new List<Phrase>());
                                }
                                phrasesByLine[GetLineIndex(phrase)].Add(phrase);
                            }

                            foreach (var pair in phrasesByLine)
                            {
                                double score = pair.Value.Average(new Func<Phrase, double>(PhraseSelectors.Instance.GetFieldProbabilityB));
                                if (AbsoluteValue(pair.Key - GetLineIndex(companyPhrase)) > 1)
                                {
                                    score /= AbsoluteValue(pair.Key - GetLineIndex(companyPhrase));
                                }
                                lineScores.Add(pair.Key, score);
                            }

                            maxLineMatcher.maxPair = lineScores.OrderByDescending(t => t.Value).First();
                            // Keeps the candidates for which MatchesMaxLineKey holds against the
                            // top-scoring line.
                            possiblePositions = possiblePositions.Where(maxLineMatcher.MatchesMaxLineKey).ToList();
                        }
                        else
                        {
                            // Without a company to measure distance from, the single phrase with
                            // the highest GetFieldProbabilityC is kept; OrderByDescending is
                            // stable, so a tie keeps the earlier phrase.
                            Phrase bestPhrase = possiblePositions.OrderByDescending(new Func<Phrase, double>(PhraseSelectors.Instance.GetFieldProbabilityC)).First();
                            possiblePositions = new List<Phrase>();
                            possiblePositions.Add(bestPhrase);
                        }
                    }
                }

                if (CountPhrases(possiblePositions) > 0)
                {
                    // Prefers titles within one line of the company, and widens to two lines only
                    // if none qualify. A single remaining candidate skips this and falls through
                    // to the default below.
                    if (CountPhrases(possiblePositions) >= 2 && companyPhrase != null)
                    {
                        foreach (var phrase in possiblePositions)
                        {
                            if (GetLineIndex(phrase) == GetLineIndex(companyPhrase)
                                || AbsoluteValue(GetLineIndex(phrase) - GetLineIndex(companyPhrase)) <= 1)
                            {
                                context.targetJobTitlePhraseList.Add(phrase);
                            }
                        }

                        if (CountPhrases(context.targetJobTitlePhraseList) == 0)
                        {
                            foreach (var phrase in possiblePositions)
                            {
                                if (GetLineIndex(phrase) == GetLineIndex(companyPhrase)
                                    || AbsoluteValue(GetLineIndex(phrase) - GetLineIndex(companyPhrase)) <= 2)
                                {
                                    context.targetJobTitlePhraseList.Add(phrase);
                                }
                            }
                        }
                    }

                    // An empty selection falls back to the first candidate; more than one selected
                    // phrase is trimmed to a contiguous run around the most probable one.
                    if (context.targetJobTitlePhraseList == null || CountPhrases(context.targetJobTitlePhraseList) == 0)
                    {
                        context.targetJobTitlePhraseList = new List<Phrase>();
                        context.targetJobTitlePhraseList.Add(possiblePositions[0]);
                    }
                    else if (CountPhrases(context.targetJobTitlePhraseList) > 1)
                    {
                        JobTitleCollector collector = new JobTitleCollector();
                        collector.JobTitleRange = context;

                        // The peak skips phrases ending with either of two lookup values. If every
                        // phrase ends with one, maxIndex stays 0 and the forward scan stops at
                        // once, so index 0 is kept alone.
                        int maxIndex = 0;
                        double maxProbability = -1d;
                        for (int k = 0; k < CountPhrases(collector.JobTitleRange.targetJobTitlePhraseList); k++)
                        {
                            Phrase phrase = collector.JobTitleRange.targetJobTitlePhraseList[k];
                            if (TextEndsWith(GetPhraseContent(phrase), LookupByIndex(4434))
                                || TextEndsWith(GetPhraseContent(phrase), LookupByIndex(4440))) continue;

                            if (phrase.FieldProbabilityDic[(string)LookupByIndex(1832)] > maxProbability)
                            {
                                maxIndex = k;
                                maxProbability = phrase.FieldProbabilityDic[(string)LookupByIndex(1832)];
                            }
                        }

                        List<int> needtoAdd = new List<int>();
                        needtoAdd.Add(maxIndex);

                        // Extends outward from the peak while a neighbour reaches 80% of the peak
                        // or 0.7, and does not end with either lookup value; the first failure
                        // stops that direction. Example: probabilities 0.5, 0.9, 0.75, 0.4 give a
                        // peak at index 1, so the threshold is 0.72 and indices 1 and 2 are kept.
                        for (int k = maxIndex - 1; k >= 0; k--)
                        {
                            Phrase phrase = collector.JobTitleRange.targetJobTitlePhraseList[k];
                            double probability = phrase.FieldProbabilityDic[(string)LookupByIndex(1832)];
                            if (!(probability >= maxProbability * 0.8 || probability >= 0.7)
                                || TextEndsWith(GetPhraseContent(phrase), LookupByIndex(4434))
                                || TextEndsWith(GetPhraseContent(phrase), LookupByIndex(4440))) break;
                            needtoAdd.Add(k);
                        }

                        for (int k = maxIndex + 1; k < CountPhrases(collector.JobTitleRange.targetJobTitlePhraseList); k++)
                        {
                            Phrase phrase = collector.JobTitleRange.targetJobTitlePhraseList[k];
                            double probability = phrase.FieldProbabilityDic[(string)LookupByIndex(1832)];
                            if (!(probability >= maxProbability * 0.8 || probability >= 0.7)
                                || TextEndsWith(GetPhraseContent(phrase), LookupByIndex(4434))
                                || TextEndsWith(GetPhraseContent(phrase), LookupByIndex(4440))) break;
                            needtoAdd.Add(k);
                        }

                        // Indices are sorted so the title parts are added in paragraph order
                        // rather than in the order the two scans found them.
                        needtoAdd = new List<int>(needtoAdd.OrderBy(t => t));

                        collector.newList = new List<Phrase>();
                        needtoAdd.ForEach(collector.AddJobTitlePhrase);

                        collector.JobTitleRange.targetJobTitlePhraseList = collector.newList;
                    }

                    // Title parts are joined with a separator taken from a lookup entry. The title
                    // line is the line of the last part, which anchors the description start.
                    SetJobTitle(raw, string.Join((string)LookupByIndex(3946), context.targetJobTitlePhraseList.Select<Phrase, string>(PhraseSelectors.Instance.GetPhraseText)));
                    jobTitleLineIndex = GetLineIndex(context.targetJobTitlePhraseList.Last());
                }
            }

            // A direct-report value already contained in the job title text is cleared.
            if (!IsBlank(GetJobTitle(raw)) && !IsBlank(GetDirectReportTo(raw)) && TextContains(GetJobTitle(raw), GetDirectReportTo(raw)))
            {
                SetDirectReportTo(raw, "");
            }

            // The description anchor is the lowest line, meaning the highest index, among the
            // company, end date and start date, each counted only if present.
            context.descriptionLineIndex = 0;
            if (companyPhrase != null && GetLineIndex(companyPhrase) > context.descriptionLineIndex)
            {
                context.descriptionLineIndex = GetLineIndex(companyPhrase);
            }
            if (context.eDatePhrase != null && GetLineIndex(context.eDatePhrase) > context.descriptionLineIndex)
            {
                context.descriptionLineIndex = GetLineIndex(context.eDatePhrase);
            }
            if (context.sDatePhrase != null && GetLineIndex(context.sDatePhrase) > context.descriptionLineIndex)
            {
                context.descriptionLineIndex = GetLineIndex(context.sDatePhrase);
            }

            if (context.descriptionLineIndex - jobTitleLineIndex > 1)
            {
                context.descriptionLineIndex = context.descriptionLineIndex + 1;
            }
            else
            {
                context.descriptionLineIndex = jobTitleLineIndex + 1;
            }

            // The scan never breaks, so the last line holding a phrase equal to the company type
            // is used, and the description is pushed below it when needed.
            if (!IsEmptyText(GetCompanyType(raw)))
            {
                int companyTypeLineIndex = 0;
                foreach (var line in paragraph.Lines)
                {
                    foreach (var phrase in line.Phreses)
                    {
                        if (EqualsStringValue(GetPhraseContent(phrase), GetCompanyType(raw)))
                        {
                            companyTypeLineIndex = GetLineIndex(phrase);
                        }
                    }
                }
                if (context.descriptionLineIndex <= companyTypeLineIndex)
                {
                    context.descriptionLineIndex = companyTypeLineIndex + 1;
                }
            }

            // Industry moves the start line the same way, after the company type check, so the
            // later of the two adjustments wins.
            if (!IsEmptyText(GetIndustry(raw)))
            {
                int industryLineIndex = 0;
                foreach (var line in paragraph.Lines)
                {
                    foreach (var phrase in line.Phreses)
                    {
                        if (EqualsStringValue(GetPhraseContent(phrase), GetIndustry(raw)))
                        {
                            industryLineIndex = GetLineIndex(phrase);
                        }
                    }
                }
                if (context.descriptionLineIndex <= industryLineIndex)
                {
                    context.descriptionLineIndex = industryLineIndex + 1;
                }
            }

            // Description lines are picked by the context's IsInDescription predicate, which
            // depends on the start line computed above. When no line qualifies, the job
            // description is left as it was.
            List<Line> descriptionLines = paragraph.Lines.Where(context.IsInDescription).ToList();
            if (descriptionLines != null && GetLineCount(descriptionLines) > 0)
            {
                SetJobDescription(raw, string.Join((string)GetNewLine(), descriptionLines.Select<Line, string>(PhraseSelectors.Instance.GetLineContent)));
            }

            // Achievement is always cleared here, whatever value it held before.
            SetAchievement(raw, "");

            return returnWorkExperienceViewModel;
        }
    }
}
