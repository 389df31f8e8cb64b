/*
 * Holds the foreign-language list from Dal.Language in a dictionary keyed by Id and by Name. It is
 * loaded on the first access and reused afterwards. Locking is confined to this class, so other
 * category caches are unaffected.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 语言（外语）缓存
    /// </summary>
    public static class Language
    {
        private static readonly object _LockMe = new object();
        #region 语言（外语）缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Language> _LanguageDictionary;

        /// <summary>
        /// 语言（外语）缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Language> LanguageDictionary
        {
            get
            {
                if (_LanguageDictionary == null)
                {
                    // The outer test skips locking once the cache exists. The inner test
                    // guarantees a single load when several threads race on the first read. If the
                    // load throws, the field is not assigned and the next read starts over.
                    lock (_LockMe)
                    {
                        if (_LanguageDictionary == null)
                        {
                            _LanguageDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Language>(
                                t => t.Id,
                                t => t.Name,
                                Dal.Language.GetLanguages()
                                );
                        }
                    }
                }
                return _LanguageDictionary;
            }
        }

        #endregion
    }
}
