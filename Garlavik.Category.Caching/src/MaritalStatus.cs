/*
 * Holds the marital-status options, built in code rather than loaded, in a dictionary reachable by
 * Id or by Name. The dictionary is created on the first read and returned unchanged afterwards.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 婚恋状况缓存
    /// </summary>
    public static class MaritalStatus
    {
        private static readonly object _LockMe = new object();
        #region 婚恋状况缓存，双键映射表：Id,Name

        /// <summary>
        /// The field is volatile so that a thread testing it outside the lock sees the dictionary
        /// only after it has been fully assigned.
        /// </summary>
        private static volatile Collections.DoubleKeyDictionary<int, string, Category.Model.MaritalStatus> _MaritalStatusDictionary;

        /// <summary>
        /// 婚恋状况缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.MaritalStatus> MaritalStatusDictionary
        {
            get
            {
                if (_MaritalStatusDictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_MaritalStatusDictionary == null)
                        {
                            // The entries are added to a local dictionary first, and the field is
                            // assigned only after all three Adds. A reader that skips the lock
                            // therefore never sees the cache half filled.
                            var dictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.MaritalStatus>(
                                x => x.Id,
                                x=>x.Name
                                );
                            // Ids 1, 2 and 3 map to 未婚/Unmarried, 已婚/Married and 保密/Private. Name
                            // is the second key, so lookups by name take the Chinese text, not
                            // NameEn.
                            dictionary.Add(new Category.Model.MaritalStatus { Id = 1, Name = "未婚", NameEn = "Unmarried" });
                            dictionary.Add(new Category.Model.MaritalStatus { Id = 2, Name = "已婚", NameEn = "Married" });
                            dictionary.Add(new Category.Model.MaritalStatus { Id = 3, Name = "保密", NameEn = "Private" });
                            _MaritalStatusDictionary = dictionary;
                        }
                    }
                }
                return _MaritalStatusDictionary;
            }
        }

        #endregion
    }
}
