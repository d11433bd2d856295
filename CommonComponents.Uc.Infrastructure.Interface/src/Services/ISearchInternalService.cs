using System;
using System.Collections.Generic;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Search;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service for provide internel search functions
    /// </summary>
    [LocalOnly]
    public interface ISearchInternalService : ISearchProvider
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
        /// <param name="internalSubsystemId"></param>
        /// <param name="provider"></param>
        void Register(Guid internalSubsystemId, ISearchProvider provider);

        /// <summary>
        /// Unregister seach provider 
        /// </summary>
        /// <param name="internalSubsystemId"></param>
        /// <param name="provider"></param>
        void UnRegister(Guid internalSubsystemId, ISearchProvider provider);

        /// <summary>
        /// Check if seach provider is register
        /// </summary>
        /// <param name="internalSubsystemId"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        bool Contains(Guid internalSubsystemId, ISearchProvider provider);

    }
}
