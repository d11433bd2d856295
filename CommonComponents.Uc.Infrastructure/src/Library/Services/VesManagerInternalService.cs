/*
 * Tracks collections of visualization controllers per subsystem id and set name, and turns visual
 * state update events into controller updates. The constructor registers the service as an
 * IUcVisualStateUpdateProvider on the root work item, and Refresh then rebuilds controllers for
 * the unified client, a private subsystem or the active window, creating new ones through
 * visualization element providers. The enable, disable, show and hide methods first change the
 * state of every controller in a set and then refresh them all; unknown sets are ignored.
 */
using System;
using System.Collections.Generic;

using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    internal class VesManagerInternalService
        : IVesManagerInternalService
        , IUcVisualStateUpdateProvider
    {
        WorkItem workItem;
        IUcVisualStateInternalService visualStateInternalService;
        ISubsystemManagerService subsystemManagerService;

        /// <summary>
        /// Each lookup builds a fresh key from the id and name, so finding a set relies on
        /// NodeLocatorKey comparing equal for equal id and name.
        /// </summary>
        Dictionary<NodeLocatorKey, VisualizationControllerCollection> nodesDictionary;

        /// <summary>
        /// Fetched on the first active window refresh and kept for later calls.
        /// </summary>
        IWindowsTreeService windowTreeService;

        [InjectionConstructor]
        public VesManagerInternalService(
            WorkItem workItem,
            IUcVisualStateInternalService usVsiService,
            ISubsystemManagerService subsystemManagerService)
        {
            this.workItem = workItem;
            this.visualStateInternalService = usVsiService;
            this.subsystemManagerService = subsystemManagerService;

            nodesDictionary = new Dictionary<NodeLocatorKey, VisualizationControllerCollection>();

            // Registered under this class's full type name, so from construction on the root work
            // item's providers can deliver refresh calls to this instance.
            this.workItem.RootWorkItem.Providers.Add<IUcVisualStateUpdateProvider>(this, GetType().FullName);
        }

        /// <summary>
        /// Dictionary.Add throws when a set with the same id and name is already present; Refresh
        /// avoids this by trying a lookup before adding.
        /// </summary>
        public void AddSet(Guid privateSubsystemId, VisualizationControllerCollection commandsSet)
        {
            nodesDictionary.Add(new NodeLocatorKey(privateSubsystemId, commandsSet.Name), commandsSet);
        }

        /// <summary>
        /// Removing a set that is not present does nothing.
        /// </summary>
        public void RemoveSet(Guid privateSubsystemId, string setName)
        {
            NodeLocatorKey key = new NodeLocatorKey(privateSubsystemId, setName);
            nodesDictionary.Remove(key);
        }

        public void RemoveSet(Guid privateSubsystemId, VisualizationControllerCollection commandsSet)
        {
            nodesDictionary.Remove(new NodeLocatorKey(privateSubsystemId, commandsSet.Name));
        }

        public bool ContainsSet(Guid privateSubsystemId, VisualizationControllerCollection commandsSet)
        {
            return nodesDictionary.ContainsKey(new NodeLocatorKey(privateSubsystemId, commandsSet.Name));
        }

        /// <summary>
        /// All controllers get the new state before any of them refreshes, so no refresh runs while
        /// the set is only partly updated.
        /// </summary>
        public void EnableSet(Guid privateSubsystemId, string setName)
        {
            VisualizationControllerCollection container;
            if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out container))
                return;

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.OnChangeCommandSetEnabled(true);

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.Refresh();
        }

        public void DisableSet(Guid privateSubsystemId, string setName)
        {
            VisualizationControllerCollection container;
            if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out container))
                return;

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.OnChangeCommandSetEnabled(false);

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.Refresh();
        }

        public void ShowSet(Guid privateSubsystemId, string setName)
        {
            VisualizationControllerCollection container;
            if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out container))
                return;

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.OnChangeCommandSetVisible(true);

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.Refresh();
        }

        public void HideSet(Guid privateSubsystemId, string setName)
        {
            VisualizationControllerCollection container;
            if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out container))
                return;

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.OnChangeCommandSetVisible(false);

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.Refresh();
        }

        /// <summary>
        /// Only refreshes; enabled and visible state stay as they are.
        /// </summary>
        public void RefreshSet(Guid privateSubsystemId, string setName)
        {
            VisualizationControllerCollection container;
            if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out container))
                return;

            foreach (IVisualizationElementController controller in container.GetAllControllers())
                controller.Refresh();
        }

        /// <summary>
        /// Asks the collection which elements need controllers, then lets every provider that
        /// supports an element's provider name create one. If two providers support the same name,
        /// each adds its own controller for that element; a null result is skipped.
        /// </summary>
        public void UpdateControllerCollection(
            VisualizationElementCollection elements,
            ICommandCallerConstructor callerConstructor,
            VisualizationControllerCollection controllers)
        {
            // Providers are gathered once per call, searching this work item and its parents,
            // rather than once per element.
            List<IVisualizationElementProvider> providerList = new List<IVisualizationElementProvider>(
                this.workItem.Providers.GetProviders<IVisualizationElementProvider>(SearchMode.Up));
            IVisualizationElementController controller;
            foreach (VisualizationElementBase element in controllers.UpdateControllersList(elements))
                foreach (IVisualizationElementProvider provider in providerList)
                    if (provider.CheckSupportProviderName(element.ProviderName))
                    {
                        controller = provider.CreateVisualization(callerConstructor, element);
                        if (controller != null)
                            controllers.AddController(element, controller);
                    }
        }

        #region IUcVisualStateUpdateProvider Members

        public int Priority
        {
            get { return 1; }
        }

        /// <summary>
        /// Three blocks handle the unified client, the private subsystem and the active window.
        /// Initialize and PrivateSubsystemManager run all three; Subsystem runs only the first,
        /// PrivateSubsystem only the second, ActiveWindow only the third. A return inside any block
        /// ends the whole method, so later blocks are skipped too.
        /// </summary>
        public void Refresh(UcVisualStateRefreshInfo info)
        {
            // Do sub processing only after Create and terminate. Start and Stop
            // events for end service are very specific.
            if (info.Reason == VisualStateUpdateEvent.Subsystem
                || info.Reason == VisualStateUpdateEvent.PrivateSubsystemManager
                || info.Reason == VisualStateUpdateEvent.Initialize)
            {
                // Only a Subsystem event without a context is dropped here.
                if (info.UnifiedClientContext == null && info.Reason == VisualStateUpdateEvent.Subsystem)
                    return;

                UnifiedClientInfo uc = this.subsystemManagerService.UnifiedClientInfo;

                VisualizationControllerCollection ctrlCol;
                // The unified client's set is keyed by its PublicId and Name and created on the
                // first refresh that reaches it.
                if (!nodesDictionary.TryGetValue(new NodeLocatorKey(uc.PublicId, uc.Name), out ctrlCol))
                {
                    ctrlCol = new VisualizationControllerCollection(uc.Name);
                    this.AddSet(uc.PublicId, ctrlCol);
                }

                UpdateControllerCollection(
                    info.UnifiedClientContext.UiVisualizationCollection,
                    uc.CommandCallerConstructor,
                    ctrlCol);

                // Destroy hides the set and Create shows it; any other stage updates the
                // controllers without changing visibility.
                if (info.Reason == VisualStateUpdateEvent.Subsystem)
                {
                    if (info.Stage == VisualStateUpdateStageEvent.Destroy)
                        this.HideSet(uc.PublicId, uc.Name);
                    if (info.Stage == VisualStateUpdateStageEvent.Create)
                        this.ShowSet(uc.PublicId, uc.Name);
                }// End if reason is Subsystem.
                else if (info.Reason == VisualStateUpdateEvent.Initialize || info.Reason == VisualStateUpdateEvent.PrivateSubsystemManager)
                    this.ShowSet(uc.PublicId, uc.Name);
            }// End if Reason is Subsystem or PrivateSubsystemManager.


            if (info.Reason == VisualStateUpdateEvent.PrivateSubsystem
                || info.Reason == VisualStateUpdateEvent.PrivateSubsystemManager
                || info.Reason == VisualStateUpdateEvent.Initialize)
            {

                if (info.SubsystemContext == null && info.Reason == VisualStateUpdateEvent.PrivateSubsystem)
                    return;

                PrivateSubsystemInstanceInfoView privateInfoView = null;
                // When no info view matches the context id the method ends, so for Initialize and
                // PrivateSubsystemManager the active window block is skipped as well.
                if (!this.subsystemManagerService.GetInfoViewByContextId(Guid.Empty, info.SubsystemContext.Id,
                    out privateInfoView))
                {
                    return;
                }

                VisualizationControllerCollection ctrlCol;
                if (!nodesDictionary.TryGetValue(new NodeLocatorKey(
                    privateInfoView.PublicId, privateInfoView.Info.Name), out ctrlCol))
                {
                    ctrlCol = new VisualizationControllerCollection(privateInfoView.Info.Name);
                    this.AddSet(privateInfoView.PublicId, ctrlCol);
                }

                this.UpdateControllerCollection(info.SubsystemContext.UiVisualizationCollection,
                    privateInfoView.CommandCallerConstructor, ctrlCol);

                if (info.Reason == VisualStateUpdateEvent.PrivateSubsystem)
                {
                    if (info.Stage == VisualStateUpdateStageEvent.Destroy)
                        this.HideSet(privateInfoView.PublicId, privateInfoView.Info.Name);
                    if (info.Stage == VisualStateUpdateStageEvent.Create)
                        this.ShowSet(privateInfoView.PublicId, privateInfoView.Info.Name);
                }// End PrivateSubsystem reason.
                else if (info.Reason == VisualStateUpdateEvent.Initialize || info.Reason == VisualStateUpdateEvent.PrivateSubsystemManager)
                    this.ShowSet(privateInfoView.PublicId, privateInfoView.Info.Name);

            } // End if Reason is  PrivateSubsystem or PrivateSubsystemMaanger.

            // Local events stop here, before the active window block.
            if (info.Reason == VisualStateUpdateEvent.Local)
                return;

            if (info.Reason == VisualStateUpdateEvent.ActiveWindow
                || info.Reason == VisualStateUpdateEvent.PrivateSubsystemManager
                || info.Reason == VisualStateUpdateEvent.Initialize)
            {

                // Without an active window context there is nothing to update.
                PresentationContext visualContext = this.visualStateInternalService.ActiveWindowPresentationContext;
                if (visualContext == null)
                    return;

                // Update local service.
                if (this.windowTreeService == null)
                    this.windowTreeService = this.workItem.Services.Get<IWindowsTreeService>(true);

                IWindowInfo windowInfoInterface;
                if (!this.windowTreeService.TryGetWindow(visualContext.Id, out windowInfoInterface))
                    return;

                // The window tree service must hand out WindowInfo instances here; any other
                // IWindowInfo implementation makes this cast throw InvalidCastException.
                WindowInfo windowInfo = (WindowInfo)windowInfoInterface;
                // This collection belongs to the window rather than to nodesDictionary, so ShowSet
                // and HideSet below only act if a set under windowInfo.SubsystemId and this name
                // was added through AddSet.
                VisualizationControllerCollection uiCommandCollection = windowInfo.UiVisualization;

                UpdateControllerCollection(
                    visualContext.UiVisualizationCollection,
                    windowInfo.CommandCallerConstructor,
                    uiCommandCollection);

                if (info.Reason == VisualStateUpdateEvent.ActiveWindow)
                {
                    if (info.Stage == VisualStateUpdateStageEvent.Destroy)
                        this.HideSet(windowInfo.SubsystemId, uiCommandCollection.Name);
                    if (info.Stage == VisualStateUpdateStageEvent.Create)
                        this.ShowSet(windowInfo.SubsystemId, uiCommandCollection.Name);
                }// End if reason if ActiveWindow.
                else if (info.Reason == VisualStateUpdateEvent.Initialize || info.Reason == VisualStateUpdateEvent.PrivateSubsystemManager)
                    this.ShowSet(windowInfo.SubsystemId, uiCommandCollection.Name);

            }// End if Reason is ActiveWindow or PrivateSubsystemManager.

        }

        #endregion
    }// end VesManagerInternalService.
}
