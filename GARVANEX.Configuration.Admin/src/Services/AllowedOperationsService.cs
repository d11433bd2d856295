/*
 * Reports whether four changeset operations are currently allowed, by asking the remote
 * configuration admin service. Each public check calls GetAllowedOperations. That method opens a
 * communication agent, fetches the available operations in a single remote call and returns all
 * four flags. The check then keeps only its own flag. Nothing is cached, so every check is a
 * separate round trip and reflects the server's state at that moment. The message properties give
 * fixed user-facing texts for when a check comes back false.
 */
using Microsoft.Practices.CompositeUI;
using GARVANEX.Common.Communication;

namespace GARVANEX.Configuration.Admin.Services {
    internal class AllowedOperationsService {
        private WorkItem _workItem;

        private WorkItem WorkItem {
            get { return _workItem; }
        }

        /// <summary>
        /// The object builder uses this constructor and supplies the WorkItem from the service
        /// container because of the ServiceDependency attribute.
        /// </summary>
        [Microsoft.Practices.ObjectBuilder.InjectionConstructor]
        public AllowedOperationsService([ServiceDependency] WorkItem workItem) {
            _workItem = workItem;
        }

        /// <summary>
        /// Text for when CreateNewConfigVersionAllowed returns false: it says an earlier changeset
        /// exists that has not yet been put into effect.
        /// </summary>
        public string NewConfigVersionNotAllowedMessage {
            get { return "Существует набор изменений, созданный ранее и не введенный в действие"; }
        }

        /// <summary>
        /// Returns the same text as NewConfigVersionNotAllowedMessage, for when
        /// CreateNewSettingsVersionAllowed returns false.
        /// </summary>
        public string NewSettingsVersionNotAllowedMessage {
            get { return "Существует набор изменений, созданный ранее и не введенный в действие"; }
        }

        public string EditChangesetNotAllowedMessage {
            get { return "Отсутствует набор изменений, доступный для редактирования"; } 
        }

        public string ViewChangesetNotAllowedMessage {
            get { return "Отсутствуют наборы изменений, доступные для просмотра"; }
        }

        /// <summary>
        /// Fetches all four flags and returns only newConfigVersion, so calling several checks in a
        /// row costs one remote call each.
        /// </summary>
        public bool CreateNewConfigVersionAllowed() {
            bool newConfigVersion, newSettingsVersion, editChangeset, viewChangeset;
            GetAllowedOperations(out newConfigVersion, out newSettingsVersion, out editChangeset, out viewChangeset);
            return newConfigVersion;
        }

        public bool CreateNewSettingsVersionAllowed()
        {
            bool newConfigVersion, newSettingsVersion, editChangeset, viewChangeset;
            GetAllowedOperations(out newConfigVersion, out newSettingsVersion, out editChangeset, out viewChangeset);
            return newSettingsVersion;
        }

        public bool EditChangesetAllowed() {
            bool newConfigVersion, newSettingsVersion, editChangeset, viewChangeset;
            GetAllowedOperations(out newConfigVersion, out newSettingsVersion, out editChangeset, out viewChangeset);
            return editChangeset;
        }

        public bool ViewChangesetAllowed() {
            bool newConfigVersion, newSettingsVersion, editChangeset, viewChangeset;
            GetAllowedOperations(out newConfigVersion, out newSettingsVersion, out editChangeset, out viewChangeset);
            return viewChangeset;
        }

        /// <summary>
        /// If GetAvailableOperations throws, the exception reaches the caller of the public check
        /// and no flag is returned.
        /// </summary>
        private void GetAllowedOperations(out bool newConfigVersion, out bool newSettingsVersion, out bool editChangeset, out bool viewChangeset) {
            // The resource-defined context name selects the communication context, and the using
            // block disposes the agent once the flags are copied out.
            using (var sc = new CommunicationAgent<GARVANEX.Configuration.Server.Admin.IRemoteConfigurationAdminService>(GARVANEX.Configuration.Admin.Properties.Resources.CommunicationContextName)) {
                GARVANEX.Configuration.Server.Admin.AvailableOperations operations = sc.Proxy.GetAvailableOperations();

                newConfigVersion = operations.NewConfigVersion;
                newSettingsVersion = operations.NewSettingsVersion;
                editChangeset = operations.EditChangeset;
                viewChangeset = operations.ViewChangeset;
            }
        }
    }
}
