using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Search;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{

    /// <summary>
    /// Interface for search service
    /// </summary>
    public interface ISearchService : ISearchProvider
    {

        /// <summary>
        /// Find all values filtered by search options, and expression
        /// </summary>
        /// <param name="options"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        IEnumerable<SearchResult> SearchAll(SearchOptions options, string expression);

        /// <summary>
        /// Register seach provider 
        /// </summary>
        /// <param name="provider"></param>
        void Register(ISearchProvider provider);

        /// <summary>
        /// Unregister seach provider 
        /// </summary>
        /// <param name="provider"></param>
        void UnRegister(ISearchProvider provider);

        /// <summary>
        /// Check if seach provider is register
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        bool Contains(ISearchProvider provider);
    }
}
