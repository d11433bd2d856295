using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Search;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Library.Search;
using Extension = CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Внутренний сервис поиска.
    /// </summary>
    internal class SearchInternalService : ISearchInternalService, ISearchProvider
    {
        #region Fields

        /// <summary>
        /// Each registered provider is held through a container; TryGet fails once the provider is
        /// no longer alive, and such containers are removed lazily by the search and Sources
        /// members.
        /// </summary>
        private List<Extension.IProviderContainer<ISearchProvider>> providers;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public SearchInternalService()
        {
            providers = new List<Extension.IProviderContainer<ISearchProvider>>();
        }

        #endregion Constructors

        #region ISearchInternalService Members

        /// <summary>
        /// Осуществляет полный поиск с учетом настроек <paramref name="options"/>.
        /// </summary>
        /// <param name="options">Настройки поиска.</param>
        /// <param name="expression">Критерии поиска.</param>
        /// <returns>Результаты поиска.</returns>
        public IEnumerable<SearchResult> SearchAll(SearchOptions options, string expression)
        {
            // Dead containers are collected here and removed only after the loop, because removing
            // from providers while enumerating it would make the enumerator throw.
            List<Extension.IProviderContainer<ISearchProvider>> list = new List<Extension.IProviderContainer<ISearchProvider>>();
            foreach(Extension.IProviderContainer<ISearchProvider> container in providers)
            {
                ISearchProvider provider;
                if (container.TryGet(out provider))
                {
                    // This is an iterator, so nothing runs until the caller enumerates, and the
                    // dead-container cleanup below runs only if enumeration reaches the end; a
                    // caller that stops early leaves dead containers in place.
                    foreach(SearchResult result in provider.SearchAllIn(provider.Sources, options, expression))
                        yield return result;
                }
                else
                {
                    list.Add(container);
                }
            }

            // If a provider throws while results are being enumerated, this removal is skipped for
            // that call.
            foreach (Extension.IProviderContainer<ISearchProvider> container in list)
                providers.Remove(container);
        }

        /// <summary>
        /// Регистриует провайдера <paramref name="provider"/> в сервисе.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы с которой был инициирован вызов метода.</param>
        /// <param name="provider">Провайдер поиска.</param>
        public void Register(Guid internalSubsystemId, ISearchProvider provider)
        {
            // Duplicates are not checked: registering the same provider twice adds a second
            // container, and SearchAll then returns its results twice.
            providers.Add(new SearchProviderContainer<ISearchProvider>(internalSubsystemId, provider));
        }

        /// <summary>
        /// Відрегистриует провайдера <paramref name="provider"/> з сервісу.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы с которой был инициирован вызов метода.</param>
        /// <param name="provider">Провайдер поиска.</param>
        public void UnRegister(Guid internalSubsystemId, ISearchProvider provider)
        {
            // This also removes every container already marked WaiteRemove, not only the one for
            // provider; the subsystem id is not used for matching.
            providers.RemoveAll(item => item.WaiteRemove || ReferenceEquals(item.Provider, provider));
        }

        /// <summary>
        /// Перевіряє чи містийться провайдер <paramref name="provider"/> з сервісі.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы с которой был инициирован вызов метода.</param>
        /// <param name="provider">Провайдер поиска.</param>
        /// <returns>true, якщо провайдер <paramref name="provider"/> міститься в сервісі.</returns>
        public bool Contains(Guid internalSubsystemId, ISearchProvider provider)
        {
            // A container marked WaiteRemove does not count, even when it still references
            // provider.
            return providers.Exists(item => !item.WaiteRemove && ReferenceEquals(item.Provider, provider));
        }

        #endregion

        #region ISearchProvider Members

        /// <summary>
        /// Возвращает источники всех зарегистрированных провайдеров.
        /// </summary>
        public List<SearchSource> Sources
        {
            get 
            {
                // If two providers share a source, it appears twice in the result, since AddRange
                // does not remove duplicates.
                List<SearchSource> result = new List<SearchSource>();
                List<Extension.IProviderContainer<ISearchProvider>> list = new List<Extension.IProviderContainer<ISearchProvider>>();
                
                ISearchProvider provider;
                // A getter that changes state: each read drops providers that are no longer alive.
                foreach (Extension.IProviderContainer<ISearchProvider> container in this.providers)
                    if (container.TryGet(out provider)) {
                        result.AddRange(provider.Sources);
                    }
                    else {
                        list.Add(container);
                    }

                foreach (Extension.IProviderContainer<ISearchProvider> container in list)
                    providers.Remove(container);

                return result;
            }
        }

        /// <summary>
        /// Осуществляет поиск по провайдерам, ассоциированным с <paramref name="sources"/>,  
        /// с учетом настроек <paramref name="options"/>при переходе по ссылкам.
        /// </summary>
        /// <param name="sources">Источники.</param>
        /// <param name="options">Настройки поиска.</param>
        /// <param name="expression">Критерии поиска.</param>
        /// <returns>Результаты поиска.</returns>
        public IEnumerable<SearchResult> SearchAllIn(
            List<SearchSource> sources, SearchOptions options, string expression)
        {
            List<Extension.IProviderContainer<ISearchProvider>> list = new List<Extension.IProviderContainer<ISearchProvider>>();
            foreach (Extension.IProviderContainer<ISearchProvider> container in providers)
            {
                ISearchProvider provider;
                if (container.TryGet(out provider))
                {
                    // Every live provider receives the same sources list and decides for itself
                    // which entries it handles.
                    foreach (SearchResult result in provider.SearchAllIn(sources, options, expression))
                        yield return result;
                }
                else
                {
                    list.Add(container);
                }
            }

            foreach (Extension.IProviderContainer<ISearchProvider> container in list)
                providers.Remove(container);
        }

        /// <summary>
        /// Осуществляет поиск в источнике <paramref name="source"/> с учетом настроек <paramref name="options"/>
        /// при переходе по ссылкам. Возвращает первый найденный элемент.
        /// </summary>
        /// <param name="source">Источник поиска.</param>
        /// <param name="options">Настройки поиска.</param>
        /// <param name="expression">Критерии поиска.</param>
        /// <param name="result">Результат поиска.</param>
        /// <returns>true если поиск был успешным.</returns>
        public bool SearchFirst(SearchSource source, SearchOptions options, string expression, out SearchResult result)
        {
            result = null;
            List<Extension.IProviderContainer<ISearchProvider>> list = new List<Extension.IProviderContainer<ISearchProvider>>();
            ISearchProvider target = null;
            // Only the first live provider whose Sources contain source is used, so registration
            // order decides which one answers when sources overlap.
            foreach (Extension.IProviderContainer<ISearchProvider> container in providers)
            {
                ISearchProvider provider;
                if (container.TryGet(out provider))
                {
                    // Contains relies on SearchSource equality, which is reference equality unless
                    // that type overrides Equals.
                    if (provider.Sources.Contains(source))
                    {
                        target = provider;
                        // Because the loop breaks here, dead containers after the match are not
                        // collected on this call.
                        break;
                    }
                }
                else
                {
                    list.Add(container);
                }
            }

            // If no live provider owns source, result stays null and false is returned.
            bool retval = target != null ? target.SearchFirst(source, options, expression, out result) : false;

            foreach (Extension.IProviderContainer<ISearchProvider> container in list)
                providers.Remove(container);

            return retval;
        }

        /// <summary>
        /// Осуществляет поиск по нескольким источникам <paramref name="sources"/> с учетом настроек <paramref name="options"/>
        /// при переходе по ссылкам. Возвращает следующий найденный элемент.
        /// </summary>
        /// <param name="previous">Предыдущий найденный элемнт.</param>
        /// <param name="options">Настройки поиска.</param>
        /// <param name="expression">Критерии поиска.</param>
        /// <param name="result">Результат поиска.</param>
        /// <returns>true если поиск был успешным.</returns>
        public bool SearchNext(SearchResult previous, SearchOptions options, string expression, out SearchResult result)
        {
            result = null;
            List<Extension.IProviderContainer<ISearchProvider>> list = new List<Extension.IProviderContainer<ISearchProvider>>();
            ISearchProvider target = null;
            foreach (Extension.IProviderContainer<ISearchProvider> container in providers)
            {
                ISearchProvider provider;
                if (container.TryGet(out provider))
                {
                    // previous must not be null; its Source decides which provider continues the
                    // search.
                    if (provider.Sources.Contains(previous.Source))
                    {
                        target = provider;
                        break;
                    }
                }
                else
                {
                    list.Add(container);
                }
            }

            // The search continues in the provider that owns the previous result's source, using
            // the same first-match rule as SearchFirst.
            bool retval = target != null ? target.SearchNext(previous, options, expression, out result) : false;

            foreach (Extension.IProviderContainer<ISearchProvider> container in list)
                providers.Remove(container);

            return retval;
        }

        /// <summary>
        /// Устанавливает фокус на указанный элемент <paramref name="searchResult"/>.
        /// </summary>
        /// <param name="searchResult">Результат поиска, элемент на котором необходимо установить фокус.</param>
        /// <returns><b>true</b> если фокус установлен успешно.</returns>
        public bool SetFocus(SearchResult searchResult)
        {
            List<Extension.IProviderContainer<ISearchProvider>> list = new List<Extension.IProviderContainer<ISearchProvider>>();
            ISearchProvider target = null;
            foreach (Extension.IProviderContainer<ISearchProvider> container in providers)
            {
                ISearchProvider provider;
                if (container.TryGet(out provider))
                {
                    // searchResult must not be null; focus is passed only to the first live
                    // provider that lists its Source.
                    if (provider.Sources.Contains(searchResult.Source))
                    {
                        target = provider;
                        break;
                    }
                }
                else
                {
                    list.Add(container);
                }
            }

            // If no provider owns the source, false is returned and focus is left unchanged.
            bool retval = target != null ? target.SetFocus(searchResult) : false;

            foreach (Extension.IProviderContainer<ISearchProvider> container in list)
                providers.Remove(container);

            return retval;
        }

        #endregion
    }
}
