/*
 * Shows system messages in three modes: a modal message box, a detailed error dialog and a desktop
 * alert. CheckSupportMessage reports which mode and category pairs the provider accepts, and Show
 * routes each message to the matching method by its display mode. The two dialog modes wrap a view
 * in a new Form owned by the shell window and write the dialog result back onto the message.
 * Alerts are passed to the thread that created the hidden control's handle, filled with fallback
 * caption, sound and image, and linked to a window when the message context carries a smartPartId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;

using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Shared;

using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Library.UI;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Layout.Properties;

namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
	/// <summary>
	/// UcMessageProvider : Предоставляет механизм отображения сообщений системы в различных режимах.
	/// </summary>
	public sealed class UcMessageProvider : IUcMessageProvider
	{
		/// <summary>
		/// Delegate with the signature of ShowAlertInUIThread, so that method can be passed to
		/// Control.Invoke.
		/// </summary>
		private delegate void ShowAlertAction(MessageInfoContext message);

		private WorkItem _workItem;

		/// <summary>
		/// The handle of this control is created in the constructor, so InvokeRequired and Invoke
		/// on it target the thread that constructed the provider.
		/// </summary>
		private Control _internalDummyControl;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="UcMessageProvider"/>
		/// </summary>
		/// <param name="workItem">Рабочий элемент</param>
		[InjectionConstructor]
		public UcMessageProvider(WorkItem workItem)
		{
			_workItem = workItem;
			_internalDummyControl = new Control();
            // Доступ к свойству Handle инициализирует механизм обработки сообщений,
            // что позволяет отображать системные уведомления в UI Thread.
            IntPtr h = _internalDummyControl.Handle;
		}

		/// <summary>
		/// Приоритет обработчика уведомлений
		/// Обработчик возвращает значение 0
		/// </summary>
		int IUcMessageProvider.Priority
		{
			get { return 0; }
		}

		/// <summary>
		/// Проверяет возможность отображения системного уведомления
		/// </summary>
		/// <param name="message">Системное уведомление</param>
		bool IUcMessageProvider.CheckSupportMessage(MessageInfoContext message)
		{
			// Modal accepts four categories, Detailed accepts only Error, and Alert accepts
			// Information, Warning and Error.
			MessageDisplayMode displayMode = message.DisplayMode;
			MessageCategory category = message.Category;

			switch (displayMode)
			{
				case MessageDisplayMode.Modal:
					return category == MessageCategory.Information
						|| category == MessageCategory.Warning
						|| category == MessageCategory.Error
						|| category == MessageCategory.Question;

				case MessageDisplayMode.Detailed:
					return category == MessageCategory.Error;

				case MessageDisplayMode.Alert:
					return category == MessageCategory.Information
						|| category == MessageCategory.Warning
						|| category == MessageCategory.Error;

				// Any other display mode is reported as unsupported, which matches Show throwing
				// NotSupportedException for the same modes.
				default:
					return false;
			}
		}

		/// <summary>
		/// Отображает системное уведомление.
		/// </summary>
		/// <param name="message">Системное уведомление</param>
		void IUcMessageProvider.Show(MessageInfoContext message)
		{
			MessageDisplayMode displayMode = message.DisplayMode;
			MessageCategory category = message.Category;

			switch (displayMode)
			{
				case MessageDisplayMode.Modal:
					ShowMessage(message);
					break;
				case MessageDisplayMode.Detailed:
					ShowErrorDetails(message);
					break;
				case MessageDisplayMode.Alert:
					ShowAlert(message);
					break;
				default:
					// Reached only for modes that CheckSupportMessage also rejects.
					throw new NotSupportedException();
			}
		}

		private void ShowMessage(MessageInfoContext message)
		{
			// The form's client area is set to the view's size, so the dialog fits the view
			// exactly.
			MessageBoxView messageControl = new MessageBoxView(message);

			Form form = new Form();
			form.ClientSize = messageControl.Size;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = message.ShowInTaskBar;
			form.FormBorderStyle = message.FormBorderStyle;
			form.StartPosition = FormStartPosition.CenterParent;
			form.WindowState = message.FormWindowState;
			form.Controls.Add(messageControl);

			// Only the first ShellLayoutView found is used as the owner. If there is none, the
			// form has no owner.
			foreach (ShellLayoutView shellView in _workItem.Items.FindByType<ShellLayoutView>())
			{
				form.Owner = shellView.ParentForm;
				break;
			}

			// ShowDialog blocks until the form closes, so the caller can read message.DialogResult
			// as soon as Show returns.
			message.DialogResult = form.ShowDialog();
		}

		/// <summary>
		/// Same form setup as ShowMessage, but with the error detail view.
		/// </summary>
		private void ShowErrorDetails(MessageInfoContext message)
		{
			ErrorDetailView errorControl = new ErrorDetailView(message);

			Form form = new Form();
			form.ClientSize = errorControl.Size;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = message.ShowInTaskBar;
			form.FormBorderStyle = message.FormBorderStyle;
			form.StartPosition = FormStartPosition.CenterParent;
			form.WindowState = message.FormWindowState;
			form.Controls.Add(errorControl);

			foreach (ShellLayoutView shellView in _workItem.Items.FindByType<ShellLayoutView>())
			{
				form.Owner = shellView.ParentForm;
				break;
			}

			message.DialogResult = form.ShowDialog();
		}

		private void ShowAlert(MessageInfoContext message)
		{
			// When called from another thread, Invoke blocks that caller until the alert has been
			// shown on the control's thread.
			if (_internalDummyControl.InvokeRequired)
				_internalDummyControl.Invoke(new ShowAlertAction(ShowAlertInUIThread), message);
			else
				ShowAlertInUIThread(message);
		}
		private void ShowAlertInUIThread(MessageInfoContext message)
		{
			Icon icon = null;
			string caption = null;
			switch (message.Category)
			{
				case MessageCategory.Information:
					icon = SystemIcons.Information;
					caption = Resources.MessageBox_Information;
					break;

				case MessageCategory.Warning:
					icon = SystemIcons.Exclamation;
					caption = Resources.MessageBox_Warning;
					break;

				case MessageCategory.Error:
					icon = SystemIcons.Error;
					caption = Resources.MessageBox_Error;
					break;

				case MessageCategory.Question:
					icon = SystemIcons.Question;
					caption = Resources.MessageBox_Question;
					break;
			}

			UltraDesktopAlertShowWindowInfo windowInfo = new UltraDesktopAlertShowWindowInfo();

			// A non-empty caption on the message wins over the default caption for its category.
			if (!string.IsNullOrEmpty(message.Caption))
				windowInfo.Caption = message.Caption;
			else
				windowInfo.Caption = caption;

			if (message.Sound != null)
				windowInfo.Sound = message.Sound;
			else
				windowInfo.Sound = Resources.NOTIFY;

			if (message.Image != null)
				windowInfo.Image = message.Image;
			else
				windowInfo.Image = icon.ToBitmap();

			// A new GUID key is used for each call, so no two alert windows share a key.
			windowInfo.Key = Guid.NewGuid().ToString();
			// Newlines become <br/> tags so the line breaks of a multi-line message survive in the
			// alert's formatted text.
			windowInfo.Text = message.Message.Replace("\n", "<br/>");

			UltraDesktopAlert desktopAlert = CreateAlert();
			// Zero means the default of 2000 ms. Any other delay is converted to milliseconds and
			// clamped to the range 0 to 3600000. For example, 90 seconds gives 90000, two hours
			// gives 3600000, and a negative delay gives 0.
			if (message.AutoCloseDelay != TimeSpan.Zero)
			{
				// The cast truncates, so a delay of 0.5 ms becomes 0.
				int alertAutoCloseDelay = (int)message.AutoCloseDelay.TotalMilliseconds;

				if (alertAutoCloseDelay < 1)
					alertAutoCloseDelay = 0;
				if (alertAutoCloseDelay > 3600000)
					alertAutoCloseDelay = 3600000;

				desktopAlert.AutoCloseDelay = alertAutoCloseDelay;
			}
			else
			{
				desktopAlert.AutoCloseDelay = 2000;
			}

			DataContextHelper helper = new DataContextHelper(message);

			Guid smartPartId;
			// The handler is created only when the message's data context holds a Guid under
			// "smartPartId". Otherwise clicking the link text does nothing.
			if (helper.TryGetContextItemValue<Guid>("smartPartId", out smartPartId))
			{
				// No reference to the handler is kept here. It stays reachable through the event
				// subscriptions it adds to desktopAlert.
				AlertLinkClickHandler desktopAlertHandler = new AlertLinkClickHandler(_workItem, smartPartId, desktopAlert);
				desktopAlertHandler.BindEventHandlers();
			}

			desktopAlert.Show(windowInfo);
		}

		/// <summary>
		/// Builds a new alert component on each call. Its text is treated as a link, so a click
		/// raises DesktopAlertLinkClicked, and several alerts at once are tiled.
		/// </summary>
		private UltraDesktopAlert CreateAlert()
		{
            var desktopAlert = new UltraDesktopAlert(null)
            {                 
                CaptionAreaAppearance = 
                {
                    Image = Resources.gear_time,
                },
                AnimationStyleShow = AnimationStyle.Fade,
                AnimationStyleAutoClose = AnimationStyle.Fade,
                AnimationSpeed = AnimationSpeed.Slow,
                AllowMove = Infragistics.Win.DefaultableBoolean.False,
                ImageSize = new Size(32, 32),
                ButtonImageSize = new Size(16, 16),
                MultipleWindowDisplayStyle = MultipleWindowDisplayStyle.Tiled,
                CloseButtonVisible = Infragistics.Win.DefaultableBoolean.True,
                TreatTextAsLink = Infragistics.Win.DefaultableBoolean.True,
                TreatCaptionAsLink = Infragistics.Win.DefaultableBoolean.False,
                TreatFooterTextAsLink = Infragistics.Win.DefaultableBoolean.False,
                AutoCloseDelay = 2000,
                AutoClose = Infragistics.Win.DefaultableBoolean.True
            };
            return desktopAlert;
		}

		/// <summary>
		/// Joins one alert to the window identified by smartPartId for as long as that alert is
		/// open.
		/// </summary>
		private class AlertLinkClickHandler
		{
			private WorkItem _workItem = null;
			private Guid _smartPartId = Guid.Empty;

			private UltraDesktopAlert _desktopAlert = null;

			public AlertLinkClickHandler(WorkItem workItem, Guid smartPartId, UltraDesktopAlert desktopAlert)
			{
				_workItem = workItem;
				_smartPartId = smartPartId;

				_desktopAlert = desktopAlert;
			}

			public void BindEventHandlers()
			{
				_desktopAlert.DesktopAlertLinkClicked += new DesktopAlertLinkClickedHandler(AlertLinkClicked);
				_desktopAlert.DesktopAlertClosed += new DesktopAlertClosedHandler(AlertClosed);
			}

			#region Обработка событий desktopAlert
			
			public void AlertLinkClicked(object sender, DesktopAlertLinkClickedEventArgs e)
			{
				// Passing true makes the lookup require the service instead of returning null.
				IWindowsTreeService windowsTreeService = 
                    _workItem.Services.Get<IWindowsTreeService>(true);

				IWindowInfo window;
				// If the window can no longer be found, the click is ignored.
				if (windowsTreeService.TryGetWindow((Guid)_smartPartId, out window))
				{
					windowsTreeService.ActivateWindow(window);
				}
			}

			public void AlertClosed(object sender, DesktopAlertClosedEventArgs e)
			{
				// Both handlers are removed when the alert closes. Removing works with new
				// delegate instances because delegate equality compares the target and the method.
				_desktopAlert.DesktopAlertLinkClicked -= new DesktopAlertLinkClickedHandler(AlertLinkClicked);
				_desktopAlert.DesktopAlertClosed -= new DesktopAlertClosedHandler(AlertClosed);
			}
			#endregion Обработка событий desktopAlert
		}
	}
}
