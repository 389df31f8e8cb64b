// Stand-in for Enterprise Library Common's ConfigurationElementTypeAttribute (not served by any registry).
// It names the configuration data type that describes a custom listener or call handler; the Logging and
// Policy Injection stand-ins build those from their type and attributes, so nothing reads it.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
        }
    }
}
