/*
 * Caches document types from Dal.DocumentType, indexed both by Id and by Name. The dictionary is
 * built the first time the property is read and then kept for every later caller. The lock is
 * private to this class.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 单据类型缓存
    /// </summary>
    public static class DocumentType
    {
        private static readonly object _LockMe = new object();
        #region 单据类型缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.DocumentType> _DocumentTypeDictionary;

        /// <summary>
        /// 单据类型缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.DocumentType> DocumentTypeDictionary
        {
            get
            {
                if (_DocumentTypeDictionary == null)
                {
                    // The outer null test avoids locking on every read. The inner test stops a
                    // thread that waited on the lock from loading a second time after another
                    // thread has already filled the field. A failed load stores nothing, so the
                    // next read tries again.
                    lock (_LockMe)
                    {
                        if (_DocumentTypeDictionary == null)
                        {
                            _DocumentTypeDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.DocumentType>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.DocumentType.GetDocumentTypes()
                                );
                        }
                    }
                }
                return _DocumentTypeDictionary;
            }
        }

        #endregion
    }
}
