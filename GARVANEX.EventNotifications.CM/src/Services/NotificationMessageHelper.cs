using System;
using System.Globalization;
using System.Net;
using System.Text;
using CommonComponents.EventNotifications;
using GARVANEX.EventNotifications.CM.Resources;

namespace GARVANEX.EventNotifications.CM.Services
{
	/// <summary>
	/// <para>Класс, предназначенный для получения типовых текстовых форматов представления сообщений рассылки.</para>
	/// </summary>
	internal static class NotificationMessageHelper
	{
		#region Константы
		/// <summary>
		/// Строка форматирования для текстового представления информации об источнике, времени создания, и тд
		/// </summary>
		private const string NotificationAttributesMask = @"<p><span style=""font-weight: bold; text-decoration: underline;"">{0}</span>: <span>{1}</span></p>";

		/// <summary>
		/// Строка форматирования для текстового представления тела сообщения
		/// </summary>
		private const string NotificationBodyMask = @"<p></p><p><span style=""font-weight: bold; text-decoration: underline;"">{0}:</span></p><p><span>{1}</span></p>";
		#endregion


		/// <summary>
		/// Получение текста тревожного окна.
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		/// <returns>Текст тревожного окна.</returns>
		public static string GetAlertMessage(CachedEventNotification notification)
		{
			if (notification == null)
			{
				// Null input raises ArgumentException, not ArgumentNullException, in every method
				// of this class.
				throw new ArgumentException("notification");
			}
			
            var alertMessage = new StringBuilder();
			// Plain text for the alert window: sender, message, then creation time, each followed
			// by a blank line. Sender must not be null here, unlike in the detail view.
			alertMessage.AppendFormat(CultureInfo.CurrentCulture, "{0}: {1}{2}{3}", Messages.Sender, notification.Sender.FriendlyName, Environment.NewLine, Environment.NewLine);
            alertMessage.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}{2}", notification.Message, Environment.NewLine, Environment.NewLine);
			alertMessage.AppendFormat(CultureInfo.CurrentCulture, "{0} {1}{2}{3}", Messages.CreationDate, notification.CreationDateTime, Environment.NewLine, Environment.NewLine);
			
			return alertMessage.ToString();
		}

		/// <summary>
		/// Получение текстового представления уведомления для <see cref="Infragistics.Win.UltraWinListView.UltraListView"/>
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		public static string GetListViewItemText(CachedEventNotification notification)
		{
			if (notification == null)
			{
				throw new ArgumentException("notification");
			}

			var text = new StringBuilder();

			text.Append(notification.CreationDateTime);
			text.Append(Environment.NewLine);

			text.Append(notification.Sender.FriendlyName);
			text.Append(Environment.NewLine);
			
			text.Append(notification.Message);

			return text.ToString();
		}

		/// <summary>
		/// Приведение сообщения к виду для отображения в <see cref="Infragistics.Win.UltraWinListView.UltraListView"/>
		/// </summary>
		public static string ConvertToListViewMessage(string text)
		{
			// Every line break becomes one space, so a list item shows as a single line.
			return text.Replace(Environment.NewLine, " ");
		}

		#region NotificationInfoView

		/// <summary>
		/// Получение текста заголовка просмотра уведомления.
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		/// <returns>Заголовк просмотра уведомления.</returns>
		public static string GetNotificationInfoViewTitle(CachedEventNotification notification)
		{
			if (notification == null)
			{
				throw new ArgumentException("notification");
			}
			
			// Here Sender is read directly, so a notification without a sender throws, while the
			// detail text shows an empty name for it.
			return string.Format(CultureInfo.CurrentCulture, Messages.NotificationInfoViewTitle, notification.Sender.FriendlyName, notification.CreationDateTime);
		}

		/// <summary>
		/// Получение текстового формата для окна просмотра уведомления.
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		/// <returns>Текстовый формат для окна просмотра уведомления.</returns>
		public static string GetNotificationInfoViewText(CachedEventNotification notification)
		{
			if (notification == null)
			{
				throw new ArgumentException("notification");
			}
			
            var text = new StringBuilder();
			// Builds HTML for the detail view. The id goes in without encoding; the date, sender
			// and type values are HTML-encoded before they enter the markup.
			text.AppendFormat(CultureInfo.CurrentCulture, NotificationAttributesMask, Messages.NotificationID, notification.Id);
			text.AppendFormat(CultureInfo.CurrentCulture, NotificationAttributesMask, Messages.CreationDate, WebUtility.HtmlEncode(GetNotificationCreationDate(notification)));
			text.AppendFormat(CultureInfo.CurrentCulture, NotificationAttributesMask, Messages.Sender, WebUtility.HtmlEncode(GetNotificationSenderFriendlyName(notification)));
			text.AppendFormat(CultureInfo.CurrentCulture, NotificationAttributesMask, Messages.NotificationType, WebUtility.HtmlEncode(GetNotificationTypeFriendlyName(notification)));
			// No culture is passed, unlike the calls above. The body is already encoded by
			// GetNotificationMessage, so it must not be encoded a second time.
			text.AppendFormat(NotificationBodyMask, Messages.Message, GetNotificationMessage(notification));
			
			return text.ToString();
		}

		/// <summary>
		/// Получение наименования источника уведомления для его отображения.
		/// (Нужно для того, чтобы избежать отображения null-значений)
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		/// <returns>Наименование источника уведомления.</returns>
		private static string GetNotificationSenderFriendlyName(CachedEventNotification notification)
		{
			if (notification == null)
			{
				throw new ArgumentException("notification");
			}
			
			if (notification.Sender == null)
			{
				return string.Empty;
			}

			// Both a missing sender and a null name give an empty string, so the view never shows
			// "null".
			return notification.Sender.FriendlyName ?? string.Empty;
		}

		/// <summary>
		/// Получение наименования типа уведомления для его отображения.
		/// (Нужно для того, чтобы избежать отображения null-значений)
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		/// <returns>Наименование типа уведомления.</returns>
		private static string GetNotificationTypeFriendlyName(CachedEventNotification notification)
		{
			if (notification == null)
			{
				throw new ArgumentException("notification");
			}
			
			if (notification.Type == null)
			{
				return string.Empty;
			}

			return notification.Type.FriendlyName ?? string.Empty;
		}

		/// <summary>
		/// Получение времени создания для его отображения.
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		/// <returns>Время создания уведомления.</returns>
		private static string GetNotificationCreationDate(CachedEventNotification notification)
		{
			if (notification == null)
			{
				throw new ArgumentException("notification");
			}

			// Formatted with the current culture's default date and time pattern.
			return notification.CreationDateTime.ToString();
		}

		/// <summary>
		/// Получение сообщения уведомления для его отображения.
		/// (Нужно для того, чтобы избежать отображения null-значений и перевода строки)
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		/// <returns>Сообщения уведомления.</returns>
		private static string GetNotificationMessage(CachedEventNotification notification)
		{
			if (notification == null)
			{
				throw new ArgumentException("notification");
			}
			
            if (notification.Message == null)
			{
				return string.Empty;
			}
			
            // Encoding comes before the newline replacement so the inserted break tags stay
            // markup. For example, "a<b" and a line break "c" become "a&lt;b<br></br>c".
            return WebUtility.HtmlEncode(notification.Message).Replace(Environment.NewLine, "<br></br>");
		}
		#endregion
	}
}
