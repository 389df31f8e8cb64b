/*
 * Caches school grades from Dal.Grade in a dictionary keyed by Id and by Name. The dictionary is
 * loaded on the first read and then reused. A lock private to this class serializes only that
 * first load.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 年级缓存
    /// </summary>
    public static class Grade
    {
        private static readonly object _LockMe = new object();
        #region 年级缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Grade> _GradeDictionary;

        /// <summary>
        /// 年级缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Grade> GradeDictionary
        {
            get
            {
                if (_GradeDictionary == null)
                {
                    // Double-checked creation: after waiting for the lock, a thread re-tests the
                    // field and skips the load if another thread has already filled it. If
                    // GetGrades throws, the field stays null, so the next read tries again.
                    lock (_LockMe)
                    {
                        if (_GradeDictionary == null)
                        {
                            _GradeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Grade>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.Grade.GetGrades()
                                );
                        }
                    }
                }
                return _GradeDictionary;
            }
        }

        #endregion
    }
}
