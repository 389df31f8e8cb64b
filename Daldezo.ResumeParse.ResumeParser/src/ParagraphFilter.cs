/*
 * Splits a parsed resume's phrases into typed sections, such as Education or JobInfo, and builds
 * the resume result from those sections. GetMaxMatchResume gives every phrase one score per
 * section type. DivideParagraphs smooths each score series with a repeated moving average and
 * takes local maxima at or above a threshold derived from an ideal section shape as candidate
 * peaks. Around each peak, the best phrase range is chosen by greedily matching phrases to that
 * type's fields. Phrases are then confirmed in a fixed type priority, grown into neighbours,
 * split, trimmed and stretched into non-overlapping sections, which ResumeParagraphMatch optimizes
 * and turns into the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.BayesianMatrix.Util;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.ResumeParser.DataStructure;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.ResumeParser.ParagraphCommon;
using Daldezo.ResumeParse.Service.Common;
using System.IO;
using System.Text;

namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// Holds only static members, and GetMaxMatchResume is the only public one. Everything is
    /// passed through parameters, and the static fields below are only read as tuning constants.
    /// </summary>
    public sealed class ParagraphFilter
    {
        /// <summary>
        /// Upper limit on the field count passed to CalculateParagraphPeak, so a type with many
        /// fields is modelled as a block of at most this many phrases.
        /// </summary>
        private static int Default_ParagraphFieldCount = 4;
        /// <summary>
        /// Upper limit returned by GetParagraphRadius, which sets how far the range search may
        /// reach from a peak on each side.
        /// </summary>
        private static int Default_MaxRadius = 10;
        /// <summary>
        /// Number of LowPassFilter passes, applied both to the real score series and to the ideal
        /// block in CalculateParagraphPeak. The two counts must stay equal for the thresholds to
        /// fit the smoothed data.
        /// </summary>
        private static int Default_FilterIteration = 4;
        /// <summary>
        /// Score given to each phrase of the ideal block in CalculateParagraphPeak. Lowering it
        /// lowers every peak threshold and so admits more peaks.
        /// </summary>
        private static double Default_PhraseParagraphProbability = 0.9;

        /// <summary>
        /// Returns null for empty text. Otherwise the per-phrase paragraph scores are gathered in
        /// reading order, and their positions line up with the indices of text.ToPhraseList().
        /// </summary>
        public static AnalyseRawResume GetMaxMatchResume(Text text, Type modelType)
        {
            // Null text, null lines and an empty line list all end here, before any scoring is
            // done.
            if (text == null || text.Lines == null || text.Lines.Count <= 0)
            {
                return null;
            }

            // Maps each paragraph type name to its field names. The same dictionary is passed to
            // DivideParagraphs, so the score series, the peak thresholds and the range search all
            // use one set of types.
            IDictionary<string, List<string>> paragraphFieldListDic = ParagraphFieldHelper.LargeParagraphFieldListDic;
            Dictionary<string, List<double>> paragraphProbabilityListDic = new Dictionary<string, List<double>>();
            IList<Phrase> processedPhreeList = new List<Phrase>();
            foreach (Line line in text.Lines)
            {
                foreach (Phrase phrase in line.Phreses)
                {
                    // One score per paragraph type for this phrase, keyed by type name.
                    Dictionary<string, double> phraseProbabilityDic = CalculateParagraphProbability(paragraphFieldListDic, phrase);
                    foreach (var key in phraseProbabilityDic.Keys)
                    {
                        // A type's list is created when its first score arrives, and each later
                        // phrase appends to it, so position n of a list holds the score of the
                        // n-th phrase visited in line order.
                        if (!paragraphProbabilityListDic.ContainsKey(key))
                        {
                            paragraphProbabilityListDic.Add(key, new List<double>());
                        }
                        paragraphProbabilityListDic[key].Add(phraseProbabilityDic[key]);
                    }
                    processedPhreeList.Add(phrase);
                }
            }
            // Scoring finishes before division starts, because smoothing and peak finding need the
            // whole series of every type.
            return DivideParagraphs(paragraphProbabilityListDic, text, paragraphFieldListDic);
        }

        /// <summary>
        /// Writes each score series to directory\key.txt, one value per line. An existing file is
        /// deleted first, because FileMode.CreateNew throws IOException when the file is already
        /// there.
        /// </summary>
        private static void OutputLists(Dictionary<string, List<double>> dic, string directory)
        {
            foreach (string key in dic.Keys)
            {
                string path = (directory + "\\" + key + ".txt");
                var value = dic[key];
                try
                {
                    if (System.IO.File.Exists(path))
                    {
                        System.IO.File.Delete(path);
                    }
                    StreamWriter buffer = new StreamWriter(new FileStream(path, System.IO.FileMode.CreateNew));
                    foreach (double d in value)
                    {
                        buffer.WriteLine(d);
                    }
                    buffer.Close();
                }
                catch (IOException ex)
                {
                    LogHelper.AddLog(ex);
                    // The break leaves the loop over keys, so after the first IOException no
                    // further key is written.
                    break;
                }
            }
        }

        /// <summary>
        /// Each paragraph type scores a phrase by its best field probability. If a lookup fails,
        /// the error is logged and that paragraph gets no value for this phrase.
        /// </summary>
        private static Dictionary<string, double> CalculateParagraphProbability(IDictionary<string, List<string>> paragraphTypeFieldList, Phrase phrase)
        {
            Dictionary<string, double> paragraphProbabilityDic = new Dictionary<string, double>();
            foreach (string paragraph in paragraphTypeFieldList.Keys)
            {
                try
                {
                    // Example: a type with fields [A, B], where the phrase scores 0.2 for A and
                    // 0.7 for B, gets 0.7. An empty field list makes Max throw
                    // InvalidOperationException, which lands in the same catch and leaves the type
                    // without a value.
                    paragraphProbabilityDic.Add(paragraph, paragraphTypeFieldList[paragraph].Select((item) => { return phrase.FieldProbabilityDic[item]; }).Max());
                }
                catch (Exception ex)
                {
                    Garlavik.Logging.LoggerHelper.WriteException(ex);
                }
            }
            return paragraphProbabilityDic;
        }

        /// <summary>
        /// Five-point moving average over positions i-2 to i+2. Any neighbour outside the list is
        /// replaced by element i itself, so the output has the same length as the input. For
        /// example, [0, 0, 9, 0, 0] at index 2 gives 9 / 5 = 1.8. At index 0 the two missing left
        /// neighbours both count as element 0.
        /// </summary>
        private static List<double> LowPassFilter(List<double> probabilityList)
        {
            // The new list is filled from the unchanged input, so every output value uses original
            // neighbours and never values already smoothed in this pass. An empty input gives an
            // empty output.
            List<double> filteredList = new List<double>();
            for (int i = 0; i < probabilityList.Count; i++)
            {
                // Example at index 1 of [3, 6, 9]: the position two to the left is missing and
                // counts as element 1, so the sum is 6 + 3 + 6 + 9 + 6 = 30 and the result is 6.
                // The right-side tests i + 2 > Count and i + 3 > Count are true exactly when i + 1
                // and i + 2 fall past the end.
                filteredList.Add((probabilityList[i - 2 < 0 ? i : i - 2]
                + probabilityList[i - 1 < 0 ? i : i - 1]
                + probabilityList[i]
                + probabilityList[i + 2 > probabilityList.Count ? i : i + 1]
                + probabilityList[i + 3 > probabilityList.Count ? i : i + 2]) / 5);
            }
            return filteredList;
        }

        /// <summary>
        /// Sharpening kernel (-prev + 3 * cur - next) / 3, with missing neighbours replaced by cur.
        /// For example, [1, 4, 1] at index 1 gives (-1 + 12 - 1) / 3 = 3.33.
        /// </summary>
        private static List<double> HighPassFilter(List<double> probabilityList)
        {
            // The weights sum to 1/3, so a flat series c becomes c / 3 everywhere. At index 0 the
            // missing left value is replaced by cur, giving (2 * cur - next) / 3.
            List<double> filteredList = new List<double>();
            for (int i = 0; i < probabilityList.Count; i++)
            {
                filteredList.Add((probabilityList[i - 1 < 0 ? i : i - 1] * -1
                    + probabilityList[i] * 3
                    + probabilityList[i + 2 > probabilityList.Count ? i : i + 1] * -1) / 3);
            }
            return filteredList;
        }

        /// <summary>
        /// Turns per-type score series into a linked list of non-overlapping sections, each with a
        /// type, a peak and phrase indices, and hands that list to AnalyseResumeFromParagraphs. The
        /// order of steps matters: confirmation needs the match groups from the peak search, growth
        /// needs the average scores of confirmed phrases, and splitting and trimming run on the
        /// list regrouped after growth.
        /// </summary>
        private static AnalyseRawResume DivideParagraphs(Dictionary<string, List<double>> paragraphProbabilityListDic, Text text, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            // Indices into this list are the positions of the score series, since both follow the
            // same line-by-line phrase order.
            List<Phrase> phraseList = text.ToPhraseList();
            Dictionary<string, List<double>> filteredProbabilityListDic = new Dictionary<string, List<double>>();
            foreach (string key in paragraphProbabilityListDic.Keys)
            {
                List<double> oriDoubleList = paragraphProbabilityListDic[key];
                // Smoothing is applied Default_FilterIteration times, the same count
                // CalculateParagraphPeak uses, so the measured peaks and the thresholds are on the
                // same scale.
                for (int i = 0; i < ParagraphFilter.Default_FilterIteration; i++)
                {
                    oriDoubleList = LowPassFilter(oriDoubleList);
                }
                filteredProbabilityListDic.Add(key, oriDoubleList);
            }

            // Thresholds depend only on field counts, not on the text, so they are the same for
            // every resume.
            Dictionary<string, double> paragraphMaxPeakDic = CalculateParagraphMaxPeakDic(paragraphTypeFieldList);

            Dictionary<string, List<int>> paragraphLocalExtremePointDic = new Dictionary<string, List<int>>();
            foreach (string paragraph in filteredProbabilityListDic.Keys)
            {
                // Every type in the filtered series has a threshold here, because both
                // dictionaries take their keys from the same paragraphTypeFieldList.
                double maxPeak = paragraphMaxPeakDic[paragraph];
                List<int> peaks = GetPeakIndexs(filteredProbabilityListDic[paragraph].ToArray(), maxPeak);
                paragraphLocalExtremePointDic.Add(paragraph, peaks);
            }

            // One pair per peak index and type. The same phrase index can appear under several
            // types when their series peak at the same place.
            List<KeyValuePair<int, string>> allPeakParagraphPairList = new List<KeyValuePair<int, string>>();
            foreach (string key in paragraphLocalExtremePointDic.Keys)
            {
                foreach (int value in paragraphLocalExtremePointDic[key])
                {
                    allPeakParagraphPairList.Add(new KeyValuePair<int, string>(value, key));
                }
            }

            Dictionary<int, Dictionary<string, double>> phraseMatchParagraphDic = new Dictionary<int, Dictionary<string, double>>();
            Dictionary<string, Dictionary<int, Dictionary<int, KeyValuePair<string, double>>>> paragraphMatchGroupDic = new Dictionary<string, Dictionary<int, Dictionary<int, KeyValuePair<string, double>>>>();

            // Pairs are processed from the top of the text downwards. OrderBy is stable, so pairs
            // on the same index keep the order in which they were collected.
            foreach (var val in allPeakParagraphPairList.OrderBy((t) => { return t.Key; }))
            {
                int peakIndex = val.Key;
                string currentParagraph = val.Value;

                // Both edges come from this type's smoothed series. The window reaches at least
                // the type's radius on each side, clamped to the ends of the text.
                int evaluationleftEdgeIndex = GetLeftEdgeIndex(currentParagraph, peakIndex, filteredProbabilityListDic, paragraphMaxPeakDic, paragraphTypeFieldList);
                int evaluationRightEdgeIndex = GetRightEdgeIndex(currentParagraph, peakIndex, filteredProbabilityListDic, paragraphMaxPeakDic, paragraphTypeFieldList);

                int left = 0;
                int right = 0;
                Dictionary<int, KeyValuePair<string, double>> currentmatchGroup = null;
                // Tries every range in the window that contains the peak. left and right receive
                // the best range, and currentmatchGroup maps its absolute phrase indices to the
                // assigned field and probability.
                double paragraphIntegrity = GetMaxIntegrityInRadius(peakIndex, evaluationleftEdgeIndex, evaluationRightEdgeIndex, currentParagraph, paragraphTypeFieldList[currentParagraph], phraseList, out left, out right, out currentmatchGroup);

                // Every phrase in the best range records the highest integrity reached for each
                // paragraph type that covers it.
                if (paragraphIntegrity > 0)
                {
                    if (!paragraphMatchGroupDic.ContainsKey(currentParagraph))
                    {
                        paragraphMatchGroupDic[currentParagraph] = new Dictionary<int, Dictionary<int, KeyValuePair<string, double>>>();
                    }
                    // The group is stored under the peak it came from, which keeps peak and group
                    // linked for the confirmation and re-keying that follow.
                    paragraphMatchGroupDic[currentParagraph][peakIndex] = currentmatchGroup;

                    for (int j = left; j <= right; j++)
                    {
                        if (!phraseMatchParagraphDic.ContainsKey(j))
                        {
                            phraseMatchParagraphDic.Add(j, new Dictionary<string, double>());
                        }

                        if (!phraseMatchParagraphDic[j].ContainsKey(currentParagraph))
                        {
                            phraseMatchParagraphDic[j][currentParagraph] = paragraphIntegrity;
                        }
                        else
                        {
                            phraseMatchParagraphDic[j][currentParagraph] = paragraphIntegrity > phraseMatchParagraphDic[j][currentParagraph] ? paragraphIntegrity : phraseMatchParagraphDic[j][currentParagraph];
                        }
                    }
                }
                else
                {
                    // A peak whose best range scored 0 leaves no entry in any dictionary.
                    continue;
                }
            }


            // Maps a phrase index to its paragraph type and its (field, probability) pair. Only
            // the confirmation calls below fill it.
            Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic = new Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>>();

            // Paragraph types are confirmed in this fixed order. Earlier types keep phrases that
            // later types also matched, and DescriptionInfomation is last so it only takes what is
            // left.
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "PersonalInfomation");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "Education");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "Certification");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "LanguageSkill");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "ITSkill");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "SelfAssessment");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "TraingInfo");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "Rewards");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "Hobbies");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "JobInfo");
            comfirmedPhraseParagraphFieldDic = GetComfirmedParagraphPhrases(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic, "DescriptionInfomation");

            // Gives every confirmed phrase the peak of a group that holds it, so phrases can be
            // regrouped by peak.
            Dictionary<int, KeyValuePair<string, int>> comfirmedPhraseParagraphPeakDic = GetComfirmedPhraseParagraphPeakDic(comfirmedPhraseParagraphFieldDic, paragraphMatchGroupDic);
            // Peak index to its type and its phrase indices in ascending order.
            Dictionary<int, KeyValuePair<string, List<int>>> orderedComfirmedPeakParagraphPhraseDic = GetOrderedComfirmedPeakParagraphPhraseDic(comfirmedPhraseParagraphPeakDic);

            // A peak group that does not contain its own peak index is dropped, together with all
            // of its phrases.
            foreach (var key in orderedComfirmedPeakParagraphPhraseDic.Keys)
            {
                // Example: a group keyed at peak 12 whose confirmed phrases are 14, 15 and 16 is
                // removed. Only the two per-phrase dictionaries change here, and the dictionary
                // being enumerated is a separate object, so the loop is not disturbed.
                if (!orderedComfirmedPeakParagraphPhraseDic[key].Value.Contains(key))
                {
                    foreach (int index in orderedComfirmedPeakParagraphPhraseDic[key].Value)
                    {
                        comfirmedPhraseParagraphPeakDic.Remove(index);
                        comfirmedPhraseParagraphFieldDic.Remove(index);
                    }
                }
            }

            // Average confirmed probability per type, used below as the growth threshold.
            Dictionary<string, double> paragraphMatchMeasureDic = new Dictionary<string, double>();
            foreach (string parapraphName in paragraphMatchGroupDic.Keys)
            {
                var comfirmedInfoGrout = comfirmedPhraseParagraphFieldDic.Where((item) => { return item.Value.Key == parapraphName; });
                // A type that lost all of its phrases gets no entry. Every type that still holds a
                // confirmed phrase does get one, and the growth passes rely on that when they read
                // paragraphMatchMeasureDic.
                if (comfirmedInfoGrout.Count() == 0)
                {
                    continue;
                }

                double averageprobabilityMeasure = comfirmedInfoGrout.Select((item) => { return item.Value.Value.Value; }).Average();
                paragraphMatchMeasureDic.Add(parapraphName, averageprobabilityMeasure);
            }

            // A confirmed phrase absorbs an unconfirmed neighbour into its paragraph when the
            // neighbour's best field in that paragraph reaches half the paragraph's average
            // confirmed score. In this forward pass an added right neighbour is visited next, so
            // growth can chain to the right.
            for (int i = 0; i < phraseList.Count; i++)
            {
                if (comfirmedPhraseParagraphFieldDic.ContainsKey(i))
                {
                    int left = i - 1;
                    int right = i + 1;
                    if (left >= 0 && !comfirmedPhraseParagraphFieldDic.ContainsKey(left))
                    {
                        string paragraph = comfirmedPhraseParagraphFieldDic[i].Key;
                        double confirmedProbability = paragraphMatchMeasureDic[paragraph];
                        // The neighbour is scored against the type's completed field list, so the
                        // added Date entries count too. OrderByDescending followed by First yields
                        // the best field, and on a tie the field listed first.
                        var probableField = GetParagraphCompleteFieldList(paragraphTypeFieldList[paragraph], paragraph).Select((item) => { return new KeyValuePair<string, double>(item, phraseList[left].FieldProbabilityDic[item]); }).OrderByDescending((pair) => { return pair.Value; }).First();
                        // Example: a paragraph average of 0.8 sets the bar at 0.4, so a neighbour
                        // whose best field scores 0.45 joins and one at 0.39 does not.
                        if (probableField.Value >= confirmedProbability / 2)
                        {
                            comfirmedPhraseParagraphFieldDic.Add(left, new KeyValuePair<string, KeyValuePair<string, double>>(paragraph, new KeyValuePair<string, double>(probableField.Key, probableField.Value)));
                            if (!comfirmedPhraseParagraphPeakDic.ContainsKey(left))
                            {
                                // The absorbed phrase takes the peak of the phrase that absorbed
                                // it, so it ends up in the same section when phrases are
                                // regrouped.
                                int peakIndex = comfirmedPhraseParagraphPeakDic[i].Value;
                                comfirmedPhraseParagraphPeakDic.Add(left, new KeyValuePair<string, int>(paragraph, peakIndex));
                            }
                        }
                    }

                    if (right < phraseList.Count && !comfirmedPhraseParagraphFieldDic.ContainsKey(right))
                    {
                        string paragraph = comfirmedPhraseParagraphFieldDic[i].Key;
                        double confirmedProbability = paragraphMatchMeasureDic[paragraph];
                        var probableField = GetParagraphCompleteFieldList(paragraphTypeFieldList[paragraph], paragraph).Select((item) => { return new KeyValuePair<string, double>(item, phraseList[right].FieldProbabilityDic[item]); }).OrderByDescending((pair) => { return pair.Value; }).First();
                        if (probableField.Value >= confirmedProbability / 2)
                        {
                            comfirmedPhraseParagraphFieldDic.Add(right, new KeyValuePair<string, KeyValuePair<string, double>>(paragraph, new KeyValuePair<string, double>(probableField.Key, probableField.Value)));
                            if (!comfirmedPhraseParagraphPeakDic.ContainsKey(right))
                            {
                                int peakIndex = comfirmedPhraseParagraphPeakDic[i].Value;
                                comfirmedPhraseParagraphPeakDic.Add(right, new KeyValuePair<string, int>(paragraph, peakIndex));
                            }
                        }
                    }
                }
            }

            // The backward pass lets growth chain to the left in the same way.
            for (int i = phraseList.Count - 1; i >= 0; i--)
            {
                // Phrases added in the forward pass can absorb neighbours here as well. Only
                // unconfirmed neighbours are taken, so a phrase keeps the type it got first.
                if (comfirmedPhraseParagraphFieldDic.ContainsKey(i))
                {
                    int left = i - 1;
                    int right = i + 1;
                    if (left >= 0 && !comfirmedPhraseParagraphFieldDic.ContainsKey(left))
                    {
                        string paragraph = comfirmedPhraseParagraphFieldDic[i].Key;
                        double confirmedProbability = paragraphMatchMeasureDic[paragraph];
                        var probableField = GetParagraphCompleteFieldList(paragraphTypeFieldList[paragraph], paragraph).Select((item) => { return new KeyValuePair<string, double>(item, phraseList[left].FieldProbabilityDic[item]); }).OrderByDescending((pair) => { return pair.Value; }).First();
                        if (probableField.Value >= confirmedProbability / 2)
                        {
                            comfirmedPhraseParagraphFieldDic.Add(left, new KeyValuePair<string, KeyValuePair<string, double>>(paragraph, new KeyValuePair<string, double>(probableField.Key, probableField.Value)));
                            if (!comfirmedPhraseParagraphPeakDic.ContainsKey(left))
                            {
                                int peakIndex = comfirmedPhraseParagraphPeakDic[i].Value;
                                comfirmedPhraseParagraphPeakDic.Add(left, new KeyValuePair<string, int>(paragraph, peakIndex));
                            }
                        }
                    }

                    if (right < phraseList.Count && !comfirmedPhraseParagraphFieldDic.ContainsKey(right))
                    {
                        string paragraph = comfirmedPhraseParagraphFieldDic[i].Key;
                        double confirmedProbability = paragraphMatchMeasureDic[paragraph];
                        var probableField = GetParagraphCompleteFieldList(paragraphTypeFieldList[paragraph], paragraph).Select((item) => { return new KeyValuePair<string, double>(item, phraseList[right].FieldProbabilityDic[item]); }).OrderByDescending((pair) => { return pair.Value; }).First();
                        if (probableField.Value >= confirmedProbability / 2)
                        {
                            comfirmedPhraseParagraphFieldDic.Add(right, new KeyValuePair<string, KeyValuePair<string, double>>(paragraph, new KeyValuePair<string, double>(probableField.Key, probableField.Value)));
                            if (!comfirmedPhraseParagraphPeakDic.ContainsKey(right))
                            {
                                int peakIndex = comfirmedPhraseParagraphPeakDic[i].Value;
                                comfirmedPhraseParagraphPeakDic.Add(right, new KeyValuePair<string, int>(paragraph, peakIndex));
                            }
                        }
                    }
                }
            }

            // Regrouped because absorbed phrases have so far been recorded only in the per-phrase
            // dictionaries, not in any peak's index list.
            orderedComfirmedPeakParagraphPhraseDic = GetOrderedComfirmedPeakParagraphPhraseDic(comfirmedPhraseParagraphPeakDic);
            LinkedList<PeakPointCollection> comfirmedLinkedPeakPointNodeList = new LinkedList<PeakPointCollection>();
            foreach (var key in orderedComfirmedPeakParagraphPhraseDic.Keys)
            {
                // Each node carries its peak, its type and its phrase indices in ascending order.
                var peakPointCollection = new PeakPointCollection(key, orderedComfirmedPeakParagraphPhraseDic[key].Key, orderedComfirmedPeakParagraphPhraseDic[key].Value);
                comfirmedLinkedPeakPointNodeList.AddLast(peakPointCollection);
            }

            // A node whose range fully contains the next node's range is split around it. The part
            // before is inserted ahead of the next node, the part after is inserted behind it, and
            // the original node is removed. After each change the list is sorted again and scanned
            // from the start, until no node contains its successor.
            bool adjusted = false;
            do
            {
                adjusted = false;
                // Each round starts from a freshly sorted list, using the order that
                // PeakPointCollectionComparer defines, so the parts inserted around a node in the
                // previous round take their place in that order.
                comfirmedLinkedPeakPointNodeList = new LinkedList<PeakPointCollection>(comfirmedLinkedPeakPointNodeList.OrderBy(t => t, new PeakPointCollectionComparer()));

                var tempNodeList = comfirmedLinkedPeakPointNodeList.First;
                while (tempNodeList != null)
                {
                    var nextNode = tempNodeList.Next;

                    if (nextNode == null)
                    {
                        break;
                    }

                    // Containment also holds when both nodes have the same minimum and maximum. In
                    // that case neither part below is created, and the earlier node is removed
                    // together with all its indices.
                    if (tempNodeList.Value.IndexList.Min() <= nextNode.Value.IndexList.Min() &&
                        tempNodeList.Value.IndexList.Max() >= nextNode.Value.IndexList.Max())
                    {
                        int adjustMin = tempNodeList.Value.IndexList.Min();
                        int adjustMax = tempNodeList.Value.IndexList.Max();
                        int nextMin = nextNode.Value.IndexList.Min();
                        int nextMax = nextNode.Value.IndexList.Max();

                        if (adjustMin < nextMin)
                        {
                            // Example: an outer node with indices 3 to 10 around a next node
                            // spanning 5 to 7 yields a left part with 3 and 4 and a right part
                            // with 8, 9 and 10, keeping only indices the outer node really has.
                            // The outer node's indices 5 to 7 are dropped. The left part always
                            // holds adjustMin, so it is never empty and Max cannot fail.
                            List<int> adjustedList = new List<int>(tempNodeList.Value.IndexList.Where(t => t >= adjustMin && t < nextMin));
                            // A split part keeps the old peak if it holds it. Otherwise the left
                            // part takes its highest index and the right part its lowest, which is
                            // the index closest to the old peak.
                            PeakPointCollection adjustedCollection = new PeakPointCollection(adjustedList.Contains(tempNodeList.Value.Peak) ? tempNodeList.Value.Peak : adjustedList.Max(), tempNodeList.Value.ParagraphName, adjustedList);
                            comfirmedLinkedPeakPointNodeList.AddBefore(nextNode, adjustedCollection);
                        }

                        if (adjustMax > nextMax)
                        {
                            // This part always holds adjustMax, so it is never empty and Min
                            // cannot fail.
                            List<int> adjustedList = new List<int>(tempNodeList.Value.IndexList.Where(t => t > nextMax && t <= adjustMax));
                            PeakPointCollection adjustedCollection = new PeakPointCollection(adjustedList.Contains(tempNodeList.Value.Peak) ? tempNodeList.Value.Peak : adjustedList.Min(), tempNodeList.Value.ParagraphName, adjustedList);
                            comfirmedLinkedPeakPointNodeList.AddAfter(nextNode, adjustedCollection);
                        }

                        // The original node is removed only after its parts are linked in next to
                        // nextNode, which is still in the list.
                        comfirmedLinkedPeakPointNodeList.Remove(tempNodeList);

                        adjusted = true;
                        // The scan restarts from the beginning because the list has just changed
                        // shape.
                        break;
                    }

                    tempNodeList = nextNode;
                }
            } while (adjusted);

            // Where ranges still overlap, the later node gives up every index up to the earlier
            // node's maximum.
            var tempNode = comfirmedLinkedPeakPointNodeList.First;
            while (tempNode != null)
            {
                var nextNode = tempNode.Next;
                if (nextNode != null && tempNode.Value.IndexList.Max() >= nextNode.Value.IndexList.Min())
                {
                    // The indices are copied out first, because removing items from nextNode's
                    // list while Where is still enumerating it would throw
                    // InvalidOperationException. Example: if the earlier node ends at 9 and the
                    // next holds 8, 9, 10 and 11, the next keeps 10 and 11.
                    List<int> tempIndexList = new List<int>(nextNode.Value.IndexList.Where((t) => { return t <= tempNode.Value.IndexList.Max(); }));
                    foreach (int i in tempIndexList)
                    {
                        nextNode.Value.IndexList.Remove(i);
                    }
                }
                // Moving on one node at a time trims each pair of neighbours once, using the
                // earlier node's maximum as it stands after its own trimming.
                tempNode = tempNode.Next;
            }

            tempNode = comfirmedLinkedPeakPointNodeList.First;
            while (tempNode != null)
            {
                // A peak lost in the trimming is replaced by the element at position count / 2 of
                // the index list. For example, with 5 indices, position 2 is used.
                if (!tempNode.Value.IndexList.Contains(tempNode.Value.Peak))
                {
                    // Index lists are still ascending at this point, since splitting and trimming
                    // only filtered sorted lists, so count / 2 picks the middle element, or the
                    // upper of the two middle ones. Example: [4, 5, 6, 7] gives 6.
                    int count = tempNode.Value.IndexList.Count;
                    int newPeakIndex = tempNode.Value.IndexList[count / 2];
                    tempNode.Value.Peak = newPeakIndex;
                }
                tempNode = tempNode.Next;
            }

            // Each node is given the index just before the next node's start, and the last node is
            // given the final phrase index. Ranges are later read as Min to Max, so this makes the
            // sections together cover the text up to its end.
            tempNode = comfirmedLinkedPeakPointNodeList.First;
            while (tempNode != null)
            {
                var nextNode = tempNode.Next;
                if (nextNode != null)
                {
                    // Example: nodes spanning 2 to 5 and 9 to 12 give the first node index 8, so
                    // when read as Min to Max it now also covers 6 and 7. Phrases before the first
                    // node's minimum stay outside every section.
                    int extendIndex = nextNode.Value.IndexList.Min() - 1;
                    if (!tempNode.Value.IndexList.Contains(extendIndex))
                    {
                        // Added at the end of the list, so index lists are no longer sorted after
                        // this. The code that follows reads them only through Min, Max, Contains
                        // and order-free iteration.
                        tempNode.Value.IndexList.Add(extendIndex);
                    }
                }
                else if (!tempNode.Value.IndexList.Contains(phraseList.Count - 1))
                {
                    tempNode.Value.IndexList.Add(phraseList.Count - 1);
                }
                tempNode = tempNode.Next;
            }

            LinkedList<PeakPointCollection> formattedLinkedList = new LinkedList<PeakPointCollection>();
            tempNode = comfirmedLinkedPeakPointNodeList.First;
            // DescriptionInfomation nodes are merged into the preceding non-description node and
            // are not emitted on their own. A description node at the head of the list is
            // discarded.
            while (tempNode != null)
            {
                if (tempNode.Value.ParagraphName != "DescriptionInfomation")
                {
                    // Walks every description node that directly follows, and stops at the first
                    // node of another type.
                    var sameparagraphNode = tempNode.Next;
                    while (sameparagraphNode != null && string.Compare(sameparagraphNode.Value.ParagraphName, "DescriptionInfomation", false) == 0)
                    {
                        foreach (int index in sameparagraphNode.Value.IndexList)
                        {
                            if (!tempNode.Value.IndexList.Contains(index))
                            {
                                tempNode.Value.IndexList.Add(index);
                            }
                        }
                        sameparagraphNode = sameparagraphNode.Next;
                    }

                    // The outer loop also visits the description nodes it merged, but the type
                    // test skips them, so they never reach the new list.
                    formattedLinkedList.AddLast(tempNode.Value);
                }
                tempNode = tempNode.Next;
            }
            comfirmedLinkedPeakPointNodeList = formattedLinkedList;

            // An empty result means no section was recognised, and null is returned as with empty
            // input.
            if (comfirmedLinkedPeakPointNodeList == null || comfirmedLinkedPeakPointNodeList.Count == 0)
            {
                return null;
            }

            return AnalyseResumeFromParagraphs(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList);
        }

        /// <summary>
        /// Walks neighbouring peak groups in ascending peak order. When one group's range contains
        /// the other's, it moves the inner group's phrases into the outer one and points the moved
        /// phrases at the outer peak in both per-phrase dictionaries. Their field becomes "UnKnow"
        /// with probability 0. The result is a new dictionary sorted by peak, without the peak that
        /// was merged away.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, List<int>>> MergeInnerPeakParagraph(Dictionary<int, KeyValuePair<string, List<int>>> orderedComfirmedPeakParagraphPhraseDic, Dictionary<int, KeyValuePair<string, int>> comfirmedPhraseParagraphPeakDic, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic)
        {
            List<KeyValuePair<int, KeyValuePair<string, List<int>>>> orderedComfirmedPeakParagraphPhraseDicList = new List<KeyValuePair<int, KeyValuePair<string, List<int>>>>(orderedComfirmedPeakParagraphPhraseDic.OrderBy((t) => { return t.Key; }));
            List<KeyValuePair<int, KeyValuePair<string, List<int>>>> comfirmedPeakParagraphPhraseDicList = new List<KeyValuePair<int, KeyValuePair<string, List<int>>>>();

            for (int i = 0; i < orderedComfirmedPeakParagraphPhraseDic.Count; i++)
            {
                if (i < orderedComfirmedPeakParagraphPhraseDic.Count - 1)
                {
                    var first = orderedComfirmedPeakParagraphPhraseDicList[i];
                    var second = orderedComfirmedPeakParagraphPhraseDicList[i + 1];
                    // Example: groups at peak 4 (indices 2 to 9) and peak 6 (indices 5 and 6)
                    // merge into the group at 4. first.Value.Value is the same List object held by
                    // the input dictionary, so that input list grows in place as well.
                    if (first.Value.Value.Min() <= second.Value.Value.Min() && first.Value.Value.Max() >= second.Value.Value.Max())
                    {
                        foreach (int index in second.Value.Value)
                        {
                            first.Value.Value.Add(index);
                            comfirmedPhraseParagraphPeakDic[index] = new KeyValuePair<string, int>(first.Value.Key, first.Key);
                            comfirmedPhraseParagraphFieldDic[index] = new KeyValuePair<string, KeyValuePair<string, double>>(first.Value.Key, new KeyValuePair<string, double>("UnKnow", 0));
                        }
                        comfirmedPeakParagraphPhraseDicList.Add(first);
                        // Skips the partner just merged, so a group takes part in at most one
                        // merge per call. With three nested groups in a row, only the first two
                        // merge.
                        i++;
                        continue;
                    }
                    else if (first.Value.Value.Min() >= second.Value.Value.Min() && first.Value.Value.Max() <= second.Value.Value.Max())
                    {
                        foreach (int index in first.Value.Value)
                        {
                            second.Value.Value.Add(index);
                            comfirmedPhraseParagraphPeakDic[index] = new KeyValuePair<string, int>(second.Value.Key, second.Key);
                            comfirmedPhraseParagraphFieldDic[index] = new KeyValuePair<string, KeyValuePair<string, double>>(second.Value.Key, new KeyValuePair<string, double>("UnKnow", 0));
                        }
                        comfirmedPeakParagraphPhraseDicList.Add(second);
                        i++;
                        continue;
                    }
                    else
                    {
                        comfirmedPeakParagraphPhraseDicList.Add(orderedComfirmedPeakParagraphPhraseDicList[i]);
                    }
                }
                else
                {
                    comfirmedPeakParagraphPhraseDicList.Add(orderedComfirmedPeakParagraphPhraseDicList[i]);
                }
            }

            Dictionary<int, KeyValuePair<string, List<int>>> newOrderedComfirmedPeakParagraphPhraseDic = new Dictionary<int, KeyValuePair<string, List<int>>>();
            foreach (var item in from t in comfirmedPeakParagraphPhraseDicList orderby t.Key select t)
            {
                newOrderedComfirmedPeakParagraphPhraseDic.Add(item.Key, item.Value);
            }
            return newOrderedComfirmedPeakParagraphPhraseDic;
        }

        /// <summary>
        /// Builds one ParagraphMatch for each named non-job type and one for each job sub-type won
        /// by a JobInfo section. It then lets ResumeParagraphMatch optimize them and produce the
        /// result. A type with no section still gets a ParagraphMatch, built from an empty group
        /// list.
        /// </summary>
        private static AnalyseRawResume AnalyseResumeFromParagraphs(Text text, LinkedList<PeakPointCollection> comfirmedLinkedPeakPointNodeList, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            List<ParagraphMatch> paragraphMatchList = new List<ParagraphMatch>();

            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "PersonalInfomation"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "LanguageSkill"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "ITSkill"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "Certification"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "TraingInfo"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "Education"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "SelfAssessment"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "Rewards"));
            paragraphMatchList.Add(GetParagraphMatch(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, "Hobbies"));
            var jobInfoParagraphList = typeof(AnalyseRawResume);
            // JobInfo sections are scored against this dictionary rather than
            // paragraphTypeFieldList, so it must hold a field list for every job sub-type that
            // ProcessSingleWorkRelatedParagraph asks for.
            IDictionary<string, List<string>> allParagraphFieldListDic = ReflectHelper.GetAllSubParagraphField(jobInfoParagraphList);

            // Keyed by the winning job sub-type name. Each value groups that sub-type's touching
            // ranges.
            var dic = GetWorkRelatedParagraphRange(text, comfirmedLinkedPeakPointNodeList, allParagraphFieldListDic, "JobInfo");
            foreach (var match in dic.Values)
            {
                paragraphMatchList.Add(match);
            }

            ResumeParagraphMatch resumeParagraphMatch = new ResumeParagraphMatch(text, paragraphMatchList);
            var timing = Garlavik.Diagnostics.Timing.Start("Optimize");
            resumeParagraphMatch.Optimize();
            Garlavik.Diagnostics.Timing.Stop(timing);

            return resumeParagraphMatch.GetResume();
        }

        /// <summary>
        /// Same build as the linked-list overload, but from a peak-to-indices dictionary and for
        /// seven non-job types, leaving out Rewards and Hobbies. A job section can take its
        /// sub-type from confirmed field names through GetParagraphType before falling back to the
        /// best match measure.
        /// </summary>
        private static AnalyseRawResume AnalyseResumeFromParagraphs(Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            List<ParagraphMatch> paragraphMatchList = new List<ParagraphMatch>();
            paragraphMatchList.Add(GetParagraphMatch(text, peakParagraphDic, paragraphTypeFieldList, "PersonalInfomation"));
            paragraphMatchList.Add(GetParagraphMatch(text, peakParagraphDic, paragraphTypeFieldList, "LanguageSkill"));
            paragraphMatchList.Add(GetParagraphMatch(text, peakParagraphDic, paragraphTypeFieldList, "ITSkill"));
            paragraphMatchList.Add(GetParagraphMatch(text, peakParagraphDic, paragraphTypeFieldList, "Certification"));
            paragraphMatchList.Add(GetParagraphMatch(text, peakParagraphDic, paragraphTypeFieldList, "TraingInfo"));
            paragraphMatchList.Add(GetParagraphMatch(text, peakParagraphDic, paragraphTypeFieldList, "Education"));
            paragraphMatchList.Add(GetParagraphMatch(text, peakParagraphDic, paragraphTypeFieldList, "SelfAssessment"));

            var jobInfoParagraphList = typeof(AnalyseRawResume);
            IDictionary<string, List<string>> allParagraphFieldListDic = ReflectHelper.GetAllSubParagraphField(jobInfoParagraphList);
            var dic = GetWorkRelatedParagraphRange(text, peakParagraphDic, comfirmedPhraseParagraphFieldDic, allParagraphFieldListDic, "JobInfo");
            foreach (var match in dic.Values)
            {
                paragraphMatchList.Add(match);
            }

            ResumeParagraphMatch resumeParagraphMatch = new ResumeParagraphMatch(text, paragraphMatchList);
            resumeParagraphMatch.Optimize();

            resumeParagraphMatch.GetOutputString();
            return resumeParagraphMatch.GetResume();
        }

        /// <summary>
        /// Writes the phrases of every peak of one type, in ascending index order, to
        /// "{iteration}iteration.txt" under the application base directory. Phrases found in
        /// matchGroup are written with their field and probability, and the others with a "**"
        /// prefix.
        /// </summary>
        private static void OutputParagraph(List<Phrase> phraseList, Dictionary<int, KeyValuePair<string, double>> matchGroup, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, string paragraphName, int iteration)
        {
            var peaks = from t in peakParagraphDic where t.Value.Key == paragraphName select t;
            List<int> paragraphPhraseIndexList = new List<int>();
            foreach (var item in peaks)
            {
                foreach (var t in item.Value.Value)
                {
                    paragraphPhraseIndexList.Add(t);
                }
            }
            List<int> orderedParagraphPhraseIndexList = new List<int>(from t in paragraphPhraseIndexList orderby t select t);
            StringBuilder buffer = new StringBuilder();
            buffer.AppendLine(paragraphName);
            foreach (int index in orderedParagraphPhraseIndexList)
            {
                if (matchGroup.ContainsKey(index))
                {
                    buffer.AppendLine(string.Format("{0}:\t{1}\t{2}\t{3}", index, phraseList[index].Content, matchGroup[index].Key, matchGroup[index].Value));
                }
                else
                {
                    buffer.AppendLine(string.Format("**{0}:\t{1}", index, phraseList[index].Content));
                }
            }

            OutputParagraphContent(buffer.ToString(), AppDomain.CurrentDomain.BaseDirectory, string.Format("{0}iteration.txt", iteration));
        }

        /// <summary>
        /// Collects the phrases of all PersonalInfomation peaks and matches them greedily against
        /// that type's completed field list. It keeps only assignments at or above the group's
        /// average probability. Keys of the result are absolute phrase indices.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetComfirmedParagraphFieldDic(Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            Dictionary<int, Phrase> paragraphPhrasePerDic = GetMergedParagraphPhraseDic(text, peakParagraphDic, "PersonalInfomation");
            Dictionary<Phrase, int> phrasePerDic = new Dictionary<Phrase, int>();
            foreach (var c in paragraphPhrasePerDic)
            {
                // Phrase objects serve as keys here, so the same Phrase under two indices would
                // make Add throw ArgumentException.
                phrasePerDic.Add(c.Value, c.Key);
            }
            List<Phrase> orderedperlist = new List<Phrase>(paragraphPhrasePerDic.Values);

            List<string> fieldList = GetParagraphCompleteFieldList(paragraphTypeFieldList["PersonalInfomation"], "PersonalInfomation");
            Dictionary<int, KeyValuePair<string, double>> matchGroup = GetMaxMatchGroup(paragraphPhrasePerDic, fieldList);
            var list = new List<Phrase>(from t in orderedperlist
                                        where t.FieldProbabilityDic.OrderByDescending((p) => { return p.Value; }).First().Key == "Date"
                                        select t);
            int count = list.Count;

            // Average over an empty match group throws InvalidOperationException, so at least one
            // PersonalInfomation phrase and one field are required.
            double averageMeasure = matchGroup.Select((t) => { return t.Value.Value; }).Average();



            Dictionary<int, KeyValuePair<string, double>> newMatchGroup = new Dictionary<int, KeyValuePair<string, double>>();
            foreach (var item in matchGroup)
            {
                // Example: values 0.9, 0.6 and 0.3 average 0.6, so the 0.9 and 0.6 assignments are
                // kept.
                if (item.Value.Value >= averageMeasure)
                {
                    newMatchGroup.Add(item.Key, item.Value);
                }
            }
            return newMatchGroup;
        }

        private static ParagraphMatch GetParagraphMatch(Text text, LinkedList<PeakPointCollection> comfirmedLinkedPeakPointNodeList, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<PeakMatchRangeGroup> peakMatchRangeGroupList = GetComfirmedRangeGroupList(text, comfirmedLinkedPeakPointNodeList, paragraphTypeFieldList, paragraphName);
            return new ParagraphMatch(paragraphName, peakMatchRangeGroupList);
        }

        private static List<PeakMatchRangeGroup> GetComfirmedRangeGroupList(Text text, LinkedList<PeakPointCollection> comfirmedLinkedPeakPointNodeList, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<PeakMatchRangeGroup> peakMatchRangeGroupList = new List<PeakMatchRangeGroup>();

            // Consecutive nodes with this paragraph name form one group. Any node with a different
            // name ends the current group.
            var node = comfirmedLinkedPeakPointNodeList.First;
            while (node != null)
            {
                List<PeakMatchRange> peakMatchRangeList = new List<PeakMatchRange>();
                // Records whether the inner loop already advanced. Without the extra step below, a
                // node of another type would be visited again and again.
                bool operated = false;
                while (node != null && string.Compare(node.Value.ParagraphName, paragraphName, false) == 0)
                {
                    // Example: nodes of types Education, Education, JobInfo, Education, read for
                    // Education, give two groups, the first with two ranges and the second with
                    // one.
                    PeakMatchRange peakMatchRange = ProcessSingleParagraph(text, node.Value, paragraphTypeFieldList, paragraphName);
                    peakMatchRangeList.Add(peakMatchRange);
                    node = node.Next;
                    operated = true;
                }

                if (peakMatchRangeList.Count > 0)
                {
                    PeakMatchRangeGroup peakMatchRagneGroup = new PeakMatchRangeGroup(paragraphName, peakMatchRangeList);
                    peakMatchRangeGroupList.Add(peakMatchRagneGroup);
                }

                if (!operated)
                {
                    node = node.Next;
                }
            }

            return peakMatchRangeGroupList;
        }

        /// <summary>
        /// Builds a PeakMatchRange for one type over the node's phrases and runs its two
        /// calculations on the full phrase list. The range spans Min to Max of the node's indices,
        /// so an index missing in between still falls inside it. The same node can be built for
        /// several types, as ProcessSingleWorkRelatedParagraph does.
        /// </summary>
        private static PeakMatchRange ProcessSingleParagraph(Text text, PeakPointCollection collection, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            List<string> fieldList = paragraphTypeFieldList[paragraphName];
            fieldList = GetParagraphCompleteFieldList(fieldList, paragraphName);

            PeakMatchRange range = new PeakMatchRange
            {
                FieldList = fieldList,
                MinIndex = collection.IndexList.Min(),
                MaxIndex = collection.IndexList.Max(),
                ParagraphName = paragraphName,
                Peak = collection.Peak
            };

            // CalculateMaxMapGroup runs before CalculatePhraseFieldMap, the same order used
            // everywhere in this class that builds a range.
            range.CalculateMaxMapGroup(phraseList);
            range.CalculatePhraseFieldMap(phraseList);
            return range;
        }

        private static ParagraphMatch GetParagraphMatch(Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<PeakMatchRangeGroup> peakMatchRangeGroupList = GetComfirmedRangeGroupList(text, peakParagraphDic, paragraphTypeFieldList, paragraphName);
            return new ParagraphMatch(paragraphName, peakMatchRangeGroupList);
        }

        /// <summary>
        /// Picks this type's peaks from a peak-to-indices dictionary in ascending order, chains
        /// peaks whose ranges touch, and turns each chain into one PeakMatchRangeGroup.
        /// </summary>
        private static List<PeakMatchRangeGroup> GetComfirmedRangeGroupList(Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<PeakMatchRangeGroup> peakMatchRangeGroupList = new List<PeakMatchRangeGroup>();

            var orderedpeakParagraphDic = from pair in peakParagraphDic
                                          where pair.Value.Key == paragraphName
                                          orderby pair.Key ascending
                                          select pair;
            var list = new List<KeyValuePair<int, KeyValuePair<string, List<int>>>>(orderedpeakParagraphDic.Select((pair) => { return pair; }));
            List<List<int>> connectedList = new List<List<int>>();
            List<int> tempList = new List<int>();
            // Peaks are chained while each range ends right before the next one starts. The last
            // peak is compared with the first, so the final chain is always closed.
            for (int i = 0; i < list.Count; i++)
            {
                // Example: peaks 3 (indices 3 to 5), 8 (indices 6 to 9) and 15 (indices 15 to 18)
                // form the chains [3, 8] and [15].
                tempList.Add(list[i].Key);
                var currentPair = list[i];
                var nextPair = i + 1 < list.Count ? list[i + 1] : list[0];
                if (!IsPeakParagraphConnected(currentPair, nextPair))
                {
                    connectedList.Add(tempList);
                    tempList = new List<int>();
                }
            }

            List<PeakMatchRangeGroup> list1 = new List<PeakMatchRangeGroup>();
            for (int i = 0; i < connectedList.Count; i++)
            {
                tempList = connectedList[i];
                // Single-peak and multi-peak chains both end up as one range per peak. The
                // multi-peak path copies the index lists first.
                if (tempList.Count == 1)
                {

                    PeakMatchRange paragraphmatch = ProcessSingleParagraph(tempList[0], text, peakParagraphDic, paragraphTypeFieldList, paragraphName);
                    List<PeakMatchRange> paragraphmatchlist = new List<PeakMatchRange>();
                    paragraphmatchlist.Add(paragraphmatch);
                    PeakMatchRangeGroup tempgroup = new PeakMatchRangeGroup(paragraphName, paragraphmatchlist);
                    list1.Add(tempgroup);
                }
                else
                {
                    var newPeakMatchRangeList = ProcessMultipleParagraph(tempList, text, peakParagraphDic, paragraphTypeFieldList, paragraphName);
                    var tnewone = new PeakMatchRangeGroup(paragraphName, newPeakMatchRangeList);
                    list1.Add(tnewone);
                }
            }
            return list1;
        }

        /// <summary>
        /// Same as the node-based overload, but reads the peak's index list from peakParagraphDic.
        /// The Where(...).First() lookup throws InvalidOperationException when the peak is not a
        /// key.
        /// </summary>
        private static PeakMatchRange ProcessSingleParagraph(int peak, Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            KeyValuePair<int, KeyValuePair<string, List<int>>> firstpair = peakParagraphDic.Where((t) => { return t.Key == peak; }).First();

            List<string> fieldList = paragraphTypeFieldList[paragraphName];
            fieldList = GetParagraphCompleteFieldList(fieldList, paragraphName);

            PeakMatchRange range = new PeakMatchRange
            {
                FieldList = fieldList,
                MinIndex = firstpair.Value.Value.Min(),
                MaxIndex = firstpair.Value.Value.Max(),
                ParagraphName = paragraphName,
                Peak = peak
            };

            range.CalculateMaxMapGroup(phraseList);
            range.CalculatePhraseFieldMap(phraseList);
            return range;
        }

        /// <summary>
        /// Builds one range per peak of a chain. Each index list is copied into inputDicc, and only
        /// the Min and Max of the copy go into the range. The completed field list is computed once
        /// and shared by all the ranges.
        /// </summary>
        private static List<PeakMatchRange> ProcessMultipleParagraph(List<int> peakList, Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            Dictionary<int, KeyValuePair<string, List<int>>> inputDicc = new Dictionary<int, KeyValuePair<string, List<int>>>();
            foreach (var peak in peakList)
            {
                var tempdic = peakParagraphDic[peak];
                inputDicc.Add(peak, new KeyValuePair<string, List<int>>(tempdic.Key, new List<int>(tempdic.Value.Select((t) => { return t; }))));
            }

            List<string> fieldList = paragraphTypeFieldList[paragraphName];
            fieldList = GetParagraphCompleteFieldList(fieldList, paragraphName);
            List<PeakMatchRange> list = new List<PeakMatchRange>();
            foreach (var peak in inputDicc.Keys)
            {
                PeakMatchRange range =
                   new PeakMatchRange()
                   {
                       FieldList = fieldList,
                       MinIndex = inputDicc[peak].Value.Min(),
                       MaxIndex = inputDicc[peak].Value.Max(),
                       ParagraphName = paragraphName,
                       Peak = peak
                   };

                range.CalculateMaxMapGroup(phraseList);
                range.CalculatePhraseFieldMap(phraseList);
                list.Add(range);
            }
            return list;
        }

        /// <summary>
        /// Scores each JobInfo node with ProcessSingleWorkRelatedParagraph, which picks the job
        /// sub-type with the highest match measure, and files the range under that sub-type's name.
        /// For each sub-type the ranges are sorted by MinIndex and touching ones are grouped. The
        /// result holds one ParagraphMatch for each sub-type that won at least one node.
        /// </summary>
        private static Dictionary<string, ParagraphMatch> GetWorkRelatedParagraphRange(Text text, LinkedList<PeakPointCollection> comfirmedLinkedPeakPointNodeList, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            List<Phrase> phraseList = text.ToPhraseList();

            Dictionary<string, List<PeakMatchRange>> peakMatchDic = new Dictionary<string, List<PeakMatchRange>>();

            var node = comfirmedLinkedPeakPointNodeList.First;
            while (node != null)
            {
                if (string.Compare(node.Value.ParagraphName, paragraphName, false) == 0)
                {
                    PeakMatchRange peakMatchRange = null;
                    string paragraph = "";
                    if (!string.IsNullOrEmpty(paragraph))
                    {
                        peakMatchRange = ProcessSingleParagraph(text, node.Value, paragraphTypeFieldList, paragraph);
                    }
                    else
                    {
                        peakMatchRange = ProcessSingleWorkRelatedParagraph(text, node.Value, paragraphTypeFieldList);
                    }
                    // The key is the winning range's ParagraphName, which is a sub-type name, so
                    // JobInfo itself never appears as a key.
                    if (!peakMatchDic.ContainsKey(peakMatchRange.ParagraphName))
                    {
                        peakMatchDic.Add(peakMatchRange.ParagraphName, new List<PeakMatchRange>());
                    }
                    peakMatchDic[peakMatchRange.ParagraphName].Add(peakMatchRange);
                }
                node = node.Next;
            }

            Dictionary<string, ParagraphMatch> peakMatchRangeGroupDic = new Dictionary<string, ParagraphMatch>();
            foreach (string key in peakMatchDic.Keys)
            {
                List<PeakMatchRange> currntPeakMatchRangeList = new List<PeakMatchRange>(from t in peakMatchDic[key] orderby t.MinIndex select t);
                List<PeakMatchRangeGroup> peakMatchRangeGroupList = new List<PeakMatchRangeGroup>();
                List<PeakMatchRange> indexRangeList = new List<PeakMatchRange>();
                // Ranges that touch, where MaxIndex + 1 equals the next range's MinIndex, share a
                // group. The last range is compared with the first, which starts earlier, so it
                // always closes the final group.
                for (int i = 0; i < currntPeakMatchRangeList.Count; i++)
                {
                    indexRangeList.Add(currntPeakMatchRangeList[i]);
                    var firstRange = currntPeakMatchRangeList[i];
                    var secondRange = i + 1 < currntPeakMatchRangeList.Count ? currntPeakMatchRangeList[i + 1] : currntPeakMatchRangeList[0];
                    // Example: ranges 2 to 5, 6 to 9 and 12 to 14 form the groups {2 to 5, 6 to 9}
                    // and {12 to 14}.
                    if (firstRange.MaxIndex + 1 != secondRange.MinIndex)
                    {
                        peakMatchRangeGroupList.Add(new PeakMatchRangeGroup(key, indexRangeList));
                        indexRangeList = new List<PeakMatchRange>();
                    }
                }

                ParagraphMatch paragraphMatch = new ParagraphMatch(key, peakMatchRangeGroupList);
                peakMatchRangeGroupDic.Add(key, paragraphMatch);
            }

            return peakMatchRangeGroupDic;
        }

        /// <summary>
        /// Handles each JobInfo peak in ascending order. GetParagraphType names a sub-type when
        /// exactly one sub-type's fields were confirmed there, and that sub-type is then used
        /// directly. Otherwise ProcessSingleWorkRelatedParagraph chooses by match measure. Touching
        /// ranges are then grouped as in the linked-list overload.
        /// </summary>
        private static Dictionary<string, ParagraphMatch> GetWorkRelatedParagraphRange(Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic, IDictionary<string, List<string>> paragraphTypeFieldList, string paragraphName)
        {
            var orderedpeakParagraphDic = from pair in peakParagraphDic
                                          where pair.Value.Key == paragraphName
                                          orderby pair.Key ascending
                                          select pair;
            var list = new List<KeyValuePair<int, KeyValuePair<string, List<int>>>>(orderedpeakParagraphDic.Select((pair) => { return pair; }));

            Dictionary<string, List<PeakMatchRange>> peakMatchDic = new Dictionary<string, List<PeakMatchRange>>();
            for (int i = 0; i < list.Count; i++)
            {
                PeakMatchRange peakMatchRange = null;
                // GetParagraphType reads comfirmedPhraseParagraphFieldDic for every phrase of the
                // peak, so each of those phrases must have an entry there.
                string paragraph = GetParagraphType(list[i], comfirmedPhraseParagraphFieldDic);
                if (!string.IsNullOrEmpty(paragraph))
                {
                    peakMatchRange = ProcessSingleParagraph(list[i].Key, text, peakParagraphDic, paragraphTypeFieldList, paragraph);
                }
                else
                {
                    peakMatchRange = ProcessSingleWorkRelatedParagraph(list[i].Key, text, peakParagraphDic, paragraphTypeFieldList);
                }
                if (!peakMatchDic.ContainsKey(peakMatchRange.ParagraphName))
                {
                    peakMatchDic.Add(peakMatchRange.ParagraphName, new List<PeakMatchRange>());
                }
                peakMatchDic[peakMatchRange.ParagraphName].Add(peakMatchRange);
            }

            Dictionary<string, ParagraphMatch> peakMatchRangeGroupDic = new Dictionary<string, ParagraphMatch>();
            foreach (string key in peakMatchDic.Keys)
            {
                List<PeakMatchRange> currntPeakMatchRangeList = new List<PeakMatchRange>(from t in peakMatchDic[key] orderby t.MinIndex select t);
                List<PeakMatchRangeGroup> peakMatchRangeGroupList = new List<PeakMatchRangeGroup>();
                List<PeakMatchRange> indexRangeList = new List<PeakMatchRange>();
                for (int i = 0; i < currntPeakMatchRangeList.Count; i++)
                {
                    indexRangeList.Add(currntPeakMatchRangeList[i]);
                    var firstRange = currntPeakMatchRangeList[i];
                    var secondRange = i + 1 < currntPeakMatchRangeList.Count ? currntPeakMatchRangeList[i + 1] : currntPeakMatchRangeList[0];
                    if (firstRange.MaxIndex + 1 != secondRange.MinIndex)
                    {
                        peakMatchRangeGroupList.Add(new PeakMatchRangeGroup(key, indexRangeList));
                        indexRangeList = new List<PeakMatchRange>();
                    }
                }

                ParagraphMatch paragraphMatch = new ParagraphMatch(key, peakMatchRangeGroupList);
                peakMatchRangeGroupDic.Add(key, paragraphMatch);
            }

            return peakMatchRangeGroupDic;
        }

        /// <summary>
        /// Builds a range for the node under each of the five job sub-types and returns the one
        /// with the highest GetMatchMeasure at threshold 0.7. OrderByDescending is stable, so equal
        /// measures go to the sub-type that enumerates first.
        /// </summary>
        private static PeakMatchRange ProcessSingleWorkRelatedParagraph(Text text, PeakPointCollection collection, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            Dictionary<string, PeakMatchRange> paragraphMatchDic = new Dictionary<string, PeakMatchRange>();
            paragraphMatchDic.Add(ResumeParagraph.CareerObjective_Paragraph, ProcessSingleParagraph(text, collection, paragraphTypeFieldList, ResumeParagraph.CareerObjective_Paragraph));
            paragraphMatchDic.Add(ResumeParagraph.CurrentJob_Paragraph, ProcessSingleParagraph(text, collection, paragraphTypeFieldList, ResumeParagraph.CurrentJob_Paragraph));
            paragraphMatchDic.Add(ResumeParagraph.AppliedPosition_Paragraph, ProcessSingleParagraph(text, collection, paragraphTypeFieldList, ResumeParagraph.AppliedPosition_Paragraph));
            paragraphMatchDic.Add(ResumeParagraph.ProjectExperience_Paragraph, ProcessSingleParagraph(text, collection, paragraphTypeFieldList, ResumeParagraph.ProjectExperience_Paragraph));
            paragraphMatchDic.Add(ResumeParagraph.WorkExperience_Paragraph, ProcessSingleParagraph(text, collection, paragraphTypeFieldList, ResumeParagraph.WorkExperience_Paragraph));
            double matchThreshHold = .7;
            return paragraphMatchDic.OrderByDescending((t) => { return t.Value.GetMatchMeasure(matchThreshHold); }).First<KeyValuePair<string, PeakMatchRange>>().Value;
        }

        /// <summary>
        /// Makes the same choice for a peak taken from the dictionary, with the sub-type names
        /// written as literals.
        /// </summary>
        private static PeakMatchRange ProcessSingleWorkRelatedParagraph(int peak, Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            Dictionary<string, PeakMatchRange> paragraphMatchDic = new Dictionary<string, PeakMatchRange>();
            paragraphMatchDic.Add("CareerObjective", ProcessSingleParagraph(peak, text, peakParagraphDic, paragraphTypeFieldList, "CareerObjective"));
            paragraphMatchDic.Add("CurrentJob", ProcessSingleParagraph(peak, text, peakParagraphDic, paragraphTypeFieldList, "CurrentJob"));
            paragraphMatchDic.Add("AppliedPosition", ProcessSingleParagraph(peak, text, peakParagraphDic, paragraphTypeFieldList, "AppliedPosition"));
            paragraphMatchDic.Add("ProjectExperience", ProcessSingleParagraph(peak, text, peakParagraphDic, paragraphTypeFieldList, "ProjectExperience"));
            paragraphMatchDic.Add("WorkExperience", ProcessSingleParagraph(peak, text, peakParagraphDic, paragraphTypeFieldList, "WorkExperience"));
            double matchThreshHold = .7;
            return paragraphMatchDic.OrderByDescending((t) => { return t.Value.GetMatchMeasure(matchThreshHold); }).First<KeyValuePair<string, PeakMatchRange>>().Value;
        }

        /// <summary>
        /// Chains JobInfo peaks whose ranges touch, in the same way as GetComfirmedRangeGroupList,
        /// and passes each chain to ProcessJobInfoParagraph. Single peaks and longer chains go to
        /// different overloads. The method returns null.
        /// </summary>
        private static List<Dictionary<int, KeyValuePair<string, double>>> GetComfirmedWorkInfoParagraphFieldDicList(Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            var orderedpeakParagraphDic = from pair in peakParagraphDic
                                          where pair.Value.Key == "JobInfo"
                                          orderby pair.Key ascending
                                          select pair;
            var list = new List<KeyValuePair<int, KeyValuePair<string, List<int>>>>(orderedpeakParagraphDic.Select((pair) => { return pair; }));
            List<List<int>> connectedList = new List<List<int>>();
            List<int> tempList = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                tempList.Add(list[i].Key);
                var currentPair = list[i];
                var nextPair = i + 1 < list.Count ? list[i + 1] : list[0];
                if (!IsPeakParagraphConnected(currentPair, nextPair))
                {
                    connectedList.Add(tempList);
                    tempList = new List<int>();
                }
            }

            for (int j = 0; j < connectedList.Count; j++)
            {
                tempList = connectedList[j];
                if (tempList.Count == 1)
                {
                    ProcessJobInfoParagraph(tempList[0], text, peakParagraphDic, comfirmedPhraseParagraphFieldDic, paragraphTypeFieldList);
                }
                else
                {
                    ProcessJobInfoParagraph(tempList, text, peakParagraphDic, comfirmedPhraseParagraphFieldDic, paragraphTypeFieldList);
                }
            }
            return null;
        }

        /// <summary>
        /// Classifies one peak with GetParagraphType. First throws InvalidOperationException if the
        /// peak is not a key.
        /// </summary>
        private static void ProcessJobInfoParagraph(int peak, Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            var selected = peakParagraphDic.Where((t) => { return t.Key == peak; }).First();
            GetParagraphType(selected, comfirmedPhraseParagraphFieldDic);
        }

        /// <summary>
        /// Copies each peak's index list, then classifies each peak with GetParagraphType.
        /// </summary>
        private static void ProcessJobInfoParagraph(List<int> peakList, Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            Dictionary<int, KeyValuePair<string, List<int>>> inputDicc = new Dictionary<int, KeyValuePair<string, List<int>>>();
            foreach (var peak in peakList)
            {
                var tempdic = peakParagraphDic[peak];
                inputDicc.Add(peak, new KeyValuePair<string, List<int>>(tempdic.Key, new List<int>(tempdic.Value.Select((t) => { return t; }))));
            }

            foreach (var curKeyValuePair in inputDicc)
            {
                GetParagraphType(curKeyValuePair, comfirmedPhraseParagraphFieldDic);
            }
        }

        /// <summary>
        /// Counts, for each job type, how many phrases have a confirmed field belonging to it. A
        /// name is returned only when exactly one type has any match, and null otherwise. Every
        /// index in the peak's list must have an entry in comfirmedPhraseParagraphFieldDic.
        /// </summary>
        private static string GetParagraphType(KeyValuePair<int, KeyValuePair<string, List<int>>> peakInfo, Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic)
        {
            // Each of the five sub-type names must be a key in the returned dictionary, since the
            // indexers below throw KeyNotFoundException otherwise.
            IDictionary<string, List<string>> paragraphTypeField = ReflectHelper.GetAllJobTypeField(typeof(AnalyseRawResume));

            List<string> gjskFieldList = paragraphTypeField["CareerObjective"];
            List<string> xzydFieldList = paragraphTypeField["CurrentJob"];
            List<string> ydgwFieldList = paragraphTypeField["AppliedPosition"];
            List<string> xmjyFieldList = paragraphTypeField["ProjectExperience"];
            List<string> gzjlFieldList = paragraphTypeField["WorkExperience"];

            Dictionary<string, int> paragraphMatchCount = new Dictionary<string, int>();
            paragraphMatchCount["CareerObjective"] = 0;
            paragraphMatchCount["CurrentJob"] = 0;
            paragraphMatchCount["AppliedPosition"] = 0;
            paragraphMatchCount["ProjectExperience"] = 0;
            paragraphMatchCount["WorkExperience"] = 0;


            foreach (int index in peakInfo.Value.Value)
            {
                // A field listed under several sub-types counts for each of them, so shared fields
                // push the result toward null.
                if (gjskFieldList.Contains(comfirmedPhraseParagraphFieldDic[index].Value.Key))
                {
                    paragraphMatchCount["CareerObjective"]++;
                }

                if (xzydFieldList.Contains(comfirmedPhraseParagraphFieldDic[index].Value.Key))
                {
                    paragraphMatchCount["CurrentJob"]++;
                }

                if (ydgwFieldList.Contains(comfirmedPhraseParagraphFieldDic[index].Value.Key))
                {
                    paragraphMatchCount["AppliedPosition"]++;
                }

                if (xmjyFieldList.Contains(comfirmedPhraseParagraphFieldDic[index].Value.Key))
                {
                    paragraphMatchCount["ProjectExperience"]++;
                }

                if (gzjlFieldList.Contains(comfirmedPhraseParagraphFieldDic[index].Value.Key))
                {
                    paragraphMatchCount["WorkExperience"]++;
                }
            }


            var validParagraph = (from t in paragraphMatchCount where t.Value > 0 select t);
            // Example: counts of CurrentJob 3 and 0 for all others give "CurrentJob". CurrentJob 3
            // with WorkExperience 1 gives null.
            if (validParagraph.Count() == 1)
            {
                var o = validParagraph.OrderByDescending((t) => { return t.Value; }).First();

                if (o.Value > 0)
                {
                    return o.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Two ranges are connected only when they are directly adjacent, with no gap and no
        /// overlap.
        /// </summary>
        private static bool IsPeakParagraphConnected(KeyValuePair<int, KeyValuePair<string, List<int>>> left, KeyValuePair<int, KeyValuePair<string, List<int>>> right)
        {
            // Example: 3 to 5 and 6 to 8 are connected. 3 to 5 and 7 to 8 are not, and neither are
            // 3 to 5 and 5 to 8.
            return left.Value.Value.Max() + 1 == right.Value.Value.Min();
        }

        /// <summary>
        /// Returns the first entry of dateIndexList. An empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static int GetBestDateIndex(List<int> peakIndexList, List<int> dateIndexList)
        {
            return dateIndexList[0];
        }

        /// <summary>
        /// Gathers the phrase indices of every peak of one type into index-to-phrase pairs. Peaks
        /// are not sorted here, so the order follows peakParagraphDic. An index listed under two
        /// peaks makes Add throw ArgumentException.
        /// </summary>
        private static Dictionary<int, Phrase> GetMergedParagraphPhraseDic(Text text, Dictionary<int, KeyValuePair<string, List<int>>> peakParagraphDic, string paragraphName)
        {
            var orderedpeakParagraphDic = from pair in peakParagraphDic
                                          where pair.Value.Key == paragraphName
                                          select pair;
            List<Phrase> phraseList = text.ToPhraseList();
            List<int> paragraphPhrasePerList = new List<int>();
            foreach (var peakInfo in orderedpeakParagraphDic)
            {
                foreach (int per in peakInfo.Value.Value)
                {
                    paragraphPhrasePerList.Add(per);
                }
            }
            Dictionary<int, Phrase> retDic = new Dictionary<int, Phrase>();
            foreach (int per in paragraphPhrasePerList)
            {
                retDic.Add(per, phraseList[per]);
            }

            return retDic;
        }

        /// <summary>
        /// Groups phrase indices by their peak and orders the peaks and each index list in
        /// ascending order.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, List<int>>> GetOrderedComfirmedPeakParagraphPhraseDic(Dictionary<int, KeyValuePair<string, int>> comfirmedPhraseParagraphPeakDic)
        {
            Dictionary<int, KeyValuePair<string, List<int>>> orderedComfirmedPeakParagraphPhraseDic = new Dictionary<int, KeyValuePair<string, List<int>>>();
            foreach (int index in comfirmedPhraseParagraphPeakDic.Keys)
            {
                int peak = comfirmedPhraseParagraphPeakDic[index].Value;
                // The type stored for a peak is the type of the first phrase met for it. Phrases
                // of different types that share a peak index land in one entry under that first
                // type.
                string paragraph = comfirmedPhraseParagraphPeakDic[index].Key;
                if (!orderedComfirmedPeakParagraphPhraseDic.ContainsKey(peak))
                {
                    orderedComfirmedPeakParagraphPhraseDic[peak] = new KeyValuePair<string, List<int>>(paragraph, new List<int>());
                }

                orderedComfirmedPeakParagraphPhraseDic[peak].Value.Add(index);
            }

            var ordered = from t in orderedComfirmedPeakParagraphPhraseDic orderby t.Key select t;


            Dictionary<int, KeyValuePair<string, List<int>>> newOrdered = new Dictionary<int, KeyValuePair<string, List<int>>>();
            foreach (var item in ordered)
            {
                // Entries are inserted in ascending peak order, and each index list is a new
                // sorted copy.
                newOrdered.Add(item.Key, new KeyValuePair<string, List<int>>(item.Value.Key, new List<int>(from t in item.Value.Value orderby t select t)));
            }

            return newOrdered;
        }

        /// <summary>
        /// Each confirmed phrase is assigned to the first match group of its paragraph that
        /// contains it.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, int>> GetComfirmedPhraseParagraphPeakDic(Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> comfirmedPhraseParagraphFieldDic, Dictionary<string, Dictionary<int, Dictionary<int, KeyValuePair<string, double>>>> paragraphMatchGroupDic)
        {
            Dictionary<int, KeyValuePair<string, int>> comfirmedPhraseParagraphPeakDic = new Dictionary<int, KeyValuePair<string, int>>();
            foreach (int index in comfirmedPhraseParagraphFieldDic.Keys)
            {
                string paragraph = comfirmedPhraseParagraphFieldDic[index].Key;
                // First throws InvalidOperationException if no group of the type holds the phrase.
                // Phrases confirmed by GetComfirmedParagraphPhrases always come from such a group,
                // and re-keying moves whole groups, so those phrases are found.
                int peak = paragraphMatchGroupDic[paragraph].Where((item) => { return item.Value.ContainsKey(index); }).First().Key;
                comfirmedPhraseParagraphPeakDic.Add(index, new KeyValuePair<string, int>(paragraph, peak));
            }

            return comfirmedPhraseParagraphPeakDic;
        }

        /// <summary>
        /// Confirms the phrases of one paragraph type. A phrase is kept when it scores at least 3/4
        /// of its group's average. For example, an average of 0.8 gives a threshold of 0.6. A
        /// phrase already claimed by another paragraph is never taken over, so the order of calls
        /// sets priority.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> GetComfirmedParagraphPhrases(Dictionary<int, KeyValuePair<string, KeyValuePair<string, double>>> phraseFieldDic, Dictionary<string, Dictionary<int, Dictionary<int, KeyValuePair<string, double>>>> paragraphMatchGroupDic, string paragraphName)
        {
            if (!paragraphMatchGroupDic.ContainsKey(paragraphName))
            {
                return phraseFieldDic;
            }

            // matchGroup is the same dictionary object as paragraphMatchGroupDic[paragraphName].
            // Re-keying therefore waits until this loop is done, since adding keys during the
            // foreach would throw InvalidOperationException.
            var matchGroup = paragraphMatchGroupDic[paragraphName];
            Dictionary<int, int> wrongpeakDic = new Dictionary<int, int>();
            foreach (int peak in matchGroup.Keys)
            {
                var temgroup = matchGroup[peak];
                // An empty group gives 0 / 0 = NaN, so no comparison passes and nothing is
                // confirmed from it.
                double averagePro = temgroup.Select((item) => { return item.Value.Value; }).Sum() / temgroup.Count;
                double threshHold = 3 * averagePro / 4;

                var addedList = new List<int>();
                foreach (int i in temgroup.Keys)
                {
                    if (temgroup[i].Value >= threshHold)
                    {
                        if (!phraseFieldDic.ContainsKey(i))
                        {
                            phraseFieldDic.Add(i, new KeyValuePair<string, KeyValuePair<string, double>>(paragraphName, new KeyValuePair<string, double>(temgroup[i].Key, temgroup[i].Value)));
                            addedList.Add(i);
                        }
                        else if (phraseFieldDic[i].Key == paragraphName)
                        {
                            // A phrase already held by this same type, from another of its groups,
                            // is overwritten only by a strictly higher probability. A phrase held
                            // by another type is left alone.
                            if (phraseFieldDic[i].Value.Value < temgroup[i].Value)
                            {
                                phraseFieldDic.Remove(i);
                                phraseFieldDic.Add(i, new KeyValuePair<string, KeyValuePair<string, double>>(paragraphName, new KeyValuePair<string, double>(temgroup[i].Key, temgroup[i].Value)));
                                addedList.Add(i);
                            }
                        }
                    }
                }
                // When a group's peak index was not itself confirmed, the group is re-keyed to the
                // highest-scoring phrase confirmed in this call.
                if (addedList.Count > 0 && !addedList.Contains(peak))
                {
                    // Example: if 14, 15 and 16 were added with 0.7, 0.9 and 0.8, the group moves
                    // to 15. The values read are the ones just written, since every added index
                    // holds this call's entry.
                    int bestPeak = phraseFieldDic.Where((t) => { return addedList.Contains(t.Key); }).OrderByDescending((t) => { return t.Value.Value.Value; }).First().Key;
                    wrongpeakDic.Add(peak, bestPeak);
                }
            }

            if (wrongpeakDic.Count > 0)
            {
                foreach (int peak in wrongpeakDic.Keys)
                {
                    int bestpeak = wrongpeakDic[peak];
                    // If the better index is already a peak of this paragraph, the group moves to
                    // its best confirmed index that is not an existing peak instead. If there is
                    // none, the remaining re-keying stops.
                    if (!paragraphMatchGroupDic[paragraphName].ContainsKey(bestpeak))
                    {
                        var group = paragraphMatchGroupDic[paragraphName][peak];
                        paragraphMatchGroupDic[paragraphName].Remove(peak);
                        paragraphMatchGroupDic[paragraphName].Add(bestpeak, group);
                    }
                    else
                    {
                        var temgroup = paragraphMatchGroupDic[paragraphName][peak];
                        var wrongGroup = matchGroup[peak];
                        if (wrongGroup.Count > 0)
                        {
                            List<int> orderedKeyList = new List<int>(wrongGroup.Keys);
                            orderedKeyList = new List<int>(from t in orderedKeyList
                                                           where !paragraphMatchGroupDic[paragraphName].ContainsKey(t)
                                                           select t);
                            if (orderedKeyList.Count == 0)
                            {
                                break;
                            }

                            // phraseFieldDic may hold a candidate under another type. Its stored
                            // probability is used for the ranking as it is.
                            orderedKeyList = new List<int>(from t in orderedKeyList where phraseFieldDic.ContainsKey(t) orderby phraseFieldDic[t].Value.Value descending select t);
                            if (orderedKeyList.Count == 0)
                            {
                                break;
                            }
                            paragraphMatchGroupDic[paragraphName].Remove(peak);
                            paragraphMatchGroupDic[paragraphName].Add(orderedKeyList[0], temgroup);
                        }
                    }
                }
            }
            return phraseFieldDic;
        }

        /// <summary>
        /// True when any key is one of six work-related type names. An empty dictionary gives
        /// false.
        /// </summary>
        private static bool IsWorkRelatedParagraph(Dictionary<string, double> paragraphProbabilityDic)
        {
            HashSet<string> workRelatedParagraphSet = new HashSet<string>();
            workRelatedParagraphSet.Add("AppliedPosition");
            workRelatedParagraphSet.Add("CurrentJob");
            workRelatedParagraphSet.Add("WorkExperience");
            workRelatedParagraphSet.Add("InternShipExperience");
            workRelatedParagraphSet.Add("CareerObjective");
            workRelatedParagraphSet.Add("ProjectExperience");

            foreach (string key in paragraphProbabilityDic.Keys)
            {
                if (workRelatedParagraphSet.Contains(key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when no key falls outside the same six names, so an empty dictionary gives true.
        /// </summary>
        private static bool IsOnlyWorkRelatedParagraph(Dictionary<string, double> paragraphProbabilityDic)
        {
            HashSet<string> workRelatedParagraphSet = new HashSet<string>();
            workRelatedParagraphSet.Add("AppliedPosition");
            workRelatedParagraphSet.Add("CurrentJob");
            workRelatedParagraphSet.Add("WorkExperience");
            workRelatedParagraphSet.Add("InternShipExperience");
            workRelatedParagraphSet.Add("CareerObjective");
            workRelatedParagraphSet.Add("ProjectExperience");

            foreach (string key in paragraphProbabilityDic.Keys)
            {
                if (!workRelatedParagraphSet.Contains(key))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tries every range [i, j] with leftEdgeIndex &lt;= i &lt;= index &lt;= rightEdgeIndex, so
        /// the cost grows with the square of the window width. Only a strictly higher score
        /// replaces the best, so ties keep the earliest i and then the earliest j. If no range
        /// scores above 0, the result is 0 with a null group and left = right = index.
        /// </summary>
        private static double GetMaxIntegrityInRadius(int index, int leftEdgeIndex, int rightEdgeIndex, string paragraph, List<string> fieldList, List<Phrase> phraseList, out int left, out int right, out Dictionary<int, KeyValuePair<string, double>> maxMatchGroup)
        {
            Dictionary<string, double> probabilityList = new Dictionary<string, double>();
            int leftIndex = index;
            int rightIndex = index;
            double maxIntegrity = 0;
            Dictionary<int, KeyValuePair<string, double>> matchGroup = null;

            // Example: index 10 with edges 7 and 13 tries i from 7 to 10 and j from 10 to 13,
            // which is 16 ranges. The score divides by the square root of the phrase count, so a
            // wider range wins only if its extra phrases carry enough probability.
            for (int i = leftEdgeIndex; i <= index; i++)
            {
                for (int j = index; j <= rightEdgeIndex; j++)
                {
                    Dictionary<int, KeyValuePair<string, double>> currentMaxMatchGroup = null;
                    double integrity = GetIntegrityInRange(i, j, paragraph, fieldList, phraseList, out currentMaxMatchGroup);
                    if (integrity > maxIntegrity)
                    {
                        maxIntegrity = integrity;
                        leftIndex = i;
                        rightIndex = j;
                        matchGroup = currentMaxMatchGroup;
                    }
                }
            }

            left = leftIndex;
            right = rightIndex;
            maxMatchGroup = matchGroup;
            return maxIntegrity;
        }

        private static double GetIntegrityInRange(int left, int right, string paragraph, List<string> fieldList, List<Phrase> phraseList, out Dictionary<int, KeyValuePair<string, double>> maxMatchGroup)
        {
            // The completed list adds the Date entries from GetParagraphCompleteFieldList, so
            // ranges are measured against the same fields the growth step uses.
            List<string> completeFieldList = GetParagraphCompleteFieldList(fieldList, paragraph);

            double matchMeasure = 0;
            // Where scans the whole phrase list for each range and keeps the phrases from left to
            // right, in order.
            List<Phrase> realPhraseRange = new List<Phrase>(phraseList.Where((t, index) => { return index >= left && index <= right; }));
            // Passing left as baseIndex makes the group's keys absolute phrase indices rather than
            // positions within the slice.
            maxMatchGroup = GetMaxMatchGroup(left, realPhraseRange, completeFieldList, out matchMeasure);
            return matchMeasure;
        }

        /// <summary>
        /// Range-like paragraphs get two "Date" fields, presumably for a start and an end, and
        /// single-point paragraphs get one. The count already present is subtracted, so the list
        /// never holds more Date entries than these minimums require.
        /// </summary>
        private static List<string> GetParagraphCompleteFieldList(List<string> fieldList, string paragraph)
        {
            // The input is copied, so the caller's field list is never changed. Type names not
            // listed below return an unchanged copy.
            List<string> completeFieldList = new List<string>(fieldList);
            //hack for date
            if (paragraph == "WorkExperience" || paragraph == "Certification" || paragraph == "Education" || paragraph == "TraingInfo" || paragraph == "ProjectExperience" || paragraph == "JobInfo")
            {
                int containsDateCount = (from t in fieldList where t == "Date" select t).Count();
                // Example: WorkExperience with one Date gets one more, two in total. With three
                // Dates, neededCount is -1, the loop does not run, and all three stay.
                int neededCount = 2 - containsDateCount;
                for (int i = 0; i < neededCount; i++)
                {
                    completeFieldList.Add("Date");
                }
            }
            else if (paragraph == "CurrentJob" || paragraph == "AppliedPosition" || paragraph == "PersonalInfomation")
            {
                int containsDateCount = (from t in fieldList where t == "Date" select t).Count();
                // Only a missing Date is added. An existing Date, or several, are kept as they
                // are.
                if (containsDateCount == 0)
                {
                    completeFieldList.Add("Date");
                }
            }

            return completeFieldList;
        }

        /// <summary>
        /// The phrase objects themselves are used as keys to map positions back to the original
        /// indices, so the same Phrase instance must not appear twice in the input.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup(Dictionary<int, Phrase> paragraphIndexPhraseDic, List<string> fieldList)
        {
            Dictionary<Phrase, int> perdic = new Dictionary<Phrase, int>();
            foreach (var c in paragraphIndexPhraseDic)
            {
                perdic.Add(c.Value, c.Key);
            }
            List<Phrase> orderedparList = new List<Phrase>(paragraphIndexPhraseDic.Values);
            // The inner call returns positions in orderedparList, and perdic turns each position's
            // phrase back into its original index.
            Dictionary<int, KeyValuePair<string, double>> outputDic = GetMaxMatchGroup(orderedparList, fieldList);
            Dictionary<int, KeyValuePair<string, double>> retDic = new Dictionary<int, KeyValuePair<string, double>>();
            foreach (var item in outputDic)
            {
                retDic.Add(perdic[orderedparList[item.Key]], item.Value);
            }
            return retDic;
        }

        /// <summary>
        /// Greedy assignment: each round picks the unassigned phrase whose best still-free field
        /// scores highest. Fields are removed one occurrence at a time, so a field listed twice,
        /// such as "Date", can be given to two phrases.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup(List<Phrase> phraseList, List<string> fieldList)
        {
            Dictionary<int, List<KeyValuePair<string, double>>> originalPhraseFieldList = new Dictionary<int, List<KeyValuePair<string, double>>>();
            int phraseIndex = 0;
            foreach (Phrase phrase in phraseList)
            {
                List<KeyValuePair<string, double>> fieldProbabilityList = new List<KeyValuePair<string, double>>();
                foreach (string field in fieldList)
                {
                    fieldProbabilityList.Add(new KeyValuePair<string, double>(field, phrase.FieldProbabilityDic[field]));
                }
                List<KeyValuePair<string, double>> list = new List<KeyValuePair<string, double>>(from t in fieldProbabilityList orderby t.Value descending select t);
                originalPhraseFieldList.Add(phraseIndex++, list);
            }

            Dictionary<int, KeyValuePair<string, double>> maxMatchGroup = new Dictionary<int, KeyValuePair<string, double>>();
            HashSet<int> walkedPhraseIndexSet = new HashSet<int>();
            List<string> innerFieldList = new List<string>(fieldList);
            int fieldCount = fieldList.Count();
            int phraseCount = phraseList.Count();
            // At most min(field count, phrase count) rounds run, so every phrase gets a field only
            // when there are at least as many fields as phrases. Keys are positions in phraseList,
            // starting at 0.
            int count = fieldCount < phraseCount ? fieldCount : phraseCount;
            for (int i = 0; i < count; i++)
            {
                if (walkedPhraseIndexSet.Count == phraseCount)
                {
                    break;
                }

                int tempphraseIndex = -1;
                KeyValuePair<string, double> temp = new KeyValuePair<string, double>(string.Empty, -1);
                for (int j = 0; j < phraseCount; j++)
                {
                    if (!walkedPhraseIndexSet.Contains(j))
                    {
                        // Only fields still free are searched. innerFieldList keeps at least one
                        // entry in every round, because the number of rounds never exceeds the
                        // field count.
                        var pair = (from t in originalPhraseFieldList[j] where innerFieldList.Contains(t.Key) orderby t.Value descending select t).First();
                        // The strict comparison means a tie keeps the earlier phrase. Example:
                        // phrase 0 scores Name 0.9 and Date 0.5, phrase 1 scores Name 0.8 and Date
                        // 0.7. Round one gives Name to phrase 0, and round two gives Date to
                        // phrase 1 at 0.7.
                        if (pair.Value > temp.Value)
                        {
                            temp = pair;
                            tempphraseIndex = j;
                        }
                    }
                }

                walkedPhraseIndexSet.Add(tempphraseIndex);
                innerFieldList.Remove(temp.Key);
                maxMatchGroup.Add(tempphraseIndex, temp);
            }

            return maxMatchGroup;
        }

        /// <summary>
        /// Runs the same greedy rounds as the list overload, with keys shifted by baseIndex and the
        /// assigned probabilities summed into matchMeasure. The Timing calls label the setup and
        /// the rounds separately.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup2(int baseIndex, List<Phrase> phraseList, List<string> fieldList, out double matchMeasure)
        {
            var timing = Garlavik.Diagnostics.Timing.Start("GetMaxMatchGroup");
            var timing0 = Garlavik.Diagnostics.Timing.Start("GetMaxMatchGroup0");
            Dictionary<int, List<KeyValuePair<string, double>>> originalPhraseFieldList = new Dictionary<int, List<KeyValuePair<string, double>>>();
            int phraseIndex = 0;
            foreach (Phrase phrase in phraseList)
            {
                List<KeyValuePair<string, double>> fieldProbabilityList = new List<KeyValuePair<string, double>>();
                foreach (string field in fieldList)
                {
                    fieldProbabilityList.Add(new KeyValuePair<string, double>(field, phrase.FieldProbabilityDic[field]));
                }
                List<KeyValuePair<string, double>> list = new List<KeyValuePair<string, double>>(from t in fieldProbabilityList orderby t.Value descending select t);
                originalPhraseFieldList.Add(phraseIndex++, list);
            }
            Dictionary<int, KeyValuePair<string, double>> maxMatchGroup = new Dictionary<int, KeyValuePair<string, double>>();
            matchMeasure = 0;
            HashSet<int> walkedPhraseIndexSet = new HashSet<int>();
            List<string> innerFieldList = new List<string>(fieldList);
            int fieldCount = fieldList.Count();
            int phraseCount = phraseList.Count();
            int count = fieldCount < phraseCount ? fieldCount : phraseCount;
            Garlavik.Diagnostics.Timing.Stop(timing0);
            var timing1 = Garlavik.Diagnostics.Timing.Start("GetMaxMatchGroup1");
            for (int i = 0; i < count; i++)
            {
                if (walkedPhraseIndexSet.Count == phraseCount)
                {
                    break;
                }

                int tempphraseIndex = -1;
                KeyValuePair<string, double> temp = new KeyValuePair<string, double>(string.Empty, -1);
                for (int j = 0; j < phraseCount; j++)
                {
                    if (!walkedPhraseIndexSet.Contains(j))
                    {
                        double maxValue = originalPhraseFieldList[j].Where((t) => { return innerFieldList.Contains(t.Key); }).Max((t) => { return t.Value; });
                        var pair = originalPhraseFieldList[j].Where((t) => { return t.Value == maxValue; }).First();
                        if (pair.Value > temp.Value)
                        {
                            temp = pair;
                            tempphraseIndex = j;
                        }
                    }
                }

                walkedPhraseIndexSet.Add(tempphraseIndex);
                innerFieldList.Remove(temp.Key);
                maxMatchGroup.Add(baseIndex + tempphraseIndex, temp);
                matchMeasure = matchMeasure + temp.Value;
            }
            Garlavik.Diagnostics.Timing.Stop(timing1);
            // Match measure is the sum of assigned probabilities * 10 / (field count * sqrt(phrase
            // count)). For example, 4 fields, 4 phrases and a sum of 3.2 give 32 / (4 * 2) = 4.
            // Adding weak phrases lowers the score through the square root.
            matchMeasure = matchMeasure * 10 / (fieldList.Count * Math.Sqrt(phraseList.Count));
            Garlavik.Diagnostics.Timing.Stop(timing);
            return maxMatchGroup;
        }

        /// <summary>
        /// Lists every (phrase, field) pair with its probability, sorts the pairs from highest to
        /// lowest, and takes them in that order while both the phrase and the field name are still
        /// free. OrderBy is stable, so equal probabilities keep phrase-then-field order. Keys are
        /// shifted by baseIndex.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup0(int baseIndex, List<Phrase> phraseList, List<string> fieldList, out double matchMeasure)
        {
            var timing = Garlavik.Diagnostics.Timing.Start("GetMaxMatchGroup");
            List<KeyValuePair<KeyValuePair<int, string>, double>> pairInfo = new List<KeyValuePair<KeyValuePair<int, string>, double>>();
            int phraseIndex = 0;
            foreach (Phrase phrase in phraseList)
            {
                List<KeyValuePair<string, double>> fieldProbabilityList = new List<KeyValuePair<string, double>>();
                foreach (string field in fieldList)
                {
                    pairInfo.Add(new KeyValuePair<KeyValuePair<int, string>, double>(new KeyValuePair<int, string>(phraseIndex, field), phrase.FieldProbabilityDic[field]));
                }
                phraseIndex++;
            }

            pairInfo = new List<KeyValuePair<KeyValuePair<int, string>, double>>(from t in pairInfo orderby t.Value descending select t);

            HashSet<int> walkedPhraseIndexSet = new HashSet<int>();
            HashSet<string> walkedFieldSet = new HashSet<string>();
            Dictionary<int, KeyValuePair<string, double>> maxMatchGroup = new Dictionary<int, KeyValuePair<string, double>>();
            matchMeasure = 0;
            // Pairs are taken in descending probability. Each phrase and each field name is used
            // at most once, because walkedFieldSet is a set, so a repeated field name is assigned
            // only once here.
            foreach (var pair in pairInfo)
            {
                if (!walkedPhraseIndexSet.Contains(pair.Key.Key))
                {
                    if (!walkedFieldSet.Contains(pair.Key.Value))
                    {
                        maxMatchGroup.Add(pair.Key.Key + baseIndex, new KeyValuePair<string, double>(pair.Key.Value, pair.Value));
                        matchMeasure = matchMeasure + pair.Value;
                        walkedPhraseIndexSet.Add(pair.Key.Key);
                        walkedFieldSet.Add(pair.Key.Value);
                        // The walk stops as soon as every phrase, or every field, has been used.
                        if (walkedPhraseIndexSet.Count == phraseList.Count)
                        {
                            break;
                        }
                        if (walkedFieldSet.Count == fieldList.Count)
                        {
                            break;
                        }
                    }
                }
            }

            // Example: with 2 fields and 4 phrases, assignments of 0.9 and 0.6 give 1.5 * 10 / (2
            // * 2) = 3.75.
            matchMeasure = matchMeasure * 10 / (fieldList.Count * Math.Sqrt(phraseList.Count));
            Garlavik.Diagnostics.Timing.Stop(timing);
            return maxMatchGroup;
        }

        /// <summary>
        /// Puts all (phrase, field) pairs into an array arranged by BuildHeap instead of sorting
        /// them. Each step reads pairArray[0] and assigns it if its phrase and field are still
        /// free. It then swaps that pair with slot count - 1 - i and calls HeapAdjust from the root
        /// with that slot as the end. It stops after min(phrase count, field count) assignments and
        /// scores the result with the same formula as the other matchers.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup3(int baseIndex, List<Phrase> phraseList, List<string> fieldList, out double matchMeasure)
        {
            var timing = Garlavik.Diagnostics.Timing.Start("GetMaxMatchGroup");
            int count = phraseList.Count * fieldList.Count;
            KeyValuePair<KeyValuePair<int, string>, double>[] pairArray = new KeyValuePair<KeyValuePair<int, string>, double>[count];
            int index = 0;
            int phraseIndex = 0;
            var timing1 = Garlavik.Diagnostics.Timing.Start("BuildpairArray");
            foreach (Phrase phrase in phraseList)
            {
                foreach (string field in fieldList)
                {
                    pairArray[index++] = new KeyValuePair<KeyValuePair<int, string>, double>(new KeyValuePair<int, string>(phraseIndex, field), phrase.FieldProbabilityDic[field]);

                }
                phraseIndex++;
            }
            Garlavik.Diagnostics.Timing.Stop(timing1);

            var timing2 = Garlavik.Diagnostics.Timing.Start("BuildHeap");
            BuildHeap(pairArray, count);
            Garlavik.Diagnostics.Timing.Stop(timing2);

            HashSet<int> walkedPhraseIndexSet = new HashSet<int>();
            HashSet<string> walkedFieldSet = new HashSet<string>();
            int maxCount = phraseList.Count < fieldList.Count ? phraseList.Count : fieldList.Count;
            Dictionary<int, KeyValuePair<string, double>> maxMatchGroup = new Dictionary<int, KeyValuePair<string, double>>();
            matchMeasure = 0;
            var timing3 = Garlavik.Diagnostics.Timing.Start("HeapIteration");
            for (int i = 0; i < count; i++)
            {
                var timing4 = Garlavik.Diagnostics.Timing.Start("HeapAdjustIteration");
                var pair = pairArray[0];
                if (!walkedPhraseIndexSet.Contains(pair.Key.Key))
                {
                    if (!walkedFieldSet.Contains(pair.Key.Value))
                    {
                        maxMatchGroup.Add(pair.Key.Key + baseIndex, new KeyValuePair<string, double>(pair.Key.Value, pair.Value));
                        matchMeasure = matchMeasure + pair.Value;
                        walkedPhraseIndexSet.Add(pair.Key.Key);
                        walkedFieldSet.Add(pair.Key.Value);
                        if (maxMatchGroup.Count == maxCount)
                        {
                            break;
                        }
                    }
                }

                var temppair = pairArray[0];
                pairArray[0] = pairArray[count - 1 - i];
                pairArray[count - 1 - i] = temppair;
                var timing5 = Garlavik.Diagnostics.Timing.Start("HeapAdjust");
                HeapAdjust(pairArray, 0, count - 1 - i);
                Garlavik.Diagnostics.Timing.Stop(timing5);
                Garlavik.Diagnostics.Timing.Stop(timing4);
            }
            Garlavik.Diagnostics.Timing.Stop(timing3);
            matchMeasure = matchMeasure * 10 / (fieldList.Count * Math.Sqrt(phraseList.Count));
            Garlavik.Diagnostics.Timing.Stop(timing);
            return maxMatchGroup;
        }

        /// <summary>
        /// Calls HeapAdjust for every index from size / 2 down to 1, with size - 1 as the last
        /// index. The children of index k are taken to be 2k and 2k + 1.
        /// </summary>
        private static void BuildHeap(KeyValuePair<KeyValuePair<int, string>, double>[] pairArray, int size)
        {
            for (int i = size / 2; i >= 1; i--)
            {
                HeapAdjust(pairArray, i, size - 1);
            }
        }

        /// <summary>
        /// Moves the value at start downwards by swapping it with the larger of its children at 2 *
        /// start and 2 * start + 1 that lie within end, then repeats from the child's position.
        /// Only a start no greater than (end + 1) / 2 is examined. Example: start 2 with end 6
        /// compares indices 4 and 5.
        /// </summary>
        private static void HeapAdjust(KeyValuePair<KeyValuePair<int, string>, double>[] pairArray, int start, int end)
        {
            int left = 2 * start;
            int right = 2 * start + 1;
            int largest = start;
            if (start <= (end + 1) / 2)
            {
                if (left <= end && pairArray[left].Value > pairArray[largest].Value)
                {
                    largest = left;
                }

                if (right <= end && pairArray[right].Value > pairArray[largest].Value)
                {
                    largest = right;
                }

                if (largest != start)
                {
                    KeyValuePair<KeyValuePair<int, string>, double> temp = pairArray[start];
                    pairArray[start] = pairArray[largest];
                    pairArray[largest] = temp;

                    HeapAdjust(pairArray, largest, end);
                }
            }
        }


        /// <summary>
        /// With more phrases than fields, the global pair-greedy matcher is used. Otherwise every
        /// phrase competes for fields through GetMaxMatchGroupBaseZero. Either way, the keys
        /// returned are offset by baseIndex, so they are indices into the whole phrase list.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup(int baseIndex, List<Phrase> phraseList, List<string> fieldList, out double matchMeasure)
        {
            Dictionary<int, KeyValuePair<string, double>> retDicc = null;
            // Example: 6 phrases and 4 fields take GetMaxMatchGroup0, while 3 phrases and 4 fields
            // take GetMaxMatchGroupBaseZero.
            if (phraseList.Count > fieldList.Count)
            {
                retDicc = GetMaxMatchGroup0(baseIndex, phraseList, fieldList, out matchMeasure);
            }
            else
            {
                var timing = Garlavik.Diagnostics.Timing.Start("GetMaxMatchGroup2");
                Dictionary<int, KeyValuePair<string, double>> outputDicc = GetMaxMatchGroupBaseZero(phraseList, fieldList);
                retDicc = new Dictionary<int, KeyValuePair<string, double>>();
                matchMeasure = 0;
                foreach (var item in outputDicc)
                {
                    retDicc.Add(item.Key + baseIndex, item.Value);
                    matchMeasure += item.Value.Value;
                }
                // Same formula as the other matchers, so scores from both branches can be compared
                // directly. Example: 3 phrases, 4 fields and a sum of 2.4 give 24 / (4 * 1.732) ≈
                // 3.46.
                matchMeasure = matchMeasure * 10 / (fieldList.Count * Math.Sqrt(phraseList.Count));
                Garlavik.Diagnostics.Timing.Stop(timing);
            }
            return retDicc;
        }

        /// <summary>
        /// Each phrase first takes its own best field, and on equal probability the earlier field
        /// in fieldList is kept. If no two phrases picked the same field, that assignment is final.
        /// Otherwise each contested field goes to its highest phrase, and the losing phrases are
        /// matched again, recursively, against the fields nobody chose.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroupBaseZero(List<Phrase> phraseList, List<string> fieldList)
        {
            int phraseCount = phraseList.Count;
            int fieldCount = fieldList.Count;
            Dictionary<int, KeyValuePair<string, double>> phraseFieldDic = new Dictionary<int, KeyValuePair<string, double>>();
            Dictionary<string, List<KeyValuePair<int, double>>> fieldPraseProbabilityDic = new Dictionary<string, List<KeyValuePair<int, double>>>();

            int index = 0;
            foreach (Phrase phrase in phraseList)
            {
                foreach (string field in fieldList)
                {
                    // A phrase gets no entry when the field list is empty.
                    if (phraseFieldDic.ContainsKey(index) && phraseFieldDic[index].Value >= phrase.FieldProbabilityDic[field])
                    {
                        continue;
                    }
                    else
                    {
                        phraseFieldDic[index] = new KeyValuePair<string, double>(field, phrase.FieldProbabilityDic[field]);
                    }
                }
                index++;
            }

            foreach (var item in phraseFieldDic)
            {
                if (!fieldPraseProbabilityDic.ContainsKey(item.Value.Key))
                {
                    fieldPraseProbabilityDic.Add(item.Value.Key, new List<KeyValuePair<int, double>>());
                }
                fieldPraseProbabilityDic[item.Value.Key].Add(new KeyValuePair<int, double>(item.Key, item.Value.Value));
            }

            Dictionary<int, KeyValuePair<string, double>> newPhraseFieldDic = new Dictionary<int, KeyValuePair<string, double>>();

            // Equal counts mean every picked field has exactly one phrase. An empty phrase list
            // also returns here, since 0 equals 0.
            if (fieldPraseProbabilityDic.Count == phraseFieldDic.Count)
            {
                return phraseFieldDic;
            }

            List<int> newPhraseIndexList = new List<int>();
            foreach (var item in fieldPraseProbabilityDic.Keys)
            {
                if (fieldPraseProbabilityDic[item].Count == 1)
                {
                    newPhraseFieldDic.Add(fieldPraseProbabilityDic[item][0].Key, new KeyValuePair<string, double>(item, fieldPraseProbabilityDic[item][0].Value));
                }
                else
                {
                    KeyValuePair<int, double> maxPair = fieldPraseProbabilityDic[item].First();
                    foreach (var pair in fieldPraseProbabilityDic[item])
                    {
                        if (pair.Value < maxPair.Value)
                        {
                            newPhraseIndexList.Add(pair.Key);
                        }
                        else if (pair.Key != maxPair.Key)
                        {
                            newPhraseIndexList.Add(maxPair.Key);
                            maxPair = new KeyValuePair<int, double>(pair.Key, pair.Value);
                        }
                    }
                    newPhraseFieldDic.Add(maxPair.Key, new KeyValuePair<string, double>(item, maxPair.Value));
                }
            }

            // Sorted so that newPhraseIndexList[k] is the k-th losing phrase in list order, which
            // matches the subset built by Where, since Where keeps list order.
            newPhraseIndexList.Sort();
            // Every occurrence of a picked field name is excluded. So once any phrase picked Date,
            // a second "Date" entry is not offered to the losers. If no free field is left, the
            // recursive call assigns nothing and the losers stay without a field.
            var fieldList1 = new List<string>(from t in fieldList where !fieldPraseProbabilityDic.ContainsKey(t) select t);
            // Each contested field keeps one winner, so the subset is always smaller than this
            // call's phrase list and the recursion ends.
            var resultDic = GetMaxMatchGroupBaseZero(new List<Phrase>(phraseList.Where((t, i) => { return newPhraseIndexList.Contains(i); })), fieldList1);

            foreach (var item in resultDic)
            {
                // Keys from the recursive call are positions within the losing-phrase subset.
                // newPhraseIndexList maps them back to indices in this call's list.
                newPhraseFieldDic.Add(newPhraseIndexList[item.Key], resultDic[item.Key]);
            }

            return newPhraseFieldDic;
        }

        /// <summary>
        /// True only above 0.95, so exactly 0.95 gives false. The phrase must have a "Date" entry,
        /// or the lookup throws.
        /// </summary>
        private static bool IsDatePhrase(Phrase phrase)
        {
            if (phrase.FieldProbabilityDic["Date"] > 0.95)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes content to path\filename. The old file is deleted first, because
        /// FileMode.CreateNew fails on an existing file. IOException is logged and not rethrown,
        /// and any other exception passes to the caller.
        /// </summary>
        private static void OutputParagraphContent(string content, string path, string filename)
        {
            string filepath = path + "\\" + filename;
            try
            {
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
                StreamWriter buffer = new StreamWriter(new FileStream(filepath, System.IO.FileMode.CreateNew));
                buffer.WriteLine(content);
                buffer.Close();
            }
            catch (IOException ex)
            {
                LogHelper.AddLog(ex);
            }
        }

        /// <summary>
        /// Returns 1 whatever the arguments.
        /// </summary>
        private static double CalculateTransformationMeasure(int begin, int end, List<Phrase> phraseList, List<string> fieldList)
        {
            return 1;
        }

        /// <summary>
        /// Average, over the fields, of each field's best probability within [begin, end].
        /// </summary>
        private static double CalculateIntegrityMeasure(int begin, int end, List<Phrase> phraseList, List<string> fieldList)
        {
            double sum = 0;
            foreach (var field in fieldList)
            {
                // Phrases outside the range contribute 0 to Max. Example: a best in-range A of 0.9
                // and a best B of 0.5 give (0.9 + 0.5) / 2 = 0.7. An empty field list gives 0 / 0
                // = NaN.
                sum += phraseList.Select((p, index) => { return index >= begin && index <= end ? p.FieldProbabilityDic[field] : 0; }).Max();
            }
            return sum / fieldList.Count;
        }

        /// <summary>
        /// Mean of probabilityList from begin to end inclusive. Example: begin 2 and end 4 average
        /// three values.
        /// </summary>
        private static double CalculateProbabilityMeasure(int begin, int end, List<double> probabilityList)
        {
            double sum = 0;
            for (int i = begin; i <= end; i++)
            {
                sum += probabilityList[i];
            }
            return sum / (end - begin + 1);
        }

        /// <summary>
        /// Moves the left edge toward the peak when the series dips to half the peak or lower
        /// between them. radius is the average rise per step from the minimum to the peak, and the
        /// new edge is the index just after the first step that rises faster than that. Example:
        /// [0.1, 0.2, 0.8, 0.9] with left 0 and peak 3 gives radius 0.8 / 3 ≈ 0.27. The step from
        /// 0.2 to 0.8 is the first above it, so the edge becomes 2.
        /// </summary>
        private static int AdjustLeftAdge(int left, int peakIndex, List<double> probabilityList)
        {
            int adjustedLeftEdge = left;
            double peak = probabilityList[peakIndex];
            double min = probabilityList[left];
            for (int i = left + 1; i <= peakIndex; i++)
            {
                min = probabilityList[i] < min ? probabilityList[i] : min;
            }

            // When every value from left to the peak stays above half the peak, left is returned
            // unchanged.
            if (min > peak / 2)
            {
                return adjustedLeftEdge;
            }

            double radius = (peak - min) / (peakIndex - left);
            for (int i = left; i <= peakIndex; i++)
            {
                if (probabilityList[i + 1] - probabilityList[i] > radius)
                {
                    adjustedLeftEdge = i + 1;
                    break;
                }
            }

            if (adjustedLeftEdge > peakIndex)
            {
                throw new ArgumentException("修正左边界时产生错误");
            }

            return adjustedLeftEdge;
        }

        /// <summary>
        /// Mirror of AdjustLeftAdge. radius is the average fall per step from the peak to the
        /// minimum, so it is negative, and the scan runs from right toward the peak. Example: [0.9,
        /// 0.8, 0.2, 0.1] with peak 0 and right 3 gives radius ≈ -0.27. The step from 0.8 to 0.2 is
        /// the first steeper one found, so the edge becomes 1. An edge before the peak throws
        /// ArgumentException.
        /// </summary>
        private static int AdjustRightAdge(int right, int peakIndex, List<double> probabilityList)
        {
            int adjustedRightEdge = right;
            double peak = probabilityList[peakIndex];
            double min = probabilityList[right];
            for (int i = peakIndex; i <= right; i++)
            {
                min = probabilityList[i] < min ? probabilityList[i] : min;
            }

            if (min > peak / 2)
            {
                return adjustedRightEdge;
            }

            double radius = (min - peak) / (right - peakIndex);
            for (int i = right; i > peakIndex; i--)
            {
                if (probabilityList[i] - probabilityList[i - 1] < radius)
                {
                    adjustedRightEdge = i - 1;
                    break;
                }
            }

            if (adjustedRightEdge < peakIndex)
            {
                throw new ArgumentException("修正右边界时产生错误");
            }

            return adjustedRightEdge;
        }

        /// <summary>
        /// Returns the phrases within radius of index, clamped to the list bounds.
        /// </summary>
        private static List<Phrase> GetPhraseListInRadius(List<Phrase> phraseList, int index, int radius)
        {
            // Example: 20 phrases, index 2 and radius 5 give indices 0 to 7, which is eight
            // phrases.
            int left = index - radius > 0 ? index - radius : 0;
            int right = index + radius > phraseList.Count - 1 ? phraseList.Count - 1 : index + radius;

            return new List<Phrase>(phraseList.Skip(left).Take(right - left + 1));
        }

        /// <summary>
        /// Walks left from the peak while values stay above the squared peak threshold and do not
        /// rise. It returns whichever is further left: the end of that walk, or peak minus the
        /// paragraph radius, clamped to 0. The search window is therefore never narrower than the
        /// radius.
        /// </summary>
        private static int GetLeftEdgeIndex(string paragraph, int peak, Dictionary<string, List<double>> LPFDic, Dictionary<string, double> paragraphMaxPeakDic, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            List<double> paragraphList = LPFDic[paragraph];
            // The stored threshold is squared here, the same test that GetPeakIndexs applies to a
            // peak.
            double maxPeak = Math.Pow(paragraphMaxPeakDic[paragraph], 2);
            int leftEdge = peak;
            for (int i = peak - 1; i >= 0; i--)
            {
                if (paragraphList[i] <= maxPeak || paragraphList[i] > paragraphList[i + 1])
                {
                    break;
                }
                leftEdge = i;
            }

            int radius = GetParagraphRadius(paragraph, paragraphTypeFieldList);
            int minLeftEdge = (peak - radius) > 0 ? (peak - radius) : 0;

            // Example: peak 20 with radius 5 gives a floor of 15. A walk that stops at 17 returns
            // 15, and a walk that reaches 12 returns 12.
            if (leftEdge >= minLeftEdge)
            {
                return minLeftEdge;
            }

            return leftEdge;
        }

        /// <summary>
        /// Mirror of GetLeftEdgeIndex. It returns the further right of the descending walk and peak
        /// plus the radius, clamped to the last index.
        /// </summary>
        private static int GetRightEdgeIndex(string paragraph, int peak, Dictionary<string, List<double>> LPFDic, Dictionary<string, double> paragraphMaxPeakDic, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            List<double> paragraphList = LPFDic[paragraph];
            double maxPeak = Math.Pow(paragraphMaxPeakDic[paragraph], 2);
            int rightEdge = peak;
            for (int i = peak + 1; i < paragraphList.Count; i++)
            {
                if (paragraphList[i] <= maxPeak || paragraphList[i] > paragraphList[i - 1])
                {
                    break;
                }

                rightEdge = i;
            }

            int radius = GetParagraphRadius(paragraph, paragraphTypeFieldList);
            int maxRightEdge = (peak + radius) < paragraphList.Count ? (peak + radius) : paragraphList.Count - 1;

            // Example: peak 20, radius 5 and 40 phrases give 25. A walk that stops at 22 returns
            // 25, and one that reaches 29 returns 29.
            if (rightEdge <= maxRightEdge)
            {
                return maxRightEdge;
            }

            return rightEdge;
        }

        private static int GetParagraphRadius(string paragraph, IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            // Radius is two thirds of the paragraph's field count, rounded up and capped at
            // Default_MaxRadius. For example, 7 fields give Ceiling(14 / 3.0) = 5, and 20 fields
            // give 14, which is capped to 10.
            int preferedRadius = (int)Math.Ceiling(paragraphTypeFieldList[paragraph].Count * 2 / (double)3);
            // Uses the raw field count, before any Date entries are added, and has no special case
            // for DescriptionInfomation.
            if (preferedRadius <= ParagraphFilter.Default_MaxRadius)
            {
                return preferedRadius;
            }

            return ParagraphFilter.Default_MaxRadius;
        }

        /// <summary>
        /// A peak is any index whose value is at least maxPeak squared and no smaller than either
        /// neighbour. Because of "no smaller", a flat top of equal values yields one peak per index
        /// on the plateau.
        /// </summary>
        private static List<int> GetPeakIndexs(double[] array, double maxPeak)
        {
            List<int> indexList = new List<int>();
            double peak = Math.Pow(maxPeak, 2);
            for (int index = 0; index < array.Count(); index++)
            {
                // Example: maxPeak 0.6 gives a threshold of 0.36. In [0.2, 0.5, 0.4] only index 1
                // qualifies: index 0 is below the threshold and index 2 is below its left
                // neighbour. Endpoints are compared only with their single neighbour.
                if (array[index] < peak)
                {
                    continue;
                }

                if (index < array.Count() - 1 && array[index] < array[index + 1])
                {
                    continue;
                }

                if (index > 0 && array[index] < array[index - 1])
                {
                    continue;
                }
                indexList.Add(index);
            }

            return indexList;
        }

        private static Dictionary<string, double> CalculateParagraphMaxPeakDic(IDictionary<string, List<string>> paragraphTypeFieldList)
        {
            Dictionary<string, double> paragraphMaxPeakDic = new Dictionary<string, double>();
            foreach (string paragraph in paragraphTypeFieldList.Keys)
            {
                // Example: a type with 7 fields is modelled as a 4-phrase block, and one with 3
                // fields as a 3-phrase block.
                int fieldCount = paragraphTypeFieldList[paragraph].Count;
                // DescriptionInfomation is treated as a two-field paragraph, whatever its field
                // list holds, so its peak threshold stays low.
                if (paragraph == "DescriptionInfomation")
                {
                    fieldCount = 2;
                }
                // The field count is capped at Default_ParagraphFieldCount. Large paragraphs
                // therefore need no more than the peak height of a 4-phrase block to be detected.
                paragraphMaxPeakDic.Add(paragraph, CalculateParagraphPeak(fieldCount > ParagraphFilter.Default_ParagraphFieldCount ? ParagraphFilter.Default_ParagraphFieldCount : fieldCount, ParagraphFilter.Default_FilterIteration));
            }

            return paragraphMaxPeakDic;
        }

        /// <summary>
        /// Returns the height that an ideal paragraph would reach after filtering. The model is
        /// fieldCount consecutive phrases scoring Default_PhraseParagraphProbability among zeros,
        /// passed iterCount times through LowPassFilter. Callers compare against the square of this
        /// value, not the value itself.
        /// </summary>
        private static double CalculateParagraphPeak(int fieldCount, int iterCount)
        {
            if (fieldCount > 50)
            {
                throw new ArgumentException("define smaller paragraph, please");
            }
            // A fieldCount of 0 leaves every value at 0, so the peak and its square are 0 and any
            // local maximum counts. For scale, one pass already lowers a block of four 0.9 values
            // to 0.72 at its centre, since each centre position averages four 0.9 values and one
            // 0.
            List<double> filteredList = new List<double>();
            for (int i = 0; i < 100; i++)
            {
                // The block starts at index 30 of 100 so that the edge handling in LowPassFilter
                // cannot affect the maximum. The fieldCount limit of 50 keeps the block inside the
                // list.
                filteredList.Add(i >= 30 && i < 30 + fieldCount ? ParagraphFilter.Default_PhraseParagraphProbability : 0.0);
            }
            for (int index = 0; index < iterCount; index++)
            {
                filteredList = LowPassFilter(filteredList);
            }

            return filteredList.Max();
        }
    }
}
