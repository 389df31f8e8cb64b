/*
 * Holds entry-time options from Dal.EntryTime in a dictionary reachable by Id or by Name. The
 * dictionary is built on first access and reused afterwards. Its own lock keeps this first load
 * apart from the other caches.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 入职时间缓存
    /// </summary>
    public static class EntryTime
    {
        private static readonly object _LockMe = new object();
        #region 入职时间缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.EntryTime> _EntryTimeDictionary;

        /// <summary>
        /// 入职时间缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.EntryTime> EntryTimeDictionary
        {
            get
            {
                if (_EntryTimeDictionary == null)
                {
                    // Threads that saw an empty cache wait here. The inner check lets only the
                    // first of them call GetEntryTimes, and the rest return its result. If that
                    // call throws, the field stays null and a later read reloads.
                    lock (_LockMe)
                    {
                        if (_EntryTimeDictionary == null)
                        {
                            _EntryTimeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.EntryTime>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.EntryTime.GetEntryTimes()
                                );
                        }
                    }
                }
                return _EntryTimeDictionary;
            }
        }

        #endregion
    }
}
