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

namespace CommonComponents.Uc.Infrastructure.Library {
    /// <summary>
    /// Shell application base that registers subsystem provider factories from configuration once
    /// the shell exists.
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

        /// <summary>
        /// Adds the publisher registration strategy at the Initialization stage, after the base
        /// strategies.
        /// </summary>
        protected override void AddBuilderStrategies(Builder builder) {
            base.AddBuilderStrategies(builder);
            builder.Strategies.AddNew<RegisterPublishersStrategy>(BuilderStage.Initialization);
        }

        /// <summary>
        /// Runs after the base so the root WorkItem services are ready; the factory and manager
        /// services must be registered or Get throws.
        /// </summary>
        protected override void AfterShellCreated() {
            base.AfterShellCreated();

            ISubsystemFactoryService factoryService = RootWorkItem.Services.Get<ISubsystemFactoryService>(true);
            ISubsystemManagerService managerService = RootWorkItem.Services.Get<ISubsystemManagerService>(true);

            // One factory per configured provider, in configuration order.
            // subsystemProvidersSection must be assigned before this runs or this throws
            // NullReferenceException.
            foreach (SubsystemProviderItemSettings itemSettings in subsystemProvidersSection.ProvidersSettings) {

                // Type.GetType returns null for an unresolvable name (no assembly-qualified name
                // outside this assembly and mscorlib), and null is passed straight on.
                factoryService.AddProviderFactory(
                    new SubsystemInstanceInfoContext(
                      itemSettings.Name, itemSettings.UfName, itemSettings.Description, itemSettings.AnyProps, true), 
                      Type.GetType(itemSettings.FactoryType));
            }
        }
        #endregion

        #region other private and protected 
        private CommonComponents.Uc.Configuration.SubsystemProvidersSection subsystemProvidersSection;
        private WindowTitleSection windowTitleSection;

        private const string STR_UnifiedClientShortName = "ЕКП";
        private const string STR_UnifiedClientFullName = "Единое Клиентское Приложение";
        #endregion
    }
}
