/*
 * Caches company scales from Dal.CompanyScale in a dictionary keyed by Id and by Name. The data is
 * loaded on the first read and reused afterwards. The class's own lock means a slow load here does
 * not hold up the other category caches.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 企业规模缓存
    /// </summary>
    public static class CompanyScale
    {
        private static readonly object _LockMe = new object();
        #region 企业规模缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.CompanyScale> _CompanyScaleDictionary;

        /// <summary>
        /// 企业规模缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.CompanyScale> CompanyScaleDictionary
        {
            get
            {
                if (_CompanyScaleDictionary == null)
                {
                    // The lock is taken only while the cache is still null. The inner check keeps
                    // a second waiting thread from reloading once the first thread has assigned
                    // the field. A load that throws leaves the field null, so the next read
                    // retries.
                    lock (_LockMe)
                    {
                        if (_CompanyScaleDictionary == null)
                        {
                            _CompanyScaleDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.CompanyScale>(
                                cs => cs.Id,
                                cs => cs.Name,
                                Dal.CompanyScale.GetCompanyScales()
                                );
                        }
                    }
                }
                return _CompanyScaleDictionary;
            }
        }

        #endregion
    }
}
