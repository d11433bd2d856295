/*
 * Holds the state of one UC window: its presentation context, owning subsystem, workspace, smart
 * part, work item, attached pane, command caller, intersystem navigation tickets and its place in
 * a parent/child window tree. The constructor validates its input and links the new window under
 * its parent. The smart part, work item and pane are held only through weak references, so the
 * window does not keep them alive. Nearly every member calls GuardDisposed first and throws once
 * Dispose has run. Teardown expects an order: children are removed first, DoOrphan unlinks the
 * window from its parent and owner, and Dispose refuses to run while any child remains.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Contains complete information about UC window
    /// </summary>
    internal class WindowInfo : IWindowInfo, IDisposable
    {
        #region Fields

        private readonly Guid subsystemId;
        /// <summary>
        /// Set only by Dispose; GuardDisposed reads it to reject access afterwards.
        /// </summary>
        private bool isDisposed = false;
        private PresentationContext context;
        private SubsystemInstanceInfoContext subsystemInfo;
        /// <summary>
        /// Copied from the parent's Id at construction, or Guid.Empty when there is no parent; the
        /// parent's AddChild compares it with its own Id.
        /// </summary>
        private Guid parentWindowId;

        /// <summary>
        /// Intersystem window Node info tickets dictionary.
        /// </summary>
        Dictionary<Guid, NavigationNodePublishInfo> intersystemWindowTicketDictionary;

        /// <summary>
        /// Parent win
        /// </summary>
        private WindowInfo parent;

        /// <summary>
        /// Child windows of current window
        /// </summary>
        private List<WindowInfo> childs;

        /// <summary>
        /// Store window in that
        /// </summary>
        private WindowInfoCollection owner;

        /// <summary>
        /// Workspace name where UC windows were loaded
        /// </summary>
        private string workspaceName;

        /// <summary>
        /// Smartpart weak reference
        /// </summary>
        private WeakReference smartPartReference;

        /// <summary>
        /// Weak reference
        /// </summary>
        private WeakReference smartPartWorkItemReference;

        /// <summary>
        /// COntroller's collection
        /// </summary>
        private VisualizationControllerCollection uiVisualization;

        /// <summary>
        /// Command caller process
        /// </summary>
        private ICommandCallerConstructor commandCallerConstructor;

        private IWindowEventsPublicatorInternal eventsPublicator;

        /// <summary>
        /// Created empty for each window and exposed through WindowPolicy, which does not call
        /// GuardDisposed.
        /// </summary>
        private PolicyContainer windowPolicy;
        private DateTime loadTime;
        /// <summary>
        /// Pane and paneId are set together only by AttachPane and stay null until then; the pane
        /// is held weakly.
        /// </summary>
        private WeakReference pane = null;
        private string paneId = null;

        /// <summary>
        /// Plain flag with no disposed check; in this class, only the Closing property reads or
        /// writes it.
        /// </summary>
        private bool closing;
        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="infoPack"></param>
        /// <param name="subsystemId"></param>
        /// <param name="subsystemInfo"></param>
        /// <param name="owner"></param>
        /// <param name="parent"></param>
        /// <param name="commandCallerConstructor"></param>
        /// <param name="eventsPublicator"></param>
        public WindowInfo(
            UcWindowInfoPack infoPack, 
            Guid subsystemId, 
            SubsystemInstanceInfoContext subsystemInfo, 
            WindowInfoCollection owner, 
            WindowInfo parent,
            ICommandCallerConstructor commandCallerConstructor,
            IWindowEventsPublicatorInternal eventsPublicator)
        {
            // The presentation context and workspace name are required; the window Id and title
            // are read from the context.
            if (infoPack.PresentationContext == null)
                throw new ArgumentNullException("infoPack.PresentationContext");
            
            if (owner == null)
                throw new ArgumentNullException("owner");

            if (string.IsNullOrEmpty(infoPack.WorkspaceName))
                throw new ArgumentNullException("infoPack.WorkspaceName");

            this.windowPolicy = new PolicyContainer();

            // Starts empty with capacity zero; AddNavigationNodePublishInfo fills it.
            this.intersystemWindowTicketDictionary = new Dictionary<Guid, NavigationNodePublishInfo>(0);

            this.commandCallerConstructor = commandCallerConstructor;
            this.eventsPublicator = eventsPublicator;
            // Must exists
            context = infoPack.PresentationContext;
            this.subsystemId = subsystemId;
            this.subsystemInfo = subsystemInfo;
            // Null if not exists
            this.parentWindowId = parent != null ? parent.Id : Guid.Empty;
            // Must exists
            this.workspaceName = infoPack.WorkspaceName;

            this.owner = owner;
            this.parent = parent;

            // Local time of creation, exposed by LoadTime.
            this.loadTime = DateTime.Now;

            // This must run after parentWindowId is set, because the parent's AddChild throws
            // unless that id equals the parent's own Id.
            if (this.parent != null)
                this.parent.AddChild(this);

            // Each window gets its own controller collection, named by a fresh GUID string;
            // Dispose disposes it.
            this.uiVisualization = new VisualizationControllerCollection(Guid.NewGuid().ToString());

            // Must exixts
            this.smartPartReference = new WeakReference(infoPack.SmartPart);
            // The smart part and work item may be collected while the window lives; SmartPart and
            // WorkItem then return null.
            this.smartPartWorkItemReference = new WeakReference(infoPack.WorkItem);

            // The child list is created after the AddChild call above, which touches only the
            // parent's list, not this one.
            this.childs = new List<WindowInfo>();
        }

        #region Public members

        /// <summary>
        /// Проверяет, не произошло ли обращений к объекту окна когда окно уже не инициилизировано.
        /// В случае ошибки - генерирует исключение. Проверка происходит через isDisposed.
        /// </summary>
        public void GuardDisposed()
        {
            // Once Dispose has set isDisposed, any guarded member throws here instead of reaching
            // fields that Dispose has nulled.
            if (isDisposed) throw new InvalidOperationException(String.Format("WindowInfo already Disposed."));
        }


        /// <summary>
        /// Get UC Window Id
        /// </summary>
        public Guid Id
        {
            get
            {
                GuardDisposed();
                // The window Id is the presentation context's Id, not a separate field.
                return context.Id;
            }
        }

        public IPolicyContainer WindowPolicy
        {
            get
            {
                return this.windowPolicy;
            }
        }
        #endregion

        #region Internal members

        /// <summary>
        /// Get Owner subsystem Id
        /// </summary>
        internal Guid SubsystemId
        {
            get
            {
                GuardDisposed();
                return subsystemId;
            }
        }

        /// <summary>
        /// Сведения о подсистеме-владельце управляемого экрана.
        /// При закрытии управляемого экрана все его ссылки будут
        /// сброшены.
        /// </summary>
        public SubsystemInstanceInfoContext SubsystemInfo
        {
            get
            {
                GuardDisposed();
                return subsystemInfo;
            }
        }

        /// <summary>
        /// Gets parent window Id
        /// </summary>
        public Guid ParentWindowId
        {
            get
            {
                GuardDisposed();
                return parentWindowId;
            }
        }

        /// <summary>
        /// Gets windows load time
        /// </summary>
        public DateTime LoadTime
        {
            get
            {
                GuardDisposed();
                return loadTime;
            }
        }

        /// <summary>
        /// Gets window Presentation context
        /// </summary>
        public PresentationContext Context
        {
            get
            {
                GuardDisposed();
                return context;
            }
        }

        /// <summary>
        /// Gets parent window
        /// </summary>
        public WindowInfo Parent
        {
            get
            {
                GuardDisposed(); 
                return parent;
            }
        }

        /// <summary>
        /// Gets controllers for current window
        /// </summary>
        public VisualizationControllerCollection UiVisualization
        {
            get
            {
                GuardDisposed();
                return uiVisualization;
            }
        }

        /// <summary>
        /// Command caller process
        /// </summary>
        public ICommandCallerConstructor CommandCallerConstructor
        {
            get
            {
                GuardDisposed();             
                return commandCallerConstructor;
            }
        }

        public IWindowEventsPublicatorInternal EventsPublicator
        {
            get
            {
                GuardDisposed();                                  
                return eventsPublicator;
            }
        }

        public bool Closing
        {
            get
            {
                return this.closing;
            }
            set
            {
                this.closing = value;
            }
        }

        /// <summary>
        /// Добавление дочернего окна
        /// </summary>
        /// <param name="window">Новое дочернее окно</param>
        public void AddChild(WindowInfo window)
        {
            GuardDisposed();
            // The child must have been built with this window as its parent; otherwise its stored
            // parent id differs from this Id and InvalidOperationException is thrown.
            if (window.parentWindowId != this.Id)
                throw new InvalidOperationException();
            // There is no duplicate check, so adding the same window twice lists it twice.
            childs.Add(window);
        }

        /// <summary>
        /// Удаление дочернего окна
        /// </summary>
        /// <param name="window">Дочернее окно на удаление</param>
        public void RemoveChild(WindowInfo window)
        {
            GuardDisposed();
            // Removes the first matching entry; a window not in the list is ignored.
            childs.Remove(window);
        }


        public void AttachPane(string paneId, object pane)
        {
            if (paneId == null)
                throw new ArgumentNullException("paneId");

            if (pane == null)
                throw new ArgumentNullException("pane");

            GuardDisposed();
            // A pane can be attached only once per window; a second call throws even if it passes
            // the same pane.
            if (this.paneId != null || this.pane != null)
                throw new InvalidOperationException("Pane already attached.");

            this.pane = new WeakReference(pane);
            this.paneId = paneId;
        }

        public void CheckPane(string paneId, object pane)
        {
            if (paneId == null)
                throw new ArgumentNullException("paneId");

            if (pane == null)
                throw new ArgumentNullException("pane");

            GuardDisposed();

            // With no pane attached there is nothing to compare, so the check returns without
            // error.
            if (this.pane == null || this.paneId == null)
                return;

            // The stored pane must be the very same object; if the weak target has been collected,
            // Target is null and this throws as well.
            if (!ReferenceEquals(this.pane.Target, pane))
            {
                throw new InvalidOperationException("Pane was uncontrolled changed.");
            }

            if (!Object.Equals(this.paneId, paneId))
            {
                throw new InvalidOperationException("Pane Id was uncontrolled changed");
            }
        }

        /// <summary>
        /// Add an intersystem Node publish info.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        internal Guid AddNavigationNodePublishInfo(NavigationNodePublishInfo info)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            GuardDisposed();

            // Each added info gets a new random ticket id; the caller keeps it to look the info up
            // later through TryGetNavigationNodePublishInfo or ContainsIntersystemTicketId.
            Guid ticketId = Guid.NewGuid();
            intersystemWindowTicketDictionary.Add(ticketId, info);
            return ticketId;
        }

        /// <summary>
        /// Tries to get intersystem Node publish info.
        /// </summary>
        /// <param name="intersystemTicketId"></param>
        /// <param name="publishInfo"></param>
        /// <returns></returns>
        internal bool TryGetNavigationNodePublishInfo(Guid intersystemTicketId, out NavigationNodePublishInfo publishInfo)
        {
            GuardDisposed();

            return intersystemWindowTicketDictionary.TryGetValue(intersystemTicketId, out publishInfo);
        }

        /// <summary>
        /// Contains the specified intersystem ticket id.
        /// </summary>
        /// <param name="intersystemTicketId"></param>
        /// <returns></returns>
        internal bool ContainsIntersystemTicketId(Guid intersystemTicketId)
        {
            GuardDisposed();

            return intersystemWindowTicketDictionary.ContainsKey(intersystemTicketId);
        }

        /// <summary>
        /// Удаление управляемого окна
        /// </summary>
        internal void DoOrphan()
        {
            GuardDisposed();

            // Children must be orphaned first; the message names this window by its title.
            if (childs != null && childs.Count > 0)
                throw new InvalidOperationException(String.Format("У окна с именем [{0}] есть дочерние окна, они должны быть закры до разрушения окна.", this.WindowTitle));

            // Removing this window from the parent's child list lets the parent pass CanClose,
            // DoOrphan and Dispose afterwards.
            if (this.parent != null)
                parent.RemoveChild(this);

            // Only the owner and parent links are cleared; ParentWindowId still returns the old
            // parent's id.
            this.owner = null;
            this.parent = null;
        }

        /// <summary>
        /// Workspace name to put this Window in.
        /// </summary>
        internal string WorkspaceName
        {
            get
            {
                GuardDisposed();
                return workspaceName;
            }
        }

        /// <summary>
        /// Get SmartPart
        /// </summary>
        internal object SmartPart
        {
            get
            {
                GuardDisposed();
                // Returns null once the smart part has been collected.
                if (smartPartReference.IsAlive)
                    return smartPartReference.Target;
                return null;
            }
        }

        /// <summary>
        /// Get WorkItem
        /// </summary>
        internal WorkItem WorkItem
        {
            get
            {
                GuardDisposed();
                // The cast assumes the stored target is a WorkItem, as passed in the constructor's
                // info pack.
                return smartPartWorkItemReference.IsAlive ? (WorkItem)smartPartWorkItemReference.Target : null;
            }
        }

        #endregion

        #region IWindowInfo Members

        public string PaneId
        {
            get 
            {
                GuardDisposed();
                return this.paneId;
            }
        }

        public TPane GetPane<TPane>() 
            where TPane : class
        {
            GuardDisposed();
            if (pane == null)
                return null;
            // Returns null if no pane is attached, if the pane has been collected, or if it is not
            // of type TPane.
            return pane.Target as TPane;
        }

        public string WindowTitle
        {
            get { 
                GuardDisposed();
                return context.WindowTitle; 
            }
        }

        public bool CanNavigate
        {
            get { 
                GuardDisposed();
                return true; 
            }
        }

        public bool CanClose(out string message)
        {
            GuardDisposed();

            // Applies the same child rule as DoOrphan and Dispose, but reports it through the
            // message instead of an exception; an empty message means closing is allowed.
            if (childs != null && childs.Count > 0)
            {
                // Запрещаем закрывать окно, если у него есть дочернее.
                message = "WindowInfo: HasChilds";
                return false;
            }

            message = string.Empty;
            return true;
        }

        public IList<IWindowInfo> Nodes
        {
            get 
            {
                GuardDisposed();
                // Builds a new list each time, so callers cannot change this window's children
                // through the result.
                List<IWindowInfo> list = new List<IWindowInfo>(childs.Count);
                foreach(var wi in this.childs)
                    list.Add(wi);
                return list;
            }
        }

        public bool IsActive
        {
            get 
            {
                GuardDisposed();
                // Active means the owner collection's ActiveWindow is this exact instance.
                return ReferenceEquals(this, owner.ActiveWindow);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stays readable after disposal because it does not call GuardDisposed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return isDisposed;
            }
        }

        public void Dispose()
        {
            // Dispose refuses to run while children remain; WindowTitle for the message is read
            // while the context is still set.
            if (childs != null && childs.Count > 0)
                throw new InvalidOperationException(String.Format("У окна с именем [{0}] есть дочерние окна, они должны быть закрыты до разрушения окна.", this.WindowTitle));

            // Set before the fields are cleared, so any guarded access from here on throws instead
            // of meeting nulls.
            isDisposed = true;
            ((IDisposable)commandCallerConstructor).Dispose();
            context = null;
            subsystemInfo = null;
            intersystemWindowTicketDictionary.Clear();
            intersystemWindowTicketDictionary = null;
            parent = null;
            childs = null;
            owner = null;
            workspaceName = null;
            smartPartReference = null;
            smartPartWorkItemReference = null;
            // The controller collection is disposed before its reference is dropped, since this
            // window created it.
            uiVisualization.Dispose();
            uiVisualization = null;
            ((IDisposable)commandCallerConstructor).Dispose();
            commandCallerConstructor = null;
            eventsPublicator = null;

            pane = null;
            paneId = null;

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
