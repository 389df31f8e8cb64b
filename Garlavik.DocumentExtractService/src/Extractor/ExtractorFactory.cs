/*
 * Builds, once when the type is first used, a case-insensitive map from document extension to
 * parameterless extractor factories read from configuration. It then hands out new extractor
 * instances for each lookup. All extensions listed in one configuration entry share that entry's
 * factory list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using Garlavik.DocumentExtractService.Configuration;

namespace Garlavik.DocumentExtractService.Extractor
{
    public static class ExtractorFactory
    {

        private static Dictionary<String, List<Func<DocumentExtractor>>> _DocumentExtractorFactoryDictionary;

        static ExtractorFactory()
        {
            // Ordinal ignore-case comparison lets ".PDF" and ".pdf" reach the same entry.
            _DocumentExtractorFactoryDictionary = new Dictionary<String, List<Func<DocumentExtractor>>>(StringComparer.OrdinalIgnoreCase);
            foreach (DocumentExtractorElement xDocumentExtractor in DocumentExtractorSection.Current.DocumentExtractors)
            {
                List<Func<DocumentExtractor>> Extractors = new List<Func<DocumentExtractor>>();
                foreach (NameValueConfigurationElement xElement in xDocumentExtractor.Extractors)
                {
                    if (String.IsNullOrWhiteSpace(xElement.Value))
                        continue;
                    // Names that resolve to no type come back null and are dropped.
                    Func<DocumentExtractor> Extractor = GetExtractorFactory(xElement.Value);
                    if (Extractor != null)
                        Extractors.Add(Extractor);
                }
                foreach (NameValueConfigurationElement xElement in xDocumentExtractor.DocumentExtensions)
                {
                    if (String.IsNullOrWhiteSpace(xElement.Value))
                        continue;
                    // Add throws on an extension repeated across entries, and that failure inside
                    // the static constructor leaves the type unusable.
                    _DocumentExtractorFactoryDictionary.Add(xElement.Value, Extractors);
                }
            }
        }

        internal static ICollection<DocumentExtractor> GetExtractors(String Extension)
        {
            // Unknown extensions return null rather than an empty collection.
            if (_DocumentExtractorFactoryDictionary.ContainsKey(Extension))
                return _DocumentExtractorFactoryDictionary[Extension].Select(f => f()).ToList();
            return null;
        }

        private static Func<DocumentExtractor> GetExtractorFactory(String extractorName)
        {
            // Configuration gives only the class name, which is prefixed with this namespace.
            Type extractorType = Type.GetType("Garlavik.DocumentExtractService.Extractor." + extractorName);
            if (extractorType != null)
                return Expression.Lambda<Func<DocumentExtractor>>(Expression.Convert(Expression.New(extractorType), typeof(DocumentExtractor))).Compile();
            return null;
        }

    }
}
