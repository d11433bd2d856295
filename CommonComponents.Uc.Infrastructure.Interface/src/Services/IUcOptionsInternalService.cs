using System;
using System.Collections;
using System.Collections.Generic;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// System service for internal use. Don't use it unless you work as a part of the Unified Client application developers team.
    /// 
    /// Contains methods to save, read and store options data.  All declared methods allow you to operate with
    /// <see cref="OptionsDataContextBase"/> instances using name, id or id and name pair.
    /// When option's info is stored within one file then methods acting on the full id (both name and Id are required) will be
    /// processed less effectively because they need to load and save the whole file. While methods not using Id will be acting
    /// more quickly.
    /// Service implementation stores each special UF option in file with name <fileName>.odf if it has ODF extension then the option
    /// file is named <fileName>.bin (See <see cref="IUcOptionsService"/> for more details). 
    ///
    /// Service implementation stores each module option in module directory. Every subsystem has it own directory within
    /// the directory where <see cref="IUcOptionsService"/> service stores its spesial UF options.
    /// Special UF option directory could be set using special UF option value with UfName "ModulesDir". Default value is CurrentDir/<Modules/>.
    /// 
    /// </summary>
    [LocalOnly]
    public interface IUcOptionsInternalService
    {
        /// <summary>
        /// Add option data context to the service.
        /// </summary>
        /// <param name="internalSubsystemId">Unique id of the subsystem which context is added.</param>
        /// <param name="context">Option DataContext.</param>
        void AddDataContext(Guid internalSubsystemId, OptionsDataContextBase context);

        /// <summary>
        /// Get specified options.
        /// If the options with the id specified could not be found InvalidOperationException will be thrown.
        /// If more then one options of different types are found InvalidCastException will be thrown.
        /// </summary>
        /// <param name="internalSubsystemId">Unique id of the subsystem which options to return.</param>
        /// <param name="name">Name of the options to get.</param>
        /// <returns>The instance of <see cref="OptionsDataContextBase"/> containing all available options
        /// matching the specified name and Id.</returns>
        /// <exception cref="System.InvalidOperationException">Options for specified name and Id could not be retrieved.</exception>
        /// <exception cref="System.InvalidCastException">More than one options are found.</exception>
        OptionsDataContextBase Get(Guid internalSubsystemId, string name);

        /// <summary>
        /// Request specific options.
        /// Function returns false if the options with the Name specified could not be found. In this case output parameter options remains unchanged.
        /// </summary>
        /// <param name="internalSubsystemId">Unique id of the subsystem which options to return.</param>
        /// /// <param name="name">Name of the options to get.</param>
        /// <param name="options">Output options.</param>
        /// <returns>True if at least one options are found meeting the name and Id criteria, otherwise - false.</returns>
        bool TryGet(Guid internalSubsystemId, string name, out OptionsDataContextBase options);

        /// <summary>
        /// Number of the options managed by the service
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Get amount of all available options for the subsystem with specified id.
        /// </summary>
        int GetCount(Guid internalSubsystemId);

        /// <summary>
        /// Get all subsystem's options.
        /// </summary>
        /// <param name="internalSubsystemId">Unique id of the subsystem which options to return.</param>
        IEnumerable<OptionsDataContextBase> GetAll(Guid internalSubsystemId);

        /// <summary>
        /// Get all options.
        /// </summary>
        IEnumerable<OptionsDataContextBase> GetAll();

        /// <summary>
        /// Get subsystem info contexts of all subsystems which has options managed by the service.
        /// </summary>
        IEnumerable<SubsystemInstanceInfoContext> SubsystemInfoContexts { get; }

        /// <summary>
        /// Get the options for a specified subsystem instance info.
        /// </summary>
        /// <param name="subsystemInstanceInfo">Subsystem instance info.</param>
        IEnumerable<OptionsDataContextBase> GetAll(SubsystemInstanceInfoContext subsystemInstanceInfo);

        /// <summary>
        /// Get UF options file name.
        /// </summary>
        string GetSubsystemSpecialUfName(SubsystemInstanceInfoContext subsystemInstanceInfo);

        /// <summary>
        /// Saves all options.
        /// </summary>
        void Save();

        /// <summary>
        /// Save options contained within the subsystem specified.
        /// </summary>
        /// <param name="internalSubsystemId">Unique id of the subsystem which options to return.</param>
        void Save(Guid internalSubsystemId);

        /// <summary>
        /// Save options managed by the service.
        /// </summary>
        /// <remarks>If more than one options with the specified <paramref name="name"/>
        /// will be saved and all of them needs to be saved or restored together. Thus two options with different Ids but same names could not be
        /// saved and restored separately; one inherits from the other. It's got no problem if two options are really independant and
        /// would not be confused with each other. </remarks>
        /// <param name="internalSubsystemId">Unique id of the subsystem which options to return.</param>
        /// <param name="name">Name of the options to be saved.</param>
        void Save(Guid internalSubsystemId, string name);

        /// <summary>
        /// Retrieves stored options.
        /// If no options were stored before method will ignore execution and return false.
        /// If options name and/or Id not specified then all available options
        /// will be reset from storage.
        /// Formally this method performs reset operation for every options
        /// managed by the service.
        /// </summary>
        void Read();

        /// <summary>
        /// Retrieves stored options specified by the parameters.
        /// </summary>
        void Read(Guid internalSubsystemId);

        /// <summary>
        /// Retrieves stored options specified by the parameters.
        /// </summary>
        /// <remarks>If more then one options with the specified <paramref name="name"/>
        /// will be reset all of them at once. Thus two options with different Ids but same names could not be
        /// saved and restored separately; one of them inherits from the other. It's O.K.
        /// if two options are really independant and would not be confused with each other. </remarks>
        void Read(Guid internalSubsystemId, string name);


    }
}
