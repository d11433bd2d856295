/*
 * Keeps a flat cache of subsystem windows and runs their show, activate, deactivate and close life
 * cycle against the named workspaces of the root work item. Show checks its arguments, registers
 * the window with its visualization set and lifecycle hooks, raises Load and asks the workspace to
 * display the smart part, and rolls all of that back if the display fails. Closing goes through
 * TryCloseWindowInternal, which closes child windows first, raises the cancelable events, then
 * removes the window and raises Closed, ChildClosed and Unload. While any window event handler
 * runs, inEventWindow records it, and the guards reject or refuse calls that would change windows
 * in the middle of that event. SetActiveWindow and DeactivateWindow refresh the navigation
 * commands and the visual state service after changing the active window, and every lifecycle
 * service call passes through an interceptor that hands its exceptions to the exception policy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using CommonComponents.ExceptionHandling;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    using Trace = System.Diagnostics.Trace;


    /// <summary>
    /// Serves both implemented interfaces from the same windows cache and the same inEventWindow
    /// marker, so a call through either interface sees and changes one shared state.
    /// </summary>
    internal class WindowsManagerInternalService : IWindowsManagerInternalService, IWindowsTreeService
    {
        #region class WindowProcessing
        /// <summary>
        /// Snapshot of the window event currently being raised, stored in inEventWindow for the
        /// guard checks and their error messages. WindowId and WindowTitle are kept apart from
        /// Window because Unload is raised after the window has left the cache, and Window is then
        /// null.
        /// </summary>
        private sealed class WindowProcessing
        {
            #region строгий набор возможных событий
            /// <summary>Строгий набор возможных событий.</summary>
            public enum EventNames
            {
                /// <summary>
                /// Each name is used by exactly one of the On...WindowEvent methods below; the
                /// predicate overload of GuardInEvent compares against these names to decide which
                /// events block a call.
                /// </summary>
                Load,
                Activate,
                Deactivate,
                BeforeClosing,
                ChildClosed,
                Closing,
                Closed,
                Unload,
            }
            #endregion
            /// <summary>Окно в котором происходит процесс обработки.</summary>
            public WindowInfo Window { get; set; }

            /// <summary>Наименование события.</summary>
            public WindowProcessing.EventNames EventName { get; set; }

            /// <summary>Идентификатор окна в.</summary>
            public Guid WindowId { get; set; }

            /// <summary>Наименование окна.</summary>
            public string WindowTitle { get; set; }
        }

        #endregion
        
        #region поля
        /// <summary>Рабочая среда.</summary>
        private WorkItem workItem;

        /// <summary>Плоский кеш окон.</summary>
        private WindowInfoCollection windows;

        /// <summary>Сервис управления состоянием.</summary>
        private IUcVisualStateInternalService visualStateService;

        /// <summary>Сервис запуска экшенов визуализации.</summary>
        private IVesManagerInternalService visualizationService;

        /// <summary>Сервис сообщений УК.</summary>
        private IUcMessageService ucMessageService;

        /// <summary>Внутренний сервис для навигации подсистемами.</summary>
        private ISubsystemNavigationInternalService subsystemNavigationInternalService;

        /// <summary>Сервис управления подсистемами.</summary>
        private ISubsystemManagerService subsystemManagerService;

        /// <summary>Политика обработки исключений УК.</summary>
        private IUcExceptionPolicyInternalService exceptionPolicy;

        /// <summary>Окно, для которого выполняется обработка пользовательского события.</summary>
        private WindowProcessing inEventWindow;

        /// <summary>Флаг того, что закрытие УК уже запущено.</summary>
        private bool applicationIsAlreadyClosing;

        #endregion

        #region конструктор
        /// <summary>Инициализация объекта тиком события.</summary>
        /// <param name="workItem">Рабочий элемент объединенного клиента.</param>
        /// <param name="visualStateService">Сервис управления состоянием.</param>
        /// <param name="visualizationService">Интерфейс объектов визуализации.</param>
        /// <param name="ucMessageService">Сервис сообщений УК.</param>
        /// <param name="subsystemNavigationInternalService">Внутренний сервис для навигации подсистемами.</param>
        /// <param name="subsystemManagerService">Сервис управления внутренними подсистемами Объединенного Клиента.</param>
        /// <param name="exceptionPolicy">Политика обработки исключений УК.</param>
        [InjectionConstructor]
        public WindowsManagerInternalService(WorkItem workItem, IUcVisualStateInternalService visualStateService, IVesManagerInternalService visualizationService, IUcMessageService ucMessageService, ISubsystemNavigationInternalService subsystemNavigationInternalService, ISubsystemManagerService subsystemManagerService, IUcExceptionPolicyInternalService exceptionPolicy)
        {
            // This work item is the root one whose Workspaces show, activate and close every
            // window; the workItem passed to Show is a different, per-window work item used only
            // for its services and smart part check.
            this.workItem = workItem;
            // The cache starts empty; windows enter it only through windows.Add in Show and leave
            // through windows.Remove, either in Show's rollback or at the end of
            // TryCloseWindowInternal.
            windows = new WindowInfoCollection();
            this.visualStateService = visualStateService;
            this.visualizationService = visualizationService;
            this.ucMessageService = ucMessageService;
            this.subsystemNavigationInternalService = subsystemNavigationInternalService;
            this.subsystemManagerService = subsystemManagerService;
            this.exceptionPolicy = exceptionPolicy;
        }
        #endregion

        #region GuardInEvent
        /// <summary>
        /// Throws whenever any window event is in progress, whatever its kind; the message names
        /// the calling method, the event and the window title and id so the reentrant call can be
        /// traced.
        /// </summary>
        private void GuardInEvent(string method)
        {
            if (inEventWindow != null)
            {
                throw new InvalidOperationException(string.Format("Вызов метода [{0}] недопустим, т.к. менеджер окон занят обработкой пользовательского события [{1}] для окна \"{2}\"; Id = [{3}]", method, inEventWindow.EventName, inEventWindow.WindowTitle, inEventWindow.WindowId));
            }
        }

        /// <summary>
        /// Rejects the call only when an event is in progress and the predicate accepts it; for
        /// example HasChildren passes a predicate that blocks only during Activate or Deactivate,
        /// so it still works inside Load or Closing handlers.
        /// </summary>
        private void GuardInEvent(string method, Predicate<WindowProcessing> predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            // Both conditions are needed: with no event in progress the predicate is never
            // invoked, so it may assume its argument is not null.
            if (inEventWindow != null && predicate(inEventWindow))
            {
                throw new InvalidOperationException(string.Format("Вызов метода [{0}] недопустим, т.к. менеджер окон занят обработкой пользовательского события [{1}] для окна \"{2}\"; Id = [{3}]", method, inEventWindow.EventName, inEventWindow.WindowTitle, inEventWindow.WindowId));
            }
        }
        #endregion

        #region IWindowsManagerInternalService : логические действия через подсистему

        #region TryActive
        /// <summary>Состояние подсистемы недоступно для запроса.</summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <returns></returns>
        public bool IsInaccessibleState(Guid internalSubsystemId)
        {
            // True whenever any window event handler is running, for every subsystem id; the
            // subsystem-facing Try methods use this to return false quietly where the Close and
            // Activate paths throw through GuardInEvent instead.
            return inEventWindow != null;
        }

        /// <summary>
        /// Получает идентификатор активного окна приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPartId">Идентификатор SmartPart.</param>
        /// <returns>Возвращает true в случае успешного получения идентификатора.
        /// В противном случае возвращается false, например, когда UC = null, или UC находится в inEventMode, или текущая подсистема null, или текущая подсистема не является активной, или активное окно в UC = null.</returns>
        public bool TryGetActive(Guid internalSubsystemId, out Guid smartPartId)
        {
            // The out value is set before any check, so every false return leaves the caller with
            // Guid.Empty.
            smartPartId = Guid.Empty;
            if (IsInaccessibleState(internalSubsystemId))
            {
                return false;
            }
            // No active window at all, for example after the last window was closed, gives false.
            if (windows.ActiveWindow == null)
            {
                return false;
            }
            // The active window must belong to the caller's subsystem; if subsystem A owns the
            // active window and B asks, B gets false and Guid.Empty rather than A's id.
            if (windows.ActiveWindow.SubsystemId != internalSubsystemId)
            {
                return false;
            }
            // Only reached after all three checks pass, so a returned id always belongs to the
            // active window of the calling subsystem.
            smartPartId = windows.ActiveWindow.Id;
            return true;
        }

        /// <summary>
        /// Получает активное окно приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPart">SmartPart.</param>
        /// <returns>Возвращает true в случае успешного получения окна.
        /// В противном случае возвращается false, например, когда UC = null, или UC находится в inEventMode, или текущая подсистема null, или текущая подсистема не является активной, или активное окно в UC = null.</returns>
        public bool TryGetActive(Guid internalSubsystemId, out object smartPart)
        {
            // Same checks in the same order as the Guid overload, but the out value is the smart
            // part object itself, left null on every false return.
            smartPart = null;
            if (IsInaccessibleState(internalSubsystemId))
            {
                return false;
            }
            if (windows.ActiveWindow == null)
            {
                return false;
            }
            if (windows.ActiveWindow.SubsystemId != internalSubsystemId)
            {
                return false;
            }
            smartPart = windows.ActiveWindow.SmartPart;
            return true;
        }
        #endregion

        #region TryGetSmartPartId
        /// <summary>
        /// Получает идентификатор окна через SmartPart.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPart">SmartPart.</param>
        /// <param name="smartPartId">Идентификатор SmartPart.</param>
        /// <returns>Возвращает true в случае успешного получения идентификатора.
        /// В противном случае возвращается false, например, когда UC находится в inEventMode, или текущая подсистема не является активной, или SmartPart не открыт текущей подсистемой.</returns>
        /// <exception cref="ArgumentNullException">Если параметр smartPart равен null.</exception>
        public bool TryGetSmartPartId(Guid internalSubsystemId, object smartPart, out Guid smartPartId)
        {
            // The null check comes before the in-event check, so a null smart part throws
            // ArgumentNullException even while an event is being processed.
            smartPartId = Guid.Empty;
            if (smartPart == null)
            {
                throw new ArgumentNullException("smartPart");
            }
            if (IsInaccessibleState(internalSubsystemId))
            {
                return false;
            }
            IWindowInfo window;
            // Uses this class's own TryGetWindow over the cache; a smart part never shown through
            // Show is not found and gives false.
            if (!TryGetWindow(smartPart, out window))
            {
                return false;
            }
            // The cast holds for windows found in this cache, which stores WindowInfo instances; a
            // window owned by another subsystem gives false even though it exists.
            if (((WindowInfo)window).SubsystemId != internalSubsystemId)
            {
                return false;
            }
            smartPartId = window.Id;
            return true;
        }
        #endregion

        /// <summary>
        /// Answers without any in-event check, so it can be called from inside event handlers.
        /// </summary>
        public bool Contains(Guid internalSubsystemId, Guid smartPartId)
        {
            WindowInfo window;
            if (!windows.TryGetWindow(smartPartId, out window))
            {
                return false;
            }
            // A window still in the cache but already disposed counts as absent, and so does a
            // window of another subsystem.
            return !window.IsDisposed && window.SubsystemId == internalSubsystemId;
        }

        #region Close
        /// <summary>
        /// Закрывает активное окно приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если окно находится в inEvent состоянии.</exception>
        public bool TryCloseActive(Guid internalSubsystemId)
        {
            // Closes the current active window with a default context of ProcessClose by
            // UnifiedClient; throws InvalidOperationException while an event runs and returns
            // false when nothing is active.
            GuardInEvent("HasChildren");
            if (windows.ActiveWindow == null)
            {
                return false;
            }
            // The result is false when any close step is refused, for example a cancelled
            // BeforeClosing, a declined confirmation or a child that refused to close.
            return TryCloseWindow(windows.ActiveWindow, new WindowCloseContextBase(WindowCloseReason.ProcessClose, WindowCloseOriginator.UnifiedClient));
        }

        /// <summary>
        /// Закрывает активное окно приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="closeContext">Контекст закрытия окна.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если окно находится в inEvent состоянии, или только что открыто (Load), или closeContext = null.</exception>
        public bool TryCloseActive(Guid internalSubsystemId, WindowCloseContextBase closeContext)
        {
            // The context check runs before the guard, so a null context throws
            // ArgumentNullException even during an event.
            if (closeContext == null)
            {
                throw new ArgumentNullException("closeContext");
            }

            GuardInEvent("HasChildren");
            if (windows.ActiveWindow == null)
            {
                return false;
            }
            // Refuses to close an active window that belongs to a different subsystem, returning
            // false without raising any event.
            if (windows.ActiveWindow.SubsystemId != internalSubsystemId)
            {
                return false;
            }
            return TryCloseWindow(windows.ActiveWindow, closeContext);
        }

        /// <summary>
        /// Закрывает активное окно приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="closeContext">Контекст закрытия окна.</param>
        /// <param name="nextActiveSmartPatId">Идентификатор окна, которое будет активировано после закрытия текущего окна.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если окно находится в inEvent состоянии, или только что открыто (Load), или closeContext = null.</exception>
        public bool TryCloseActive(Guid internalSubsystemId, WindowCloseContextBase closeContext, Guid nextActiveSmartPatId)
        {
            if (closeContext == null)
            {
                throw new ArgumentNullException("closeContext");
            }

            GuardInEvent("HasChildren");
            if (windows.ActiveWindow == null)
            {
                return false;
            }
            if (windows.ActiveWindow.SubsystemId != internalSubsystemId)
            {
                return false;
            }
            // After a successful close the window with nextActiveSmartPatId is activated, instead
            // of the parent-or-top choice made by the two-argument TryCloseWindow.
            return TryCloseWindow(windows.ActiveWindow, closeContext, nextActiveSmartPatId);
        }

        /// <summary>
        /// Закрывает окно приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPartId">Идентификатор SmartPart.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если окно находится в inEvent состоянии.</exception>
        /// <exception cref="InvalidOperationException">Если окно с идентификатором smartPartId не найдено.</exception>
        public bool TryClose(Guid internalSubsystemId, Guid smartPartId)
        {
            // Delegates with a default ProcessClose/UnifiedClient context; the three-argument
            // overload runs the guard again before looking up the window.
            GuardInEvent("HasChildren");
            return TryClose(internalSubsystemId, smartPartId, new WindowCloseContextBase(WindowCloseReason.ProcessClose, WindowCloseOriginator.UnifiedClient));
        }

        /// <summary>
        /// Закрывает окно приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPartId">Идентификатор SmartPart.</param>
        /// <param name="closeContext">Контекст закрытия окна.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если окно находится в inEvent состоянии, или только что открыто (Load), или closeContext = null.</exception>
        /// <exception cref="InvalidOperationException">Если окно с идентификатором smartPartId не найдено.</exception>
        public bool TryClose(Guid internalSubsystemId, Guid smartPartId, WindowCloseContextBase closeContext)
        {
            if (closeContext == null)
            {
                throw new ArgumentNullException("closeContext");
            }

            GuardInEvent("HasChildren");
            // The window is looked up by id through GetWindow, and cast to WindowInfo to read its
            // owning subsystem.
            WindowInfo window = (WindowInfo)GetWindow(smartPartId);
            // A window of another subsystem is left open and the call returns false.
            if (window.SubsystemId != internalSubsystemId)
            {
                return false;
            }
            return TryCloseWindow(window, closeContext);
        }

        /// <summary>
        /// Закрывает окно приложения.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPartId">Идентификатор SmartPart.</param>
        /// <param name="closeContext">Контекст закрытия окна.</param>
        /// <param name="nextActiveSmartPartId">Идентификатор окна, которое будет активировано после закрытия текущего окна.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если окно находится в inEvent состоянии, или только что открыто (Load), или closeContext = null.</exception>
        /// <exception cref="InvalidOperationException">Если окно с идентификатором smartPartId не найдено.</exception>
        public bool TryClose(Guid internalSubsystemId, Guid smartPartId, WindowCloseContextBase closeContext, Guid nextActiveSmartPartId)
        {
            if (closeContext == null)
            {
                throw new ArgumentNullException("closeContext");
            }

            GuardInEvent("HasChildren");
            // Same lookup and subsystem check as the three-argument overload; the difference is
            // only which window is activated after the close.
            WindowInfo window = (WindowInfo)GetWindow(smartPartId);
            if (window.SubsystemId != internalSubsystemId)
            {
                return false;
            }
            return TryCloseWindow(window, closeContext, nextActiveSmartPartId);
        }
        #endregion

        /// <summary>
        /// Есть ли дочерние окна.
        /// </summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPartId">Идентификатор SmartPart.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если дочернее окно найденное при вызове метода находится в inEvent состоянии.</exception>
        public bool HasChildren(Guid internalSubsystemId, Guid smartPartId)
        {
            // Only Activate and Deactivate handlers block this query; during Load, closing events
            // or Unload it answers normally. The Window != null test keeps the predicate false for
            // Unload snapshots, which carry no window.
            GuardInEvent("HasChildren", wp => (wp.Window != null && (wp.EventName == WindowProcessing.EventNames.Activate || wp.EventName == WindowProcessing.EventNames.Deactivate)));
            WindowInfo window;
            if (!windows.TryGetWindow(smartPartId, out window))
            {
                return false;
            }
            // Counts only direct children in Nodes; an unknown id gives false instead of throwing.
            return window.Nodes.Count > 0;
        }

        /// <summary>Активирует окно.</summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="smartPartId">Идентификатор SmartPart.</param>
        /// <exception cref="InvalidOperationException">Если окно  находится в inEvent состоянии.</exception>
        /// <exception cref="InvalidOperationException">Если окно  с идентификатором smartPartId не найдено.</exception>
        public void Activate(Guid internalSubsystemId, Guid smartPartId)
        {
            // Throws while any event is in progress; an unknown id also throws, unlike
            // HasChildren, which returns false.
            GuardInEvent("Activate");
            WindowInfo window;
            if (!windows.TryGetWindow(smartPartId, out window))
            {
                throw new InvalidOperationException(string.Format("The smart part with id=[{0}] is not found.", smartPartId));
            }
            // ActivateWindow performs the workspace activation and focus; it deactivates the
            // current active window first when a different one is active.
            ActivateWindow(window);
        }

        /// <summary>Активирует окно.</summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="navigateDirection">Направление навигации.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если окно находится в inEvent состоянии.</exception>
        public Guid Activate(Guid internalSubsystemId, NavigationDirection navigateDirection)
        {
            GuardInEvent("Activate");
            WindowInfo window;
            // When no window exists in the requested direction nothing changes and Guid.Empty is
            // returned; otherwise the id of the activated window is returned.
            if (!windows.TryGetWindow(navigateDirection, out window))
            {
                return Guid.Empty;
            }
            ActivateWindow(window);
            return window.Id;
        }

        #region Show
        /// <summary>Показывает окно.</summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="presentationContext">Показываемое окно.</param>
        /// <param name="smartPart">SmartPart.</param>
        /// <param name="workItem">Родительский WorkItem.</param>
        /// <exception cref="InvalidOperationException">Если presentationContext.WindowTitle не задано.</exception>
        /// <exception cref="UcSubsystemUnhandledException">При ошибке показа окна.</exception>
        /// <exception cref="InvalidOperationException">Editor/Window: Окно находится в inEvent состоянии.</exception>
        /// <exception cref="InvalidOperationException">Сomponent/Workspace: Рабочий элемент содержащий компонент должен содержать SmartPart.</exception>
        /// <exception cref="ArgumentNullException">Любой из входных параметров(кроме presentationContext.WindowTitle) равен null.</exception>
        public void Show(Guid internalSubsystemId, PresentationContext presentationContext, WorkItem workItem, object smartPart)
        {
            // Modal presentation contexts go to the WindowWorkspace workspace, everything else to
            // TaskWindowWorkspace; both names pass the check in the five-argument overload.
            if(ModalWindowPresentationContextHelper.IsModalWindowPresentationContext(presentationContext))
            {
                Show(internalSubsystemId, presentationContext, workItem, smartPart, "WindowWorkspace");
            }
            else
            {
                Show(internalSubsystemId, presentationContext, workItem, smartPart, "TaskWindowWorkspace");
            }
        }

        /// <summary>Показывает окно.</summary>
        /// <param name="internalSubsystemId">Идентификатор внутренней подсистемы текущего объединенного клиента.</param>
        /// <param name="presentationContext">Показываемое окно.</param>
        /// <param name="smartPart">SmartPart.</param>
        /// <param name="workItem">Родительский WorkItem.</param>
        /// <param name="workspaceName">Наименование Cab.Workspace.</param>
        /// <exception cref="InvalidOperationException">Если presentationContext.WindowTitle не задано.</exception>
        /// <exception cref="UcSubsystemUnhandledException">При ошибке показа окна.</exception>
        /// <exception cref="InvalidOperationException">Editor/Window: Окно находится в inEvent состоянии.</exception>
        /// <exception cref="InvalidOperationException">Сomponent/Workspace: Рабочий элемент содержащий компонент должен содержать SmartPart.</exception>
        /// <exception cref="ArgumentNullException">Любой из входных параметров(кроме presentationContext.WindowTitle) равен null.</exception>
        public void Show(Guid internalSubsystemId, PresentationContext presentationContext, WorkItem workItem, object smartPart, string workspaceName)
        {
            // The workspace name is checked first; null and empty both throw ArgumentNullException
            // before any other argument is examined.
            if (string.IsNullOrEmpty(workspaceName))
            {
                throw new ArgumentNullException("workspaceName");
            }
            // Only these two workspace names are accepted; any other name throws
            // InvalidOperationException before the smart part, work item and context are checked.
            List<string> supportedWorkspaceNames = new List<string> { "TaskWindowWorkspace", "WindowWorkspace" };
            if(!supportedWorkspaceNames.Contains(workspaceName))
            {
                throw new InvalidOperationException("Данная версия ЕКП поддерживает отображение только в TaskWindowWorkspace."); 
            }
            
            if (smartPart == null)
            {
                throw new ArgumentNullException("smartPart");
            }
            if (workItem == null)
            {
                throw new ArgumentNullException("workItem");
            }
            if (presentationContext == null)
            {
                throw new ArgumentNullException("presentationContext");
            }
            // The guard runs after the argument checks, so bad arguments produce
            // ArgumentNullException even during an event, and a valid Show during an event throws
            // InvalidOperationException.
            GuardInEvent("Show");
            // Проверка: WorkItem, аргумент, должен содержать SmartPart, аргумент.
            if (!workItem.SmartParts.ContainsObject(smartPart))
            {
                // Thrown when the per-window work item does not hold this smart part, before
                // anything is registered, so nothing needs to be undone.
                throw new InvalidOperationException("The work item presented in parameters must contains the smart part presented in parameters");
            }
            // This pack is what every lifecycle hook receives for the window;
            // TryCloseWindowInternal rebuilds an equivalent pack from the WindowInfo when the
            // window is closed.
            UcWindowInfoPack smartPartInfo = new UcWindowInfoPack
            {
                PresentationContext = presentationContext,
                SmartPart = smartPart,
                WorkItem = workItem,
                WorkspaceName = workspaceName,
            };
            // The owning subsystem's info goes into the new WindowInfo and into the exception
            // built if the show fails.
            SubsystemInstanceInfoContext info = subsystemManagerService.GetInfo(internalSubsystemId).Info;
            // The lifecycle service is taken from the per-window work item without requiring it;
            // when it is absent the interceptor makes every hook a no-op.
            IWindowLifecycleService lifecycleService = new WindowLifecycleServiceInterceptor(workItem.Services.Get<IWindowLifecycleService>(false), exceptionPolicy);
            // OnLoading runs before the window enters the cache, so a failure there, if the policy
            // rethrows it, leaves nothing registered.
            lifecycleService.OnLoading(smartPartInfo);
            WindowCommandCallerConstructor windowCommandCallerConstructor = new WindowCommandCallerConstructor();
            WindowEventsPublicatorBase eventsPublicator = new WindowEventsPublicatorBase(exceptionPolicy);
            // Add creates the WindowInfo and puts it in the cache; the caller constructor and
            // events publicator passed in become part of that window.
            WindowInfo subsystemInstanceWindowInfo = windows.Add(smartPartInfo, internalSubsystemId, info, windowCommandCallerConstructor, eventsPublicator);
            // The command caller constructor is attached only here because it needs the WindowInfo
            // that Add has just created.
            windowCommandCallerConstructor.AttachToWindow(subsystemInstanceWindowInfo);
            // The window's visualization set is registered under its subsystem; both the rollback
            // below and TryCloseWindowInternal remove the same set.
            visualizationService.AddSet(internalSubsystemId, subsystemInstanceWindowInfo.UiVisualization);
            // Load is raised before the workspace shows the control; while its handlers run, Show,
            // Activate and the Close entry points are rejected by the guards.
            OnLoadWindowEvent(subsystemInstanceWindowInfo);
            try
            {
                // The workspace of the root work item displays the smart part; OnLoaded sits
                // inside the same try, so a failure in either rolls the window back.
                this.workItem.Workspaces[workspaceName].Show(smartPart, presentationContext);
                lifecycleService.OnLoaded(smartPartInfo);
            }
            catch (Exception ex)
            {
                // Rollback follows the order of a normal close: OnUnloading, removal of the
                // visualization set, removal from the cache, then OnUnloaded.
                lifecycleService.OnUnloading(smartPartInfo);
                visualizationService.RemoveSet(internalSubsystemId, subsystemInstanceWindowInfo.UiVisualization);
                windows.Remove(subsystemInstanceWindowInfo);
                lifecycleService.OnUnloaded(smartPartInfo);
                // Wraps the failure with the subsystem info and the window title, under the
                // WindowShow event name, for the exception policy.
                var e = new UcSubsystemUnhandledException(info, "ExceptionEventName: UnifiedClient.WindowShow", string.Format("Ошибка загрузки окна с именем [{0}].", presentationContext.WindowTitle), ex);
                Exception exception;
                // When the policy asks for a rethrow, a null replacement rethrows the original
                // exception with its stack, otherwise the replacement is thrown; when it does not,
                // Show returns normally with the window no longer registered.
                bool flag = exceptionPolicy.HandleException(e, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out exception);
                if (flag)
                {
                    if (exception == null)
                    {
                        throw;
                    }
                    throw exception;
                }
            }
        }
        #endregion

        #region события жизненного цикла окна
        /// <summary>
        /// Every event raiser follows this pattern: record the event in inEventWindow, call the
        /// window's publicator if it has one, and clear the marker in finally so an exception from
        /// a handler does not leave the manager blocked.
        /// </summary>
        private void OnLoadWindowEvent(WindowInfo window)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = window, EventName = WindowProcessing.EventNames.Load, WindowId = window.Id, WindowTitle = window.WindowTitle};
                IWindowEventsPublicatorInternal eventsPublicator = window.EventsPublicator;
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnLoad(window);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }

        /// <summary>
        /// Raised by SetActiveWindow after the window has become ActiveWindow; during its handlers
        /// HasChildren and every GuardInEvent caller throw.
        /// </summary>
        private void OnActivateWindowEvent(WindowInfo window)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = window, EventName = WindowProcessing.EventNames.Activate, WindowId = window.Id, WindowTitle = window.WindowTitle};
                IWindowEventsPublicatorInternal eventsPublicator = window.EventsPublicator;
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnActivate(window);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }

        /// <summary>
        /// Raised by DeactivateWindow while the window is still the ActiveWindow, so handlers see
        /// it as active.
        /// </summary>
        private void OnDeactivateWindowEvent(WindowInfo window)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = window, EventName = WindowProcessing.EventNames.Deactivate, WindowId = window.Id, WindowTitle = window.WindowTitle };
                IWindowEventsPublicatorInternal eventsPublicator = window.EventsPublicator;
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnDeactivate(window);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }

        /// <summary>
        /// Handlers may set Cancel on eventArgs; TryCloseWindowInternal reads it right after this
        /// call and stops the close if it is set.
        /// </summary>
        private void OnBeforeClosingWindowEvent(WindowInfo window, WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = window, EventName = WindowProcessing.EventNames.BeforeClosing, WindowId = window.Id, WindowTitle = window.WindowTitle };
                IWindowEventsPublicatorInternal eventsPublicator = window.EventsPublicator;
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnBeforeClosing(window, closeContext, eventArgs);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }

        /// <summary>
        /// The marker names the parent window, because the notification is delivered to the
        /// parent's publicator together with the closed child.
        /// </summary>
        private void OnChildClosedWindowEvent(WindowInfo window, WindowInfo childWindowInfo, WindowCloseContextBase closeContext)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = window, EventName = WindowProcessing.EventNames.ChildClosed, WindowId = window.Id, WindowTitle = window.WindowTitle };
                IWindowEventsPublicatorInternal eventsPublicator = window.EventsPublicator;
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnChildClosed(window, childWindowInfo, closeContext);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }

        /// <summary>
        /// Raised after the workspace has closed the smart part but before the window is removed
        /// from the cache.
        /// </summary>
        private void OnClosedWindowEvent(WindowInfo window, WindowCloseContextBase closeContext)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = window, EventName = WindowProcessing.EventNames.Closed, WindowId = window.Id, WindowTitle = window.WindowTitle };
                IWindowEventsPublicatorInternal eventsPublicator = window.EventsPublicator;
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnClosed(window, closeContext);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }

        /// <summary>
        /// The same CancelEventArgs instance as BeforeClosing is passed here; it reaches this point
        /// only with Cancel still false.
        /// </summary>
        private void OnClosingWindowEvent(WindowInfo window, WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = window, EventName = WindowProcessing.EventNames.Closing, WindowId = window.Id, WindowTitle = window.WindowTitle };
                IWindowEventsPublicatorInternal eventsPublicator = window.EventsPublicator;
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnClosing(window, closeContext, eventArgs);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }

        /// <summary>
        /// Takes the id, title and subscribers separately because the window has already been
        /// removed from the cache; the marker is built with a null Window.
        /// </summary>
        private void OnUnloadWindowEvent(IWindowEventsPublicatorInternal eventsPublicator, string windowTitle, Guid id, IEnumerable<IWindowEventsSubscriber> subscribers)
        {
            try
            {
                inEventWindow = new WindowProcessing { Window = null, EventName = WindowProcessing.EventNames.Unload, WindowId = id, WindowTitle = windowTitle };
                if (eventsPublicator != null)
                {
                    eventsPublicator.OnUnload(id, subscribers);
                }
            }
            finally
            {
                inEventWindow = null;
            }
        }
        #endregion
        #endregion

        #region IWindowsManagerInternalService : физическое поведение

        #region  Get

        /// <summary>Максимальное количество окон в списке последних окон.</summary>
        public int TopWindowMaxCount
        {
            get
            {
                // Delegates to the cache, which owns the limit on the recent-windows list.
                return windows.TopTenMaxCount;
            }
        }

        /// <summary>Получает окна приложения.</summary>
        /// <returns></returns>
        public IList<IWindowInfo> GetWindows()
        {
            // Returns only root windows; children are reached through each window's Nodes.
            return windows.GetRootWindows();
        }

        /// <summary>Получает окна в соответствии с их иерархией.</summary>
        /// <param name="count">Несколько окон.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException">Если параметр count имеет недопустимое значение.</exception>
        public IList<IWindowInfo> GetTopWindows(int count)
        {
            // Delegates the count and its validation entirely to the cache.
            return windows.GetTopWindows(count);
        }

        /// <summary>Получает информацию о подсистеме окна.</summary>
        /// <param name="window">Информация об окне.</param>
        /// <exception cref="ArgumentNullException">Если window == null.</exception>
        /// <exception cref="InternalSubsystemNotFoundException">Если найден объект с типом окна, но подсистема, которой принадлежит данное окно не найдена/зарегистрирована.</exception>
        /// <returns></returns>
        public SubsystemInstanceInfoContext GetSubsystemInfo(IWindowInfo window)
        {
            // Null is rejected explicitly; the cast that follows throws InvalidCastException for
            // any IWindowInfo that is not a WindowInfo.
            if (window == null) throw new ArgumentNullException("window");
            WindowInfo item = (WindowInfo)window;
            // The subsystem is resolved through the subsystem manager by the id stored in the
            // window when it was shown.
            return subsystemManagerService.GetInfo(item.SubsystemId).Info;
        }

        /// <summary>Получает провайдер подсистемы окна.</summary>
        /// <param name="window">Информация об окне.</param>
        /// <exception cref="ArgumentNullException">Если window == null.</exception>
        /// <exception cref="InternalSubsystemNotFoundException">Если найден объект с типом окна, но подсистема, которой принадлежит данное окно не найдена/зарегистрирована.</exception>
        /// <returns></returns>
        public ISubsystemInstanceProvider GetSubsystem(IWindowInfo window)
        {
            if (window == null) throw new ArgumentNullException("window");
            WindowInfo item = (WindowInfo)window;
            // Same lookup as GetSubsystemInfo, but returns the subsystem provider instead of its
            // info.
            return subsystemManagerService.GetInfo(item.SubsystemId).Provider;
        }

        /// <summary>Есть ли активное окно.</summary>
        /// <returns></returns>
        public bool HasActiveWindow
        {
            get
            {
                // Reads the cache's ActiveWindow directly, with no in-event check.
                return !(windows.ActiveWindow == null);
            }
        }

        /// <summary>Получает активное окно.</summary>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Нет активного окна.</exception>
        public IWindowInfo GetActiveWindow()
        {
            // Throws when nothing is active; TryGetActiveWindow is the non-throwing form.
            if (windows.ActiveWindow == null)
            {
                throw new InvalidOperationException("No active window in this moment.");
            }
            return windows.ActiveWindow;
        }

        /// <summary>Получает активное окно.</summary>
        /// <param name="window">Информация об окне.</param>
        /// <returns></returns>
        public bool TryGetActiveWindow(out IWindowInfo window)
        {
            // The out value is the active window or null, and the result is simply whether it is
            // not null.
            window = windows.ActiveWindow;
            return (window != null);
        }

        /// <summary>Получает или устанавливает активное окно.</summary>
        /// <exception cref="ArgumentNullException">Если целевое окно равно null.</exception>
        public void SetActiveWindow(IWindowInfo value)
        {
            // Null is not a way to deactivate; DeactivateWindow has to be called for that.
            if (value == null)
            {
                throw new ArgumentNullException("window", "Argument must be not null. For deactivate use The DeactivateWindow method.");
            }
            WindowInfo target = (WindowInfo)value;
            if (windows.ActiveWindow != null)
            {
                // Reactivating the same instance only reprioritizes visual state contexts; no
                // events are raised and the navigation commands are not refreshed.
                if (object.ReferenceEquals(windows.ActiveWindow, target))
                {
                    visualStateService.RePrioritizeContexts(VisualStateContextPrioritySet.Default);
                    return;
                }
                // The previous window is deactivated first, so its Deactivate event always comes
                // before the new window's Activate event.
                DeactivateWindow(windows.ActiveWindow);
            }
            Trace.WriteLine(string.Format("WindowsManagerInternalService.SetActiveWindow context=({0})[{1}]", target.Context.WindowTitle, target.Context.Id));
            // The Indent here is paired with the Unindent in DeactivateWindow, so trace output
            // written while a window is active appears nested under its activation line.
            Trace.Indent();
            // The new active window is set before the navigation commands are refreshed, because
            // Back, Forward and Up are computed relative to the active window.
            windows.ActiveWindow = target;
            #region ModifyNavigationCommandsState()

            ModifyNavigationCommandsState();
            #endregion
            PrivateSubsystemInstanceInfo pInfo;
            // Only when the owning subsystem can be made active are the presentation contexts set
            // and Activate raised; otherwise the window stays ActiveWindow without either.
            if (subsystemNavigationInternalService.TrySetActiveSubsystem(target.SubsystemId, out pInfo))
            {
                visualStateService.SetActivePresentationContext(pInfo.Info.PresentationContext, target.Context);
                visualStateService.RePrioritizeContexts(VisualStateContextPrioritySet.Default);
                OnActivateWindowEvent(target);
            }
        }

        /// <summary>Деактивирует окно.</summary>
        /// <param name="value"></param>
        /// <exception cref="ArgumentNullException">Если окно равно null.</exception>
        /// <exception cref="InvalidOperationException">Если деактивируемое окно не является активным.</exception>
        public void DeactivateWindow(IWindowInfo value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // Deactivating a window that is not active throws, so callers check IsActive or
            // compare with ActiveWindow first.
            if (!value.IsActive)
            {
                throw new InvalidOperationException("Couldn't deactivate no active window.");
            }
            WindowInfo target = (WindowInfo)value;
            SubsystemPresentationContext subsystemPresentationContext = null;
            PrivateSubsystemInstanceInfo privateSubsystemInstanceInfo;
            // The subsystem's presentation context is fetched through TrySetActiveSubsystem; if
            // that fails it stays null, and null is what reaches SetSubsystemPresentationContext
            // below.
            if (subsystemNavigationInternalService.TrySetActiveSubsystem(target.SubsystemId, out privateSubsystemInstanceInfo))
            {
                subsystemPresentationContext = privateSubsystemInstanceInfo.Info.PresentationContext;
            }
            Trace.WriteLine(string.Format("WindowsManagerInternalService.DeactivateWindow context=({0})[{1}]", target.Context.WindowTitle, target.Context.Id));
            // Deactivate handlers run before ActiveWindow is cleared, so during them the window is
            // still reported as active.
            OnDeactivateWindowEvent(target);
            // Clearing ActiveWindow leaves the manager with no active window until a later
            // SetActiveWindow.
            windows.ActiveWindow = null;
            #region ModifyNavigationCommandsState()

            // Refreshed after clearing, so with no active window the commands reflect the
            // navigation state the cache reports for that case.
            ModifyNavigationCommandsState();
            #endregion
            // The visual state falls back to the subsystem-level presentation context once no
            // window is active.
            visualStateService.SetSubsystemPresentationContext(subsystemPresentationContext);
            Trace.Unindent();
        }

        /// <summary>Получает окно.</summary>
        /// <param name="id">Идентификатор окна.</param>
        /// <returns></returns>
        /// <visibility modifier="internal"/>
        public IWindowInfo GetWindow(Guid id)
        {
            // Delegates to the cache; the close methods cast the result to WindowInfo.
            return windows.GetWindow(id);
        }

        /// <summary>Получает окно.</summary>
        /// <param name="smartPart">SmartPart.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">Если smartPart == null.</exception>
        public IWindowInfo GetWindow(object smartPart)
        {
            if (smartPart == null)
            {
                throw new ArgumentNullException("smartPart");
            }
            // Null is checked here, before the cache is asked to find the window by its smart
            // part.
            return windows.GetWindow(smartPart);
        }

        /// <summary>Получает окно.</summary>
        /// <param name="navigateDirection"></param>
        /// <returns></returns>
        public IWindowInfo GetWindow(NavigationDirection navigateDirection)
        {
            WindowInfo window;
            // Unlike the TryGetWindow overload, a missing window in the requested direction throws
            // InvalidOperationException naming the direction.
            if (!windows.TryGetWindow(navigateDirection, out window))
            {
                throw new InvalidOperationException("Couldn't find " + navigateDirection + " window.");
            }
            return window;
        }

        /// <summary>Получает окно.</summary>
        /// <param name="awayFrom">Окно навигации.</param>
        /// <param name="navigateDirection">Направление навигации.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">Если awayFrom равно null.</exception>
        public IWindowInfo GetWindow(IWindowInfo awayFrom, NavigationDirection navigateDirection)
        {
            if (awayFrom == null)
            {
                throw new ArgumentNullException("awayFrom");
            }
            WindowInfo window;
            // Navigation starts from the given window rather than the active one; the cast
            // requires a WindowInfo from this cache.
            if (!windows.TryGetWindow((WindowInfo)awayFrom, navigateDirection, out window))
            {
                throw new InvalidOperationException("Couldn't find " + navigateDirection + " window.");
            }
            return window;
        }
        #endregion

        #region  TryGet

        /// <summary>Пытается получить окно.</summary>
        /// <param name="smartPart">SmartPart.</param>
        /// <param name="window">Окно.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">Если smartPart равно null.</exception>
        public bool TryGetWindow(object smartPart, out IWindowInfo window)
        {
            // A null smart part throws, while an unknown smart part gives false with a null
            // window.
            if (smartPart == null)
            {
                throw new ArgumentNullException("smartPart");
            }
            WindowInfo wnd;
            if (windows.TryGetWindow(smartPart, out wnd))
            {
                window = wnd;
                return true;
            }
            window = null;
            return false;
        }

        /// <summary>Получает окно.</summary>
        /// <param name="id">Идентификатор окна.</param>
        /// <param name="window">Окно.</param>
        /// <returns></returns>
        /// <visibility modifier="internal"/>
        public bool TryGetWindow(Guid id, out IWindowInfo window)
        {
            // The typed cache result is copied into the interface-typed out value; a miss leaves
            // it null.
            WindowInfo wnd;
            if (windows.TryGetWindow(id, out wnd))
            {
                window = wnd;
                return true;
            }
            window = null;
            return false;
        }

        /// <summary>Пытается получить окно по направлению навигации от активного окна.</summary>
        /// <param name="navigateDirection">Направление навигации.</param>
        /// <param name="window">Получает информацию об искомом окне.</param>
        /// <returns>True в случае успешного получения окна, иначе - false.</returns>
        public bool TryGetWindow(NavigationDirection navigateDirection, out IWindowInfo window)
        {
            // The out value starts as null so a false result never carries a stale window.
            window = null;
            WindowInfo wnd;
            if (!windows.TryGetWindow(navigateDirection, out wnd))
            {
                return false;
            }
            window = wnd;
            return true;
        }

        /// <summary>Пытается получить окно по направлению навигации от текущего окна.</summary>
        /// <param name="awayFrom">Навигация от окна.</param>
        /// <param name="navigateDirection">Направление навигации.</param>
        /// <param name="window">Окно.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">Если awayFrom.</exception>
        public bool TryGetWindow(IWindowInfo awayFrom, NavigationDirection navigateDirection, out IWindowInfo window)
        {
            if (awayFrom == null)
            {
                throw new ArgumentNullException("awayFrom");
            }
            // The null check on awayFrom comes first and throws; only a missing neighbour gives
            // false.
            window = null;
            WindowInfo wnd;
            if (!windows.TryGetWindow((WindowInfo)awayFrom, navigateDirection, out wnd))
            {
                return false;
            }
            window = wnd;
            return true;
        }
        #endregion

        /// <summary>Пытается создать идентификатор билета WindowNavigationTicket.</summary>
        /// <param name="windowId"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">Если info равно null.</exception>
        /// <exception cref="ArgumentException">Если ани информации отсуствует публичное имя.</exception>
        public Guid CreateIntersystemParentWindowTicketId(Guid windowId, NavigationNodePublishInfo info)
        {
            // Both the info object and its public name are required; an empty PublicName throws
            // ArgumentNullException named info.PublicName.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            if (string.IsNullOrEmpty(info.PublicName))
            {
                throw new ArgumentNullException("info.PublicName");
            }
            // The window must exist; the returned ticket id is kept by the window, and
            // TryCloseWindowInternal later finds this info on the parent through the child's
            // IntersystemParentWindowTicketId.
            WindowInfo window = (WindowInfo)GetWindow(windowId);
            return window.AddNavigationNodePublishInfo(info);
        }

        /// <summary>Активирует окно.</summary>
        /// <param name="window"></param>
        /// <exception cref="ArgumentNullException">Если window == null.</exception>
        public void ActivateWindow(IWindowInfo window)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window");
            }
            // The window is cast to WindowInfo, and its SmartPart is later cast to Control, which
            // throws InvalidCastException if it is not a Control.
            WindowInfo subsystemWindow = (WindowInfo)window;
            if (windows.ActiveWindow != null)
            {
                // Reference comparison: when the window is already active only keyboard focus is
                // moved, and no deactivate or workspace call happens.
                if ((object)windows.ActiveWindow == (object)window)
                {
                    ((Control)subsystemWindow.SmartPart).Focus();
                    return;
                }
                // The currently active window is deactivated before the workspace activates the
                // new one.
                DeactivateWindow(windows.ActiveWindow);
            }
            // The workspace recorded for the window when it was shown activates its smart part,
            // and focus is moved to it right after.
            workItem.Workspaces[subsystemWindow.WorkspaceName].Activate(subsystemWindow.SmartPart);
            ((Control)subsystemWindow.SmartPart).Focus();

            // The parent control is refreshed only when the smart part is hosted in one.
            if (((Control)subsystemWindow.SmartPart).Parent != null)
                ((Control)subsystemWindow.SmartPart).Parent.Refresh();

        }

        /// <summary>Активирует окно.</summary>
        /// <param name="navigateDirection">Направление навигации.</param>
        public void ActivateWindow(NavigationDirection navigateDirection)
        {
            // When no window exists in that direction the call does nothing and raises no error.
            WindowInfo subsystemWindow;
            if (!windows.TryGetWindow(navigateDirection, out subsystemWindow))
            {
                return;
            }
            ActivateWindow(subsystemWindow);
        }

        /// <summary>Закрывает окно.</summary>
        /// <param name="window">Окно.</param>
        /// <param name="closeContext">Контекст закрытия окна.</param>
        private bool TryCloseWindowInternal(IWindowInfo window, WindowCloseContextBase closeContext)
        {
            // The helper does no null or in-event checks of its own; its callers do them, and it
            // calls itself for child windows.
            WindowInfo subsystemWindow = (WindowInfo)window;
            // A single CancelEventArgs serves both BeforeClosing and Closing.
            CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
            // A container close skips confirmation, the cancelable events, deactivation and the
            // Closed and Unload notifications, and ignores children that refuse to close.
            bool isContainerClosing = closeContext.PrimaryCloseReason == WindowCloseReason.ContainerClose;
            // The window's feature context is attached only when the caller's context has none, so
            // an explicit one is kept.
            if (closeContext.FeatureContext == null && subsystemWindow.Context.FeatureContext != null)
            {
                closeContext.AttachFeatureContext(subsystemWindow.Context.FeatureContext);
            }
            if (!isContainerClosing)
            {
                // A modified window forces confirmation: with UserMustConfirmClose false and
                // IsWindowDataModified true the result is true; a true value from the caller is
                // never turned back to false.
                closeContext.UserMustConfirmClose = closeContext.UserMustConfirmClose || subsystemWindow.Context.IsWindowDataModified;
                
                // Handlers can veto the close here, before any message is shown or any child is
                // touched.
                OnBeforeClosingWindowEvent(subsystemWindow, closeContext, cancelEventArgs);
                if (cancelEventArgs.Cancel)
                {
                    return false;
                }

                // A message supplied by the caller wins over the window's default close message.
                closeContext.UserMessageInfo = closeContext.UserMessageInfo ?? subsystemWindow.Context.CloseWindowMessageInfo;
                // The user is asked only when confirmation is required and a message exists; a
                // required confirmation with no message closes without asking.
                if (closeContext.UserMustConfirmClose && closeContext.UserMessageInfo != null)
                {
                    ucMessageService.Show(closeContext.UserMessageInfo);
                    // A declined confirmation stops the close with nothing changed.
                    if (!closeContext.UserMessageInfo.Success())
                    {
                        return false;
                    }
                }
                // An active window is deactivated before its children are closed, so its
                // Deactivate event runs while the whole subtree still exists.
                if (subsystemWindow.IsActive)
                {
                    DeactivateWindow(subsystemWindow);
                }
            }

            // Children are closed before the parent's own checks; each child receives a context
            // built on the parent's, with the primary reason and originator kept and the current
            // ones set to ParentClose by WindowManager.
            foreach (WindowInfo item in subsystemWindow.Nodes)
            {
                //[UK.WinForms.Window.Closing(TryClose With Drilling)(Включение контекста закрытия в контекст подтокена)]
                var windowCloseContext = new WindowCloseContextBase(closeContext, closeContext.PrimaryCloseReason, closeContext.PrimaryCloseOriginator);
                
                windowCloseContext.CurrentCloseReason = WindowCloseReason.ParentClose;//Закрытие дочерних UK.WinForms окон
                windowCloseContext.CurrentCloseOriginator = WindowCloseOriginator.WindowManager; //Инициатор - UnifiedClient.WindowManager
                // Outside a container close, the first child that refuses stops the parent's
                // close; children closed before it stay closed.
                if (!this.TryCloseWindowInternal(item, windowCloseContext) && !isContainerClosing)
                {
                    return false;
                }
            }
            // Out value for CanClose.
            String message = null;
            if(!isContainerClosing)
            {
                //[UK.WinForms.Window.Closing(Проверка возможности закрытия окна)]
                if (!subsystemWindow.CanClose(out message))
                {
                    // A window that reports it cannot close stops the close here, after its
                    // children were already closed.
                    return false;
                }

                //[UK.WinForms.Window.Closing]
                OnClosingWindowEvent(subsystemWindow, closeContext, cancelEventArgs);
                // A cancel from the Closing handlers is the last chance to keep the window open;
                // after this point the close always goes ahead.
                if (cancelEventArgs.Cancel)
                {
                    return false;
                }
            }
            // Marked as closing before the workspace closes the smart part, so code reacting to
            // that workspace close can see the window is already being closed here.
            subsystemWindow.Closing = true;
            // The finally blocks below run even if the workspace Close throws, so the
            // visualization set is removed, lifecycle hooks fire and the window leaves the cache
            // before the exception propagates.
            try
            {
                //[WF.Window.OnClosing]
                this.workItem.Workspaces[subsystemWindow.WorkspaceName].Close(subsystemWindow.SmartPart);
            }
            finally
            {
                //[WF.Window.OnClosing : [UK.WinForms.Window.Closing, UK.WinForms.Window.ToDispose(отключение визуализации окна)]
                this.visualizationService.RemoveSet(subsystemWindow.SubsystemId, subsystemWindow.UiVisualization);
                // The publicator is captured while the window is still in the cache, because the
                // Unload notification is sent after removal.
                IWindowEventsPublicatorInternal eventsPublicator = subsystemWindow.EventsPublicator;
                // The lifecycle service comes from the window's own work item, the same one used
                // in Show, and is wrapped by the interceptor again.
                IWindowLifecycleService lifecycleService = new WindowLifecycleServiceInterceptor(subsystemWindow.WorkItem.Services.Get<IWindowLifecycleService>(false), exceptionPolicy);
                try
                {
                    //[UK.WinForms.Window.ToDispose(оповещение о закрытии)]
                    if (!isContainerClosing)
                    {
                        // Closed and the parent notification are raised only for non-container
                        // closes.
                        OnClosedWindowEvent(subsystemWindow, closeContext);

                        //[UK.WinForms.Window.ToDispose(оповещение о закрытии родительского окна)]
                        if (subsystemWindow.Parent != null && subsystemWindow.Parent.EventsPublicator != null)
                        {
                            //[UK.WinForms.Window.ToDispose(Обёртывание оповещения о закрытии при разрыве связки)]
                            if (subsystemWindow.Context.IntersystemParentWindowTicketId != Guid.Empty)
                            {
                                //[UK.WinForms.Window.ToDispose(Выполнение копирования контекста закрытия при разрыве связки)]
                                IUcSubsystemIntegrationInternalService integrationService = workItem.Services.Get<IUcSubsystemIntegrationInternalService>(true);

                                // A new context is built from the primary reason and originator
                                // only, so it does not wrap the original one as child contexts do;
                                // current reason and originator are set to ParentClose by
                                // WindowManager.
                                var  newCloseContext = new WindowCloseContextBase(closeContext.PrimaryCloseReason, closeContext.PrimaryCloseOriginator);
                                newCloseContext.CurrentCloseReason = WindowCloseReason.ParentClose;//Закрытие, т.к. закрывается родительское окно, через которое в первую очередь был открыт текущий SmartPart
                                newCloseContext.CurrentCloseOriginator = WindowCloseOriginator.WindowManager;//Инициатор - UnifiedClient.WindowManager
                                // The new context gets a fresh feature context with a new Guid
                                // instead of the closing window's.
                                newCloseContext.AttachFeatureContext(new FeatureContextBase(Guid.NewGuid()));

                                NavigationNodePublishInfo extraInfo;
                                // The ticket links this child to the publish info its parent
                                // registered through CreateIntersystemParentWindowTicketId.
                                if (subsystemWindow.Parent.TryGetNavigationNodePublishInfo(subsystemWindow.Context.IntersystemParentWindowTicketId, out extraInfo))
                                {
                                    // Close parameters described in that publish info are copied
                                    // from the original context into the new one; without the info
                                    // the new context carries only what was set above.
                                    integrationService.CopyContext(extraInfo.WindowCloseParameterInfos, closeContext, newCloseContext);
                                }

                                // The parent is told about the closed child with the rebuilt
                                // context rather than the child's own.
                                OnChildClosedWindowEvent(subsystemWindow.Parent, subsystemWindow, newCloseContext);
                            }
                            else
                            {
                                // Without a ticket the parent receives the same context the child
                                // was closed with.
                                OnChildClosedWindowEvent(subsystemWindow.Parent, subsystemWindow, closeContext);
                            }

                        }

                    }
                }
                finally
                {
                    //[WF.Window.ToDispose : [UK.WinForms.Window.Disposing]
                    
                    var windowInfoPack = new UcWindowInfoPack
                    {
                        PresentationContext = subsystemWindow.Context,
                        SmartPart = subsystemWindow.SmartPart,
                        WorkItem = subsystemWindow.WorkItem,
                        WorkspaceName = subsystemWindow.WorkspaceName,
                    };

                    // OnUnloading runs while the window is still in the cache, and OnUnloaded runs
                    // after it is removed.
                    lifecycleService.OnUnloading(windowInfoPack);

                    if (eventsPublicator != null)
                    {
                        // Subscribers are copied into a list before windows.Remove, so Unload
                        // receives them as they were while the window was still registered.
                        IEnumerable<IWindowEventsSubscriber> subscribers = new List<IWindowEventsSubscriber>(eventsPublicator.GetSubscribers(subsystemWindow));
                        Guid id = subsystemWindow.Id;
                        string windowTitle = subsystemWindow.WindowTitle;
                        // The id and title were saved first because Unload is raised after this
                        // removal.
                        windows.Remove(subsystemWindow);
                        // Unload is skipped for container closes, although the window is removed
                        // in both cases.
                        if (!isContainerClosing)
                        {
                            OnUnloadWindowEvent(eventsPublicator, windowTitle, id, subscribers);
                        }
                    }
                    else
                    {
                        // Without a publicator the window is only removed and no Unload is raised.
                        windows.Remove(subsystemWindow);
                    }
                    lifecycleService.OnUnloaded(windowInfoPack);
                }
            }
            // True means this window and every child that closed with it have left the cache.
            return true;
        }

        /// <summary>Закрывает окно.</summary>
        /// <param name="window">Окно.</param>
        /// <param name="closeContext">Контекст закрытия.</param>
        /// <exception cref="ArgumentNullException">Если window равно null.</exception>
        public bool TryCloseWindow(IWindowInfo window, WindowCloseContextBase closeContext)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window");
            }
            // Returns false rather than throwing when an event is in progress, so a close
            // requested from inside a handler is ignored.
            if (inEventWindow != null)
            {
                return false;
            }
            WindowInfo subsystemWindow;
            // The window above the active one is found before the close, while the closing window
            // is still in the cache.
            windows.TryGetWindow(NavigationDirection.Up, out subsystemWindow);
            if (!this.TryCloseWindowInternal(window, closeContext))
            {
                return false;
            }
            // The captured window may have been closed with the subtree; in that case the top
            // window is used instead, and if none exists nothing is activated.
            if (subsystemWindow != null && subsystemWindow.IsDisposed)
            {
                subsystemWindow = null;
            }
            if (subsystemWindow == null)
            {
                windows.TryGetWindow(NavigationDirection.Top, out subsystemWindow);
            }
            if (subsystemWindow != null)
            {
                // A successful close always ends with a remaining window activated when one is
                // found.
                ActivateWindow(subsystemWindow);
            }
            return true;
        }

        /// <summary>Закрывает окно.</summary>
        /// <param name="window">Окно.</param>
        /// <param name="closeContext">Контекст закрытия.</param>
        /// <param name="nextActiveSmartPatId">Идентификатор окна, которое будет активировано после закрытия текущего окна.</param>
        /// <exception cref="ArgumentNullException">Если window равно null.</exception>
        public bool TryCloseWindow(IWindowInfo window, WindowCloseContextBase closeContext, Guid nextActiveSmartPatId)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window");
            }
            // This overload goes straight to the close; it has no inEventWindow check.
            if (!this.TryCloseWindowInternal(window, closeContext))
            {
                return false;
            }
            WindowInfo subsystemWindow;
            // The window to activate is looked up only after the close; if it was removed or never
            // existed, nothing is activated.
            windows.TryGetWindow(nextActiveSmartPatId, out subsystemWindow);
            if (subsystemWindow != null)
            {
                ActivateWindow(subsystemWindow);
            }
            return true;
        }

        /// <summary>Закрывает все окна.</summary>
        /// <param name="reason">Причина закрытия.</param>
        /// <param name="originator">Инициатор закрытия.</param>
        /// <exception cref="ArgumentException">Передаваемые значения - некорректны.</exception>
        public bool TryCloseWindows(WindowCloseReason reason, WindowCloseOriginator originator)
        {
            // None is rejected for both the reason and the originator, so every root close carries
            // a real reason and initiator.
            if (reason == WindowCloseReason.None)
            {
                throw new ArgumentException("reason");
            }
            if (originator == WindowCloseOriginator.None)
            {
                throw new ArgumentException("originator");
            }
            // A second call while closing is already underway returns false without touching any
            // window.
            if (this.applicationIsAlreadyClosing)
            {
                return false;
            }
            this.applicationIsAlreadyClosing = true;
            // The root list is copied because each successful close removes windows from the cache
            // during the loop.
            IList<IWindowInfo> rootWindows = new List<IWindowInfo>(windows.GetRootWindows());
            foreach (IWindowInfo item in rootWindows)
            {
                // Each root is activated first, so it is the active window when its close runs and
                // is deactivated by the non-container path.
                this.ActivateWindow(item);
                // Each root gets its own fresh context, so confirmation and feature context
                // changes made for one root do not carry over to the next.
                WindowCloseContextBase wcc = new WindowCloseContextBase(reason, originator);
                if (!this.TryCloseWindowInternal(item, wcc))
                {
                    // On the first refusal the flag is reset so a later call can try again;
                    // windows closed before the refusal stay closed.
                    this.applicationIsAlreadyClosing = false;
                    return false;
                }
            }
            // After full success the flag stays set, so any later call to this method returns
            // false.
            return true;
        }

        /// <summary>Применяет в оболочку состояние выпадающих автоматически заполняемых комбобоксов для навигации между окнами УК.</summary>
        public void ModifyNavigationCommandsState()
        {
            // The command service is taken from the unified client's work item and is required
            // there.
            IUcCommandService cmdSvc = subsystemManagerService.UnifiedClientInfo.WorkItem.Services.Get<IUcCommandService>(true);

            WindowInfo winBuf; //буфер для работы с окнами
			// Each command is enabled exactly when the cache finds a window in its direction; the
			// found window in winBuf is discarded, only the boolean is used.
			cmdSvc.SetCommandEnabled(subsystemManagerService.UnifiedClientInfo.WorkItem, "command: UnifiedClient.CAI.Interface.WindowNavigationBack", windows.TryGetWindow(NavigationDirection.Back, out winBuf));
			cmdSvc.SetCommandEnabled(subsystemManagerService.UnifiedClientInfo.WorkItem, "command: UnifiedClient.CAI.Interface.NavigationForward", windows.TryGetWindow(NavigationDirection.Forward, out winBuf));
			cmdSvc.SetCommandEnabled(subsystemManagerService.UnifiedClientInfo.WorkItem, "command: UnifiedClient.CAI.Interface.NavigationUp", windows.TryGetWindow(NavigationDirection.Up, out winBuf));
        }
        #endregion

        #region WindowLifecycleServiceInterceptor
        /// <summary>
        /// Класс WindowLifecycleServiceInterceptor.
        /// </summary>
        private class WindowLifecycleServiceInterceptor : IWindowLifecycleService
        {
            /// <summary>Сервис жизненного цикла окна.</summary>
            private IWindowLifecycleService service;

            /// <summary>Политика обработки исключений УК.</summary>
            private IUcExceptionPolicyInternalService exceptionPolicy;

            /// <summary>Основной конструктор.</summary>
            public WindowLifecycleServiceInterceptor(IWindowLifecycleService service, IUcExceptionPolicyInternalService exceptionPolicy)
            {
                // The wrapped service may be null and then every hook does nothing, but the
                // exception policy is required because every hook needs it on failure.
                if (exceptionPolicy == null)
                {
                    throw new ArgumentNullException("exceptionPolicy");
                }
                this.service = service;
                this.exceptionPolicy = exceptionPolicy;
            }

            #region IWindowLifecycleService Member
            
            /// <summary>Загрузка окна</summary>
            public void OnLoading(UcWindowInfoPack window)
            {
                // With no lifecycle service registered the hook is skipped entirely.
                if (service == null)
                {
                    return;
                }
                try
                {
                    service.OnLoading(window);
                }
                catch (Exception ex)
                {
                    // Subsystem info is null here because the interceptor is not told which
                    // subsystem owns the window; each hook uses its own event name so failures can
                    // be told apart.
                    var e = new UcSubsystemUnhandledException(null, "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnLoading", string.Format("Ошибка в сервисе жизненного цикла окна, при обработке окна с именем [{0}].", window.PresentationContext.WindowTitle), ex); 
                    Exception exception;
                    // Same policy name as the window-show failure in Show: a rethrow request
                    // throws the original exception when no replacement is given, otherwise the
                    // replacement, and if no rethrow is requested the failure is swallowed and the
                    // caller continues.
                    bool flag = exceptionPolicy.HandleException(e, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out exception);
                    if (flag)
                    {
                        if (exception == null)
                        {
                            throw;
                        }
                        throw exception;
                    }
                }
            }

            /// <summary>Загрузка окна, успешная.</summary>
            public void OnLoaded(UcWindowInfoPack window)
            {
                // Same skip-and-handle pattern as OnLoading, with its own event name.
                if (service == null)
                {
                    return;
                }
                try
                {
                    service.OnLoaded(window);
                }
                catch (Exception ex)
                {
                    var e = new UcSubsystemUnhandledException(null, "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnLoaded", string.Format("Ошибка в сервисе жизненного цикла окна, при обработке окна с именем [{0}].", window.PresentationContext.WindowTitle), ex); 
                    Exception exception;
                    bool flag = exceptionPolicy.HandleException(e, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out exception);
                    if (flag)
                    {
                        if (exception == null)
                        {
                            throw;
                        }
                        throw exception;
                    }
                }
            }

            /// <summary>Выгрузка окна.</summary>
            public void OnUnloading(UcWindowInfoPack window)
            {
                // Same skip-and-handle pattern, called before the window is removed from the
                // cache.
                if (service == null)
                {
                    return;
                }
                try
                {
                    service.OnUnloading(window);
                }
                catch (Exception ex)
                {
                    var e = new UcSubsystemUnhandledException(null, "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnUnloading", string.Format("Ошибка в сервисе жизненного цикла окна, при обработке окна с именем [{0}].", window.PresentationContext.WindowTitle), ex); 
                    Exception exception;
                    bool flag = exceptionPolicy.HandleException(e, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out exception);
                    if (flag)
                    {
                        if (exception == null)
                        {
                            throw;
                        }
                        throw exception;
                    }
                }
            }
            
            /// <summary>Выгрузка окна, успешная.</summary>
            public void OnUnloaded(UcWindowInfoPack window)
            {
                // Same skip-and-handle pattern, called after removal; a swallowed failure here
                // does not undo the removal.
                if (service == null)
                {
                    return;
                }
                try
                {
                    service.OnUnloaded(window);
                }
                catch (Exception ex)
                {
                    var e = new UcSubsystemUnhandledException(null, "ExceptionEventName: UnifiedClient.WindowLifecycleServiceOnUnloaded", string.Format("Ошибка в сервисе жизненного цикла окна, при обработке окна с именем [{0}].", window.PresentationContext.WindowTitle), ex); 
                    Exception exception;
                    bool flag = exceptionPolicy.HandleException(e, "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking", out exception);
                    if (flag)
                    {
                        if (exception == null)
                        {
                            throw;
                        }
                        throw exception;
                    }
                }
            }
            
            #endregion
        }
        #endregion
    }
}
