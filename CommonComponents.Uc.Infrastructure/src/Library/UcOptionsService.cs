namespace CommonComponents.Uc.Infrastructure.Library {
    using System;
    using System.Collections.Generic;
    using CommonComponents.Uc.Infrastructure.Interface.Contexts;

    using CommonComponents.Uc.Infrastructure.Interface.Services;

    /// <summary>
    /// Implements the options service for use in a specific subsystem module. 
    /// does not verify that the callers private subsystem id are keeping a secret
    /// </summary>
    internal class UcOptionsService : IUcOptionsService {

        /// <summary>
        /// Every call forwards to this shared service, so the stored options live there and this
        /// class only scopes them to one subsystem.
        /// </summary>
        private IUcOptionsInternalService internalOptionsService;
        /// <summary>
        /// Passed as the first argument on every call; two instances built with the same id see and
        /// change the same set of data contexts.
        /// </summary>
        private Guid subsytemId;
            
        /// <summary>
        /// Creates an instance of the options service
        /// </summary>
        /// <param name="subsytemId">an id for this instance</param>
        /// <param name="internalOptionsService"> the internal service to delegate to</param>
        public UcOptionsService(Guid subsytemId,  IUcOptionsInternalService internalOptionsService) {
            // Neither argument is checked here, so a null internal service only fails at the first
            // call.
            this.internalOptionsService = internalOptionsService;
            this.subsytemId = subsytemId;
        }

        #region IUcOptionsService Members


        /// <summary>
        /// Adds a data context to the options of this subssytem.
        /// </summary>
        /// <param name="context">the data context to add</param>
        public void AddDataContext(OptionsDataContextBase context) {
            // The context is registered under this instance's subsystem id, not under any id the
            // context itself carries.
            this.internalOptionsService.AddDataContext(subsytemId, context);
        }

        /// <summary>
        /// Gets a data context based on the name in the custom attribute.
        /// </summary>
        /// <param name="name">Name attribute on the data context</param>
        /// <returns>the data context</returns>
        public OptionsDataContextBase Get(string name) {
            return this.internalOptionsService.Get(subsytemId, name);
        }

        /// <summary>
        /// Tries to find a named data context.
        /// </summary>
        /// <param name="name">name of data context</param>
        /// <param name="options">out param for the found context</param>
        /// <returns>a bool indicating if a context was found</returns>
        public bool TryGet(string name, out OptionsDataContextBase options) {
            // An out parameter must be assigned on every path; the value set here is replaced by
            // whatever the delegated call assigns.
            options = null;
            return this.internalOptionsService.TryGet(subsytemId, name, out options);
        }

        /// <summary>
        /// Returns the number of registerd data contexts.
        /// </summary>
        public int Count {
            // Counted again on each read, so the value follows later AddDataContext calls.
            get { return this.internalOptionsService.GetCount(subsytemId); }
        }

        /// <summary>
        /// Returns an enumeration of the registered data contexts
        /// </summary>
        public IEnumerable<OptionsDataContextBase> GetAll() {
            return this.internalOptionsService.GetAll(subsytemId);
        }

        /// <summary>
        /// Updates all the registered data contexts with values from a configuration file.
        /// </summary>
        public void Read() {
            // Refreshes values from the configuration file; a context added afterwards is not
            // covered by this call.
            this.internalOptionsService.Read(subsytemId);
        }

        /// <summary>
        /// Gets a named data context and updates all values from a configuration file.
        /// </summary>
        /// <param name="name">name of the data context</param>
        public void Read(string name) {
            this.internalOptionsService.Read(subsytemId, name);
        }

        /// <summary>
        /// Saves all recorded data contexts into the configuration file.
        /// </summary>
        public void Save() {
            // Only the contexts registered under this subsystem id are written.
            this.internalOptionsService.Save(subsytemId);
        }

        /// <summary>
        /// Gets a data conetext and saves it into the configuration file.
        /// </summary>
        /// <param name="name">name of the data context</param>
        public void Save(string name) {
            this.internalOptionsService.Save(subsytemId, name);
        }

        #endregion
    }
}
