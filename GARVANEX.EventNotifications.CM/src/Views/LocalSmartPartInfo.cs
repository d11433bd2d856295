/*
 * Describes a docked smart part and carries the presentation context the presenter uses to
 * identify its window. Of the window lifecycle callbacks it receives, only unload does anything:
 * it is passed on to subscribers of the OnUnload event, and every other callback is empty.
 */
using System;
using System.ComponentModel;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Infragistics.Practices.CompositeUI.WinForms;

namespace GARVANEX.EventNotifications.CM.Views
{
	public class LocalSmartPartInfo : UltraDockSmartPartInfo, IWindowEventsSubscriber
	{
		#region Конструкторы
		public LocalSmartPartInfo(Guid smartPartId)
		{
			var featureContext = new FeatureContextBase(smartPartId);
			// The same smart part id is given both to the feature context and to the presentation
			// context built on it.
			_presentationContext = new PresentationContext(smartPartId, null, featureContext);
		}
		#endregion

		#region Свойства
		
		public PresentationContext PresentationContext
		{
			get { return _presentationContext; } 
		}

		#endregion
		
		#region События
		public event System.EventHandler OnUnload;

		#region Implement IWindowEventsSubscriber members

		void IWindowEventsSubscriber.OnLoad()
		{
		}

		void IWindowEventsSubscriber.OnActivate()
		{
		}

		void IWindowEventsSubscriber.OnDeactivate()
		{
		}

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
		}

		void IWindowEventsSubscriber.OnUnload()
		{
			// The delegate is copied to a local first so that a subscriber removed between the
			// null check and the call cannot lead to a null invocation.
			EventHandler eventHandler = OnUnload;
			
			if (eventHandler != null)
			{ 
				eventHandler(this, new EventArgs());
			}
		}

		#endregion
		#endregion

		#region Fields
		private PresentationContext _presentationContext;
		#endregion
	}
}
