/*
 * Keeps three presentation-context slots (unified client, subsystem, active window) and notifies
 * every IUcVisualStateUpdateProvider found from the root WorkItem when a context changes, when a
 * refresh is requested, or when a slot's refresh interval has elapsed. Each context change is
 * wrapped in a pair of refreshes: Preparing goes to the old context's id before the swap, and
 * Prepared goes to the new one after it. A WinForms timer polls the slots every 500 ms. Refresh
 * requests made on a thread other than the constructing one are only flagged, and the timer later
 * runs them on that thread. The priority set decides which slot FirstAvailablePresentationContext
 * and GetSortedContexts return first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    internal class UcVisualStateInternalService : IUcVisualStateInternalService
    {
        #region Subclasses

        /// <summary>
        /// Lets DoRefresh and the timer treat the three differently typed slots the same way.
        /// </summary>
        private interface IContextContainer
        {
            Guid Id { get; }
            Boolean WaiteRefresh { get; }
            Boolean HasContext { get; }
            Boolean OneRefresh { get; set; }
            PresentationContext Context { get; set; }
            DateTime LastRefreshTime { get; set; }
        }
        private class ContextContainer<TContext> : IContextContainer
            where TContext : PresentationContext
        {
            #region IContextContainer Members

            public Guid Id
            {
                get
                {
                    // An empty slot reports Guid.Empty. DoRefresh treats that id as nothing to
                    // refresh, which is why the setters reject contexts whose Id is Guid.Empty.
                    if (HasContext == false)
                        return Guid.Empty;

                    return Context.Id;
                }
            }

            public Boolean HasContext
            {
                get { return Context != null; }
            }

            public TContext Context { get; set; }

            PresentationContext IContextContainer.Context
            {
                get { return Context; }
                // The cast throws InvalidCastException when value is not a TContext.
                set { Context = (TContext)value; }
            }

            public DateTime LastRefreshTime { get; set; }

            #endregion

            #region IContextContainer Members


            public bool WaiteRefresh
            {
                get
                {
                    // A pending one-shot request wins over the interval check. An interval of zero
                    // or less turns automatic refresh off.
                    if (HasContext == false)
                        return false;

                    if (OneRefresh)
                        return true;

                    var c = Context;
                    if (c.UcEnvironmentRefreshInterval <= 0)
                        return false;


                    // A slot that was never refreshed still has LastRefreshTime equal to
                    // DateTime.MinValue, so it is due at the first check. For example, with an
                    // interval of 2000 and a last refresh at 10:00:00.000, this is false at
                    // 10:00:01.900 and true just after 10:00:02.000.
                    return DateTime.Now > this.LastRefreshTime + TimeSpan.FromMilliseconds(Context.UcEnvironmentRefreshInterval);
                }
            }

            #endregion

            #region IContextContainer Members


            public bool OneRefresh { get; set; }
            
            #endregion
        }

        #endregion

        /// <summary>
        /// A WinForms timer raises Tick through the message loop of the thread that created it,
        /// which is the thread recorded in baseThreadId. Refreshes started from Tick therefore pass
        /// DoRefresh's thread check.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        private WorkItem workItem;

        private ContextContainer<UcPresentationContext> unifiedClientContext = new ContextContainer<UcPresentationContext>();
        private ContextContainer<SubsystemPresentationContext> subsystemContext = new ContextContainer<SubsystemPresentationContext>();
        private ContextContainer<PresentationContext> activeContext = new ContextContainer<PresentationContext>();

        private Int32 baseThreadId;
        private Object lockObject = new Object();

        #region UcVisualStateService Members

        private TimeSpan autoRefreshTimeSpan = TimeSpan.Zero;

        private VisualStateContextPrioritySet contextPriorities = VisualStateContextPrioritySet.Default;

        /// <summary>
        /// Конструктор по умолчанию для контейнера.
        /// </summary>
        [InjectionConstructor]
        public UcVisualStateInternalService(WorkItem workItem)
        {
            this.workItem = workItem;
            refreshTimer = new System.Windows.Forms.Timer();
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);

            // This thread is the only one on which DoRefresh actually calls providers.
            baseThreadId = Thread.CurrentThread.ManagedThreadId;

            RefreshTimerStatus();
        }


        private void RefreshTimerStatus()
        {
            // With a 500 ms poll, a due or deferred refresh can wait up to about half a second
            // before it runs.
            refreshTimer.Interval = 500;
            refreshTimer.Start();
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            // The three slots are checked on their own, in this order, so a single tick can
            // refresh more than one of them.
            if (unifiedClientContext.WaiteRefresh)
            {
                System.Diagnostics.Trace.WriteLine("UcVisualStateInternalService.Refresh - [UnifiedClientContext] -- Async Version");
                // Stage None makes the provider sort comparer return 0.
                DoRefresh(unifiedClientContext.Id, VisualStateUpdateStageEvent.None, VisualStateUpdateEvent.AutomaticUpdate);
            }
            if (subsystemContext.WaiteRefresh)
            {
                System.Diagnostics.Trace.WriteLine("UcVisualStateInternalService.Refresh - [SubsystemContext] -- Async Version");
                DoRefresh(subsystemContext.Id, VisualStateUpdateStageEvent.None, VisualStateUpdateEvent.AutomaticUpdate);
            }
            if (activeContext.WaiteRefresh)
            {
                System.Diagnostics.Trace.WriteLine("UcVisualStateInternalService.Refresh - [ActiveContext] -- Async Version");
                DoRefresh(activeContext.Id, VisualStateUpdateStageEvent.None, VisualStateUpdateEvent.AutomaticUpdate);
            }
        }
        #endregion


        private void DoRefresh(Guid contextId, VisualStateUpdateStageEvent stage, VisualStateUpdateEvent reason)
        {
            IContextContainer c = null;
            {
                // The slot is found by matching ids, checking active first, then subsystem, then
                // unified client. If two slots hold the same id, the active slot wins. An id that
                // matches no slot is ignored silently.
                if (contextId == Guid.Empty)
                    return;

                if (activeContext.Id == contextId)
                    c = activeContext;
                else if (subsystemContext.Id == contextId)
                    c = subsystemContext;
                else if (unifiedClientContext.Id == contextId)
                    c = unifiedClientContext;
                else
                    return;
            }


            // On another thread, the request is only marked on the slot. The timer later runs it
            // as AutomaticUpdate with stage None, so the stage and reason of the original request
            // are not kept.
            if (baseThreadId != Thread.CurrentThread.ManagedThreadId)
            {
                c.OneRefresh = true;
                return;
            }
            // Clearing the flag here means one run consumes any pending deferred request.
            c.OneRefresh = false;


            // Providers are looked up again on every call, searching up from the root WorkItem.
            // They are copied into a new list before sorting.
            List<IUcVisualStateUpdateProvider> providers = new List<IUcVisualStateUpdateProvider>(workItem.RootWorkItem.Providers.GetProviders<IUcVisualStateUpdateProvider>(SearchMode.Up));
            // Preparing sorts by ascending Priority and Prepared by descending Priority, so the
            // provider that prepares first finishes last. For example, with priorities 1 and 5,
            // Preparing calls 1 then 5, and Prepared calls 5 then 1.
            providers.Sort(delegate(IUcVisualStateUpdateProvider p1, IUcVisualStateUpdateProvider p2)
            {
                switch (stage)
                {
                    case VisualStateUpdateStageEvent.Preparing:
                        return p1.Priority - p2.Priority;

                    case VisualStateUpdateStageEvent.Prepared:
                        return p2.Priority - p1.Priority;

                    default:
                        {
                            return 0;
                        }
                }
            });

            // Each provider receives the current contents of all three slots and the current
            // priority set, not only the context being refreshed.
            UcVisualStateRefreshInfo info = new UcVisualStateRefreshInfo(contextId, stage, reason, contextPriorities,
                this.unifiedClientContext.Context, this.subsystemContext.Context, this.activeContext.Context);
            foreach (IUcVisualStateUpdateProvider p in providers)
            {
                p.Refresh(info);
            }
            // This is set only after every provider returns. If a provider throws, the exception
            // propagates and LastRefreshTime keeps its old value.
            c.LastRefreshTime = DateTime.Now;
        }


        private void RefreshInternal(Guid contextId, VisualStateUpdateStageEvent stage, VisualStateUpdateEvent reason)
        {
            DoRefresh(contextId, stage, reason);
        }


        /// <summary>
        /// A null argument clears the subsystem slot. When the old or new slot is empty, its
        /// Guid.Empty id makes the matching Preparing or Prepared refresh do nothing.
        /// </summary>
        private bool SetSubsystemPresentationContextInternal(SubsystemPresentationContext subsystemContext)
        {
            if (subsystemContext != null && subsystemContext.Id == Guid.Empty)
                throw new ArgumentException("Empty Guid is internal Identificator and couldn`t be used for context identifier.", "subsystemContext");

            // Uses reference equality, so a different object with the same Id still counts as a
            // change.
            if (!Object.ReferenceEquals(this.subsystemContext.Context, subsystemContext))
            {
                RefreshInternal(this.subsystemContext.Id, VisualStateUpdateStageEvent.Preparing, VisualStateUpdateEvent.SubsystemContextChanged);
                this.subsystemContext.Context = subsystemContext;
                RefreshInternal(this.subsystemContext.Id, VisualStateUpdateStageEvent.Prepared, VisualStateUpdateEvent.SubsystemContextChanged);
                return true;
            }
            return false;
        }

        #region IUcVisualStateInternalService Members
        public bool RePrioritizeContexts(VisualStateContextPrioritySet prioritySet)
        {
            if (prioritySet == null)
                throw new ArgumentNullException("prioritySet");


            if (contextPriorities != prioritySet)
            {
                // Preparing goes to the first available context under the old priorities, and
                // Prepared goes to the first available one under the new priorities. When no slot
                // is filled, Guid.Empty is passed and both refreshes are skipped.
                RefreshInternal((FirstAvailablePresentationContext != null) ? FirstAvailablePresentationContext.Id : Guid.Empty, VisualStateUpdateStageEvent.Preparing, VisualStateUpdateEvent.PriorityChanged);
                contextPriorities = prioritySet;
                RefreshInternal((FirstAvailablePresentationContext != null) ? FirstAvailablePresentationContext.Id : Guid.Empty, VisualStateUpdateStageEvent.Prepared, VisualStateUpdateEvent.PriorityChanged);
                return true;
            }
            return false;
        }

        public bool RePrioritizeContexts(VisualStateContextType primary, VisualStateContextType secondary, VisualStateContextType tertiary)
        {
            VisualStateContextPrioritySet prioritySet = new VisualStateContextPrioritySet(primary, secondary, tertiary);
            return RePrioritizeContexts(prioritySet);
        }

        public VisualStateContextPrioritySet GetPrioritiesSet()
        {
            // Returns the result of Clone() instead of the stored set.
            return contextPriorities.Clone();
        }

        public UcPresentationContext UnifiedClientPresentationContext
        {
            get { return unifiedClientContext.Context; }
        }
        public SubsystemPresentationContext ActiveSubsystemPresentationContext
        {
            get { return subsystemContext.Context; }
        }
        public PresentationContext ActiveWindowPresentationContext
        {
            get { return activeContext.Context; }
        }
        public PresentationContext FirstAvailablePresentationContext
        {
            get
            {
                // Walks the priorities in order and returns the first filled slot, or null when
                // all are empty. For example, with the order subsystem, unified client, active
                // window and only the active slot filled, the active context is returned.
                foreach (VisualStateContextType type in contextPriorities.Priorities)
                {
                    switch (type)
                    {
                        case VisualStateContextType.SubsystemContext:
                            if (subsystemContext.HasContext)
                                return subsystemContext.Context;
                            break;
                        case VisualStateContextType.UnifiedClientContext:
                            if (unifiedClientContext.HasContext)
                                return unifiedClientContext.Context;
                            break;
                        case VisualStateContextType.ActiveWindowContext:
                            if (activeContext.HasContext)
                                return activeContext.Context;
                            break;
                    }
                }
                return null;
            }
        }
        public List<PresentationContext> GetSortedContexts()
        {
            List<PresentationContext> contexts = new List<PresentationContext>();
            // Uses the same order as FirstAvailablePresentationContext but collects every filled
            // slot. The result is an empty list when none is filled.
            foreach (VisualStateContextType type in contextPriorities.Priorities)
            {
                switch (type)
                {
                    case VisualStateContextType.SubsystemContext:
                        if (subsystemContext.HasContext)
                            contexts.Add(subsystemContext.Context);
                        break;
                    case VisualStateContextType.UnifiedClientContext:
                        if (unifiedClientContext.HasContext)
                            contexts.Add(unifiedClientContext.Context);
                        break;
                    case VisualStateContextType.ActiveWindowContext:
                        if (activeContext.HasContext)
                            contexts.Add(activeContext.Context);
                        break;
                }
            }
            return contexts;
        }

        /// <summary>
        /// Установление презентационного контекста для ВВС.
        /// </summary>
        /// <param name="unifiedClientContext"></param>
        public bool SetUnifiedClientPresentationContext(UcPresentationContext unifiedClientContext)
        {
            // Unlike the subsystem slot, the unified-client slot cannot be cleared.
            if (unifiedClientContext == null)
                throw new ArgumentNullException("unifiedClientContext");

            if (unifiedClientContext.Id == Guid.Empty)
                throw new ArgumentException("Empty Guid is internal Identificator and couldn`t be used for context identifier.", "unifiedClientContext");

            if (!Object.ReferenceEquals(this.unifiedClientContext.Context, unifiedClientContext))
            {
                // Without a previous context, there is no old id to send Preparing to.
                if (this.unifiedClientContext.HasContext)
                    RefreshInternal(this.unifiedClientContext.Id, VisualStateUpdateStageEvent.Preparing, VisualStateUpdateEvent.UnifiedClientContextChanged);
                this.unifiedClientContext.Context = unifiedClientContext;
                RefreshInternal(this.unifiedClientContext.Id, VisualStateUpdateStageEvent.Prepared, VisualStateUpdateEvent.UnifiedClientContextChanged);
                return true;
            }
            return false;
        }

        public bool SetSubsystemPresentationContext(SubsystemPresentationContext subsystemContext)
        {
            // When the subsystem context is already the same reference, this returns false and
            // leaves the active slot alone. Otherwise it also clears the active-window slot by
            // passing null.
            return (!Object.ReferenceEquals(subsystemContext, this.subsystemContext.Context)
                && SetActivePresentationContext(subsystemContext, null));
        }

        public bool SetActivePresentationContext(SubsystemPresentationContext subsystemContext, PresentationContext activeContext)
        {
            // Validation comes before any change, so an invalid argument leaves both slots
            // unchanged.
            if(activeContext != null && activeContext.Id == Guid.Empty)
                throw new ArgumentException("Empty Guid is internal Identificator and couldn`t be used for context identifier.", "activeContext");

            // The subsystem change runs first, so its refresh pair sees the old active context in
            // the snapshot.
            bool subsystemContextIsChanged = SetSubsystemPresentationContextInternal(subsystemContext);


            if (!Object.ReferenceEquals(this.activeContext.Context, activeContext))
            {
                RefreshInternal(this.activeContext.Id, VisualStateUpdateStageEvent.Preparing, VisualStateUpdateEvent.ActiveWindowContextChanged);
                this.activeContext.Context = activeContext;
                RefreshInternal(this.activeContext.Id, VisualStateUpdateStageEvent.Prepared, VisualStateUpdateEvent.ActiveWindowContextChanged);
                return true;
            }

            // Returns true when either slot changed.
            return subsystemContextIsChanged;
        }

        public void Refresh(Guid internalSubsystemId, Guid contextId)
        {
            if (contextId == Guid.Empty)
                throw new ArgumentException("Empty Guid is internal Identificator and couldn`t be used for refresh.");

            // The id must match a currently filled slot, or nothing happens.
            RefreshInternal(contextId, VisualStateUpdateStageEvent.None, VisualStateUpdateEvent.ExplicitUpdate);
        }

        public void SaveActiveState(Guid internalSubsystemId, Guid contextId)
        {
            if (contextId == Guid.Empty)
                throw new ArgumentException("Empty Guid is internal Identificator and couldn`t be used for save.");

            // Runs the same path as Refresh, with SaveActiveState as the reason.
            RefreshInternal(contextId, VisualStateUpdateStageEvent.None, VisualStateUpdateEvent.SaveActiveState);
        }
        #endregion


    }
}
