/*
 * Caches foreign-language proficiency grades from Dal.LanguageGrade, reachable by Id or by Name.
 * The dictionary is built on the first read and the same instance is returned afterwards. The
 * class's own lock guards the build.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 语言（外语）等级缓存
    /// </summary>
    public static class LanguageGrade
    {
        private static readonly object _LockMe = new object();
        #region 语言（外语）等级缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.LanguageGrade> _LanguageGradeDictionary;

        /// <summary>
        /// 语言（外语）等级缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.LanguageGrade> LanguageGradeDictionary
        {
            get
            {
                if (_LanguageGradeDictionary == null)
                {
                    // Concurrent first readers queue here. Only the one that still finds the field
                    // null calls GetLanguageGrades, and the others return its result. A failed
                    // call leaves the cache empty, so a later read tries again.
                    lock (_LockMe)
                    {
                        if (_LanguageGradeDictionary == null)
                        {
                            _LanguageGradeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.LanguageGrade>(
                                t => t.Id,
                                t => t.Name,
                                Dal.LanguageGrade.GetLanguageGrades()
                                );
                        }
                    }
                }
                return _LanguageGradeDictionary;
            }
        }

        #endregion
    }
}
