/*
 * Scores how well a span of labelled phrases fits an expected list of fields, and declares a
 * range-state enum and a linked-list interface. CalculateMatchMeasure reads a map from phrase
 * index to field label and keeps only the indexes from LeftIndex to RightIndex inclusive. It
 * multiplies coverage, expected-field recall and an adjacent-label transition score, then divides
 * by a penalty for labels that occur more often than expected. Callers set MatchFieldList and both
 * bounds before calling it, and the result is stored in MatchMeasure.
 */
using Daldezo.ResumeParse.BayesianMatrix.Util.Transformation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    /// <summary>
    /// 子段落匹配
    /// </summary>
    public sealed class SubParagraphMatchModel
    {
        /// <summary>
        /// 匹配的字段
        /// </summary>
        private List<string> matchFieldList;
        /// <summary>
        /// 子段落左边界
        /// </summary>
        private int leftIndex;
        /// <summary>
        /// 子段落右边界
        /// </summary>
        private int rightIndex;
        /// <summary>
        /// 匹配度
        /// </summary>
        private double matchMeasure;

        /// <summary>
        /// 匹配的字段
        /// </summary>
        public List<string> MatchFieldList
        {
            get { return matchFieldList; }
            set { matchFieldList = value; }
        }
        /// <summary>
        /// 子段落左边界
        /// </summary>
        public int LeftIndex
        {
            get { return leftIndex; }
            set { leftIndex = value; }
        }
        /// <summary>
        /// 子段落右边界
        /// </summary>
        public int RightIndex
        {
            get { return rightIndex; }
            set { rightIndex = value; }
        }

        /// <summary>
        /// 匹配度
        /// </summary>
        public double MatchMeasure
        {
            get { return matchMeasure; }
            set { matchMeasure = value; }
        }

        public void CalculateMatchMeasure(Dictionary<int,string> orderedPhraseMapDic)
        {
            // The bounds are inclusive, so a span of 0..4 has length 5.
            int rangeLength = rightIndex - leftIndex + 1;

            //<短语段落标签，该段落标签的短语数目>
            Dictionary<string, double> fieldInParagraphMap = new Dictionary<string, double>();
            
            foreach (int index in orderedPhraseMapDic.Keys )
            {
                if (index >= leftIndex && index <= rightIndex)
                {
                    string phraseName = orderedPhraseMapDic[index];
                    if (!fieldInParagraphMap.ContainsKey(phraseName))
                    {
                        fieldInParagraphMap[phraseName] = 1;
                    }
                    else
                    {
                        fieldInParagraphMap[phraseName] += 1;
                    }
                }
            }
            
            // A span with no labelled phrase scores 0, and the other factors are not computed.
            if (fieldInParagraphMap.Count == 0)
            {
                matchMeasure = 0;
                return;
            }

            // Coverage is the number of labelled phrases in the span over its length. Example with
            // span 0..4, label A at 0, label B at 2 and 3, and expected [A, B]: 3 / 5 = 0.6.
            double measure1Temp1 = orderedPhraseMapDic.Where(t => t.Key >= leftIndex && t.Key <= rightIndex).Count();
            double measure1Temp2 = rangeLength;

            double measure1 = measure1Temp1 / measure1Temp2;


            // Recall counts each label at most as often as it is expected, divided by the expected
            // count; in the example (min(1,1) + min(1,2)) / 2 = 1.
            double measure2Temp1 = fieldInParagraphMap.Select(
                t => Math.Min(matchFieldList.Where(f => string.Equals(f,t.Key)).Count(), t.Value)
                ).Sum();
            double measure2Temp2 = matchFieldList.Count;
            double measure2 = measure2Temp1 / measure2Temp2;

            double transformationMeasure = GetTransformationMeasure(orderedPhraseMapDic);

            // The over-use penalty averages max(1, found / expected) over the labels: (1 + 2) / 2
            // = 1.5, so the score is 0.6 × 1 × T / 1.5 = 0.4T. A label absent from MatchFieldList
            // divides by zero in double arithmetic, which gives infinity and a score of 0.
            double measure4Temp1 = fieldInParagraphMap.Select(t => Math.Max(1, t.Value / (matchFieldList.Where(f => string.Equals(f, t.Key)).Count()))).Average();
            double measure4 = measure4Temp1;

            matchMeasure = measure1 * measure2 * transformationMeasure / measure4;
        }

        /// <summary>
        /// 获得转移测量度
        /// </summary>
        /// <returns></returns>
        private double GetTransformationMeasure(Dictionary<int, string> orderedPhraseMapDic)
        {
            IEnumerable<KeyValuePair<int, string>> enumerable = orderedPhraseMapDic.Where(t => t.Key >= leftIndex && t.Key <= rightIndex);

            // With fewer than two labelled phrases there is no transition, so a fixed 0.1 is
            // returned.
            if (enumerable.Count() <= 1)
            {
                return 0.1;
            }
            List<int> indexList = new List<int>(enumerable.Select(t => t.Key).OrderBy(t => t));

            double measure = 0;
            // Each adjacent pair's transfer probability from the shared cache is divided by the
            // index gap, and the results are averaged. Labels at 1, 2 and 5 with probabilities p
            // and q give (p + q / 3) / 2.
            for (int i = 0; i < indexList.Count - 1; i++)
            {
                int idx1 = indexList[i];
                int idx2 = indexList[i+1];
                double probTemp = TransformationProbabilityCache.Instance.GetFieldTransferProbability(orderedPhraseMapDic[idx1], orderedPhraseMapDic[idx2]);
                probTemp = probTemp / (idx2 - idx1);
                measure += probTemp;
            }

            return measure / (indexList.Count - 1);

        }
    }

    /// <summary>
    /// Members start at 1, so default(RangeState) is 0, which is not a named member.
    /// </summary>
    public enum RangeState
    {
        Default = 1,
        ReTarget = 2,
        Confirmed = 3,
        Discard = 4,
    }

    /// <summary>
    /// Contract for a linked list of comparable items, where the indexer yields the Node at a
    /// position rather than the stored value.
    /// </summary>
    public interface ILinkList<T> where T : IComparable<T>
    {
        void AddFirst(T t);

        void AddLast(T t);

        void Clear();

        int Count { get; }

        Node<T> Head { get; set; }

        Node<T> Tail { get; set; }

        void Insert(int index, T t);

        bool IsEmpty { get; }

        void RemoveAt(int index);

        void RemoveFirst();

        void RemoveLast();

        Node<T> this[int index] { get; }
    }
}
