using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Search;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
    /// <summary>
    /// Provider for IInformationSearch
    /// </summary>
    public interface ISearchProvider
    {
        /// <summary>
        /// Get avaliable SearchSource
        /// </summary>
        List<SearchSource> Sources { get; }

        /// <summary>
        /// Find all values filtered by source lisk,search options, and expression
        /// </summary>
        /// <param name="sources"></param>
        /// <param name="options"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        IEnumerable<SearchResult> SearchAllIn(List<SearchSource> sources, SearchOptions options, string expression);

        /// <summary>
        /// Find the first result for input source filtered by search options, and expression
        /// </summary>
        /// <param name="source"></param>
        /// <param name="options"></param>
        /// <param name="expression"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        bool SearchFirst(SearchSource source, SearchOptions options, string expression, out SearchResult result);

        /// <summary>
        /// Find the next search result after input result
        /// </summary>
        /// <param name="previous"></param>
        /// <param name="options"></param>
        /// <param name="expression"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        bool SearchNext(SearchResult previous, SearchOptions options, string expression, out SearchResult result);

        /// <summary>
        /// Set focus to search result
        /// </summary>
        /// <param name="searchResult"></param>
        /// <returns></returns>
        bool SetFocus(SearchResult searchResult);
    }
}
