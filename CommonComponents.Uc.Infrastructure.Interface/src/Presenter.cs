using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.WinForms;
using CommonComponents.ExceptionHandling;
using CommonComponents.Instrumentation;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Interface
{
    /// <summary>
    /// Implements the baseclass for a CAB Presenter.
    /// </summary>
    public abstract class Presenter<TView> : IDisposable
    {

        TView view;
        WorkItem workItem;

        IUcEventLogService ucEventLogService;
        IExceptionPolicy ucExceptionPolicy;
        ILoggerService ucLoggerService;
        IUcMessageService ucMessageService;

        #region IDisposable

        /// <summary>
        /// Finalizes an instance of the <see cref="T:CommonComponents.Uc.Infrastructure.Interface.Presenter"/> class.
        /// </summary>
        ~Presenter()
        {
            // The finalizer passes false, so the work item is left alone, since it may already
            // have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Performs additional custom process before releasing resource.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer no longer needs to run, because the cleanup
            // is already done.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes resrouces owned by the presenter.
        /// </summary>
        /// <param name="disposing">true when called from <see cref="Dispose()"/>; false when called from the finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose removes the presenter from the work item's Items; a
            // finalizer run leaves the work item as it is.
            if (disposing)
            {
                // Dispose is tolerated on a presenter that was never initialized, because workItem
                // is then null.
                if (workItem != null)
                {
                    workItem.Items.Remove(this);
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles events that occur after a view is set. 
        /// </summary>
        protected virtual void OnViewSet()
        {
            
        }

        /// <summary>
        /// Closes the view.
        /// </summary>
        protected virtual void CloseView()
        {
            // WorkItem must be set through Initialize first, otherwise this throws
            // NullReferenceException; the view is closed only if the window manager knows its
            // smart part id.
            IWindowsManagerService windowManagerService = WorkItem.Services.Get<IWindowsManagerService>();

            Guid windowGuid;
            if (windowManagerService.TryGetSmartPartId(View, out windowGuid))
            {
                windowManagerService.TryClose(windowGuid);
            }

        }

        /// <summary>
        /// Initializes fields.
        /// </summary>
        /// <param name="workItem">The work item the presenter belongs to.</param>
        [InjectionMethod]
        public void Initialize(WorkItem workItem)
        {
            // This is run by ObjectBuilder through InjectionMethod when the presenter is built in
            // a work item, so the service properties stay null until then.
            this.workItem = workItem;

            // Get with true throws if a service is not registered, so a missing service makes
            // building the presenter fail instead of leaving a null field.
            ucExceptionPolicy = this.workItem.Services.Get<IExceptionPolicy>(true);
            ucMessageService = this.workItem.Services.Get<IUcMessageService>(true);
            ucEventLogService = this.workItem.Services.Get<IUcEventLogService>(true);
            ucLoggerService = this.workItem.Services.Get<ILoggerService>(true);

        }

        /// <summary>
        /// Called when a view is ready.
        /// </summary>
        public virtual void OnViewReady()
        {
        }

        /// <summary>
        /// Gets or sets the view of the current presenter.
        /// </summary>
        public TView View
        {
            get { return view; }
            set
            {
                // The field is assigned first, so OnViewSet overrides already see the new view
                // through View; the hook also runs when null is assigned.
                view = value;
                OnViewSet();
            }
        }

        /// <summary>
        /// Gets the current workitem.
        /// </summary>
        public WorkItem WorkItem
        {
            get { return workItem; }
        }


        /// <summary>
        /// Gets the unified client event log service.
        /// </summary>
        public IUcEventLogService UcEventLogService
        {
            get { return ucEventLogService; }
        }

        /// <summary>
        /// Gets the unified client exception policy.
        /// </summary>
        public IExceptionPolicy UcExceptionPolicy
        {
            get { return ucExceptionPolicy; }
        }

        /// <summary>
        /// Gets the unified client logger service.
        /// </summary>
        public ILoggerService UcLoggerService
        {
            get { return ucLoggerService; }
        }

        /// <summary>
        /// Gets the unified client message service.
        /// </summary>
        public IUcMessageService UcMessageService
        {
            get { return ucMessageService; }
        }
    }
}
