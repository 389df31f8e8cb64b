/*
 * Scores one span of phrases, MinIndex to MaxIndex inclusive, against a list of candidate fields
 * for a paragraph. CalculateMaxMapGroup fills PhraseFieldMap and Integrity.
 * CalculatePhraseFieldMap fills FieldPhraseMap and DuplicateMeasure, then derives TransformMeasure
 * from that map. The Get measure methods run both calculations on demand when PhraseFieldMap is
 * empty. They reach the phrase list through the Parent chain from the group to its ParagraphMatch
 * and on to that object's parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.ResumeParser;
using Daldezo.ResumeParse.ResumeParser.DataStructure;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.BayesianMatrix.Util;
using Daldezo.ResumeParse.BayesianMatrix.Util.Transformation;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Common.ParseModel;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    public sealed class PeakMatchRange
    {
        PeakMatchRangeGroup parent;
        RangeState state;
        double integrity;
        double duplicateMeasure;
        double transformMeasure;
        string paragraphName;
        int peak;
        List<string> fieldList;
        int minIndex;
        int maxIndex;
        Dictionary<int, KeyValuePair<string, double>> phraseFieldMap;        // Key为词条的序列，Value为该词条对应的最大状态组合
        Dictionary<string, List<KeyValuePair<int, double>>> fieldPhraseMap; // Key为该词条对应的状态，Value为该状态对应的词条序列和权重组合
        /// <summary>
        /// Only State is initialised here. Both maps stay null until the Calculate methods run, and
        /// FieldList and the index bounds must be assigned before those run.
        /// </summary>
        public PeakMatchRange()
        {
            state = RangeState.Default;         
        }

        public PeakMatchRangeGroup Parent
        {
            get { return parent; }
            set 
            {
                parent = value;
            }
        }

        public RangeState State
        {
            get { return state; }
            set { state = value; }
        }

        public double Integrity { get { return integrity; } }
        
        public double DuplicateMeasure { get { return duplicateMeasure; } }

        public double TransformMeasure { get { return transformMeasure; } }
        
        public string ParagraphName
        {
            get { return paragraphName; }
            set { paragraphName = value; }
        }

        public int Peak
        {
            get { return peak; }
            set { peak = value; }
        }

        public List<string> FieldList
        {
            get { return fieldList; }
            set { fieldList = value; }
        }

        public int MinIndex
        {
            get { return minIndex; }
            set { minIndex = value; }
        }

        public int MaxIndex
        {
            get { return maxIndex; }
            set { maxIndex = value; }
        }

        public Dictionary<int, KeyValuePair<string, double>> PhraseFieldMap { get { return phraseFieldMap; } }

        public Dictionary<string, List<KeyValuePair<int, double>>> FieldPhraseMap { get { return fieldPhraseMap; } }

        /// <summary>
        /// For the PersonalInfomation paragraph with a parent, this matches the phrases of the
        /// whole paragraph rather than only this range. Every other range matches only indexes
        /// MinIndex through MaxIndex.
        /// </summary>
        public void CalculateMaxMapGroup(List<Phrase> phraseList)
        {
            if (paragraphName == "PersonalInfomation" && parent != null)
            {
                // Distinct drops the repeats that overlapping leaf ranges leave in the paragraph's
                // index list.
                List<int> indexList = parent.GetParentPhraseIndexList().Distinct().ToList();
                Dictionary<Phrase, int> index_Phrase_Dict = new Dictionary<Phrase, int>();
                foreach (int i in indexList)
                {
                    // A failed Add, such as the same Phrase object at two indexes or an index past
                    // the end of the list, is logged and skipped.
                    try
                    {
                        index_Phrase_Dict.Add(phraseList[i], i);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.AddLog(ex);
                    }
                }
                List<Phrase> parentPhraseList = new List<Phrase>(from t in indexList                                                        
                                                                 select phraseList[t]);
                // Offset 0 makes the result keys positions within parentPhraseList. The loop below
                // turns them back into phraseList indexes through index_Phrase_Dict.
                Dictionary<int, KeyValuePair<string, double>> tempMap = MatchHelper.GetMaxMatchGroup(0, parentPhraseList, fieldList, out integrity);
                phraseFieldMap = new Dictionary<int, KeyValuePair<string, double>>();
                foreach (KeyValuePair<int, KeyValuePair<string, double>> pair in tempMap)
                {
                    // If indexList is 5,6,9, key 2 refers to parentPhraseList[2], which is the
                    // phrase at index 9, so its entry is stored under key 9.
                    phraseFieldMap.Add(index_Phrase_Dict[parentPhraseList[pair.Key]], pair.Value);
                }
                return;
            }
            // minIndex is passed as the offset for the slice from MinIndex through MaxIndex.
            phraseFieldMap = GetMaxMatchGroup(minIndex, maxIndex, phraseList, fieldList, out integrity);
        }

        /// <summary>
        /// FieldList and the index bounds must already be set. TransformMeasure is recomputed here
        /// because it reads the FieldPhraseMap built by the line above.
        /// </summary>
        public void CalculatePhraseFieldMap(List<Phrase> phraseList)
        {
            fieldPhraseMap = GetFieldPhraseMap(minIndex, maxIndex, phraseList, fieldList, out duplicateMeasure);
            CalculateTransformMeasure(phraseList);
        }
         
        /// <summary>
        /// Builds a lookup from phrase index to field, using only FieldPhraseMap entries whose
        /// weight is above 0.1. It then adds up the field-to-field transfer probability for each
        /// adjacent pair of indexes where both have a field.
        /// </summary>
        public void CalculateTransformMeasure(List<Phrase> phraseList)
        {
            Dictionary<int, string> currentPhraseField = new Dictionary<int, string>();
            foreach (string f in fieldPhraseMap.Keys)
            {
                foreach (KeyValuePair<int, double> pair in fieldPhraseMap[f])
                {
                    if (pair.Value > 0.1)
                    {
                        // Add throws if the same phrase index passes the 0.1 threshold under two
                        // different fields.
                        currentPhraseField.Add(pair.Key, f);
                    }
                }
            }
            transformMeasure = 0;
            // With MinIndex 3 and MaxIndex 6, the pairs scored are (3,4), (4,5) and (5,6).
            for (int i = minIndex; i < maxIndex; i++)
            {
                if (currentPhraseField.ContainsKey(i) && currentPhraseField.ContainsKey(i + 1))
                {
                    string currentField = currentPhraseField[i];
                    string nextField = currentPhraseField[i+1];
                    transformMeasure += TransformationProbabilityCache.
                        Instance.GetFieldTransferProbability(currentField, nextField);
                }
            }
        }

        /// <summary>
        /// Both maps are calculated on demand when PhraseFieldMap is missing or empty, which needs
        /// Parent, its Parent and that object's Parent to be set. The result is the sum of weights
        /// at or above threshHold: weights 0.2, 0.5 and 0.8 with threshold 0.5 give 1.3.
        /// </summary>
        public double GetMatchMeasure(double threshHold)
        {
            if (phraseFieldMap == null || phraseFieldMap.Count == 0)
            {
                CalculateMaxMapGroup(parent.Parent.Parent.PhraseList);
                CalculatePhraseFieldMap(parent.Parent.Parent.PhraseList);
            }
            return (from t in phraseFieldMap where t.Value.Value >= threshHold select t).Sum(new Func<KeyValuePair<int, KeyValuePair<string, double>>, double>(t => t.Value.Value));
        }

        /// <summary>
        /// Only keys inside MinIndex..MaxIndex are counted. This matters for PersonalInfomation
        /// ranges, whose map can cover the whole paragraph: for range 3..5 with map keys 1, 3, 4
        /// and 8, only keys 3 and 4 are summed.
        /// </summary>
        public double GetRangeIntegiry()
        {
            if (phraseFieldMap == null || phraseFieldMap.Count == 0)
            {
                CalculateMaxMapGroup(parent.Parent.Parent.PhraseList);
                CalculatePhraseFieldMap(parent.Parent.Parent.PhraseList);
            }
            return (from t in phraseFieldMap where (t.Key >= minIndex && t.Key <= maxIndex) select t).Sum(new Func<KeyValuePair<int, KeyValuePair<string, double>>, double>(t => t.Value.Value));
        }

        /// <summary>
        /// Computes the same filtered sum as GetRangeIntegiry, with the same on-demand calculation.
        /// </summary>
        public double GetRangeMatchSum()
        {
            if (phraseFieldMap == null || phraseFieldMap.Count == 0)
            {
                CalculateMaxMapGroup(parent.Parent.Parent.PhraseList);
                CalculatePhraseFieldMap(parent.Parent.Parent.PhraseList);
            }
            return  (from t in phraseFieldMap where (t.Key >= minIndex && t.Key <= maxIndex) select t).Sum(new Func<KeyValuePair<int, KeyValuePair<string, double>>, double>(t => t.Value.Value));
        }

        /// <summary>
        /// Copies phraseList from left to right inclusive into a slice and passes it to MatchHelper
        /// with left as the offset. If left is greater than right the slice is empty, and a right
        /// index past the end of the list throws.
        /// </summary>
        static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup(int left, int right, List<Phrase> phraseList, List<string> fieldList, out double matchMeasure)
        {
            List<Phrase> currentPhraseList = new List<Phrase>();
            for (int i = left; i <= right; i++)
            {
                currentPhraseList.Add(phraseList[i]);
            }
            return MatchHelper.GetMaxMatchGroup(left, currentPhraseList, fieldList, out matchMeasure);
        }

        /// <summary>
        /// Slices the phrases the same way as GetMaxMatchGroup, but builds the field-to-phrases map
        /// through MatchHelper.GetMaxMatchMap and writes its out value into duplicateMeasure.
        /// </summary>
        static Dictionary<string, List<KeyValuePair<int, double>>> GetFieldPhraseMap(int left, int right, List<Phrase> phraseList, List<string> fieldList, out double duplicateMeasure)
        {
            List<Phrase> currentPhraseList = new List<Phrase>();
            for (int i = left; i <= right; i++)
            {
                currentPhraseList.Add(phraseList[i]);
            }
            return MatchHelper.GetMaxMatchMap(left, currentPhraseList, fieldList, out duplicateMeasure);
        }
    }
}
