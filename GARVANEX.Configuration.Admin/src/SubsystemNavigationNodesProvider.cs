/*
 * Supplies the navigation tree for the service subsystem and launches its configuration scenarios
 * when a node is chosen. MakeTree builds a root node, a configuration folder and three scenario
 * leaves. It asks the authorization service about four operations in one call and attaches only
 * the permitted leaves. The folder is attached only if it received a leaf, and the whole tree is
 * null if the root ends up empty. GetRootNavigationNode rebuilds the tree on every call.
 * NavigateEventHandler maps the chosen node's id to a RunScenarioService method.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.SubsystemProvider;
using Microsoft.Practices.CompositeUI;

namespace GARVANEX.Configuration.Admin {

    public sealed class SubsystemNavigationNodesProvider : SubsystemNavigationNodesProviderBase
    {
        /// <summary>
        /// This is the only source; every node MakeTree creates takes element 0 as its source.
        /// </summary>
        private static readonly string[] _supportedNavigationNodeSources =
            new[] { "NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource" };

        /// <summary>
        /// NavigateEventHandler compares the chosen node's id with these ids, so a leaf whose id
        /// changes here stops launching its scenario.
        /// </summary>
        private static readonly Guid ServiceSubsystemId = new Guid("771C5FAF-AC46-40ce-ABA1-BBD6E838ADDB");
        private static readonly Guid ConfigFolderId = new Guid("9D3B5596-9DF6-4b19-BAA2-CACBC4C9A2C8");
        private static readonly Guid NewConfigVersionScenarioId = new Guid("A1C10BC1-3C27-4999-A0AE-F797E10F1D31");
        private static readonly Guid EditChangesetScenarioId = new Guid("09C5AEED-0959-45c3-926C-3FDAFDAEE436");
        private static readonly Guid ViewScenarioId = new Guid("5EFA2AB0-6A41-478b-B13A-F5C243A2A2FC");

        private const string ServiceSubsystemName = "Служебные";
        private const string ConfigFolderName = "Конфигурация";
        private const string NewConfigVersionScenarioName = "Импорт новой версии конфигурации";
        private const string EditChangesetScenarioName = "Редактирование конфигурации";
        private const string ViewScenarioName = "Просмотр конфигурации";

        public SubsystemNavigationNodesProvider(
            WorkItem workItem, 
            SubsystemInstanceInfoContext instanceInfo,
            IFavoriteStorage favoriteStorage
        ) : base(workItem, instanceInfo, favoriteStorage) {

            // The subsystem's title in the client is set to the same name used for the root node.
            instanceInfo.PresentationContext.UcTitle = SubsystemNavigationNodesProvider.ServiceSubsystemName;
        }

        private IWindowsManagerService WindowsManagerService {
            get
            {
                // Passing true makes the CompositeUI service lookup throw when the service is not
                // registered, instead of returning null.
                return WorkItem.Services.Get<IWindowsManagerService>(true);
            }
        }

        private CommonComponents.Authorization.IAuthorizationService AuthorizationService
        {
            get
            {
                return WorkItem.Services.Get<CommonComponents.Authorization.IAuthorizationService>(true);
            }
        }


        public override string[] GetSupportedNavigationNodeSources() {
            return SubsystemNavigationNodesProvider._supportedNavigationNodeSources;
        }

        private SubsystemNavigationNodeContext MakeTree() {
            // The root and the folder start collapsed, and each node gets its favorite state from
            // FavoriteStorage by node id.
            SubsystemNavigationNodeContext solution = new SubsystemNavigationNodeContext(ServiceSubsystemId, 1, _supportedNavigationNodeSources[0], ServiceSubsystemName, ServiceSubsystemName, ServiceSubsystemName, true, true);
            solution.FavoriteInfo = FavoriteStorage.GetFavoriteContext(solution.NodeId);
            solution.IsExpanded = false;

            SubsystemNavigationNodeContext configFolder = new SubsystemNavigationNodeContext(ConfigFolderId, 1, _supportedNavigationNodeSources[0], ConfigFolderName, ConfigFolderName, ConfigFolderName, true, true);
            configFolder.FavoriteInfo = FavoriteStorage.GetFavoriteContext(solution.NodeId);
            configFolder.IsExpanded = false;

            SubsystemNavigationNodeContext newConfigVersionScenario = new SubsystemNavigationNodeContext(NewConfigVersionScenarioId, 1, _supportedNavigationNodeSources[0], NewConfigVersionScenarioName, NewConfigVersionScenarioName, NewConfigVersionScenarioName, false, true);
            newConfigVersionScenario.FavoriteInfo = FavoriteStorage.GetFavoriteContext(newConfigVersionScenario.NodeId);

            SubsystemNavigationNodeContext editChangesetScenario = new SubsystemNavigationNodeContext(EditChangesetScenarioId, 3, _supportedNavigationNodeSources[0], EditChangesetScenarioName, EditChangesetScenarioName, EditChangesetScenarioName, false, true);
            editChangesetScenario.FavoriteInfo = FavoriteStorage.GetFavoriteContext(editChangesetScenario.NodeId);

            SubsystemNavigationNodeContext viewScenario = new SubsystemNavigationNodeContext(ViewScenarioId, 4, _supportedNavigationNodeSources[0], ViewScenarioName, ViewScenarioName, ViewScenarioName, false, true);
            viewScenario.FavoriteInfo = FavoriteStorage.GetFavoriteContext(viewScenario.NodeId);

            // Authorize is read by position below, so reordering this list changes which leaf each
            // permission controls.
            bool[] authorized = AuthorizationService.Authorize(new List<string> { 
                "o:GARVANEX.CFG_CreateNewConfigVersion", 
                "o:GARVANEX.CFG_CreateNewSettingsVersion", 
                "o:GARVANEX.CFG_EditChangeset", 
                "o:GARVANEX.CFG_ViewChangeset" });

            // Example: if only the view permission is granted, the folder holds just viewScenario
            // and the root holds the folder.
            if (authorized[0])
                configFolder.SubsystemNodes.Add(newConfigVersionScenario);
            if (authorized[2])
                configFolder.SubsystemNodes.Add(editChangesetScenario);
            if (authorized[3])
                configFolder.SubsystemNodes.Add(viewScenario);

            // An empty folder is left out, so a user with no configuration permissions sees no
            // folder.
            if (configFolder.SubsystemNodes.Count > 0)
                solution.SubsystemNodes.Add(configFolder);

            // If nothing was attached, for instance when none of the permissions checked above is
            // granted, null is returned instead of an empty root.
            if (solution.SubsystemNodes.Count == 0)
                return null;

            return solution;
        }

        /// <summary>
        /// Both connectionContext and source are ignored, and the authorization check is repeated
        /// each time the tree is requested.
        /// </summary>
        protected override SubsystemNavigationNodeContext GetRootNavigationNode(IDataContext connectionContext, string source) {
            return MakeTree();
        }

        /// <summary>
        /// Always returns an empty DataContext. Ids other than the three scenario leaves, such as
        /// the root or the folder, start nothing.
        /// </summary>
        protected override IDataContext NavigateEventHandler(IDataContext connectionContext,
            SubsystemNavigationNodeContext context, IDataContext callContext) {
            var result = new DataContext();

            if (context.NodeId == NewConfigVersionScenarioId) {
                // RunScenarioService is resolved on each navigation, and the lookup throws if it
                // is not registered.
                WorkItem.Services.Get<Services.RunScenarioService>(true).RunNewConfigVersion();
            } else if (context.NodeId == EditChangesetScenarioId) {
                WorkItem.Services.Get<Services.RunScenarioService>(true).RunEditChangeset();
            } else if (context.NodeId == ViewScenarioId) {
                WorkItem.Services.Get<Services.RunScenarioService>(true).RunViewChangeset();
            }
            return result;
        }
    }
}
