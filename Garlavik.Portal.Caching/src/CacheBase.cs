/*
 * Wraps an Enterprise Library cache manager, looked up by name when an instance is built, behind
 * name-checked adds and typed reads. Reads test Contains first, then either cast the stored object
 * or, in the Func overloads, call the supplied function and store its result under the name. A
 * shared default instance uses the manager named "Default Cache Manager".
 */
namespace Garlavik.Portal.Caching
{

    using System;

    public abstract class CacheBase
    {
        /// <summary>
        /// Built when the type is first used; the nested Cache subclass exists because CacheBase
        /// itself is abstract.
        /// </summary>
        private static CacheBase s_DefaultCache = new Cache("Default Cache Manager");

        protected string m_CacheManagerName;
        protected Microsoft.Practices.EnterpriseLibrary.Caching.ICacheManager m_Cache;
        /// <summary>
        /// Null and empty names both raise ArgumentNullException here, whereas Add reports them
        /// with two different exception types.
        /// </summary>
        protected CacheBase(string managerName)
        {
            if (string.IsNullOrEmpty(managerName))
            {
                throw new ArgumentNullException("managerName", "CachedManager名称不能为空");
            }
            m_CacheManagerName = managerName;
            m_Cache = Microsoft.Practices.EnterpriseLibrary.Caching.CacheFactory.GetCacheManager(managerName);
        }

        public bool IsExist(string cacheName)
        {
            return m_Cache.Contains(cacheName);
        }

        public void Add(string cacheName, object cacheObject)
        {
            if (cacheName == null) { throw new ArgumentNullException("cacheName", "缓存名称不能为null"); }
            if (cacheName == string.Empty) { throw new ArgumentException("缓存名称不能为空字符串", "cacheName"); }
            m_Cache.Add(cacheName, cacheObject);
        }

        public static CacheBase DefaultCache
        {
            get { return s_DefaultCache; }
        }

        private class Cache : CacheBase
        {
            public Cache(string cacheName)
                : base(cacheName)
            {
            }
        }

        /// <summary>
        /// Returns default(T) when the name is absent, so a missing int reads as 0 and a missing
        /// reference as null.
        /// </summary>
        public T GetData<T>(string cacheName)
        {
            if (IsExist(cacheName))
            {
                return (T)m_Cache.GetData(cacheName);
            }
            return default(T);
        }

        /// <summary>
        /// 获取并返回一个正确的缓存值。如果没有对应的缓存，将调用指定的方法获取正确的值并进行缓存
        /// </summary>
        /// <typeparam name="T">方法返回值的类型</typeparam>
        /// <param name="cacheName">缓存的名称</param>
        /// <param name="fn">要进行缓存的方法</param>
        /// <returns>方法的返回值</returns>
        public T GetData<T>(string cacheName, Func<T> fn)
        {
            if (IsExist(cacheName))
            {
                return (T)m_Cache.GetData(cacheName);
            }
            // Runs only on a miss; the result is stored with the two-argument Add, so the next
            // call with the same name skips fn.
            T i = fn();
            m_Cache.Add(cacheName, i);
            return i;
        }

        /// <summary>
        /// 获取并返回一个正确的缓存值。如果没有对应的缓存，将调用指定的方法获取正确的值并进行缓存
        /// </summary>
        /// <typeparam name="T">方法参数的类型</typeparam>
        /// <typeparam name="TResult">方法返回值的类型</typeparam>
        /// <param name="cacheName">缓存的名称</param>
        /// <param name="fn">要进行缓存的方法</param>
        /// <param name="p1">方法参数</param>
        /// <returns>方法的返回值</returns>
        public TResult GetData<T, TResult>(string cacheName, Func<T, TResult> fn, T p1)
        {
            if (IsExist(cacheName))
            {
                return (TResult)m_Cache.GetData(cacheName);
            }
            // The key is cacheName alone, not p1: a later call with the same name but another p1
            // returns the first stored result without calling fn.
            TResult i = fn(p1);
            m_Cache.Add(cacheName, i);
            return i;
        }
    }
}
