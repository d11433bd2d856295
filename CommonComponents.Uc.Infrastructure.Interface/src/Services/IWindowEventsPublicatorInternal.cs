/*
 * Declares an internal window-event publisher whose methods mirror each IWindowEventsSubscriber
 * callback, adding the window they concern; the before-closing and closing phases also pass
 * CancelEventArgs for cancelling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    public interface IWindowEventsPublicatorInternal
    {
        IEnumerable<IWindowEventsSubscriber> GetSubscribers(IWindowInfo windowInfo);
        void OnLoad(IWindowInfo windowInfo);
        void OnActivate(IWindowInfo windowInfo);
        void OnDeactivate(IWindowInfo windowInfo);
        void OnBeforeClosing(IWindowInfo windowInfo, WindowCloseContextBase closeContext,
                             CancelEventArgs eventArgs);

        /// <summary>
        /// Receives both the parent and the closed child window, while the subscriber callback gets
        /// only the close context.
        /// </summary>
        void OnChildClosed(IWindowInfo windowInfo, IWindowInfo childWindowInfo,
                             WindowCloseContextBase closeContext);

        void OnClosing(IWindowInfo windowInfo, WindowCloseContextBase closeContext,
                             CancelEventArgs eventArgs);

        void OnClosed(IWindowInfo windowInfo, WindowCloseContextBase closeContext);
        /// <summary>
        /// Takes a window id and an explicit subscriber list instead of an IWindowInfo, such as the
        /// list GetSubscribers returns.
        /// </summary>
        void OnUnload(Guid id, IEnumerable<IWindowEventsSubscriber> subscribers);
    }
}
