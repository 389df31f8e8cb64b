using System.Configuration;

namespace Garlavik.DocumentExtractService.Configuration
{
    /// <summary>
    /// One group of extensions (the values of documentExtensions, such as ".pdf") and the extractors
    /// tried for them in order (the values of extractors: class names in the Extractor namespace).
    /// </summary>
    internal class DocumentExtractorElement : ConfigurationElement
    {
        [ConfigurationProperty("extractors")]
        internal NameValueConfigurationCollection Extractors
        {
            get { return (NameValueConfigurationCollection)this["extractors"]; }
        }

        [ConfigurationProperty("documentExtensions")]
        internal NameValueConfigurationCollection DocumentExtensions
        {
            get { return (NameValueConfigurationCollection)this["documentExtensions"]; }
        }
    }
}
