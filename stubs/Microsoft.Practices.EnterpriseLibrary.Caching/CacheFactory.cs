// Stand-in for Enterprise Library Caching's CacheFactory and ICacheManager (not served by any registry): one
// in-memory cache per manager name, kept for the life of the process; items do not expire.
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public interface ICacheManager
    {
        bool Contains(string key);
        void Add(string key, object value);
        object GetData(string key);
    }

    public static class CacheFactory
    {
        private static readonly Dictionary<string, ICacheManager> s_Managers = new Dictionary<string, ICacheManager>();

        public static ICacheManager GetCacheManager(string cacheManagerName)
        {
            lock (s_Managers)
            {
                ICacheManager manager;
                if (!s_Managers.TryGetValue(cacheManagerName, out manager))
                    s_Managers.Add(cacheManagerName, manager = new MemoryCacheManager());
                return manager;
            }
        }

        private sealed class MemoryCacheManager : ICacheManager
        {
            private readonly Dictionary<string, object> m_Items = new Dictionary<string, object>();

            public bool Contains(string key)
            {
                lock (m_Items)
                    return m_Items.ContainsKey(key);
            }

            /// <summary>Adds the item, replacing any item under the same key.</summary>
            public void Add(string key, object value)
            {
                lock (m_Items)
                    m_Items[key] = value;
            }

            /// <summary>The item under the key, or null.</summary>
            public object GetData(string key)
            {
                lock (m_Items)
                {
                    object value;
                    return m_Items.TryGetValue(key, out value) ? value : null;
                }
            }
        }
    }
}
