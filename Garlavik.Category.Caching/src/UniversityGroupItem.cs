using System;
using System.Collections.Generic;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// Caches each group's universities for the process lifetime; a group is loaded on its first
    /// request and never refreshed.
    /// </summary>
    public static class UniversityGroupItem
    {
        private static Dictionary<int, IEnumerable<Model.University>> _UniversityGroupItemDictionary = new Dictionary<int, IEnumerable<Model.University>>();
        private static readonly object _LockMe = new object();
        public static IEnumerable<Model.University> GetUniversitys(int groupId)
        {
            // Negative group ids throw before touching the cache.
            if (groupId < 0)
            {
                throw new ArgumentOutOfRangeException("groupId");
            }
            // Checked and read under the lock, so a group loaded by another thread meanwhile is
            // not added twice and the dictionary is never read while it is written.
            lock (_LockMe)
            {
                if (!_UniversityGroupItemDictionary.ContainsKey(groupId))
                {
                    _UniversityGroupItemDictionary.Add(groupId, Dal.University.GetUniversitiesByGroup(groupId));
                }
                return _UniversityGroupItemDictionary[groupId];
            }
        }
    }
}
