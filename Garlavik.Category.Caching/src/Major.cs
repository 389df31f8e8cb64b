/*
 * Keeps academic majors from Dal.Major in a dictionary keyed by Id and by Name. The dictionary is
 * loaded lazily on the first read and reused after that. The lock is private to this class.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 专业类别缓存
    /// </summary>
    public static class Major
    {
        private static readonly object _LockMe = new object();
        #region 专业类别缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Major> _MajorDictionary;

        /// <summary>
        /// 专业类别缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Major> MajorDictionary
        {
            get
            {
                if (_MajorDictionary == null)
                {
                    // Double-checked: the inner null test stops a thread that waited on the lock
                    // from loading a second copy. The field is set only after GetMajors returns,
                    // so an exception leaves it null and the next read retries.
                    lock (_LockMe)
                    {
                        if (_MajorDictionary == null)
                        {
                            _MajorDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Major>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.Major.GetMajors()
                                );
                        }
                    }
                }
                return _MajorDictionary;
            }
        }

        #endregion
    }
}
