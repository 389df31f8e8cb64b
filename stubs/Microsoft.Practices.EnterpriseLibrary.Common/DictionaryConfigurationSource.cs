// Stand-in for Enterprise Library Common's IConfigurationSource and DictionaryConfigurationSource (not served by
// any registry): configuration sections held in memory by name, as 008's DatabaseHelper builds its cache settings.
using System.Collections.Generic;
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public interface IConfigurationSource
    {
        ConfigurationSection GetSection(string sectionName);
    }

    public class DictionaryConfigurationSource : IConfigurationSource
    {
        private readonly Dictionary<string, ConfigurationSection> m_Sections = new Dictionary<string, ConfigurationSection>();

        public void Add(string name, ConfigurationSection section)
        {
            m_Sections[name] = section;
        }

        /// <summary>The section under the name, or null.</summary>
        public ConfigurationSection GetSection(string sectionName)
        {
            ConfigurationSection section;
            return m_Sections.TryGetValue(sectionName, out section) ? section : null;
        }
    }
}
