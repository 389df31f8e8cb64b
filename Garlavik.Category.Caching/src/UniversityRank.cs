using System;
using System.Collections.Generic;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// Caches each ranking's ranks for the process lifetime; entries are never refreshed or
    /// removed, so later data-layer changes are not seen.
    /// </summary>
    public static class UniversityRank
    {
        private static Dictionary<int, IEnumerable<Model.UniversityRank>> _UniversityRankDictionary = new Dictionary<int, IEnumerable<Model.UniversityRank>>();
        private static readonly object _LockMe = new object();
        public static IEnumerable<Model.UniversityRank> GetUniversityRank(int rankId)
        {
            // Negative ids are rejected before any lookup or load.
            if (rankId < 0)
            {
                throw new ArgumentOutOfRangeException("rankId");
            }
            // Checked and read under the lock so two threads missing the same id load it once,
            // Add never throws on a duplicate key and no read meets a write.
            lock (_LockMe)
            {
                if (!_UniversityRankDictionary.ContainsKey(rankId))
                {
                    _UniversityRankDictionary.Add(rankId, Dal.UniversityRank.GetUniversityRanks(rankId));
                }
                return _UniversityRankDictionary[rankId];
            }
        }
    }
}
