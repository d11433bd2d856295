/*
 * Presenter for the options editor layout that forwards the view's requests to the injected
 * options service. Through it the view gets all option contexts, the subsystem info contexts, the
 * options and special name of one subsystem, and Save/Read. The presenter keeps no option data of
 * its own, so every property read or method call goes back to the service.
 */
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    public class OptionsEditorPresenter : Presenter<OptionsEditorLayout>
    {
        IUcOptionsInternalService optionsService;

        PresentationContext context;
        ISubsystemManagerService subsystemManagerService;

        /// <summary>
        /// ObjectBuilder picks this constructor to supply both services when it builds the
        /// presenter.
        /// </summary>
        [InjectionConstructor]
        public OptionsEditorPresenter(IUcOptionsInternalService optionsService, ISubsystemManagerService subsystemManagerService)
        {
            this.optionsService = optionsService;
            this.subsystemManagerService = subsystemManagerService;
        }

        public IEnumerable<OptionsDataContextBase> OptionsCollections
        {
            // Nothing is cached here, so each enumeration calls GetAll on the service again.
            get { return optionsService.GetAll(); }
        }

        public IEnumerable<CommonComponents.Uc.Infrastructure.Interface.Contexts.SubsystemInstanceInfoContext> SubsystemInfoCollection
        {
            get { return optionsService.SubsystemInfoContexts; }
        }


        /// <summary>
        /// Takes a subsystem info context, not a plain id, and passes it straight to the service
        /// overload of GetAll.
        /// </summary>
        public IEnumerable<OptionsDataContextBase> SubsystemOptions(SubsystemInstanceInfoContext subsystemId)
        {
            return optionsService.GetAll(subsystemId);
        }

        internal string GetSubsystemUfname(SubsystemInstanceInfoContext subsystemId)
        {
            return optionsService.GetSubsystemSpecialUfName(subsystemId);
        }

        /// <summary>
        /// Stored only so callers can set and read it; no other member of the presenter uses it.
        /// </summary>
        public PresentationContext Context
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        /// Asks the view from the Presenter base to reload its data, which it does through the
        /// collection properties above.
        /// </summary>
        internal void UpdateOptionsCollection()
        {
            View.RefreshData();
        }

        public void Save()
        {
            optionsService.Save();
        }
        /// <summary>
        /// Read reloads only inside the service and does not refresh the view, so a caller that
        /// needs the view updated must also call UpdateOptionsCollection.
        /// </summary>
        public void Read()
        {
            optionsService.Read();
        }

    }
}
