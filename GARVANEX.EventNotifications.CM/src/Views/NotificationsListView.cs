/*
 * Shows cached event notifications as tiles in a list and hands the user's actions to a presenter.
 * The presenter arrives through the Presenter setter, which also points it back at this view, and
 * the Load handler then calls OnViewReady. A full load replaces the list, while new notifications
 * may come from another thread and are marshaled onto the UI thread with BeginInvoke, then
 * inserted at the top. Toolbar buttons, the context menu and double-clicks all lead to opening,
 * deleting or refreshing. Each item's Tag holds its CachedEventNotification; unprocessed ones are
 * drawn bold and switch to normal weight once opened.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using CommonComponents.EventNotifications;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinListView;
using System.Globalization;
using Microsoft.Practices.ObjectBuilder;
using GARVANEX.EventNotifications.CM.Resources;
using GARVANEX.EventNotifications.CM.Properties;
using Microsoft.Practices.CompositeUI.SmartParts;
using GARVANEX.EventNotifications.CM.Entities;
using GARVANEX.EventNotifications.CM.Interfaces;

namespace GARVANEX.EventNotifications.CM.Views
{
    /// <summary>
    /// Представление плагина работы с уведомлениями.
    /// </summary>
    public partial class NotificationsListView : UserControl, ISmartPartInfoProvider, INotificationsListView
    {
        /// <summary>
        /// Идентификатор Smart-части.
        /// </summary>
        public static readonly Guid SmartPartID = Guid.NewGuid();

        /// <summary>
        /// Presenter представления.
        /// </summary>
        private NotificationsListViewPresenter _presenter;

        /// <summary>
        /// UltraExplorerBarSmartPartInfo части представления.
        /// </summary>
        private UltraExplorerBarSmartPartInfo _spi = null;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public NotificationsListView()
        {
            // Builds the list, toolbar manager and context menu and wires their handlers;
            // _presenter is still null at this point, so nothing here may use it.
            InitializeComponent();
        }

        /// <summary>
        /// Presenter представления.
        /// </summary>
        [CreateNew]
        public NotificationsListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the presenter back to this view, so both sides hold a reference once
                // injection has run.
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Заголовок Smart-части.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The info is built once and cached in _spi. The request type must be
            // UltraExplorerBarSmartPartInfo or a base type or interface of it; any other type gets
            // null until the cache exists, and afterwards the cached object is returned whatever
            // type is asked.
            if (_spi == null && smartPartInfoType.IsAssignableFrom(typeof(UltraExplorerBarSmartPartInfo)))
            {
                _spi = new UltraExplorerBarSmartPartInfo();
                // string.Format is called with no arguments, so the resource text must not contain
                // format items such as {0}, or a FormatException is thrown.
                _spi.Title = string.Format(CultureInfo.CurrentCulture, Messages.NotificationsListViewTitle);
                _spi.Description = string.Format(CultureInfo.CurrentCulture, Messages.NotificationsListViewDescription);
                _spi.Image = Properties.Resources.note4;
            }
            return _spi;
        }

        /// <summary>
        /// Обработчик события загрузки представления.
        /// </summary>
        private void NotificationsListView_Load(object sender, EventArgs e)
        {
            // Needs the presenter to have been injected before the control is first shown;
            // otherwise _presenter is null here.
            _presenter.OnViewReady();
        }

        /// <summary>
        /// Загружает в список уведомления.
        /// </summary>
        /// <param name="notifications">Список уведомлений.</param>
        public void LoadAllNotifications(ReadOnlyCollection<CachedEventNotification> notifications)
        {
            // Clearing first makes this a replacement rather than an append; items keep the order
            // of the given collection.
            lvNotificationsList.Items.Clear();

            foreach (CachedEventNotification nt in notifications)
            {
                // The sender name becomes the item text, and the two sub-items fill the sub-item
                // columns in order: type name, then creation time.
                UltraListViewSubItem[] subItems = new UltraListViewSubItem[2];
                subItems[0] = new UltraListViewSubItem(nt.Type.FriendlyName, nt.Type.FriendlyName);
                subItems[1] = new UltraListViewSubItem(nt.CreationDateTime, nt.CreationDateTime);
                UltraListViewItem item = new UltraListViewItem(nt.Sender.FriendlyName, subItems);
                // Keeping the source object in Tag lets the delete and open handlers read its Id
                // and status back from the selected items.
                item.Tag = nt;

                lvNotificationsList.Items.Add(item);

                if (nt.UserProcessingStatus == NotificationUserProcessingStatus.NotProcessed)
                {
                    SetNotProcessedNotificationAppearance(item);
                }
            }
        }

        /// <summary>
        /// Добавляет в список полученные события.
        /// </summary>
        /// <param name="notifications">Уведомления.</param>
        public void AddNewNotifications(ReadOnlyCollection<CachedEventNotification> notifications)
        {
            object[] param = new object[] { this, new NewNotificationsEventArgs(notifications) };
            // BeginInvoke queues the work on the UI thread and returns at once. If the list has no
            // window handle yet, nothing is queued and the batch is neither shown nor alerted.
            if (lvNotificationsList.IsHandleCreated) lvNotificationsList.BeginInvoke( new EventHandler(AddNewNotifications), param );
        }
        /// <summary>
        /// Runs on the UI thread with the arguments packed by the public overload above.
        /// </summary>
        private void AddNewNotifications(object o, EventArgs e)
        {
            NewNotificationsEventArgs args = e as NewNotificationsEventArgs;

            foreach (CachedEventNotification nt in args.Notifications)
            {
                UltraListViewSubItem[] subItems = new UltraListViewSubItem[2];
                subItems[0] = new UltraListViewSubItem(nt.Type.FriendlyName, nt.Type.FriendlyName);
                subItems[1] = new UltraListViewSubItem(nt.CreationDateTime, nt.CreationDateTime);
                UltraListViewItem item = new UltraListViewItem(nt.Sender.FriendlyName, subItems);
                item.Tag = nt;

                // Each item goes to index 0, so a batch [A, B, C] ends up at the top as C, B, A,
                // above all older items.
                lvNotificationsList.Items.Insert(0, item);

                if (nt.UserProcessingStatus == NotificationUserProcessingStatus.NotProcessed)
                {
                    SetNotProcessedNotificationAppearance(item);
                }
            }

            // Alerts are raised only after the whole batch is in the list.
            _presenter.ShowNotificationsAddedAlerts(args.Notifications);
        }

        /// <summary>
        /// Обновляет список уведомлений.
        /// </summary>
        private void RefreshNotificationsList()
        {
            // The list is not changed here; it is rebuilt only when LoadAllNotifications is
            // called.
            _presenter.BeginGetAllNotifications();
        }

        /// <summary>
        /// Обработчик события нажатия кнопки панели инструментов.
        /// </summary>
        private void tlbNotificationListToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Toolbar buttons and context-menu items share these keys, so one handler serves both;
            // any other key, such as the popup menu's, does nothing.
            switch (e.Tool.Key)
            {
                case "btnOpenSelectedNotifications":
                    OpenNotifications();
                    break;
                case "btnDeleteNotifications":
                    SetUserStatusDeleted();
                    break;
                case "btnRefresh":
                    RefreshNotificationsList();
                    break;
            }
        }

        /// <summary>
        /// Отмечает уведомления как удаленные.
        /// </summary>
        private void SetUserStatusDeleted()
        {
            // IDs and items are gathered first and removed afterwards, because removing items
            // while enumerating SelectedItems would change the collection under the loop.
            List<Guid> notificationsIDs = new List<Guid>();
            // Cписок удаляемых нотификаций.
            List<UltraListViewItem> items = new List<UltraListViewItem>();

            foreach (UltraListViewItem item in this.lvNotificationsList.SelectedItems)
            {
                notificationsIDs.Add((item.Tag as CachedEventNotification).Id);
                items.Add(item);
            }

            // Удаление уведомлений из списка.
            foreach (UltraListViewItem item in items)
                this.lvNotificationsList.Items.Remove(item);

            // The view has already dropped the items before the presenter is told; with no
            // selection an empty list is passed.
            _presenter.SetUserStatusDeleted(notificationsIDs);
        }

        /// <summary>
        /// Открывает информационную панель уведомления.
        /// </summary>
        private void OpenNotifications()
        {
            // Every selected notification is opened, but only unprocessed ones are collected for
            // the status update, so processed ones are not sent again.
            List<CachedEventNotification> notifications2Open = new List<CachedEventNotification>();
            List<Guid> notifications = new List<Guid>();

            foreach (UltraListViewItem item in this.lvNotificationsList.SelectedItems)
            {
                CachedEventNotification notification = item.Tag as CachedEventNotification;
                notifications2Open.Add(item.Tag as CachedEventNotification);
                if (notification.UserProcessingStatus == NotificationUserProcessingStatus.NotProcessed)
                {
                    // The status is changed on the cached object held in Tag, so later reads of
                    // this item see it as processed.
                    notification.UserProcessingStatus = NotificationUserProcessingStatus.Processed;
                    notifications.Add(notification.Id);
                    SetProcessedNotificationAppearance(item);
                }
            }

            // Opening comes before the status update, which may receive an empty list.
            _presenter.OpenNotificationsInfo(notifications2Open);

            _presenter.SetUserStatusProcessed(notifications);
        }

        /// <summary>
        /// Устанавливает свойства выделения "обработанного" уведомления.
        /// </summary>
        /// <param name="item">Уведомление.</param>
        private void SetProcessedNotificationAppearance(UltraListViewItem item)
        {
            item.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
        }

        /// <summary>
        /// Устанавливает свойства выделения "не обработанного" уведомления.
        /// </summary>
        /// <param name="item">Уведомление.</param>
        private void SetNotProcessedNotificationAppearance(UltraListViewItem item)
        {
            item.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
        }

        /// <summary>
        /// Обработчик события нажатия кнопки.
        /// </summary>
        private void lvNotificationsList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The right-click context menu itself is attached to the list in the designer via
                // SetContextMenuUltra; this additionally shows the mini toolbar.
                tlbNotificationListToolbar.MiniToolbar.Show();
            }
        }

        /// <summary>
        /// Обработчик события двойного щелчка мыши по уведомлению.
        /// </summary>
        private void lvNotificationsList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only left double-clicks open the selection.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                OpenNotifications();
            }
        }

        /// <summary>
        /// Устанавливает активность элементов представления.
        /// </summary>
        public void EnableOperations(bool enabled)
        {
            // A disabled list also blocks selection, clicks and double-clicks, so no handler can
            // act on items.
            lvNotificationsList.Enabled = enabled;
            EnableToolBar(enabled);
        }

        /// <summary>
        /// Разрешает использование инструментов на панели инструментов в зависимости от состояния установки соединения.
        /// </summary>
        /// <param name="enabled">"True" изменения разрешены, "False" не разрешены.</param>
        private void EnableToolBar(bool enabled)
        {
            // Only the first toolbar is addressed. SharedProps is shared by every tool instance
            // with the same key, so the matching context-menu items are enabled or disabled along
            // with the buttons.
            this.tlbNotificationListToolbar.Toolbars[0].Tools["btnOpenSelectedNotifications"].SharedProps.Enabled = enabled;
            this.tlbNotificationListToolbar.Toolbars[0].Tools["btnDeleteNotifications"].SharedProps.Enabled = enabled;
            this.tlbNotificationListToolbar.Toolbars[0].Tools["btnRefresh"].SharedProps.Enabled = enabled;
        }

        /// <summary>
        /// Обработчик события изменнения размеров окна представления.
        /// </summary>
        private void lvNotificationsList_Resize(object sender, EventArgs e)
        {
            // Tiles take the list's full width and keep their height, so each tile fills one row;
            // e.g. a 557-pixel-wide list gives 557 x 40 tiles with the designer's height.
            this.lvNotificationsList.ViewSettingsTiles.ItemSize = new System.Drawing.Size(this.lvNotificationsList.Size.Width, this.lvNotificationsList.ViewSettingsTiles.ItemSize.Height);
            this.lvNotificationsList.Refresh();
        }
    }
}

#pragma warning restore 1591
