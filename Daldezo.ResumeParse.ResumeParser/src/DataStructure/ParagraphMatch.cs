/*
 * Holds the peak range groups found for one paragraph and gathers the phrase positions they cover.
 * The constructor sets each group's Parent to this object. PeakMatchRange depends on that link
 * when it climbs Parent links to reach the phrase list.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.ResumeParser.DataStructure;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.BayesianMatrix.Util;
using Daldezo.ResumeParse.BayesianMatrix.Util.Transformation;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Common.ParseModel;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    public sealed class ParagraphMatch
    {
        ResumeParagraphMatch parent;
        string paragraphName;
        List<PeakMatchRangeGroup> rangeGroupList;

        public ParagraphMatch(string paragraph, List<PeakMatchRangeGroup> groupList)
        {
            paragraphName = paragraph;
            rangeGroupList = groupList;
            // Only groups passed to the constructor get their Parent set. A list assigned later
            // through RangeGroupList is not linked back.
            foreach (PeakMatchRangeGroup rg in groupList)
            {
                rg.Parent = this;
            }
        }

        public ResumeParagraphMatch Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public string ParagraphName { get { return paragraphName; } }

        public List<PeakMatchRangeGroup> RangeGroupList 
        {
            get { return rangeGroupList; }
            set { rangeGroupList = value; }
        }

        /// <summary>
        /// Expands each leaf range into every index from MinIndex to MaxIndex inclusive and returns
        /// them in ascending order. Overlapping ranges give repeated indexes: ranges 2..4 and 4..5
        /// yield 2,3,4,4,5, which PeakMatchRange removes with Distinct.
        /// </summary>
        public List<int> GetPhraseIndexList()
        {
            List<int> indexList = new List<int>();
            foreach (PeakMatchRangeGroup rg in rangeGroupList)
            {
                foreach (PeakMatchRange range in rg.LeafRangeList)
                {
                    for (int i = range.MinIndex; i <= range.MaxIndex; i++)
                    {
                        indexList.Add(i);
                    }
                }
            }            
            return new List<int>(from t in indexList orderby t select t);
        }
    }
}
