/*
 * Turns an employer ID into an Enterprise Library Database, or lists databases and connection
 * strings, by asking the connection service through a ConnectionClient and caching what it
 * returns. Each public operation comes in three forms. One takes no endpoint name and falls back
 * to DefaultConnectionEndpointConfigurationName, or to the client's default endpoint when that is
 * blank. One takes an endpoint configuration name and opens and disposes its own client. One takes
 * a caller-owned client and does the actual work. All forms share one static cache manager whose
 * keys include the client's endpoint address, so answers from different services stay apart, and
 * nothing here removes or refreshes an entry once stored.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.BackingStoreImplementations;
using Microsoft.Practices.EnterpriseLibrary.Caching.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DatabaseFactory = Garlavik.Diagnostics.Data.DatabaseFactory;

namespace Garlavik.Daldezo.Services.Clients.Data
{
    /// <summary>
    /// 提供有关数据库的辅助方法。
    /// </summary>
    public static class DatabaseHelper
    {
        /// <summary>
        /// 默认使用的连接服务终结点配置名称。默认为string.Empty。
        /// </summary>
        /// <remarks>
        /// 为ConnectionClient构造函数中的endpointConfigurationName参数。
        /// 为空时使用ConnectionClient的默认终结点。
        /// </remarks>
        public static string DefaultConnectionEndpointConfigurationName = string.Empty;

        /// <summary>
        /// Must stay declared above _ConnectionStringCacheManager: static field initializers run in
        /// textual order, and CreateCacheManager reads this name, so moved below it would still be
        /// null at that point.
        /// </summary>
        private static readonly string _ConnectionStringCacheManagerName = "ConnectionString Service";

        private static readonly ICacheManager _ConnectionStringCacheManager = CreateCacheManager();

        #region Public Methods

        /// <summary>
        /// 获取指定雇员的数据库实例。
        /// </summary>
        /// <remarks>默认为运行环境配置文件中，已设置的终结点名称。</remarks>
        /// <param name="employerID">雇员ID。</param>
        public static Database CreateDatabase(int employerID)
        {
            string connectionString = string.Empty;

            // A blank default name goes to GetConnectionString(int), which repeats this check and
            // opens a client on the default endpoint; otherwise the named endpoint is used.
            if (string.IsNullOrWhiteSpace(DefaultConnectionEndpointConfigurationName))
            {
                connectionString = GetConnectionString(employerID);
            }
            else
            {
                connectionString = GetConnectionString(employerID, DefaultConnectionEndpointConfigurationName);
            }

            // Only the string is cached; DatabaseFactory.Create runs on every call, unlike
            // GetDatabase(client), which caches the Database list itself.
            return DatabaseFactory.Create(connectionString);
        }

        /// <summary>
        /// 获取指定雇员的数据库实例。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="connectionEndpointConfigurationName">服务终结点名称。</param>
        public static Database CreateDatabase(int employerID, string connectionEndpointConfigurationName)
        {
            string connectionString = GetConnectionString(employerID, connectionEndpointConfigurationName);
            return DatabaseFactory.Create(connectionString);
        }

        /// <summary>
        /// 获取指定雇员的数据库实例。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="client">连接客户端。</param>
        public static Database CreateDatabase(int employerID, ConnectionClient client)
        {
            // The caller owns client and must dispose it; this method only reads through it and
            // leaves it open.
            string connectionString = GetConnectionString(employerID, client);
            return DatabaseFactory.Create(connectionString);
        }

        /// <summary>
        /// 获取所有数据库实例。
        /// </summary>
        /// <remarks>默认为运行环境配置文件中，已设置的终结点名称。</remarks>
        public static IEnumerable<Database> GetDatabase()
        {
            if (string.IsNullOrWhiteSpace(DefaultConnectionEndpointConfigurationName))
            {
                // Returning inside using is fine because GetDatabase(client) builds its list
                // eagerly, so no service call runs after the client is disposed.
                using (var client = new ConnectionClient())
                {
                    return GetDatabase(client);
                }
            }
            else
            {
                return GetDatabase(DefaultConnectionEndpointConfigurationName);
            }
        }

        /// <summary>
        /// 获取所有数据库实例。
        /// </summary>
        /// <param name="connectionEndpointConfigurationName">服务终结点名称。</param>
        public static IEnumerable<Database> GetDatabase(string connectionEndpointConfigurationName)
        {
            using (var client = new ConnectionClient(connectionEndpointConfigurationName))
            {
                return GetDatabase(client);
            }
        }

        /// <summary>
        /// 获取所有数据库实例。
        /// </summary>
        /// <param name="client">连接客户端。</param>
        public static IEnumerable<Database> GetDatabase(ConnectionClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            // The key is the endpoint address plus a fixed tag, so address A gives
            // "A_GetDatabase". An employer key looks like "A_42", and no int ToString yields this
            // tag, so the two kinds of key never collide.
            string cacheKey = GetCacheKey("GetDatabase", client);

            // On a miss, each connection string the service returns becomes one Database, in
            // service order, and an empty array caches an empty list. The result is stored first
            // and then read back from the cache rather than returned directly.
            if (!_ConnectionStringCacheManager.Contains(cacheKey))
            {
                List<Database> databaseList = new List<Database>();

                foreach (string connectionString in client.GetConnectionStrings())
                {
                    databaseList.Add(DatabaseFactory.Create(connectionString));
                }

                _ConnectionStringCacheManager.Add(cacheKey, databaseList);
            }

            // The cast holds because the cache manager is private and only this method writes keys
            // ending in _GetDatabase.
            return (List<Database>)_ConnectionStringCacheManager.GetData(cacheKey);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses the configured cache manager of that name; if configuration lacks it, builds an
        /// in-memory one in code instead.
        /// </summary>
        private static ICacheManager CreateCacheManager()
        {
            try
            {
                return CacheFactory.GetCacheManager(_ConnectionStringCacheManagerName);
            }
            catch (ConfigurationErrorsException)
            {
                // CacheManagerData takes the expiration poll frequency in seconds (1800), the item
                // count allowed before scavenging (2000) and the count removed per scavenge (200),
                // plus a backing store name that must match the CacheStorageData below.
                CacheManagerSettings settings = new CacheManagerSettings();
                settings.CacheManagers.Add(new CacheManagerData(_ConnectionStringCacheManagerName, 1800, 2000, 200, "Null Storage"));
                // NullBackingStore persists nothing, so cached values live only in process memory.
                settings.BackingStores.Add(new CacheStorageData("Null Storage", typeof(NullBackingStore)));

                DictionaryConfigurationSource configurationSource = new DictionaryConfigurationSource();
                // "cachingConfiguration" is the section name the caching block reads, so the
                // factory finds these settings as if they came from a config file.
                configurationSource.Add("cachingConfiguration", settings);

                CacheManagerFactory factory = new CacheManagerFactory(configurationSource);
                return factory.Create(_ConnectionStringCacheManagerName);
            }
        }

        /// <summary>
        /// 获取指定雇员的连接字符串。
        /// </summary>
        /// <remarks>默认为运行环境配置文件中，已设置的终结点名称。</remarks>
        /// <param name="employerID">雇员ID。</param>
        public static string GetConnectionString(int employerID)
        {
            // Same default-endpoint rule as CreateDatabase(int): a blank name means the client's
            // default endpoint.
            if (string.IsNullOrWhiteSpace(DefaultConnectionEndpointConfigurationName))
            {
                using (var client = new ConnectionClient())
                {
                    return GetConnectionString(employerID, client);
                }
            }
            else
            {
                return GetConnectionString(employerID, DefaultConnectionEndpointConfigurationName);
            }
        }

        /// <summary>
        /// 获取指定雇员的连接字符串。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="connectionEndpointConfigurationName">服务终结点名称。</param>
        public static string GetConnectionString(int employerID, string connectionEndpointConfigurationName)
        {
            using (var client = new ConnectionClient(connectionEndpointConfigurationName))
            {
                return GetConnectionString(employerID, client);
            }
        }

        /// <summary>
        /// 获取指定雇员的连接字符串。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="client">连接客户端。</param>
        public static string GetConnectionString(int employerID, ConnectionClient client)
        {
            // A null client is rejected before GetCacheKey dereferences its Endpoint.
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            // Endpoint address A and employerID 42 give "A_42"; the same ID asked through another
            // endpoint gets its own entry.
            string cacheKey = GetCacheKey(employerID, client);

            if (!_ConnectionStringCacheManager.Contains(cacheKey))
            {
                // Only a cache miss reaches the service; later calls with the same key read the
                // stored string.
                string connectionString = client.GetConnectionString(employerID);

                _ConnectionStringCacheManager.Add(cacheKey, connectionString);
            }

            return (string)_ConnectionStringCacheManager.GetData(cacheKey);
        }

        /// <summary>
        /// 获取所有连接字符串信息。
        /// </summary>
        /// <remarks>默认为运行环境配置文件中，已设置的终结点名称。</remarks>
        public static string[] GetConnectionStrings()
        {
            if (string.IsNullOrWhiteSpace(DefaultConnectionEndpointConfigurationName))
            {
                using (var client = new ConnectionClient())
                {
                    return GetConnectionStrings(client);
                }
            }
            else
            {
                return GetConnectionStrings(DefaultConnectionEndpointConfigurationName);
            }
        }

        /// <summary>
        /// 获取所有连接字符串信息。
        /// </summary>
        /// <param name="connectionEndpointConfigurationName">服务终结点名称。</param>
        public static string[] GetConnectionStrings(string connectionEndpointConfigurationName)
        {
            using (var client = new ConnectionClient(connectionEndpointConfigurationName))
            {
                return GetConnectionStrings(client);
            }
        }

        /// <summary>
        /// 获取所有连接字符串信息。
        /// </summary>
        /// <param name="client">连接客户端。</param>
        public static string[] GetConnectionStrings(ConnectionClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            // This entry is keyed apart from GetDatabase's entry on the same endpoint, so the two
            // are cached independently even though both come from the service's
            // GetConnectionStrings.
            string cacheKey = GetCacheKey("GetConnectionStrings", client);

            if (!_ConnectionStringCacheManager.Contains(cacheKey))
            {
                string[] connectionStrings = client.GetConnectionStrings();

                _ConnectionStringCacheManager.Add(cacheKey, connectionStrings);
            }

            return (string[])_ConnectionStringCacheManager.GetData(cacheKey);
        }

        #endregion

        #region Common

        /// <summary>
        /// Joins the address text and the ID with an underscore; EndpointAddress.ToString gives the
        /// address URI as text.
        /// </summary>
        private static string GetCacheKey(int employerID, ConnectionClient client)
        {
            return string.Format("{0}_{1}", client.Endpoint.Address.ToString(), employerID.ToString());
        }

        private static string GetCacheKey(string keyPrefix, ConnectionClient client)
        {
            return string.Format("{0}_{1}", client.Endpoint.Address.ToString(), keyPrefix);
        }

        #endregion
    }
}
