using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library
{
    /// <summary>
    /// Per-subsystem facade over the host options store. Every call forwards the subsystem id fixed
    /// at construction, so one module can only reach its own options.
    /// </summary>
    internal class UcOptionsPrivateService : IUcOptionsPrivateService
    {
        /// <summary>
        /// Provided by host and contains all exists options.
        /// </summary>
        private IUcOptionsInternalService internalOptionsService;

        /// <summary>
        /// Set once in the constructor; all reads, saves and lookups are scoped by it.
        /// </summary>
        private Guid virtualSubsytemId;

       public UcOptionsPrivateService(Guid virtualSubsytemId, IUcOptionsInternalService internalOptionsService)
        {
            this.internalOptionsService = internalOptionsService;
            this.virtualSubsytemId = virtualSubsytemId;
        }
        #region IUcOptionsPrivateService Members
        /// <summary>
        /// Adds the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public void AddDataContext(OptionsDataContextBase context)
        {
            internalOptionsService.AddDataContext(virtualSubsytemId, context);
        }

        /// <summary>
        /// Get options with specified name.
        /// </summary>
        /// <param name="name">options name</param>
        /// <returns>options</returns>
        public OptionsDataContextBase Get(string name)
        {
            return internalOptionsService.Get(virtualSubsytemId, name);
        }

        /// <summary>
        /// Trys the get context with specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="options">Founded or null.</param>
        /// <returns><c>true</c> if context founded; otherwise, <c>false</c> .</returns>
        public bool TryGet(String name, out OptionsDataContextBase options)
        {
            // The out value and the result come straight from the host store; this wrapper adds no
            // check of its own.
            return internalOptionsService.TryGet(virtualSubsytemId, name, out options);
        }

        /// <summary>
        /// Gets options extensions count.
        /// </summary>
        /// <value>Count.</value>
        public int Count
        {
            // Counts only the options registered for this subsystem, not the host's total.
            get { return internalOptionsService.GetCount(virtualSubsytemId); }
        }

        /// <summary>
        /// Get all exists options.
        /// </summary>
        /// <returns>collection of options</returns>
        public IEnumerable<OptionsDataContextBase> GetAll()
        {
            return internalOptionsService.GetAll(virtualSubsytemId);
        }

        /// <summary>
        /// Reads all options data.
        /// </summary>
        public void Read()
        {
            internalOptionsService.Read(virtualSubsytemId);
        }

        /// <summary>
        /// Reads options data with specified name.
        /// </summary>
        /// <param name="name">Name of options for reading.</param>
        public void Read(String name)
        {
            internalOptionsService.Read(virtualSubsytemId,name);
        }

        /// <summary>
        /// Saves all options.
        /// </summary>
        public void Save()
        {
            // Saves every option of this subsystem; Save(name) limits it to one.
            internalOptionsService.Save(virtualSubsytemId);
        } 

        /// <summary>
        /// Saves options with specified name.
        /// </summary>
        /// <param name="name">Name of options for saving.</param>
        public void Save(String name)
        {
            internalOptionsService.Save(virtualSubsytemId, name);
        }

        #endregion
    }
}
