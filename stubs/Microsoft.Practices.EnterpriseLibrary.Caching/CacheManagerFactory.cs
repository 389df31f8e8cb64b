// Stand-in for Enterprise Library Caching's configuration types and CacheManagerFactory (not served by any
// registry), as 008's DatabaseHelper builds a cache manager in code: settings naming the managers and their
// backing stores, and a factory that creates a named manager from a configuration source. Every manager of
// this stand-in keeps its items in memory (what the NullBackingStore asks for); the expiration and scavenging
// numbers and the backing stores are taken but not acted on, as items do not expire.
using System;
using System.Collections.Generic;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Caching.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public class CacheManagerFactory
    {
        private readonly IConfigurationSource m_Source;

        public CacheManagerFactory(IConfigurationSource configurationSource)
        {
            m_Source = configurationSource;
        }

        /// <summary>
        /// The in-memory manager of that name, when the source's "cachingConfiguration" settings name it.
        /// </summary>
        public ICacheManager Create(string name)
        {
            var settings = m_Source.GetSection(CacheManagerSettings.SectionName) as CacheManagerSettings;
            if (settings == null || !settings.CacheManagers.Exists(m => m.Name == name))
                throw new ConfigurationErrorsException("No cache manager named " + name + " is configured.");
            return CacheFactory.GetCacheManager(name);
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Configuration
{
    public class CacheManagerSettings : ConfigurationSection
    {
        public const string SectionName = "cachingConfiguration";

        private readonly List<CacheManagerData> m_CacheManagers = new List<CacheManagerData>();
        private readonly List<CacheStorageData> m_BackingStores = new List<CacheStorageData>();

        public List<CacheManagerData> CacheManagers
        {
            get { return m_CacheManagers; }
        }

        public List<CacheStorageData> BackingStores
        {
            get { return m_BackingStores; }
        }
    }

    public class CacheManagerData
    {
        public CacheManagerData(string name, int expirationPollFrequencyInSeconds, int maximumElementsInCacheBeforeScavenging,
            int numberToRemoveWhenScavenging, string cacheStorage)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class CacheStorageData
    {
        public CacheStorageData(string name, Type type)
        {
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.BackingStoreImplementations
{
    /// <summary>The backing store that keeps nothing outside memory.</summary>
    public class NullBackingStore
    {
    }
}
