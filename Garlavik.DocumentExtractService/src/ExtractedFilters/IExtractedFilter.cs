/*
 * Declares a single operation that takes an extracted result and returns nothing.
 */
namespace Garlavik.DocumentExtractService.ExtractedFilters
{
    interface IExtractedFilter
    {
        void Filter(Contract.ExtractedResult result);
    }
}
