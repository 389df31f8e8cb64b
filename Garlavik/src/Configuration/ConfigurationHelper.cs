/*
 * Looks up a named connection string in the application configuration. It throws ArgumentException
 * for a null or empty name and ConfigurationErrorsException when no entry has that name.
 */
using System;
using System.Configuration;

namespace Garlavik.Configuration
{
    public static class ConfigurationHelper
    {

        public static string GetConnectionStringValue(string connectionStringKeyName)
        {
            if (string.IsNullOrEmpty(connectionStringKeyName))
            {
                throw new ArgumentException("连接字符串键不能为空","connectionStringKeyName");
            }
            ConnectionStringSettings result = ConfigurationManager.ConnectionStrings[connectionStringKeyName];
            if (result == null)
            {
                throw new ConfigurationErrorsException("找不到连接字符串：" + connectionStringKeyName);
            }
            return result.ConnectionString;
        }
    }
}
