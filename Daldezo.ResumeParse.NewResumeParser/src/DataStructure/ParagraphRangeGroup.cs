/*
 * Groups a named list of paragraph ranges, sets each range's Parent to the group, and takes a
 * shared paragraph pattern from the first range when the range counts line up.
 * CalculateRelativePositionProbabilityForField uses that pattern as a gate, then collects each
 * non-Paragraph range's relative position for a field into buckets keyed by the integer each range
 * returns. The index bounds and the paragraph-key test are computed over every range, and the
 * group links upward to a ParagraphTreeMatch parent.
 */
namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    using Daldezo.ResumeParse.Common.ParseModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class ParagraphRangeGroup
    {
        private List<ParagraphRange> rangeList;
        private object paragraphName;
        private object parent;
        private IList<string> paragraphPattern;

        internal ParagraphRangeGroup(string paragraphName, List<ParagraphRange> rangeList)
        {
            this.rangeList = rangeList;
            this.paragraphName = paragraphName;
            // The ranges are not copied, so each one now refers back to this group.
            foreach (ParagraphRange range in this.rangeList)
            {
                range.Parent = this;
            }
            // Only the counts are compared, not which ranges they are. For example, with 3 ranges,
            // 2 not in Paragraph state and 2 with a pattern, 2 == 2, so the first range's pattern
            // is used. An empty list gives 0 == 0, and rangeList[0] then throws
            // ArgumentOutOfRangeException.
            if (rangeList.Where<ParagraphRange>(delegate(ParagraphRange R) {
                return R.ParagraphPattern != null;
            }).Count<ParagraphRange>() == rangeList.Where<ParagraphRange>(delegate (ParagraphRange R) {
                return R.State != RangeState.Paragraph;
            }).Count<ParagraphRange>())
            {
                this.ParagraphPattern = rangeList[0].ParagraphPattern;
            }
        }

        internal Dictionary<int, List<double>> CalculateRelativePositionProbabilityForField(string field, double threshhold, IList<Phrase> phraseList)
        {
            // Without a group pattern there is nothing to compare against, so the result is null.
            if (this.ParagraphPattern != null)
            {
                // A field that is already part of the paragraph pattern also returns null rather
                // than an empty dictionary.
                if (this.ParagraphPattern.Contains<string>(field))
                {
                    return null;
                }
                Dictionary<int, List<double>> dictionary = new Dictionary<int, List<double>>();
                foreach (ParagraphRange range in this.rangeList.Where<ParagraphRange>(delegate(ParagraphRange R) {
                    return R.State != RangeState.Paragraph;
                }))
                {
                    // For example, if the ranges return (1, 0.3), (1, 0.5) and (2, 0.8), the
                    // result is {1: [0.3, 0.5], 2: [0.8]}.
                    KeyValuePair<int, double> fieldPatternRelativePosition = range.GetFieldPatternRelativePosition(field, threshhold, phraseList);
                    if (!dictionary.ContainsKey(fieldPatternRelativePosition.Key))
                    {
                        dictionary.Add(fieldPatternRelativePosition.Key, new List<double>());
                    }
                    dictionary[fieldPatternRelativePosition.Key].Add(fieldPatternRelativePosition.Value);
                }
                return dictionary;
            }
            return null;
        }

        internal static ParagraphRangeGroup BuildParagraphRangeGroup(LinkedList<ParagraphRange> rangeList, int start, int end, object paragraphName)
        {
            return null;
        }

        /// <summary>
        /// A group yields entries only through its ranges that are not in Paragraph state.
        /// </summary>
        internal bool IsValid()
        {
            return this.rangeList.Any(R => R.State != RangeState.Paragraph);
        }

        public List<ParagraphRange> GetRangeList()
        {
            return this.rangeList;
        }

        /// <summary>
        /// Max over an empty range list throws InvalidOperationException; MinIndex behaves the same
        /// way.
        /// </summary>
        internal int MaxIndex
        {
            get
            {
                return this.rangeList.Max<ParagraphRange>(delegate(ParagraphRange r) {
                    return r.MaxIndex;
                });
            }
        }

        internal int MinIndex
        {
            get
            {
                return this.rangeList.Min<ParagraphRange>(delegate(ParagraphRange r) {
                    return r.MinIndex;
                });
            }
        }

        public IList<string> ParagraphPattern
        {
            get
            {
                return this.paragraphPattern;
            }
            set
            {
                this.paragraphPattern = value;
            }
        }

        public string ParagraphName
        {
            get
            {
                return (string) this.paragraphName;
            }
            set
            {
                this.paragraphName = value;
            }
        }

        /// <summary>
        /// The parent is stored as object and cast on read, so setting it to null returns null.
        /// </summary>
        public ParagraphTreeMatch Parent
        {
            set
            {
                this.parent = value;
            }
            get
            {
                return (ParagraphTreeMatch) this.parent;
            }
        }

        /// <summary>
        /// True as soon as at least one range relates to the paragraph key.
        /// </summary>
        internal bool DoRelateToParagraphKey
        {
            get
            {
                return (this.rangeList.Where<ParagraphRange>(delegate(ParagraphRange R) {
                    return R.DoRelateToParagraphKey;
                }).Count<ParagraphRange>() > 0);
            }
        }
    }
}
