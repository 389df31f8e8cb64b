/*
 * Groups the leaf ranges of one paragraph and sits between PeakMatchRange and ParagraphMatch in
 * the Parent chain. The constructor sets each range's Parent to this group. The group's own Parent
 * is set when a ParagraphMatch is built from it.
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
    public class PeakMatchRangeGroup
    {
        ParagraphMatch parent;
        List<PeakMatchRange> leafRangeList;
        string paragraphName;

        public PeakMatchRangeGroup(string paragraph, List<PeakMatchRange> rangeList)
        {
            paragraphName = paragraph;
            leafRangeList = rangeList;
            foreach (PeakMatchRange range in rangeList)
            {
                range.Parent = this;
            }
        }

        public ParagraphMatch Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public List<PeakMatchRange> LeafRangeList
        {
            get { return leafRangeList; }
            set { leafRangeList = value; }
        }

        public string ParagraphName { get { return paragraphName; } }

        /// <summary>
        /// MinIndex and MaxIndex cover all leaf ranges and are recomputed on every read. An empty
        /// LeafRangeList makes Min and Max throw.
        /// </summary>
        public int MinIndex { get { return leafRangeList.Select(p => p.MinIndex).Min(); } }

        public int MaxIndex { get { return leafRangeList.Select(p => p.MaxIndex).Max(); } }

        /// <summary>
        /// Parent must be set. PersonalInfomation ranges call this to match across the whole
        /// paragraph.
        /// </summary>
        public List<int> GetParentPhraseIndexList()
        {
            return parent.GetPhraseIndexList();
        }
    }
}
