using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Search
{
    /// <summary>
    /// Источник поисковой информации
    /// </summary>
    public class SearchSource
    {
        private string key;
        private string ufName;
        private string description;
        private string subsystemName;

        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="subsystemName">Имя подсистемы</param>
        /// <param name="key">Ключ</param>
        /// <param name="ufName">Наименование источника на РС</param>
        /// <param name="description">Описание источника поисковой информации</param>
        public SearchSource(string subsystemName, string key, string ufName, string description)
        {
            // The subsystem name may be empty, unlike the other three arguments, which must be
            // non-empty.
            if (subsystemName == null) { throw new ArgumentNullException("subsystemName"); }
            if (string.IsNullOrEmpty(key)) { throw new ArgumentNullException("key"); }
            if (string.IsNullOrEmpty(ufName)) { throw new ArgumentNullException("ufName"); }
            if (string.IsNullOrEmpty(description)) { throw new ArgumentNullException("description"); }
            this.subsystemName = subsystemName;
            this.key = key;
            this.ufName = ufName;
            this.description = description;
        }
        /// <summary>
        /// Имя подсистемы
        /// </summary>
        public string SubsystemName
        {
            get { return this.subsystemName; }
        }
        /// <summary>
        /// Ключ
        /// </summary>
        public string Key
        {
            get { return this.key; }
        }
        /// <summary>
        /// Наименование источника на РС
        /// </summary>
        public string UfName
        {
            get { return this.ufName; }
        }
        /// <summary>
        /// Описание источника поисковой информации
        /// </summary>
        public string Descritpion
        {
            get { return this.description; }
        }

        /// <summary>
        /// Определяет равенство
        /// </summary>
        /// <param name="obj">Другой объект</param>
        /// <returns>Результат сравнения</returns>
        public override bool Equals(object obj)
        {
            SearchSource other = obj as SearchSource;
            // A non-SearchSource or null argument is unequal; a derived type is compared on the
            // same four fields.
            if (object.ReferenceEquals(null, other)) return false;

            return
                object.Equals(other.key, this.key) &&
                object.Equals(other.ufName, this.ufName) &&
                object.Equals(other.description, this.description) &&
                object.Equals(other.subsystemName, this.subsystemName);
        }
        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Hashes only the key, which is consistent with Equals because equal sources always
            // share a key; the constructor guarantees key is non-null.
            return key.GetHashCode();
        }
    }
}
