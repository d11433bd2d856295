/*
 * Base application for the shell. It adds a builder strategy, registers the root work item's
 * services in a set order, reading the subsystemProviders and windowTitle sections of the
 * configuration file, and, once the shell form exists, adds one subsystem provider factory per
 * configured provider. AddServices fills the two section fields that AfterShellCreated reads
 * later, so it relies on the base application calling AddServices first. The unified client is
 * itself registered as a virtual subsystem, and its id keys the root's private services.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using CommonComponents.Instrumentation;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;
using System.Xml.XPath;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Library.Services;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Library.BuilderStrategies;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Configuration;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Exceptions;
using CommonComponents.ExceptionHandling;
using CommonComponents.GenericHost.AppHost.Contract;
using CommonComponents.GenericHost.Contract;
using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Library {
    /// <summary>
    /// TWorkItem must have a public parameterless constructor and TShell must be a Form; both type
    /// arguments are passed on to the Infragistics shell application base.
    /// </summary>
    public abstract class SmartClientApplication<TWorkItem, TShell> : IGFormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        protected override Infragistics.Win.ShowInkButton ProvideInkSupport
        {
            get
            {
                return Infragistics.Win.ShowInkButton.WhenInkAvailable;
            }
        }
        
        

        #region IGFormApplication Members

        protected override void AddBuilderStrategies(Builder builder) {
            base.AddBuilderStrategies(builder);
            // This strategy is added after the base strategies, at the Initialization stage, so it
            // takes part in building the objects the builder creates from then on.
            builder.Strategies.AddNew<RegisterPublishersStrategy>(BuilderStage.Initialization);
        }

        protected override void AfterShellCreated() {
            // The base runs first, so the shell and the root services exist before any factory is
            // added.
            base.AfterShellCreated();

            // Get with true throws if a service is missing; AddServices registers both.
            ISubsystemFactoryService factoryService = RootWorkItem.Services.Get<ISubsystemFactoryService>(true);
            ISubsystemManagerService managerService = RootWorkItem.Services.Get<ISubsystemManagerService>(true);

            // This is empty when the section was absent, because AddServices then used a default
            // section, and the loop adds no factories.
            foreach (SubsystemProviderItemSettings itemSettings in subsystemProvidersSection.ProvidersSettings) {

                // Type.GetType needs an assembly-qualified name unless the factory type is in the
                // calling assembly or mscorlib, and it returns null for a name it cannot resolve.
                factoryService.AddProviderFactory(
                    new SubsystemInstanceInfoContext(
                      itemSettings.Name, itemSettings.UfName, itemSettings.Description, itemSettings.AnyProps, true), 
                      Type.GetType(itemSettings.FactoryType));
            }
        }

        /// <summary>
        /// Reads the two sections of the shell host's profile and creates the root services, each after those
        /// its constructor takes; the last step makes the unified client's own (virtual) subsystem, which the
        /// shell form's options need.
        /// </summary>
        protected override void AddServices() {
            base.AddServices();

            // GetSection returns null when the file has no such section, and a new default section
            // is used instead, so ApplicationName is "" and no fragments are listed. A section of
            // another type under this name makes the cast throw InvalidCastException.
            subsystemProvidersSection = (SubsystemProvidersSection)ConfigurationManager.GetSection(SubsystemProvidersSectionName) ?? new SubsystemProvidersSection();
            windowTitleSection = (WindowTitleSection)ConfigurationManager.GetSection(WindowTitleSectionName) ?? new WindowTitleSection();

            WorkItem root = RootWorkItem;
            // The host's policy and logger, or silent ones without a host.
            UcExceptionPolicyInternalService exceptionPolicy = new UcExceptionPolicyInternalService(root.Services.Get<IExceptionPolicy>());
            root.Services.Add<IUcExceptionPolicyInternalService>(exceptionPolicy);
            root.Services.Add<IUcLoggerInternalService>(new UcLoggerInternalService(root.Services.Get<ILoggerService>()));
            UcResourceManagersService resourceManagers = new UcResourceManagersService(null);
            // The shared images, under the name that the views' presentation contexts give.
            resourceManagers.Add(Interface.Constants.ResourceManagerNames.UnifiedClient, new System.Resources.ResourceManager("CommonComponents.Uc.Infrastructure.Resources", typeof(SmartClientApplication<,>).Assembly));
            root.Services.Add<IUcResourceManagersService>(resourceManagers);
            // AddNew builds the service through ObjectBuilder, resolving its constructor's
            // dependencies from the services already registered.
            root.Services.AddNew<SubsystemFactoryService, ISubsystemFactoryService>();

            // A new Guid is made on each start, so the unified client's id differs from one run to
            // the next.
            PrivateVirtualSubsystemInstanceInfo unifiedClient = new PrivateVirtualSubsystemInstanceInfo(Guid.NewGuid(),
                new VirtualSubsystem.InstanceProvider(new SubsystemInstanceInfoContext(
                    Interface.Constants.PrivateSubsystemsNames.UnifiedClientSubsystem, STR_UnifiedClientShortName, STR_UnifiedClientFullName)));
            SubsystemManagerService manager = new SubsystemManagerService(root, unifiedClient);
            root.Services.Add<ISubsystemManagerService>(manager);

            // The window-title and log settings from configuration go onto the unified client's
            // feature context.
            UcFeatureContext featureContext = manager.UnifiedClientInfo.FeatureContext;
            featureContext.WindowTitleInfo = new ApplicationWindowTitleInfo(windowTitleSection.ApplicationName);
            // Fragments are added in the order the collection yields them; their ids are copied as
            // they are, neither sorted nor checked for duplicates here.
            foreach (WindowTitleFragmentSettings fragment in windowTitleSection.WindowTitleFragmentSettings)
                featureContext.WindowTitleInfo.Fragments.Add(new ApplicationWindowTitleFragment { Id = fragment.Id, Context = fragment.Context, Item = fragment.Item, Format = fragment.Format });
            // An empty or missing log name leaves the context's own value in place, while
            // MaxLogSize and MaxLogDays are copied whatever they hold.
            if (!string.IsNullOrEmpty(subsystemProvidersSection.LogName))
                featureContext.LogNameFragment = subsystemProvidersSection.LogName;
            featureContext.MaxLogSize = subsystemProvidersSection.MaxLogSize;
            featureContext.MaxLogDays = subsystemProvidersSection.MaxLogDays;

            root.Services.AddNew<UcMessageService, IUcMessageService>();
            // The instance is kept in a local because the navigation service below and
            // UcVisualStatePrivateService are both given this same object.
            IUcVisualStateInternalService visualState = root.Services.AddNew<UcVisualStateInternalService, IUcVisualStateInternalService>();
            // This service is built by hand rather than through AddNew, so it gets exactly these
            // manager, visual-state and policy instances.
            root.Services.Add<ISubsystemNavigationInternalService>(new SubsystemNavigationInternalService(manager, visualState, exceptionPolicy));
            root.Services.AddNew<VesManagerInternalService, IVesManagerInternalService>();
            root.Services.AddNew<CnsManagerInternalService, ICnsManagerInternalService>();
            WindowsManagerInternalService windowsManager = root.Services.AddNew<WindowsManagerInternalService, IWindowsManagerInternalService>();
            // The same windows manager object is registered again under IWindowsTreeService, so
            // both lookups return one instance.
            root.Services.Add<IWindowsTreeService>(windowsManager);
            IUcEventLogInternalService eventLog = root.Services.AddNew<UcEventLogInternalService, IUcEventLogInternalService>();
            // This goes into Providers, not Services, under IUcMessageProvider.
            root.Providers.AddNew<Providers.UcMessageEventLogProvider, IUcMessageProvider>();
            IUcOptionsInternalService options = root.Services.AddNew<UcOptionsInternalService, IUcOptionsInternalService>();
            root.Services.AddNew<SearchInternalService, ISearchInternalService>();
            root.Services.AddNew<UcSubsystemIntegrationInternalService, IUcSubsystemIntegrationInternalService>();
            root.Services.AddNew<UcCommandService, IUcCommandService>();
            root.Services.AddNew<WorkspaceLocatorService, IWorkspaceLocatorService>();
            root.Services.AddNew<IsolatedWorkItemControllerService, IIsolatedWorkItemControllerService>();

            // The root's modules come from ProfileCatalog.xml beside this assembly.
            root.Services.AddNew<PrivateBinProfileCatalogModuleInfoStore, IModuleInfoStore>();
            // The CAB service collection refuses a second service of a type it already holds, so
            // the base's module enumerator and loader are removed before their replacements are
            // added.
            root.Services.Remove<IModuleEnumerator>();
            root.Services.Remove<IModuleLoaderService>();
            root.Services.AddNew<XmlStreamDependentModuleEnumerator, IModuleEnumerator>();
            root.Services.AddNew<DependentModuleLoaderService, IModuleLoaderService>();
            root.Services.AddNew<ActionCatalogService, IActionCatalogService>();
            root.Services.AddNew<EntityTranslatorService, IEntityTranslatorService>();

            // The virtual subsystem makes up its own id: the root's private services take it from there.
            Guid id = unifiedClient.PrivateId;
            // Each private service wraps the matching internal instance created above, together
            // with this id.
            root.Services.Add<IUcOptionsPrivateService>(new UcOptionsPrivateService(id, options));
            root.Services.Add<IUcVisualStatePrivateService>(new UcVisualStatePrivateService(id, visualState));
            root.Services.Add<IWindowsManagerPrivateService>(new WindowsManagerPrivateService(id, windowsManager));
            root.Services.Add<IUcEventLogService>(new UcEventLogService(id, eventLog));

            // This is called last, once all the root services above are registered.
            manager.EnvironmentWasPrepared();
        }
        #endregion

        #region other private and protected 
        /// <summary>The names of the two sections in the shell host's profile.</summary>
        public const string SubsystemProvidersSectionName = "subsystemProviders";
        /// <summary>
        /// Both names are passed to ConfigurationManager.GetSection, so the configuration file must
        /// declare its sections under them.
        /// </summary>
        public const string WindowTitleSectionName = "windowTitle";

        /// <summary>
        /// Both fields are set in AddServices and read again in AfterShellCreated.
        /// </summary>
        private CommonComponents.Uc.Configuration.SubsystemProvidersSection subsystemProvidersSection;
        private WindowTitleSection windowTitleSection;

        /// <summary>
        /// The short and full names given to the unified client's instance info.
        /// </summary>
        private const string STR_UnifiedClientShortName = "ЕКП";
        private const string STR_UnifiedClientFullName = "Единое Клиентское Приложение";
        #endregion
    }
}
