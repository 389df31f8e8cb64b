/*
 * Decides which configured database the category data access uses and returns an Enterprise
 * Library Database for it; the name is resolved once and cached in a static field.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Configuration;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 数据库访问帮助类
    /// </summary>
    internal static class DatabaseHelper
    {
        /// <summary>
        /// 获得数据库
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804")]
        internal static Database GetDatabase()
        {
            if (_DbName == null)
            {
                lock (_LockMe)
                {
                    if (_DbName == null)
                    {
                        // An empty or missing setting falls back to the name the SQLite methods
                        // use. A name without a connection string throws, leaving _DbName null so
                        // the next call retries.
                        var name = ConfigurationManager.AppSettings["categoryDbName"];
                        if (string.IsNullOrEmpty(name))
                        {
                            name = "GarlavikCategory";
                        }

                        if (ConfigurationManager.ConnectionStrings[name] == null)
                        {
                            throw new ConfigurationErrorsException("无法找到连接字符串：" + name);
                        }

                        _DbName = name;
                    }
                }
            }

            // Only the name is cached; each call creates a new Database from it.
            return DatabaseFactory.CreateDatabase(_DbName);
        }

        internal static string _DbName = null;
        internal static readonly object _LockMe = new object();
    }
}
