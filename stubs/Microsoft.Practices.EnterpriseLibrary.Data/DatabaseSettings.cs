// Stand-in for Enterprise Library Data's <dataConfiguration> section (not served by any registry): only the
// name of the default database.
using System.Configuration;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration
{
    public class DatabaseSettings : IConfigurationSectionHandler
    {
        public const string SectionName = "dataConfiguration";

        public string DefaultDatabase { get; private set; }

        public object Create(object parent, object configContext, XmlNode section)
        {
            var attribute = section.Attributes["defaultDatabase"];
            return new DatabaseSettings { DefaultDatabase = attribute == null ? null : attribute.Value };
        }
    }
}
