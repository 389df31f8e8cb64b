/*
 * Describes the facets of a search result. Each SearchResultFacet is a named list of
 * SearchResultFacetItem name/value pairs, built either empty or from an existing sequence.
 */
using System.Collections.Generic;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// 简历库分面查询结果中的每一个分面
    /// </summary>
    public sealed class SearchResultFacet
    {
        public SearchResultFacet(string name)
        {
            Name = name;
            Collection = new List<SearchResultFacetItem>();
        }

        public SearchResultFacet(string name, IEnumerable<SearchResultFacetItem> collection)
        {
            Name = name;
            // Copies the sequence into a new list, so later changes to the source do not show
            // here; a null collection makes the List constructor throw.
            Collection = new List<SearchResultFacetItem>(collection);
        }

        /// <summary>
        /// 分面查询请求中的分面名称
        /// </summary>
        /// <value></value>
        public string Name { get; private set; }


        /// <summary>
        /// 某一个分面的查询条件
        /// </summary>
        /// <value></value>
        public ICollection<SearchResultFacetItem> Collection { get; private set; }
    }
    /// <summary>
    /// 简历库分面查询结果中的某一个分面的某一个条件
    /// </summary>
    public sealed class SearchResultFacetItem
    {
        /// <summary>
        /// 查询条件名称
        /// </summary>
        /// <value></value>
        public string Name { get; set; }

        /// <summary>
        /// 查询条件值
        /// </summary>
        /// <value></value>
        public string Value { get; set; }

    }
}
