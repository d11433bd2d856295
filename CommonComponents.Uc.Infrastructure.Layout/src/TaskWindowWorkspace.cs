/*
 * A dockable workspace that shows task smart parts as tabbed panes and keeps each pane tied to its
 * entry in the window tree service. The injected Initialize stores the services that every later
 * override uses, so it has to run before any smart part is shown. When a pane is shown, its target
 * group and title are chosen. Its pane is then attached to the smart part's window entry, and
 * activating a pane makes that window the active one. The pane's close and menu buttons are routed
 * through the window tree service and the windows tree command. A nested provider registered at
 * the root work item sends visual-state refreshes back here to update pane captions and tooltips.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CommonComponents.Shared;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Image = System.Drawing.Image;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Контейнер для задач.
    /// </summary>
    [Serializable]
    public class TaskWindowWorkspace : UltraDockWorkspace
    {
        #region Реализации приватных методов

        /// <summary>
        /// Освобождение управляемых ресурсов, которые использовались.
        /// </summary>
        /// <param name="disposing"><i>true</i> - если необходимо освободить и управляемые и неуправляемые ресурсы</param>
        protected override void Dispose(bool disposing)
        {
            // components is assigned only in InitializeComponent, so the null check guards the
            // case where it was never created.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        
        #endregion
        
        #region Конструкторы
        /// <summary>
        /// Базовый конструктор.
        /// </summary>
        public TaskWindowWorkspace() : base(null)
        {
        }

        /// <summary>
        /// Конструктор контейнера компонент.
        /// </summary>
        public TaskWindowWorkspace(System.ComponentModel.IContainer container) : base(container)
        {
        }
        #endregion

        /// <summary>
        /// Этот метод вызывается в WorkItem после того, как все объекты созданы и размещены и добавлены
        /// в коллекцию Items рабочей области(workspace).
        /// </summary>
        /// <param name="workItem">Объект WorkItem, для которого создана эта рабочая область.</param>
        /// <param name="windowsTreeService">Сервис дерева окон</param>
        /// <param name="resourceManager">Контейнер ресурсов</param>
        /// <param name="visualStateService">Сервис для управления визуальным состоянием.</param>
        /// <param name="commandService">Сервис для менеджмента команд</param>
        [InjectionMethod]
        public void Initialize(WorkItem workItem,
                               IWindowsTreeService windowsTreeService,
                               IUcResourceManagersService resourceManager,
                               IUcVisualStatePrivateService visualStateService,
                               IUcCommandService commandService)
        {
            // Every override below reads these fields, so any call that reaches them before
            // injection fails with a NullReferenceException.
            this.workItem = workItem;
            this.windowsTreeService = windowsTreeService;
            this.resourceManager = resourceManager;
            this.visualStateService = visualStateService;
            this.commandService = commandService;

            // The windows tree command is looked up once here and run later when a pane's menu
            // button is clicked.
            showWindowTree = this.commandService.GetCommandNode(this.workItem,
                "command: UnifiedClient.CAI.Interface.UcShowWindowsTreeWindow");

            // The provider is created in the root work item's Providers collection under its
            // type's full name. SetView then gives it this workspace, so each Refresh it receives
            // comes back here as UpdateInfo.
            updateProvider = workItem.RootWorkItem.Providers.AddNew<TitleInfoUpdateProvider, IUcVisualStateUpdateProvider>(
                typeof(TitleInfoUpdateProvider).FullName);
            updateProvider.SetView(this);

            // The base's default context menus are turned off; the pane menu button is handled in
            // OnBeforePaneButtonClick.
            UseDefaultContextMenus = false;
        }
        
        #region Поля
        /// <summary>
        /// Менеджер контейнеров компонент
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Numbers the generated titles of untitled tasks. It is increased before use, so the first
        /// untitled task gets 1, and it is never reset for this instance.
        /// </summary>
        private int unnamedWindowCounter;
        private WorkItem workItem;
        private IWindowsTreeService windowsTreeService;
        private IUcCommandService commandService;
        private IUcResourceManagersService resourceManager;
        private IUcVisualStatePrivateService visualStateService;

        /// <summary>
        /// Forwards visual-state refresh notifications to the owning workspace by calling its
        /// private UpdateInfo with the refresh context id.
        /// </summary>
        [CabWeakReferenceProvider]
        private class TitleInfoUpdateProvider : IUcVisualStateUpdateProvider
        {
            public TitleInfoUpdateProvider()
            {
            }

            /// <summary>
            /// This has to be called before the first Refresh, because Refresh uses view without
            /// checking it for null.
            /// </summary>
            internal void SetView(TaskWindowWorkspace view)
            {
                this.view = view;
            }

            private TaskWindowWorkspace view;

            #region IUcVisualStateUpdateProvider Members

            public int Priority
            {
                // A fixed priority value that the visual-state service reads from this provider.
                get { return 2; }
            }

            public void Refresh(UcVisualStateRefreshInfo info)
            {
                view.UpdateInfo(info.RefreshContextId);
            }

            #endregion
        }

        private TitleInfoUpdateProvider updateProvider;

        /// <summary>
        /// Команда "Дерево окон"
        /// </summary>
        private CommandNode showWindowTree;
        #endregion

        #region Реализации методов
        /// <summary>
        /// Обновление заголовка при изменении контекста
        /// </summary>
        /// <param name="contextId">Идентификатор контекста</param>
        private void UpdateInfo(Guid contextId)
        {
            IWindowInfo windowInfo;
            // Context ids with no matching window are ignored, so refreshes for other contexts
            // cost nothing.
            if (!windowsTreeService.TryGetWindow(contextId, out windowInfo))
            {
                return;
            }
            DockableControlPane pane = windowInfo.GetPane<DockableControlPane>();
            // A window may exist before CreatePane has attached a pane to it; in that case there
            // is nothing to update yet.
            if (pane == null)
            {
                return;
            }

            // The pane caption takes the context's window title and the tooltip caption takes its
            // description.
            pane.Text = windowInfo.Context.WindowTitle;
            pane.ToolTipCaption = windowInfo.Context.WindowDescription;
        }

        /// <summary>
        /// Конвертирование исходных данных для визуализации смарт-агента.
        /// </summary>
        /// <param name="source">Информация о смарт-агенте.</param>
        /// <returns><see cref="UltraDockSmartPartInfo"/></returns>
        protected override UltraDockSmartPartInfo OnConvertFrom(ISmartPartInfo source)
        {
            UltraDockSmartPartInfo info = base.OnConvertFrom(source);
            // Only PresentationContext sources get special handling; any other source keeps the
            // base conversion unchanged.
            var presentationContext = source as PresentationContext;
            if (null != presentationContext)
            {
                info.Image = presentationContext.TaskImage;
                // An explicit TaskImage always wins. Otherwise the image is loaded by name from
                // the named resource manager, but only when both names are non-empty, so the image
                // stays null if either is missing.
                if (presentationContext.TaskImage == null &&
                    !string.IsNullOrEmpty(presentationContext.ResourceManagerName) &&
                    !string.IsNullOrEmpty(presentationContext.TaskImageName))
                {
                    // The direct cast throws InvalidCastException if the resource exists but is
                    // not an Image; a missing resource leaves the image null.
                    info.Image =
                        (Image) resourceManager.Get(presentationContext.ResourceManagerName).GetObject(
                            presentationContext.TaskImageName);
                }
            }
            return info;
        }

        /// <summary>
        /// Вывод заданного смарт-агента на панель.
        /// </summary>
        /// <param name="smartPart">Смарт-агент, который вывели на панель.</param>
        /// <param name="smartPartInfo">Информация о смарт-агенте.</param>
        protected override void OnShow(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            Trace.WriteLine("In OnShow. SmartPart: " + smartPart.Name, "TaskWindowWorkspace");

            try
            {
                // Forces the control and its handle to be created before the pane that hosts it is
                // built.
                smartPart.CreateControl();
            }
            catch
            {
                throw;
            }

            // The defaults go in before base.OnShow, so the base already sees the chosen group,
            // tab style and title when it creates the pane.
            SetDefaultSmartPartInfoFields(smartPart, smartPartInfo);

            base.OnShow(smartPart, smartPartInfo);
            // Activates the newly shown smart part, so a new task opens in front.
            Activate(smartPart);
        }

        /// <summary>
        /// Применение информации к заданному смарт-агенту.
        /// </summary>
        /// <param name="smartPart">Смарт-агент, к которому необходимо применить информацию.</param>
        /// <param name="smartPartInfo">Информация о смарт-агенте.</param>
        protected override void OnApplySmartPartInfo(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            Trace.WriteLine("In OnApplySmartPartInfo. SmartPart: " + smartPart.Name, "TaskWindowWorkspace");

            // The same defaults are applied again here, so updated info gets its group recomputed,
            // and an empty title gets a newly numbered one.
            SetDefaultSmartPartInfoFields(smartPart, smartPartInfo);

            base.OnApplySmartPartInfo(smartPart, smartPartInfo);
        }
        
        /// <summary>
        /// Обработчик события нажатия кнопки до этого, как кнопка обработана панелью.
        /// </summary>
        /// <param name="e">Информация о событии.</param>
        protected override void OnBeforePaneButtonClick(CancelablePaneButtonEventArgs e)
        {
            // Panes that are not DockableControlPane go straight to the base handler.
            var dockableControlPane = e.Pane as DockableControlPane;
            if (dockableControlPane != null)
            {
                Trace.WriteLine("In OnBeforePaneButtonClick. Pane: " + dockableControlPane.Key,
                                "TaskWindowWorkspace");

                switch (e.Button)
                {
                    case PaneButton.ClosePane:
                        {
                            object smartPart = dockableControlPane.Control;
                            IWindowInfo windowInfo;
                            // A pane whose control is not registered as a window returns without
                            // cancelling, so the default close goes ahead.
                            if (windowsTreeService.TryGetWindow(smartPart, out windowInfo))
                            {
                                var context = new WindowCloseContextBase(WindowCloseReason.UserInterface,
                                                                         WindowCloseOriginator.Framework);
                                // The window tree service decides whether the window may close. If
                                // it refuses, the click is cancelled and then passed to the base.
                                // If it agrees, the method returns without setting Cancel, so the
                                // dock manager's default close goes ahead.
                                if (!windowsTreeService.TryCloseWindow(windowInfo, context))
                                {
                                    e.Cancel = true;
                                    base.OnBeforePaneButtonClick(e);
                                }
                            }
                            return;
                        }
                    case PaneButton.Menu:
                        {
                            // Builds a new data context for the windows tree command, holding the
                            // pane and, when the pane has a control, the control's screen position
                            // and a size.
                            var dataContextHelper = new DataContextHelper(new DataContext());
                            dataContextHelper.Acquire<DockableControlPane>("DockableControlPane", true).ContextItemValue = dockableControlPane;
                            if (dockableControlPane.Control != null)
                            {
                                // Point is the control's top-left corner converted to screen
                                // coordinates.
                                dataContextHelper.Acquire<Point>("Point", true).ContextItemValue = dockableControlPane.Control.PointToScreen(new Point(0, 0));
                                // The width is kept and the height is cut to eight tenths using
                                // integer division. For example, a height of 255 gives 255/10 =
                                // 25, and 25*8 = 200.
                                dataContextHelper.Acquire<Size>("Size", true).ContextItemValue = 
                                    new Size(dockableControlPane.Control.Bounds.Size.Width, dockableControlPane.Control.Bounds.Size.Height/10*8);
                            }
                            commandService.ExecuteCommand(this, new CommandNodeEventArgs("onclick", showWindowTree, 
                                dataContextHelper.InternalContext));

                            // The command replaces the default pane menu, so the click is
                            // cancelled after running it.
                            e.Cancel = true;
                            return;
                        }
                }
            }
            // Every other button, and any pane that is not a DockableControlPane, falls through to
            // the base.
            base.OnBeforePaneButtonClick(e);
        }

        /// <summary>
        /// Обработчик, вызываемый перед показом flyout'а контроллера панели с элементом управления.
        /// </summary>
        /// <param name="e">Информация о событии.</param>
        protected override void OnBeforeShowFlyout(CancelableControlPaneEventArgs e)
        {
            Trace.WriteLine("In OnBeforeShowFlyout. Pane: " + e.Pane.Key, "TaskWindowWorkspace");
            // A pinned pane is already on screen, so its flyout is cancelled. Its FlyoutSize is
            // also set to the parent's size. The base handler still runs with Cancel set.
            if (e.Pane.Pinned)
            {
                e.Cancel = true; // если на панель прибита, то flyout не показываем
                e.Pane.FlyoutSize = e.Pane.Parent.Size;
            }
            base.OnBeforeShowFlyout(e);
        }


        /// <summary>
        /// Обработчик, вызываемый после того, как контроллер USerControl'а стал активным.
        /// </summary>
        /// <param name="e">Информация о событии.</param>
        protected override void OnPaneActivate(ControlPaneEventArgs e)
        {
            // After the base handles activation, the window tree service is updated. The pane is
            // checked against the window under its key, and the window becomes the active one. The
            // visual environment is then refreshed for that window's id.
            base.OnPaneActivate(e);
            DockableControlPane pane = e.Pane;
            Trace.WriteLine("In OnPaneActivate. Pane: " + pane.Key, "TaskWindowWorkspace");

            object smartPart = pane.Control;
            IWindowInfo windowInfo;
            if (windowsTreeService.TryGetWindow(smartPart, out windowInfo))
            {
                windowInfo.CheckPane(pane.Key, pane);
                windowsTreeService.SetActiveWindow(windowInfo);
                ((IUcVisualStateService)visualStateService).DoRefreshVisualEnvironment(windowInfo.Id);
            }
        }

        /// <summary>
        /// Определение свойств панели по умолчанию.
        /// </summary>
        /// <param name="smartPart">Смарт-агент для панели.</param>
        /// <param name="smartPartInfo">Информация о смарт-агенте.</param>
        private void SetDefaultSmartPartInfoFields(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            Trace.WriteLine("In SetDefaultSmartPartInfoFields. Режим: " + smartPartInfo.Title, "TaskWindowWorkspace");

            DockablePaneBase lastActivePane = null;
            IWindowInfo lastActiveWindow;
            IWindowInfo directedWindow;

            // Finds the owner of the current window and then that owner's pane. This is the pane
            // the new task should sit next to.
            if (windowsTreeService.TryGetWindow(NavigationDirection.CurrentWindow, out directedWindow) &&
                windowsTreeService.TryGetWindow(directedWindow, NavigationDirection.Owner, out lastActiveWindow))
            {
                lastActivePane = PaneFromKey(lastActiveWindow.PaneId);
            }

            // A pane that is not in a dock area, or no owner window at all, sends the task to the
            // "_grpMain" group instead.
            if (lastActivePane != null && lastActivePane.DockAreaPane != null)
            {
                // при указании предпочитаемой группы, необходимо указать и ключ самой группы, чтобы получить существующую
                // группу и вывести на нее задачу, а не создать новую группу
                if (string.IsNullOrEmpty(lastActivePane.DockAreaPane.Key))
                {
                    // A group with no key could not be matched by PreferredGroup, so it is given a
                    // new Guid key once. Later tasks then reuse the same group.
                    lastActivePane.DockAreaPane.Key = Guid.NewGuid().ToString();
                }
                smartPartInfo.PreferredGroup = lastActivePane.DockAreaPane.Key; // вывод в группу, в которой есть панель lastActivePane
            }
            else
            {
                smartPartInfo.PreferredGroup = "_grpMain"; // вывод в группу "Главная"
            }
            smartPartInfo.DefaultPaneStyle = ChildPaneStyle.TabGroup;

            // A null or empty title becomes "Задача: N". For example, two untitled tasks get 1 and
            // then 2. A title of only spaces is not replaced here, so after trimming it stays
            // empty.
            if (string.IsNullOrEmpty(smartPartInfo.Title))
            {
                smartPartInfo.Title = string.Format("Задача: {0}", ++unnamedWindowCounter);
            }
            smartPartInfo.Title = smartPartInfo.Title.Trim();
        }

        /// <summary>
        /// Создание панели для смарт-агента.
        /// </summary>
        /// <param name="smartPart">Смарт-агент, для которого создают панель.</param>
        /// <param name="smartPartInfo">Информация о смарт-агенте.</param>
        /// <returns>Панель для смарт-агента.</returns>
        protected override DockableControlPane CreatePane(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            DockableControlPane pane = base.CreatePane(smartPart, smartPartInfo);

            // GetWindow is used instead of TryGetWindow, so the smart part must already be
            // registered in the window tree service. Attaching the pane under its key is what lets
            // UpdateInfo find it later through GetPane, and lets SetDefaultSmartPartInfoFields
            // find it through PaneId.
            IWindowInfo window = windowsTreeService.GetWindow(smartPart);
            window.AttachPane(pane.Key, pane);
            pane.Settings.BorderStylePane = Infragistics.Win.UIElementBorderStyle.WindowsVista;

            return pane;
        }

        #endregion
    }
}
