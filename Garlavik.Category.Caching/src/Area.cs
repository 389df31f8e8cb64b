/*
 * Lazily builds five area lookups from Dal.Area and keeps them for the life of the process, each
 * created on the first read of its property. The country and Chinese-area caches can be looked up
 * by Id or by Name, and the other three by Id only. All five getters share one lock, so while one
 * cache is being built, reads of any other unbuilt cache wait. ChineseLevel4AreaDictionary is
 * filtered from ChineseArea4Dictionary rather than loaded separately, so reading it first also
 * fills that cache.
 */
using System.Collections.Generic;
using System.Linq;
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 地区缓存（1,2,3,4,5分类）
    /// </summary>
    public static class Area
    {
        /// <summary>
        /// This one lock guards every cache in the class. Monitor locks are reentrant, so a getter
        /// that reads another property while holding it does not block itself;
        /// ChineseLevel4AreaDictionary does exactly this.
        /// </summary>
        private static readonly object _LockMe = new object();
        #region 公开成员

        #region 国家缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Area> _CountryDictionary;

        /// <summary>
        /// 国家缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Area> CountryDictionary
        {
            get
            {
                // The unlocked check lets readers skip the lock once the cache exists. The second
                // check inside the lock stops two threads that both saw null from loading the data
                // twice.
                if (_CountryDictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_CountryDictionary == null)
                        {
                            // Passes 1 to GetAreas and indexes each result by Id and by Name. If
                            // the load throws, the field stays null and the next read tries again.
                            _CountryDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Area>(
                                area => area.Id,
                                area => area.Name,
                                Dal.Area.GetAreas(1)
                                );
                        }
                    }
                }
                return _CountryDictionary;
            }
        }

        #endregion

        #region 中国地区缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Area> _ChineseAreaDictionary;

        /// <summary>
        /// 中国地区缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Area> ChineseAreaDictionary
        {
            get
            {
                if (_ChineseAreaDictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_ChineseAreaDictionary == null)
                        {
                            _ChineseAreaDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Area>(
                                area => area.Id,
                                area => area.Name,
                                Dal.Area.GetChineseAreas()
                                );
                        }
                    }
                }
                return _ChineseAreaDictionary;
            }
        }

        #endregion

        #region 全国四级城市缓存，单键映射表：Id => 城市

        private static Dictionary<int, Category.Model.Area> _ChineseLevel4AreaDictionary;

        /// <summary>
        /// 全国四级城市缓存，单键映射表：Id => 城市
        /// </summary>
        public static Dictionary<int, Category.Model.Area> ChineseLevel4AreaDictionary
        {
            get
            {
                if (_ChineseLevel4AreaDictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_ChineseLevel4AreaDictionary == null)
                        {
                            // Reads ChineseArea4Dictionary while already holding _LockMe and keeps
                            // only the entries whose Level is 4. For example, values with levels
                            // 3, 4 and 4 give a dictionary holding the two level-4 areas, keyed by
                            // Id.
                            _ChineseLevel4AreaDictionary = ChineseArea4Dictionary.Values.Where(a => (a.Level == 4)).ToDictionary(a => a.Id);
                        }
                    }
                }
                return _ChineseLevel4AreaDictionary;
            }
        }

        #endregion

        #region 国内四级区域缓存，单键映射表：Id => 四级区域

        private static Dictionary<int, Category.Model.Area> _ChineseArea4Dictionary;

        /// <summary>
        /// 国内四级区域缓存，单键映射表：Id => 四级区域
        /// </summary>
        public static Dictionary<int, Category.Model.Area> ChineseArea4Dictionary
        {
            get
            {
                if (_ChineseArea4Dictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_ChineseArea4Dictionary == null)
                        {
                            // ToDictionary throws on a repeated Id. The field then stays null, so
                            // every later read repeats the load and the same failure.
                            _ChineseArea4Dictionary = Dal.Area.GetChineseAreas4().ToDictionary(a => a.Id);
                        }
                    }
                }
                return _ChineseArea4Dictionary;
            }
        }

        #endregion

        /// <summary>
        /// 全球地区缓存，单键映射表：Id => 地区
        /// </summary>
        private static Dictionary<int, Category.Model.Area> _GlobalAreaDictionary;

        /// <summary>
        /// 全球地区缓存，单键映射表：Id => 地区
        /// </summary>
        public static Dictionary<int, Category.Model.Area> GlobalAreaDictionary
        {
            get
            {
                if (_GlobalAreaDictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_GlobalAreaDictionary == null)
                        {
                            // Unlike CountryDictionary, this calls GetAreas with no argument and
                            // indexes by Id only, so it has no lookup by name.
                            _GlobalAreaDictionary = Dal.Area.GetAreas().ToDictionary(a => a.Id);
                        }
                    }
                }
                return _GlobalAreaDictionary;
            }
        }

        #endregion
    }
}
