/*
 * Prepares the services of an isolated work item: it adds a profile-catalog module info store,
 * swaps the module enumerator and loader for dependent-module variants, adds a command service,
 * and reports that the parent should be hidden.
 */
namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    using System;

    using CommonComponents.Uc.Cab.Extension;
    using CommonComponents.Uc.Infrastructure.Interface.Services;
    using Microsoft.Practices.CompositeUI.Services;

    internal class IsolatedWorkItemControllerService : IIsolatedWorkItemControllerService
    {
        #region Implementation of IIsolatedWorkItemControllerService

        public void InitializeServices(IsolatedWorkItem isolatedWorkItem)
        {
            if (isolatedWorkItem == null)
            {
                throw new ArgumentNullException("isolatedWorkItem");
            }

            isolatedWorkItem.Services.AddNew<ProfileCatalogModuleInfoStore, IModuleInfoStore>();
            // The inherited enumerator and loader are removed first so that the work item resolves
            // the replacements added on the next lines.
            isolatedWorkItem.Services.Remove<IModuleEnumerator>();
            isolatedWorkItem.Services.Remove<IModuleLoaderService>();
            isolatedWorkItem.Services.AddNew<XmlStreamDependentModuleEnumerator, IModuleEnumerator>();
            isolatedWorkItem.Services.AddNew<DependentModuleLoaderService, IModuleLoaderService>();
            isolatedWorkItem.Services.AddNew<UcCommandService, IUcCommandService>();
        }

        public bool HideParent
        {
            // Constant for every isolated work item this service sets up.
            get { return true; }
        }

        #endregion
    }
}
