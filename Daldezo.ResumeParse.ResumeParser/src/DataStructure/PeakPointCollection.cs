/*
 * Holds a peak position, a paragraph name and the phrase indexes tied to that peak. CompareTo and
 * PeakPointCollectionComparer give the same order: the collection with the lower minimum index
 * comes first, and when minimums are equal the wider span, with the larger maximum, comes first.
 * The comparer provides this order for sorts that take an IComparer.
 */
using System;
using System.Linq;
using Daldezo.ResumeParse.BayesianMatrix.Util;
using Daldezo.ResumeParse.BayesianMatrix.Util.Transformation;
using Daldezo.ResumeParse.ResumeParser.DataStructure;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Common.ParseModel;
using System.Collections.Generic;


namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    sealed class PeakPointCollection:IComparable
    {
        int peak;
        string paragraphName;
        List<int> indexList;

        public PeakPointCollection(int peak, string paragraphName, List<int> indexList)
        {
            this.peak = peak;
            this.paragraphName = paragraphName;
            this.indexList = indexList;
        }

        public int Peak
        {
            get { return peak; }
            set { peak = value; }
        }

        public string ParagraphName { get { return paragraphName; } }

        public List<int> IndexList { get { return indexList; } }        

        /// <summary>
        /// Moves the peak to the middle entry of the list in stored order, not sorted order. With
        /// indexes 4,5,6,7 the centre position is 2, so the peak becomes 6. An empty list throws.
        /// </summary>
        public void AdjustPeak()
        {
            int center = indexList.Count / 2;
            peak = indexList[center];
        }

        /// <summary>
        /// obj must be a PeakPointCollection with a non-empty IndexList, otherwise pc is null or
        /// Min throws. Under this order, 2..9 sorts before 2..5, which sorts before 3..4.
        /// </summary>
        public int CompareTo(object obj)
        {
            PeakPointCollection pc = obj as PeakPointCollection;
            if (indexList.Min() > pc.indexList.Min())
            {
                return 1;
            }
            else if (indexList.Min() < pc.indexList.Min())
            {
                return -1;
            }
            else 
            {
                // On equal minimums the maximum is compared in reverse, so an enclosing range
                // sorts before the ranges it contains.
                if (indexList.Max() > pc.indexList.Max())
                {
                    return -1;
                }
                else if (indexList.Max() < pc.indexList.Max())
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    class PeakPointCollectionComparer : IComparer<PeakPointCollection>
    {
        #region IComparer<PeakPointCollection> Members

        /// <summary>
        /// Same ordering as CompareTo, and both IndexLists must be non-empty.
        /// </summary>
        public int Compare(PeakPointCollection x, PeakPointCollection y)
        {
            if (x.IndexList.Min() > y.IndexList.Min())
            {
                return 1;
            }
            else if (x.IndexList.Min() < y.IndexList.Min())
            {
                return -1;
            }
            else
            {
                if (x.IndexList.Max() > y.IndexList.Max())
                {
                    return -1;
                }
                else if (x.IndexList.Max() < y.IndexList.Max())
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion
    }

}
