using System;
using System.Collections.Generic;
using Garlavik.DocumentExtractService.Configuration;

namespace Garlavik.DocumentExtractService.ExtractedFilters
{
    /// <summary>
    /// Runs the filters named in the extractedFilters list of the configuration, in its order, on
    /// each result. A name is a class of this namespace; a name that resolves to no type is skipped.
    /// </summary>
    static class ExtractedFilterFactory
    {
        private static readonly List<IExtractedFilter> _Filters = new List<IExtractedFilter>();

        static ExtractedFilterFactory()
        {
            foreach (ExtractedFilterElement xElement in DocumentExtractorSection.Current.ExtractedFilters)
            {
                Type filterType = Type.GetType("Garlavik.DocumentExtractService.ExtractedFilters." + xElement.Name);
                if (filterType != null)
                    _Filters.Add((IExtractedFilter)Activator.CreateInstance(filterType, true));
            }
        }

        internal static void Filter(Contract.ExtractedResult result)
        {
            foreach (var filter in _Filters)
                filter.Filter(result);
        }
    }
}
