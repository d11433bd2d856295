using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Contains methods to save, read and store options data.  All declared methods allow you to operate with
    /// <see cref="OptionsDataContextBase"/> instances using name, id or id and name pair.
    /// When option's info is stored within one file then methods acting on the full id (both name and Id are required) will be
    /// processed less effectively because they need to load and save the whole file. While methods not using Id will be acting
    /// more quickly.
    /// Service implementation stores each special UF option in file with name <fileName>.odf if it has ODF extension then the option
    /// file is named <fileName>.bin.
    /// Service also accesses <see cref="IUcOptionsInternalService"/>.
    /// </summary>
    public interface IUcOptionsService
    {
        /// <summary>
        /// Add option data context to the service.
        /// </summary>
        /// <param name="context">Option DataContext</param>
        void AddDataContext(OptionsDataContextBase context);

        /// <summary>
        /// Get options with the specified name.
        /// If the options with the name specified could not be found InvalidOperationException will be thrown.
        /// If more then one options of different types are found InvalidCastException will be thrown.
        /// </summary>
        /// <param name="name">Name of the options to get.</param>
        /// <returns>The instance of <see cref="OptionsDataContextBase"/>.</returns>
        /// <exception cref="System.InvalidOperationException">Options for specified name and Id could not be retrieved.</exception>
        /// <exception cref="System.InvalidCastException">More than one options are found.</exception>
        OptionsDataContextBase Get(string name);

        /// <summary>
        /// Request specific options.
        /// Function returns false if the options with the Name specified could not be found. In this case output parameter options remains unchanged.
        /// </summary>
        /// /// <param name="name">Name of the options to get.</param>
        /// <param name="options">Output options.</param>
        /// <returns>True if at least one options are found meeting the name.</returns>
        bool TryGet(string name, out OptionsDataContextBase options);

        /// <summary>
        /// Number of the options managed by the service
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Get all options.
        /// </summary>
        IEnumerable<OptionsDataContextBase> GetAll();

        /// <summary>
        /// Retrieves stored options.
        /// If no options were stored before method will ignore execution and return false.
        /// If options' name not specified then all available options
        /// will be reset from storage.
        /// Formally this method performs reset operation for every options
        /// managed by the service.
        /// </summary>
        void Read();

        /// <summary>
        /// Retrieves stored options specified by the parameters.
        /// </summary>
        /// <remarks>If more than one option with the specified <paramref name="name"/>
        /// are found all of them will be restored at once.
        /// If two options are really independant and does not inherited
        /// from the same stored options, then they will be stored and restored separately by the service.</remarks>
        /// <param name="name">The unique option name.</param>
        void Read(string name);

        /// <summary>
        /// Saves all options.
        /// </summary>
        void Save();

        /// <summary>
        /// Save options managed by the service.
        /// </summary>
        /// <remarks>If more than one options with the specified <paramref name="name"/>
        /// are found all of them will be stored at once.</remarks>
        /// <param name="name">The unique option name.</param>
        void Save(string name);
    }
}
