/*
 * Caches job types from Dal.JobType, reachable by Id or by Name. The dictionary is created the
 * first time the property is read and reused for every later read. A private lock serializes only
 * the first load.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 职位类型缓存
    /// </summary>
    public static class JobType
    {
        private static readonly object _LockMe = new object();
        #region 职位类型缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.JobType> _JobTypeDictionary;

        /// <summary>
        /// 职位类型缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.JobType> JobTypeDictionary
        {
            get
            {
                if (_JobTypeDictionary == null)
                {
                    // Reached only while the cache is null. The repeated test inside the lock
                    // prevents a waiting thread from reloading after another thread has stored the
                    // result. An exception in GetJobTypes leaves the field null for a retry.
                    lock (_LockMe)
                    {
                        if (_JobTypeDictionary == null)
                        {
                            _JobTypeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.JobType>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.JobType.GetJobTypes()
                                );
                        }
                    }
                }
                return _JobTypeDictionary;
            }
        }

        #endregion
    }
}
