/*
 * Carries, for IThesContext consumers, the name of a configuration entry and a flag for ignoring
 * the cache; both stay writable after construction.
 */
namespace GARVANEX.ThesAccess
{
    public class ThesContext : CommonComponents.ThesAccess.IThesContext
    {
        /// <summary>
        /// Defaults ignoreCache to false, so a context built from a name alone starts with
        /// IgnoreCache false.
        /// </summary>
        public ThesContext(string namedConfig) : this(namedConfig,false) {}

        public ThesContext(string namedConfig, bool ignoreCache)
        {
            this._namedConfig = namedConfig;
            this._ignoreCache = ignoreCache;
        }

        #region IThesContext Members

        private string _namedConfig;

        public string NamedConfig
        {
            get
            {
                return _namedConfig;
            }
            set
            {
                _namedConfig = value;
            }
        }

        private bool _ignoreCache;

        public bool IgnoreCache
        {
            get
            {
                return _ignoreCache;
            }
            set
            {
                _ignoreCache = value;
            }
        }

        #endregion
    }
}
