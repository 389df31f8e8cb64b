/*
 * Builds one DoubleKeyDictionary of university rankings, keyed by Id and by Name, from
 * Dal.UniversityRanking.GetUniversityRankings() on first access of the property, and returns that
 * same instance afterwards.
 */
using Garlavik.Collections;
using Garlavik.Category.Model;
 
namespace Garlavik.Category.Caching
{
    public static class UniversityRanking
    {
        #region Properties
        private static readonly object _LockMe = new object();
        private static DoubleKeyDictionary<int, string, Model.UniversityRanking> _UniversityRankingDictionary;
        public static DoubleKeyDictionary<int, string, Model.UniversityRanking> UniversityRankingDictionary
        {
            get
            {
                if (_UniversityRankingDictionary == null)
                {
                    lock (_LockMe)
                    {
                        // This is checked again inside the lock because another thread may have
                        // built the dictionary while this one waited, and skipping the check would
                        // load the data twice.
                        if (_UniversityRankingDictionary == null)
                        {
                            _UniversityRankingDictionary = new DoubleKeyDictionary<int, string, Model.UniversityRanking>(t => t.Id, t => t.Name, Dal.UniversityRanking.GetUniversityRankings());
                        }
                    }
                }
                return _UniversityRankingDictionary;
            }
        }
        #endregion
    }
}
