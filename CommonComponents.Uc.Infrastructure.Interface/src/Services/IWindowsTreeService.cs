/*
 * Declares a contract over the open windows, each seen as an IWindowInfo. It covers listing all
 * windows or only the top ones, and finding one by Guid, by smart part or by NavigationDirection.
 * It also reads a window's subsystem and activates, deactivates or closes windows. Most lookups
 * come as a Get form paired with a Try form, whose bool result tells the caller whether the out
 * window can be used.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    [LocalOnly]
    public interface IWindowsTreeService
    {
        int TopWindowMaxCount { get; }
        IList<IWindowInfo> GetWindows();
        IList<IWindowInfo> GetTopWindows(int count);
        SubsystemInstanceInfoContext GetSubsystemInfo(IWindowInfo window);
        ISubsystemInstanceProvider GetSubsystem(IWindowInfo window);
        bool HasActiveWindow { get; }
        IWindowInfo GetActiveWindow();
        bool TryGetActiveWindow(out IWindowInfo window);
        void SetActiveWindow(IWindowInfo window);
        IWindowInfo GetWindow(Guid id);
        IWindowInfo GetWindow(object smartPart);
        IWindowInfo GetWindow(NavigationDirection navigateDirection);
        IWindowInfo GetWindow(IWindowInfo awayFrom, NavigationDirection navigateDirection);
        bool TryGetWindow(Guid id, out IWindowInfo window);
        bool TryGetWindow(object smartPart, out IWindowInfo window);
        bool TryGetWindow(NavigationDirection navigateDirection, out IWindowInfo window);
        bool TryGetWindow(IWindowInfo awayFrom, NavigationDirection navigateDirection, out IWindowInfo window);
        Guid CreateIntersystemParentWindowTicketId(Guid windowId, NavigationNodePublishInfo info);
        void ActivateWindow(IWindowInfo window);
        void ActivateWindow(NavigationDirection navigateDirection);
        void DeactivateWindow(IWindowInfo window);
        bool TryCloseWindow(IWindowInfo window, WindowCloseContextBase closeContext);
        bool TryCloseWindow(IWindowInfo window, WindowCloseContextBase closeContext, Guid nextActiveSmartPatId);
        /// <summary>
        /// Closes a group of windows in one call, with no close context or next window. The bool
        /// result is all the caller learns.
        /// </summary>
        bool TryCloseWindows(WindowCloseReason reason, WindowCloseOriginator originator);
        void ModifyNavigationCommandsState();
    }
}
