using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Specifies base implementation a <see cref="IConfigurationSourceService"/> 
    /// that supply a services with configuration data loaded from native <see cref="System.Configuration.Configuration"/>.
    /// </summary>
    public abstract class HostConfigurationSourceServiceBase : IConfigurationSourceService
    {
        /// <summary>
        /// Built once in the constructor and read by every section lookup, so it reflects the
        /// configuration as it was when this instance was created.
        /// </summary>
        private ConfigurationCache configurationCache;
        /// <summary>
        /// Creates a new <see cref="HostConfigurationSourceServiceBase"/> instance.
        /// </summary>
        public HostConfigurationSourceServiceBase()
        {
            // This is a virtual call from the base constructor, so the derived GetConfiguration
            // runs before any derived constructor body or field initializer has run.
            LoadConfiguration();
        }
        /// <summary>
        /// When overridden in derived class provide a native <see cref="System.Configuration.Configuration"/>.
        /// </summary>
        /// <returns>An instance of type <see cref="System.Configuration.Configuration"/>, may be a null.</returns>
        public abstract System.Configuration.Configuration GetConfiguration();

        private void LoadConfiguration()
        {
            var timeQuanta = Stopwatch.StartNew();
            // The cache constructor reads RootSectionGroup straight away, so a null from
            // GetConfiguration fails here, during construction.
            configurationCache = new ConfigurationCache(GetConfiguration());
            timeQuanta.Stop();
        }
        /// <summary>
        /// When overridden in derived class provide a enumerator to retrieve needed sections 
        /// from loaded configuration file.
        /// </summary>
        /// <typeparam name="TConfigSection">Type of section to enumerate.</typeparam>
        /// <returns>An <see cref="IEnumerable"/> object with collection of <see cref="ConfigurationSectionInfo"/> instances.</returns>
        protected virtual IEnumerable<ConfigurationSectionInfo> GetSectionInfoEnumerator<TConfigSection>()
        {
            // Sections are matched by the type asked for. Each hit is still cast by the callers,
            // which drop a null Section.
            return configurationCache.RootGroup.GetSectionsByType(typeof(TConfigSection));
        }
        #region IConfigurationSourceService Members
        /// <summary>
        /// Returns an enumerator to enumerate a sections within a configuration.
        /// </summary>
        /// <typeparam name="TConfigSection">Type of configuration section to enumerate.</typeparam>
        /// <returns>An object that implements an <see cref="IEnumerable"/> interface that represents a collection of sections.</returns>
        public IEnumerable<TConfigSection> GetSections<TConfigSection>() where TConfigSection : ConfigurationSection
        {
            // Lazily evaluated. Nothing is read from the cache until the caller enumerates, and an
            // empty result is a normal outcome.
            foreach (var info in GetSectionInfoEnumerator<TConfigSection>())
            {
                var section = info.Section as TConfigSection;
                if (section != null)
                    yield return section;
            }
        }

        /// <summary>
        /// Returns an enumerator to enumerate a sections within a configuration using a predicate function to modify the enumeration behavior.
        /// </summary>
        /// <typeparam name="TConfigSection">Type of configuration section to enumerate.</typeparam>
        /// <param name="localPredicate">A predicate function that can combines with other predicate to more precision filtering.</param>
        /// <returns>An object that implements an <see cref="IEnumerable"/> interface that represents a collection of sections.</returns>
        public IEnumerable<TConfigSection> GetSections<TConfigSection>(Predicate<TConfigSection> localPredicate) where TConfigSection : ConfigurationSection
        {
            foreach (var info in GetSectionInfoEnumerator<TConfigSection>())
            {
                // Because this is an iterator, this check runs only when enumeration starts and
                // finds at least one candidate, not when the method is called.
                if (localPredicate == null)
                    throw new ArgumentNullException("localPredicate");

                var section = info.Section as TConfigSection;
                // Sections whose Section is null or not a TConfigSection are skipped before the
                // predicate runs, so the predicate never receives null.
                if (section != null && localPredicate(section))
                    yield return section;
            }
        }
        /// <summary>
        /// Returns the first configuration section that match a conditions within a configuration.
        /// </summary>
        /// <typeparam name="TConfigSection">Type of configuration section to retrieves.</typeparam>
        /// <returns>An instance of object of needed section.</returns>
        /// <exception cref="InvalidOperationException">A section of needed type is not exists.</exception>
        public TConfigSection GetFirstSection<TConfigSection>() where TConfigSection : ConfigurationSection
        {
            // Returns the first castable section in the order the root group yields them.
            foreach (var info in GetSectionInfoEnumerator<TConfigSection>())
            {
                var section = info.Section as TConfigSection;
                if (section != null)
                    return section;
            }

            // Thrown both when no section of the type exists and when none of those found is
            // castable.
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Returns the first configuration section that match a conditions within a configuration using a predicate function to modify the retrieval behavior.
        /// </summary>
        /// <typeparam name="TConfigSection">Type of configuration section to retrieves.</typeparam>
        /// <param name="localPredicate">A predicate function that can combines with other predicate to more precision filtering.</param>
        /// <returns>An instance of object of needed section.</returns>
        /// <exception cref="InvalidOperationException">A section of needed type is not exists.</exception>
        public TConfigSection GetFirstSection<TConfigSection>(Predicate<TConfigSection> localPredicate) where TConfigSection : ConfigurationSection
        {
            foreach (var info in GetSectionInfoEnumerator<TConfigSection>())
            {
                var section = info.Section as TConfigSection;
                // The predicate is called only for non-null sections.
                if (section != null && localPredicate(section))
                    return section;
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Tries to get a configuration section that match a conditions within a configuration.
        /// </summary>
        /// <typeparam name="TConfigSection">Type of configuration section to retrieves.</typeparam>
        /// <param name="section">Receives the found section.</param>
        /// <returns><c>true</c> if a section of needed type is found; otherwise <c>false</c>.</returns>
        public bool TryGetFirstSection<TConfigSection>(out TConfigSection section) where TConfigSection : ConfigurationSection
        {
            // Assigned up front so the out parameter is set even when the enumeration is empty.
            section = default(TConfigSection);
            foreach (var info in GetSectionInfoEnumerator<TConfigSection>())
            {
                // A failed cast leaves null here, so on a false return the out value is always
                // null.
                section = info.Section as TConfigSection;
                if (section != null)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to get a configuration section that match a conditions within a configuration using a predicate function to modify the retrieval behavior.
        /// </summary>
        /// <typeparam name="TConfigSection">Type of configuration section to retrieves.</typeparam>
        /// <param name="localPredicate">A predicate function that can combines with other predicate to more precision filtering.</param>
        /// <param name="section">Receives the found section.</param>
        /// <returns><c>true</c> if a matching section is found; otherwise <c>false</c>.</returns>
        public bool TryGetFirstSection<TConfigSection>(Predicate<TConfigSection> localPredicate, out TConfigSection section) where TConfigSection : ConfigurationSection
        {
            section = default(TConfigSection);
            foreach (var info in GetSectionInfoEnumerator<TConfigSection>())
            {
                section = info.Section as TConfigSection;
                // When the predicate rejects the last candidate, section still holds that rejected
                // instance on return, even though the result is false.
                if (section != null && localPredicate(section))
                    return true;
            }

            return false;
        }
        #endregion
    }
}
