/*
 * Wraps a dockable smart part and gives it its own presentation context, built on a feature
 * context keyed by the same smart-part id. The window callbacks are implemented explicitly. Only
 * load, closed and unload are passed on as public events, raised with this object as sender.
 * Activation, deactivation and closing callbacks do nothing.
 */
#region

using System;
using System.ComponentModel;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Infragistics.Practices.CompositeUI.WinForms;

#endregion

namespace GARVANEX.Configuration.Admin
{
	/// <summary>
	/// Панель UltraDock служит контейнером для загружаемой части
	/// </summary>
	internal class LocalSmartPartInfo : UltraDockSmartPartInfo, IWindowEventsSubscriber
	{
		/// <summary>
		/// Контекст представления окна
		/// </summary>
		private readonly PresentationContext _presentationContext;

		/// <summary>
		/// Создание LocalSmartPartInfo
		/// </summary>
		/// <param name="smartPartId">Идентификатор смарт-части</param>
		public LocalSmartPartInfo(Guid smartPartId)
		{
			// The same smartPartId keys both the feature context and the presentation context
			// built from it.
			var featureContext = new FeatureContextBase(smartPartId);
			_presentationContext = new PresentationContext(smartPartId, null, featureContext);
		}

		/// <summary>
		/// Built once in the constructor, so every read returns the same instance.
		/// </summary>
		public PresentationContext PresentationContext
		{
			get { return _presentationContext; }
		}

		#region IWindowEventsSubscriber Members

		/// <summary>
		/// Событие вызывается при открытии окна
		/// </summary>
		public event EventHandler OnLoad;

		/// <summary>
		/// Событие вызывается при закрытии окна
		/// </summary>
		public event EventHandler<EventArgs<WindowCloseContextBase>> OnClosed;

		public event EventHandler OnUnload;


		void IWindowEventsSubscriber.OnLoad()
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			EventHandler eventHandler = OnLoad;
			if (eventHandler != null)
				eventHandler(this, new EventArgs());
		}

		void IWindowEventsSubscriber.OnActivate()
		{
		}

		void IWindowEventsSubscriber.OnDeactivate()
		{
		}

		/// <summary>
		/// Leaves eventArgs untouched, so this subscriber never cancels closing.
		/// </summary>
		void IWindowEventsSubscriber.OnBeforeClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
		{
		}

		void IWindowEventsSubscriber.OnChildClosed(WindowCloseContextBase closeContext)
		{
		}

		void IWindowEventsSubscriber.OnClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
		{
		}

		void IWindowEventsSubscriber.OnClosed(WindowCloseContextBase closeContext)
		{
			// closeContext is wrapped in the event arguments so OnClosed subscribers learn how the
			// window was closed.
			EventHandler<EventArgs<WindowCloseContextBase>> eventHandler = OnClosed;
			if (eventHandler != null)
				eventHandler(this, new EventArgs<WindowCloseContextBase>(closeContext));
		}

		void IWindowEventsSubscriber.OnUnload()
		{
			EventHandler eventHandler = OnUnload;
			if (eventHandler != null)
				eventHandler(this, new EventArgs());
		}

		#endregion
	}
}
