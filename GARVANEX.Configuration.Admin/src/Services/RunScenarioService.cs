/*
 * Opens the administration views on request and keeps at most one window per view id. Each Run
 * method first looks under the root work item for a child work item keyed by the view's id and, if
 * one exists, activates that window. Otherwise it checks the user's rights and creates a child
 * work item and smart part under that key. It then shows them through the windows manager. Viewing
 * a changeset also asks AllowedOperationsService first; any exception from that check is logged
 * and shown as a warning.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using GARVANEX.Configuration.Server.Contract;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using GARVANEX.Configuration.Admin.Views;
using CommonComponents.Authorization;
using CommonComponents.Instrumentation;
using GARVANEX.Configuration.Client;
using Microsoft.Practices.ObjectBuilder;

namespace GARVANEX.Configuration.Admin.Services
{
    // Сервис позволяющий запускать сценарии работы АРМ.
    // При помощи вызовов методов данного сервиса можно запускать на выполнение Views.
    class RunScenarioService
    {
        /// <summary>
        /// Injected through the constructor; every service lookup and every child work item goes
        /// through this work item or its root.
        /// </summary>
        private WorkItem _workItem;

        private WorkItem WorkItem
        {
            get { return _workItem; }
        }

        [InjectionConstructor]
        public RunScenarioService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        /// <summary>
        /// These properties resolve the service from the work item's collection on each access
        /// rather than caching it.
        /// </summary>
        private IWindowsManagerService WindowsManagerService
        {
            get { return WorkItem.Services.Get<IWindowsManagerService>(true); }
        }
        private IUcMessageService UcMessageService
        {
            get { return WorkItem.Services.Get<IUcMessageService>(true); } 
        }
        private IAuthorizationService AuthorizationService
        {
            get { return WorkItem.Services.Get<IAuthorizationService>(true); }
        }
        private AllowedOperationsService AllowedOperationsService
        {
            get { return WorkItem.Services.Get<AllowedOperationsService>(true); }
        }

        public void RunNewConfigVersion()
        {
            // The key is the view's id as a string, so a repeated request activates the open
            // window instead of adding a second child under the same key.
            if (WorkItem.RootWorkItem.WorkItems.Contains(NewConfigVersionView.Id.ToString()))
            {
                WindowsManagerService.Activate(NewConfigVersionView.Id);
                return;
            }
            // Rights are checked only after the duplicate test, so an already open window is
            // activated without asking again.
            if (!Authorize("o:GARVANEX.CFG_CreateNewConfigVersion"))
                return;

            // The child is registered on the root work item under the same key that the Contains
            // check uses, so later calls from any work item find it.
            WorkItem childWorkItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>(NewConfigVersionView.Id.ToString());
            var newConfigVersionView = childWorkItem.SmartParts.AddNew<NewConfigVersionView>(NewConfigVersionView.Id.ToString());

            WindowsManagerService.Show(newConfigVersionView.SmartPartInfo.PresentationContext, childWorkItem, newConfigVersionView);
        }

        public void RunNewSettingsVersion()
        {
        }

        public void RunEditChangeset()
        {
            if (WorkItem.RootWorkItem.WorkItems.Contains(EditSettingsView.EditId.ToString()))
            {
                WindowsManagerService.Activate(EditSettingsView.EditId);
                return;
            }
            if (!Authorize("o:GARVANEX.CFG_EditChangeset"))
                return;

            WorkItem childEditWorkItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>(EditSettingsView.EditId.ToString());
            var settingsView = childEditWorkItem.SmartParts.AddNew<EditSettingsView>(EditSettingsView.EditId.ToString());
            // One view class serves both changeset scenarios, so the instance receives the id it
            // was registered under: EditId here, ViewId in RunViewChangeset.
            settingsView.SetId(EditSettingsView.EditId);

            WindowsManagerService.Show(settingsView.SmartPartInfo.PresentationContext, childEditWorkItem, settingsView);
        }

        public void RunViewChangeset()
        {
            if (WorkItem.RootWorkItem.WorkItems.Contains(EditSettingsView.ViewId.ToString()))
            {
                WindowsManagerService.Activate(EditSettingsView.ViewId);
                return;
            }
            if (!Authorize("o:GARVANEX.CFG_ViewChangeset"))
                return;

            // If the check throws, TryAndShowError returns false and the method exits before
            // allowed is read.
            bool allowed = false;
            if (!TryAndShowError(() =>
                                     {
                                         allowed = AllowedOperationsService.ViewChangesetAllowed();
                                     }))
            {
                return;
            }
            // Having the right is not enough; when AllowedOperationsService refuses, its own
            // message is shown and no window opens.
            if (!allowed)
            {
                var messageContext =
                    new MessageInfoContext("Внимание", AllowedOperationsService.ViewChangesetNotAllowedMessage,
                                           MessageCategory.Exclamation);
                UcMessageService.ShowExclamation(messageContext);
                return;
            }

            WorkItem childViewWorkItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>(EditSettingsView.ViewId.ToString());
            var settingsView = childViewWorkItem.SmartParts.AddNew<EditSettingsView>(EditSettingsView.ViewId.ToString());
            settingsView.SetId(EditSettingsView.ViewId);

            WindowsManagerService.Show(settingsView.SmartPartInfo.PresentationContext, childViewWorkItem, settingsView);
        }



        /// <summary>
        /// Returns true when the action finishes without throwing. On any exception it logs the
        /// error with the method name and the exception. It then shows a warning that includes the
        /// exception message and returns false, so the caller stops.
        /// </summary>
        private bool TryAndShowError(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(new LogEntry(ConfigurationLoggingEvents.RunOperationError) { Message = e.Message }.AddMethodName().AddException(e, true));
                var messageContext = new MessageInfoContext("Внимание", "При проверке возможности выполнить выбранную операцию возникла ошибка.\n" + e.Message,
                                                            MessageCategory.Exclamation);
                UcMessageService.ShowExclamation(messageContext);
                return false;
            }
        }

        /// <summary>
        /// The context is an operation string such as "o:GARVANEX.CFG_ViewChangeset". A refusal
        /// shows a general no-rights warning here, so callers only need to return on false.
        /// </summary>
        private bool Authorize(string context)
        {
            var res = WorkItem.Services.Get<IAuthorizationService>(true).Authorize(context);
            if (!res)
            {
                var messageContext = new MessageInfoContext("Внимание", "Отсутствуют права на выполнение операции",
														MessageCategory.Exclamation);
                UcMessageService.ShowExclamation(messageContext);
            }
            return res;
        }
    }
}
