/*
 * Caches written foreign-language grades, taken from the rows returned by
 * Dal.ForeignWritten.GetOralGrades, in a dictionary keyed by Id and by Name. The dictionary is
 * created the first time the property is read and returned unchanged afterwards. The class's
 * private lock guards only that first build.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 外语书面等级缓存
    /// </summary>
    public static class ForeignWritten
    {
        private static readonly object _LockMe = new object();
        #region 外语书面等级缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.ForeignWritten> _ForeignWrittenDictionary;

        /// <summary>
        /// 外语书面等级缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.ForeignWritten> ForeignWrittenDictionary
        {
            get
            {
                if (_ForeignWrittenDictionary == null)
                {
                    // Entered only while the cache is null. Re-testing inside the lock means a
                    // thread that waited while another thread loaded the data returns that result
                    // instead of loading again. A thrown load leaves the field unset for a later
                    // retry.
                    lock (_LockMe)
                    {
                        if (_ForeignWrittenDictionary == null)
                        {
                            _ForeignWrittenDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.ForeignWritten>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.ForeignWritten.GetOralGrades()
                                );
                        }
                    }
                }
                return _ForeignWrittenDictionary;
            }
        }

        #endregion
    }
}
