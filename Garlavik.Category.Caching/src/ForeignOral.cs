/*
 * Caches spoken foreign-language grades from Dal.ForeignOral.GetOralGrades, looked up by Id or by
 * Name. The data is read from the data layer only on the first access, and the stored dictionary
 * serves every later read. Locking is local to this class.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 外语口语等级缓存
    /// </summary>
    public static class ForeignOral
    {
        private static readonly object _LockMe = new object();
        #region 外语口语等级缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.ForeignOral> _ForeignOralDictionary;

        /// <summary>
        /// 外语口语等级缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.ForeignOral> ForeignOralDictionary
        {
            get
            {
                if (_ForeignOralDictionary == null)
                {
                    // The lock plus the second null test ensure that concurrent first readers
                    // trigger only one load. Because the field is assigned only after construction
                    // returns, an exception during the load leaves it null so the next read
                    // retries.
                    lock (_LockMe)
                    {
                        if (_ForeignOralDictionary == null)
                        {
                            _ForeignOralDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.ForeignOral>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.ForeignOral.GetOralGrades()
                                );
                        }
                    }
                }
                return _ForeignOralDictionary;
            }
        }

        #endregion
    }
}
