/*
 * Loads the degree list from Dal.Degree into a dictionary that can be looked up by Id or by Name.
 * The load runs on the first read, and later reads return the stored instance. A private lock
 * serializes only the first load in this class.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 学历缓存
    /// </summary>
    public static class Degree
    {
        private static readonly object _LockMe = new object();
        #region 学历缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Degree> _DegreeDictionary;

        /// <summary>
        /// 学历缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Degree> DegreeDictionary
        {
            get
            {
                if (_DegreeDictionary == null)
                {
                    // Double-checked: readers that saw null queue on the lock, and all but the
                    // first find the field already set on the inner test, so GetDegrees runs once.
                    // An exception during the load leaves the field null for a retry on the next
                    // read.
                    lock (_LockMe)
                    {
                        if (_DegreeDictionary == null)
                        {
                            _DegreeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Degree>(
                                d => d.Id,
                                d => d.Name,
                                Dal.Degree.GetDegrees()
                                );
                        }
                    }
                }
                return _DegreeDictionary;
            }
        }

        #endregion
    }
}
