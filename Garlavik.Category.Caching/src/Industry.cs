/*
 * Keeps the industry classification from Dal.Industry in a dictionary that can be looked up by Id
 * or by Name. The dictionary is built lazily on the first access and returned as-is afterwards.
 * The lock belongs to this class alone.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 行业分类缓存
    /// </summary>
    public static class Industry
    {
        private static readonly object _LockMe = new object();
        #region 行业分类缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Industry> _IndustryDictionary;

        /// <summary>
        /// 行业分类缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Industry> IndustryDictionary
        {
            get
            {
                if (_IndustryDictionary == null)
                {
                    // Only threads that found the cache empty contend here. The inner check
                    // ensures that GetIndustries is called once, even under concurrent first
                    // access. A failed call leaves the field null so the load is attempted again.
                    lock (_LockMe)
                    {
                        if (_IndustryDictionary == null)
                        {
                            _IndustryDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Industry>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.Industry.GetIndustries()
                                );
                        }
                    }
                }
                return _IndustryDictionary;
            }
        }

        #endregion
    }
}
