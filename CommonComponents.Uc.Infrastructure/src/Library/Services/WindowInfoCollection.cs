using System;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using System.Collections.Generic;
using System.Diagnostics;
using CommonComponents.Uc.Infrastructure.Interface.Services.Presentation;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Registers windows by id and by smart part. It tracks activation order in history, and in
    /// topTen keeps the newest entries at the front.
    /// </summary>
    internal class WindowInfoCollection
    {
        #region ctor
        public WindowInfoCollection()
        {
        }
        #endregion //ctor

        #region fields
        /// <summary>
        /// Хранит список идентификаторов окон, которые активировались последними.
        /// Используется для определения окон, активацию которых следует исключить при просчете окон,
        /// находящихся в топ10 добавленных последними.
        /// </summary>
        private LinkedList<Guid> topTen = new LinkedList<Guid>();

        /// <summary>
        /// Сдержит все зарегистрированные рабочие области.
        /// </summary>
        private Dictionary<Guid, WindowInfo> windows = new Dictionary<Guid, WindowInfo>();

        /// <summary>
        /// Идентификаторы всех корневых окон - необходимы, т.к. одна из 
        /// реализаций UcWorkspace [WindowBasedWorkspace] строит перечень окон из корневых.
        /// </summary>
        private List<Guid> rootWindows = new List<Guid>();

        /// <summary>
        /// Реестр SmartPart объъявленных как окна.
        /// </summary>
        private Dictionary<object, Guid> smartParts = new Dictionary<object, Guid>();

        /// <summary>
        /// Список последних активированных окон.
        /// </summary>
        private LinkedList<Guid> history = new LinkedList<Guid>();

        /// <summary>
        /// Кол-во запоминаемых элементов списка "топ 10"
        /// </summary>
        private int topTenMaxCount = 10; 
        #endregion //fields

        #region Add
        public WindowInfo Add(
            UcWindowInfoPack infoPack,
            Guid subsystemId,
            SubsystemInstanceInfoContext subsystemInfo,
            ICommandCallerConstructor commandCallerConstructor,
            IWindowEventsPublicatorInternal eventsPublicator)
        {
            if (infoPack == null) throw new ArgumentNullException("infoPack");
            if (subsystemInfo == null) throw new ArgumentNullException("subsystemInfo");
            if (commandCallerConstructor == null) throw new ArgumentNullException("commandCallerConstructor");
            if (eventsPublicator == null) throw new ArgumentNullException("eventsPublicator");
            
            // Each smart part maps to exactly one window id, so the smartParts lookups stay
            // unambiguous.
            if (smartParts.ContainsKey(infoPack.SmartPart)) throw new InvalidOperationException("This smart part already registered.");
            if (windows.ContainsKey(infoPack.PresentationContext.Id)) throw new InvalidOperationException("This presentation context already registered.");

            WindowInfo foundEarlierWI;
            if (windows.TryGetValue(infoPack.PresentationContext.Id, out foundEarlierWI))
            {
                throw new InvalidOperationException(String.Format("Окно с идентификатором [{0}] уже существует в коллекции." +
                                                        "Заголовок добавляемого окна [{1}]." +
                                                        "Заголовок ранее зарегистрированного окна [{2}].",
                                                        infoPack.PresentationContext.Id,
                                                        infoPack.PresentationContext.Name,
                                                        foundEarlierWI.Context.Name));
            }

            if (infoPack.PresentationContext.ParentId != Guid.Empty && !windows.TryGetValue(infoPack.PresentationContext.ParentId, out foundEarlierWI))
            {
                throw new InvalidOperationException(
                        String.Format("Нельзя зарегистрировать окно с идентификатором [{0}], т.к. его родительское окно с идентифткатором [{1}] не зарегистрировано.",
                        infoPack.PresentationContext.Id,
                        infoPack.PresentationContext.ParentId));
            }

            // A window may have either a local parent or an intersystem parent, never both.
            if (infoPack.PresentationContext.ParentId != Guid.Empty && infoPack.PresentationContext.IntersystemParentWindowTicketId != Guid.Empty)
                throw new InvalidOperationException("ParentId && IntersystemParentWindowTicketId couldn't be not Guid.Empty ontime.");

            // An intersystem parent is resolved by ticket among windows that are not disposed. It
            // must exist at registration time.
            if (infoPack.PresentationContext.ParentId == Guid.Empty
                && infoPack.PresentationContext.IntersystemParentWindowTicketId != Guid.Empty
                && !TryGetIntersystemWindow(infoPack.PresentationContext.IntersystemParentWindowTicketId, out foundEarlierWI))
            {
                throw new InvalidOperationException(
                        String.Format("Нельзя зарегистрировать окно с идентификатором [{0}], т.к. его родительское окно с межсистемным идентифткатором белета [{1}] не зарегистрировано.",
                        infoPack.PresentationContext.Id,
                        infoPack.PresentationContext.IntersystemParentWindowTicketId));
            }

            // foundEarlierWI now holds the parent: the local parent, the intersystem parent, or
            // null when both ids are empty, because a failed TryGetValue resets it to null.
            WindowInfo wi = new WindowInfo(infoPack, subsystemId, subsystemInfo, this, foundEarlierWI, commandCallerConstructor, eventsPublicator);
            windows.Add(wi.Id, wi);
            smartParts.Add(infoPack.SmartPart, wi.Id);

            // Only windows without a parent window id are listed as roots.
            if (wi.ParentWindowId == Guid.Empty) rootWindows.Add(wi.Id);
            
            // A newly added window is recorded as activated: it goes to the history tail and the
            // front of topTen.
            AddToTopTenList(wi.Id, true);
            return wi;
        }

       
        #endregion //Add

        #region Info
        /// <summary>
        /// Устанавливается из окна при handle Activate event.
        /// </summary>
        WindowInfo activeWindow = null;
        public WindowInfo ActiveWindow
        {
            get { return activeWindow; }
            internal set
            {
                // A non-null value counts as an activation and moves the id to the history tail.
                // Null only deactivates and leaves both lists unchanged.
                if (value != null) AddToTopTenList(value.Id, false);
                if (value != null)
                    Trace.WriteLine(String.Format("In WIC.ActiveWindow[Activate]. ActWindow[{0}]:{1} ", value.Id, value.WindowTitle), "TaskWindowWorkspace");
                
                if (activeWindow != null && value == null)
                    Trace.WriteLine(String.Format("In WIC.ActiveWindow[DeActivate]. ActWindow[{0}]:{1} ", activeWindow.Id, activeWindow.WindowTitle), "TaskWindowWorkspace");
                
                activeWindow = value;
            }
        }

        /// <summary>
        /// Read only when an existing window is reactivated. It does not limit the length of
        /// topTen.
        /// </summary>
        public int TopTenMaxCount{get{ return topTenMaxCount;}set{ topTenMaxCount = value;}}
        
        /// <summary>
        /// Returns root's window information.
        /// </summary>
        public IList<IWindowInfo> GetRootWindows()
        {
            List<IWindowInfo> list = new List<IWindowInfo>();
            foreach (Guid id in rootWindows)
            {
                list.Add(windows[id]);
            }
            return list;
        }

        /// <summary>
        /// Returns count windows from top ten.
        /// </summary>
        public IList<IWindowInfo> GetTopWindows(int count)
        {
            // Returns fewer than count items when topTen is shorter. A negative count throws from
            // the List constructor.
            List<IWindowInfo> list = new List<IWindowInfo>(count);
            if (topTen.Count == 0) return list;

            LinkedListNode<Guid> curr = topTen.First;
            for (int i = 0; i < count && curr != null; curr = curr.Next, i++)
            {
                // Throws if a listed window has already been disposed.
                list.Add(GetWindow(curr.Value));
            }
            return list;
        }

        /// <summary>
        /// Returns window inforamtion by window Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public WindowInfo GetWindow(Guid id)
        {
            // An unknown id throws KeyNotFoundException. Use TryGetWindow when the window may be
            // gone.
            WindowInfo window = windows[id];
            if (window.IsDisposed)
                throw new InvalidOperationException(String.Format("Window with Id: [{0}] in Disposed state.", id));

            return window;
        }


        /// <summary>
        /// Returns window inforamtion by smart part.
        /// </summary>
        /// <param name="smartPart">Smart part inside window.</param>
        /// <returns></returns>
        public WindowInfo GetWindow(object smartPart)
        {
            Guid id = smartParts[smartPart];
            return GetWindow(id);
        }



        public bool TryGetIntersystemWindow(Guid intersystemTicketId, out WindowInfo intersystemWindow)
        {
            intersystemWindow = null;
            // An empty ticket never matches, so the scan over all windows is skipped.
            if (intersystemTicketId == Guid.Empty) return false;

            // Linear scan. If several windows hold the ticket, the one returned depends on
            // dictionary enumeration order.
            foreach (WindowInfo wi in windows.Values)
            {
                if (!wi.IsDisposed)
                {
                    if (wi.ContainsIntersystemTicketId(intersystemTicketId))
                    {
                        intersystemWindow = wi;
                        return true;
                    }
                }
            }
            return false;
        }

        
        /// <summary>
        /// Tries to return window information by window Id.
        /// </summary>
        /// <param name="id">Window id.</param>
        /// <param name="window">Window Information instance describing window.</param>
        /// <returns>Returns true if window is exists else returns false.</returns>
        public bool TryGetWindow(Guid id, out WindowInfo window)
        {
            // Returns false both for unknown ids and for disposed windows, and window is null in
            // either case.
            if (!windows.TryGetValue(id, out window)) return false;
            if (window.IsDisposed)
            {
                window = null;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Tries to return window information by smart part.
        /// </summary>
        /// <param name="smartPart">Smart Part inside window.</param>
        /// <param name="window">Window Information instance describing window.</param>
        /// <returns>Returns true if window is exists else returns false.</returns>
        public bool TryGetWindow(object smartPart, out WindowInfo window)
        {
            window = null;

            Guid id;
            // An unregistered smart part yields false with window null.
            if (!smartParts.TryGetValue(smartPart, out id)) return false;

            return TryGetWindow(id, out window);
        }
        #endregion //Info

        #region top ten management
        /* <summary>     
         *   Alg:
         *  if topten is empty - insert id as first element in list return.
         *  
         *  if new window:
         *      for elements from last activated window in history + 1
         *          to last element in history 
         *            - remove from topten
         *      insert id as first element in list, return.
         *  else
         *  if window already in top 10
         *      return
         *  else
         *      remove id from list
         *      insert id as first element in list 
         * 
         *  </summary>
         */
        private void AddToTopTenList(Guid id, bool isNewWindow)
        {
            // Must be read before the history is updated, because afterwards the tail is this id
            // itself. Empty when nothing has been activated yet.
            Guid lastActivatedId = history.Last != null ? history.Last.Value : Guid.Empty;
            // Keeps each id at most once in history, ordered from oldest to newest activation.
            history.Remove(id);
            history.AddLast(id);

            if (topTen.Count == 0)
            {
                topTen.AddFirst(id);
                return;
            }
                
            if (isNewWindow)
            {
                // Drops entries from the front until the previously activated window is first,
                // or until topTen is empty when that window is not in it.
                // Example: topTen [C, B, A] with B activated last gives [new, B, A] once the new
                // id is added.
                while (topTen.First != null && topTen.First.Value != lastActivatedId)
                    topTen.RemoveFirst();
            }
            else
            {
                int index = -1, lastFoundWindowIndex = -1;
                foreach (Guid item in topTen)
                {
                    index++;
                    if (item == id)
                    {
                        lastFoundWindowIndex = index;
                        break;
                    }
                }
                // An existing window inside the first TopTenMaxCount positions keeps its place.
                // Example: with 10, an id at index 3 stays put, while one at index 12 is moved to
                // the front.
                if (lastFoundWindowIndex != -1 && lastFoundWindowIndex < topTenMaxCount)
                    return; // to make freeze topten on first maxCount activated windows.
                topTen.Remove(id);
            }

            topTen.AddFirst(id);
        }


        #endregion //top ten management




        #region methods
        /// <summary>
        /// Tries return window info by navigation constant.
        /// </summary>
        /// <param name="awayFrom">Current window.</param>
        /// <param name="navigateDirection">Navigation link instance.</param>
        /// <param name="window">Navigation result.</param>
        /// <returns>Returns true if corresponding window is exists else returns false.</returns>
        public bool TryGetWindow(WindowInfo awayFrom, NavigationDirection navigateDirection, out WindowInfo window)
        {
            window = null;
            if (navigateDirection == NavigationDirection.Parent)
            {
                window = awayFrom == null ? null : awayFrom.Parent;
                return window != null;
            }
            
            if (navigateDirection == NavigationDirection.History)
            {
                if (awayFrom == null) return false;
                LinkedListNode<Guid> node = history.Find(awayFrom.Id);
                if (node == null) return false;

                // History navigation steps back to the window activated just before awayFrom, not
                // to its parent.
                LinkedListNode<Guid> historyNode = node.Previous;
                if (historyNode == null) return false;

                window = GetWindow(historyNode.Value);
                return true;
            }

            if (navigateDirection == NavigationDirection.Last)
            {
                // The tail of history is the most recent activation, which may be the current
                // window itself.
                if (history.Last == null) return false;
                window = GetWindow(history.Last.Value);
                return true;
            }

            // common navigation link.
            if (topTen.Count == 0) return false;

            // With no current window only Next has a target, the newest entry. Previous returns
            // false.
            if (awayFrom == null)
            {
                if (navigateDirection == NavigationDirection.Next)
                    window = GetWindow(topTen.First.Value);
                return window != null;
            }

            // A window that is not in topTen gives no Next or Previous target. Next moves towards
            // older entries, Previous towards newer ones.
            LinkedListNode<Guid> topTenNode = topTen.Find(awayFrom.Id);
            if (topTenNode == null) return false;

            if (navigateDirection == NavigationDirection.Next && topTenNode.Next != null)
                window = GetWindow(topTenNode.Next.Value);

            else if (navigateDirection == NavigationDirection.Previous && topTenNode.Previous != null)
                window = GetWindow(topTenNode.Previous.Value);

            return window != null;
        }

        /// <summary>
        /// Tries return window info by navigation constant.
        /// </summary>
        /// <param name="navigateDirection">Navigation link instance.</param>
        /// <param name="window">Navigation result.</param>
        /// <returns>Returns true if corresponding window is exists else returns false.</returns>
        public bool TryGetWindow(NavigationDirection navigateDirection, out WindowInfo window)
        {
            return TryGetWindow(activeWindow, navigateDirection, out window);
        }


        /// <summary>
        /// Marks window inforamtion instance as deleted and removes all references to it.
        /// </summary>
        /// <param name="wi">Window information instance describing window.</param>
        public void Remove(WindowInfo wi)
        {
            // Cleared directly rather than through the ActiveWindow setter, so history and topTen
            // are not touched for a window being removed.
            if (wi.IsActive) //On dispose window not call deactivate.
            {
                activeWindow = null;
            }
            // The window is unregistered from every registry before Dispose, so no lookup can
            // return it afterwards.
            wi.DoOrphan(); //отлепить дочерние | переинстанцировать редакторы
            smartParts.Remove(wi.SmartPart);
            windows.Remove(wi.Id);
            rootWindows.Remove(wi.Id);
            topTen.Remove(wi.Id);
            history.Remove(wi.Id);
            wi.Dispose();
        }
        #endregion //methods
    }
}
