/*
 * Caches spoken-language grades from Dal.OralGrade in a dictionary keyed by Id and by Name. The
 * data is loaded on the first access and reused from then on. A lock private to this class
 * serializes only that first load.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 口语等级缓存
    /// </summary>
    public static class OralGrade
    {
        private static readonly object _LockMe = new object();
        #region 口语等级缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.OralGrade> _OralGradeDictionary;

        /// <summary>
        /// 口语等级缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.OralGrade> OralGradeDictionary
        {
            get
            {
                if (_OralGradeDictionary == null)
                {
                    // Taken only while the cache is null. The second check inside the lock lets
                    // just one thread call GetOralGrades, however many arrive together. If the
                    // call throws, the field stays null and the next read reloads.
                    lock (_LockMe)
                    {
                        if (_OralGradeDictionary == null)
                        {
                            _OralGradeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.OralGrade>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.OralGrade.GetOralGrades()
                                );
                        }
                    }
                }
                return _OralGradeDictionary;
            }
        }

        #endregion
    }
}
