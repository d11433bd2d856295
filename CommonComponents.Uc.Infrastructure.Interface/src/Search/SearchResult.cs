using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Search
{
    /// <summary>
    /// Поисковые данные
    /// </summary>
    public class SearchResult
    {
        private SearchSource searchSource;
        private string key;
        private string description;
        private object foundObject;

        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="searchSource">Источник поисковых данных</param>
        /// <param name="key">Ключ</param>
        /// <param name="description">Описание найденой сущности</param>
        /// <param name="foundObject">Найденная сущность</param>
        public SearchResult(SearchSource searchSource, string key, string description, object foundObject)
        {
            if (string.IsNullOrEmpty(key)) { throw new ArgumentNullException("key"); }
            if (string.IsNullOrEmpty(description)) { throw new ArgumentNullException("description"); }
            // Key and description must be non-empty and the source non-null; foundObject may be
            // null.
            if (searchSource == null) { throw new ArgumentNullException("searchSource"); }

            this.key = key;
            this.searchSource = searchSource;
            this.description = description;
            this.foundObject = foundObject;
        }
        /// <summary>
        /// Источник поисковых данных
        /// </summary>
        public SearchSource Source
        {
            get { return this.searchSource; }
        }
        /// <summary>
        /// Ключ
        /// </summary>
        public string Key
        {
            get { return this.key; }
        }
        /// <summary>
        /// Описание найденой сущности
        /// </summary>
        public string Description
        {
            get { return this.description; }
        }
        /// <summary>
        /// Найденная сущность
        /// </summary>
        public object FoundObject
        {
            get { return this.foundObject; }
        }
        
    }
}
