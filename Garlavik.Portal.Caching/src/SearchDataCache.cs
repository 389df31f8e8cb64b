/*
 * Exposes one shared CacheBase instance over the manager named "Search Data Cache Manager"; the
 * private constructor leaves Default as the only way to reach it.
 */
namespace Garlavik.Portal.Caching
{
    /// <summary>
    /// 搜索页面数据源的缓存。
    /// </summary>
    public class SearchDataCache : CacheBase
    {
        private static SearchDataCache s_DefaultInstance = new SearchDataCache("Search Data Cache Manager");
        private SearchDataCache(string name)
            : base(name)
        {
        }

        /// <summary>
        /// 获取该缓存器的默认实例。
        /// </summary>
        public static SearchDataCache Default
        {
            get { return s_DefaultInstance; }
        }
    }
}
