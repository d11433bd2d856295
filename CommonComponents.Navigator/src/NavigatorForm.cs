/*
 * Hosts a client navigator control as a smart part and drives it from window lifecycle events. The
 * presenter is injected through the Presenter property, and Initialize then reads the template
 * address from the feature context and initializes the control. OnLoad opens that template, and
 * closing a child window refreshes the data when the presentation context asks for it. The
 * remaining members pass calls through to the embedded control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Services.Forms;

namespace CommonComponents.Navigator
{
	/// <summary>
	/// Представление окна навигатора.
	/// </summary>
	[SmartPart]
    public class NavigatorForm : UserControl, ISmartPartInfoProvider, IWindowEventsSubscriber
	{
		private IWindowsManagerService windowsManager;
		private IUcVisualStateService visualState;
		private PresentationContext presentationContext;
		private NavigatorFormPresenter presenter;
		/// <summary>
		/// Set only by Initialize and read by OnLoad, so Initialize must run before the window
		/// loads.
		/// </summary>
		private string templateAddress;
		private IContainer components;
		private ClientNavigatorControl clientNavigatorControl;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public NavigatorForm(PresentationContext context)
		{
			presentationContext = context;
			InitializeComponent();
		}

		/// <summary>
		/// Инициализация представления.
		/// </summary>
		[InjectionMethod]
		public void Initialize(IWindowsManagerService windowsManager, IUcVisualStateService visualState)
		{
			this.windowsManager = windowsManager;
			this.visualState = visualState;

			templateAddress = null;
			var contextHelper = new DataContextHelper((IDataContext)presentationContext.FeatureContext);
			// The template address is required: if the feature context has no "address" item, the
			// view cannot be built and initialization stops with an exception.
			if (!contextHelper.TryGetContextItemValue<string>("address", out templateAddress))
			{
				throw new InvalidOperationException("В контексте не передан адрес шаблона навигатора.");
			}

			// Uses presenter.WorkItem, so the Presenter property must already have been set before
			// this call, or this line fails with a null reference.
			clientNavigatorControl.Initialize(presenter.WorkItem, presentationContext.FeatureContext, presentationContext);
		}

		/// <summary>
		/// Презентер формы.
		/// </summary>
		[CreateNew]
		public NavigatorFormPresenter Presenter
		{
			set
			{
				presenter = value;
				// Hands the presenter the same presentation context this view holds and links it
				// back to this view.
				presenter.Context = presentationContext;
				presenter.View = this;
			}
		}

		/// <summary>
		/// Общее количество записей.
		/// </summary>
		public long RecordCount
		{
			get { return clientNavigatorControl.RowsCount; }
		}

		/// <summary>
		/// Обновить данные.
		/// </summary>
		public void RefreshData()
		{
			clientNavigatorControl.RefreshData();
		}

		/// <summary>
		/// Получить выбранные значения.
		/// </summary>
		public List<object> GetSelectedValues(string key)
		{
			return clientNavigatorControl.GetSelectedValues(key);
		}

		/// <summary>
		/// Получить активное значение.
		/// </summary>
		public object GetActiveValue(string key)
		{
			return clientNavigatorControl.GetActiveValue(key);
		}

		#region Implementation of ISmartPartInfoProvider

		/// <summary>
		/// Возвращает описание визуального элемента.
		/// </summary>
		/// <param name="smartPartInfoType">Тип описания.</param>
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			// Checks run in order, so a requested type that matches both checks gets the
			// presentation context, not the presenter.
			if (smartPartInfoType.IsAssignableFrom(typeof(PresentationContext)))
			{
				return this.presentationContext;
			}

			if (smartPartInfoType.IsAssignableFrom(typeof(IWindowEventsSubscriber)))
			{
				// The presenter is returned as the window-events description, which ties window
				// events to it.
				return presenter;
			}
			return null;
		}

		#endregion

		#region Implementation of IWindowEventsSubscriber

		public void OnLoad()
		{
			// The address from Initialize becomes a Uri here, and an address that is not a valid
			// absolute URI throws at load time.
			clientNavigatorControl.OpenTemplate(new Uri(templateAddress));
		}

		public void OnActivate()
		{
		}

		public void OnDeactivate()
		{
		}

		public void OnBeforeClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
		{
		}

		public void OnChildClosed(WindowCloseContextBase closeContext)
		{
			// Refreshes at most once per request: clearing the flag keeps later child closings
			// from reloading again until something sets it again.
			if (presentationContext.NeedRefresh)
			{
				RefreshData();
				presentationContext.NeedRefresh = false;
			}
		}

		public void OnClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
		{
		}

		public void OnClosed(WindowCloseContextBase closeContext)
		{
		}

		public void OnUnload()
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// Releases designer-managed components only on explicit disposal, not from a
			// finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.clientNavigatorControl = new ClientNavigatorControl();
			this.SuspendLayout();
			// 
			// clientNavigatorControl
			// 
			this.clientNavigatorControl.Dock = DockStyle.Fill;
			this.clientNavigatorControl.Location = new Point(0, 0);
			this.clientNavigatorControl.Name = "clientNavigatorControl";
			this.clientNavigatorControl.ShowRibbonMenu = true;
			this.clientNavigatorControl.Size = new Size(866, 553);
			this.clientNavigatorControl.TabIndex = 5;
			// 
			// NavigatorForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.clientNavigatorControl);
			this.Name = "NavigatorForm";
			this.Size = new Size(866, 553);
			this.ResumeLayout(false);
		}
	}
}
