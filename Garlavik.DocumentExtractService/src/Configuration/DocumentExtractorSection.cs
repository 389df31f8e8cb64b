using System.Configuration;

namespace Garlavik.DocumentExtractService.Configuration
{
    /// <summary>
    /// The documentExtractor section: the extractors for each group of extensions, the sizes that
    /// pictures are compressed to, and the filters run on every result.
    /// </summary>
    public class DocumentExtractorSection : ConfigurationSection
    {
        public const string SectionName = "documentExtractor";

        /// <summary>
        /// The section of the application's configuration file.
        /// </summary>
        internal static DocumentExtractorSection Current
        {
            get { return (DocumentExtractorSection)ConfigurationManager.GetSection(SectionName); }
        }

        [ConfigurationProperty("documentExtractors")]
        internal ConfigurationElementList<DocumentExtractorElement> DocumentExtractors
        {
            get { return (ConfigurationElementList<DocumentExtractorElement>)this["documentExtractors"]; }
        }

        [ConfigurationProperty("imageCompressors")]
        internal ConfigurationElementList<ImageSizeElement> ImageCompressors
        {
            get { return (ConfigurationElementList<ImageSizeElement>)this["imageCompressors"]; }
        }

        [ConfigurationProperty("extractedFilters")]
        internal ConfigurationElementList<ExtractedFilterElement> ExtractedFilters
        {
            get { return (ConfigurationElementList<ExtractedFilterElement>)this["extractedFilters"]; }
        }
    }

    /// <summary>
    /// A list of elements written as &lt;add .../&gt;, kept in the order of the file.
    /// </summary>
    internal class ConfigurationElementList<T> : ConfigurationElementCollection where T : ConfigurationElement, new()
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return element;
        }
    }
}
