/*
 * Carries one page of search output for document type T. It holds the hit count, the start offset
 * and the query time, together with the query parameters, the documents, the facets, the
 * highlights and the competitor companies.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Garlavik.Portal.Model
{
    public sealed class SearchResult<T>
    {
        /// <summary>
        /// All five collections are created here and have private setters, so callers fill them in
        /// place and never see them null.
        /// </summary>
        public SearchResult()
        {
            Parameters = new NameValueCollection();
            Documents = new List<T>();
            Facets = new Dictionary<string, SearchResultFacet>();
            // Dictionary keys are unique: Add with a key already present throws, while assigning
            // through the indexer replaces the entry.
            HighLightings = new Dictionary<string, SearchResultHighLighting>();
            CompetionCompnays = new List<SearchResultCompetitionCompany>();
        }
        /// <summary>
        /// 查询所用时间
        /// </summary>
        /// <value></value>
        public int QueryTime { get; set; }

        /// <summary>
        /// 查询参数
        /// </summary>
        /// <value></value>
        public NameValueCollection Parameters { get; private set; }

        /// <summary>
        /// 查询结果数
        /// </summary>
        /// <value></value>
        public int TotalRecord { get; set; }
        /// <summary>
        /// 本次查询结果开始序号
        /// </summary>
        /// <value></value>
        public int StartIndex { get; set; }
        /// <summary>
        /// 查询结果
        /// </summary>
        /// <value></value>
        public ICollection<T> Documents { get; private set; }
        /// <summary>
        /// 分面查询条件
        /// </summary>
        /// <value></value>
        public IDictionary<string, SearchResultFacet> Facets { get; private set; }

        /// <summary>
        /// 标亮字符串
        /// </summary>
        /// <value></value>
        public IDictionary<string, SearchResultHighLighting> HighLightings { get; private set; }

        /// <summary>
        /// 竞争对手公司
        /// </summary>
        /// <value></value>
        public ICollection<SearchResultCompetitionCompany> CompetionCompnays { get; private set; }
    }
}
