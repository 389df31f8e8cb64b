/*
 * Caches universities from Dal.University in a dictionary keyed by Id and by Name. The dictionary
 * is loaded lazily on the first read and kept for all later callers. The lock is private to this
 * class, so a slow load does not block other caches.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 院校缓存
    /// </summary>
    public static class University
    {
        private static readonly object _LockMe = new object();
        #region 院校缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Garlavik.Category.Model.University> _UniversityDictionary;

        /// <summary>
        /// 院校缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Garlavik.Category.Model.University> UniversityDictionary
        {
            get
            {
                if (_UniversityDictionary == null)
                {
                    // The lock is reached only while the field is null. The inner null test keeps
                    // concurrent first readers from loading the list more than once. Because
                    // assignment follows a successful GetUniversities call, a failure leaves the
                    // cache empty for a retry.
                    lock (_LockMe)
                    {
                        if (_UniversityDictionary == null)
                        {
                            _UniversityDictionary = new Collections.DoubleKeyDictionary<int, string, Garlavik.Category.Model.University>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.University.GetUniversities()
                                );
                        }
                    }
                }
                return _UniversityDictionary;
            }
        }

        #endregion
    }
}
