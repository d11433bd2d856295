/*
 * Gives one subsystem its view of a shared internal search service. Registering, removing and
 * checking search providers send along the subsystem's private id, so each provider is recorded
 * under that id. SearchAll and every ISearchProvider member are passed to the internal service
 * unchanged. Because the class implements ISearchProvider itself, the object can be used wherever
 * a provider is expected.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Search;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Instrumentation;
using CommonComponents.ExceptionHandling;

namespace CommonComponents.Uc.Infrastructure.Library.Services {
    public class SearchService : ISearchService, ISearchProvider {
        private Guid subsystemPrivateId;
        private ISearchInternalService sis;

        /// <summary>
        /// The constructor is internal, so only this assembly pairs an id with the internal
        /// service.
        /// </summary>
        internal SearchService(Guid subsystemPrivateId, ISearchInternalService sis) {
            this.subsystemPrivateId = subsystemPrivateId;
            this.sis = sis;
        }

        #region ISearchService Members

        public IEnumerable<SearchResult> SearchAll(SearchOptions options, string expression) {
            // No subsystem id goes with this call, so the internal service gets nothing here that
            // tells it which subsystem asked.
            return (sis.SearchAll(options, expression));
        }

        public void Register(ISearchProvider provider) {
            // Every provider registered through this object goes under the same
            // subsystemPrivateId.
            sis.Register(subsystemPrivateId, provider);
        }

        public void UnRegister(ISearchProvider provider) {
            sis.UnRegister(subsystemPrivateId, provider);
        }

        public bool Contains(ISearchProvider provider)
        {
            return (sis.Contains(subsystemPrivateId, provider));
        }
        #endregion

        #region ISearchProvider Members

        public List<SearchSource> Sources
        {
            // This cast and the ones below run on every call; each throws InvalidCastException if
            // the internal service object does not also implement ISearchProvider.
            get { return ((ISearchProvider)sis).Sources; }
        }

        public IEnumerable<SearchResult> SearchAllIn(List<SearchSource> sources, SearchOptions options, string expression)
        {
            return ((ISearchProvider)sis).SearchAllIn(sources, options, expression);
        }

        public bool SearchFirst(SearchSource source, SearchOptions options, string expression, out SearchResult result)
        {
            return ((ISearchProvider)sis).SearchFirst(source, options, expression, out result);
        }

        public bool SearchNext(SearchResult previous, SearchOptions options, string expression, out SearchResult result)
        {
            return ((ISearchProvider)sis).SearchNext(previous, options, expression, out result);
        }

        public bool SetFocus(SearchResult searchResult)
        {
            return ((ISearchProvider)sis).SetFocus(searchResult);
        }

        #endregion
    }
}
