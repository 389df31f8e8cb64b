/*
 * Caches company types from Dal.CompanyType, reachable by Id or by Name. The data is loaded once
 * on the first read and the same dictionary is returned from then on. The lock belongs to this
 * class only, so the load does not wait on other caches.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 企业类型缓存
    /// </summary>
    public static class CompanyType
    {
        private static readonly object _LockMe = new object();
        #region 企业类型缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.CompanyType> _CompanyTypeDictionary;

        /// <summary>
        /// 企业类型缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.CompanyType> CompanyTypeDictionary
        {
            get
            {
                if (_CompanyTypeDictionary == null)
                {
                    // The second null test inside the lock matters: a thread that waited here
                    // while another thread loaded the data finds the field set and skips a second
                    // database read. If the load fails, the field is left null and the next read
                    // tries again.
                    lock (_LockMe)
                    {
                        if (_CompanyTypeDictionary == null)
                        {
                            _CompanyTypeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.CompanyType>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.CompanyType.GetCompanyTypes()
                                );
                        }
                    }
                }
                return _CompanyTypeDictionary;
            }
        }

        #endregion
    }
}
