/*
 * Sets up the client's shell layout when the composite UI framework loads this module. Load runs a
 * fixed sequence: an optional style library, optional localization, the layout view with a window
 * workspace on its form, three providers, a presentation context filled with ribbon tools and a
 * service tab, two floating windows, and last the task pane views. Localization reads one XML file
 * into a static document. It rewrites resource strings of the assemblies already loaded, then of
 * each assembly loaded later through the AppDomain event. Style and localization failures are
 * wrapped and passed to the exception policy service, which decides whether to rethrow.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Layout.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using System.IO;
using System.Configuration;
using CommonComponents.ExceptionHandling;
using System.Diagnostics;
using System.Xml;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using CommonComponents.Uc.Infrastructure.Interface.UI;
using CommonComponents.Uc.Infrastructure.Library.UI;
using CommonComponents.Uc.Infrastructure.Library.Services.WMS;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Layout.UI;
using CommonComponents.Uc.Infrastructure.Layout.Views;
using CommonComponents.Uc.Infrastructure.Layout.Presenters;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// The framework builds this class through the injection constructor and then calls Load; all
    /// later state lives in the fields set during that call.
    /// </summary>
    public class Module : ModuleInit 
    {
        #region Конструкторы

        /// <summary>
        /// ObjectBuilder picks this constructor and injects the root WorkItem as a service
        /// dependency; both references are kept for Load and the helpers.
        /// </summary>
        [InjectionConstructor]
        public Module(
                            [ServiceDependency] WorkItem rootWorkItem,
                            ISubsystemManagerService subsystemManagerService
                     )
        {
            this.subsystemManagerService = subsystemManagerService;
            this.rootWorkItem = rootWorkItem;
        }

        #endregion Конструкторы

        #region Вспомогательные сущности для инициализации модуля

        /// <summary>
        /// Root container of the application; every view, workspace, provider and item this module
        /// creates is registered here, and the helpers fetch services from it.
        /// </summary>
        private WorkItem rootWorkItem;

        // Менеджер подсистем УК.
        private ISubsystemManagerService subsystemManagerService;

        // Окно всплывающих подсказок.
        private TooltipFloatingWindows tooltipWindow;

        // Окно о программе.
        private AboutFloatingWindows aboutWindow;

        // Загруженный файл с описанием локализации.
        private static XmlDocument _localizationXml = new XmlDocument();

        #endregion Вспомогательные сущности для инициализации модуля
        
        #region Методы, используемые для инициализации модуля
        
        /// <summary>
        /// Инициализирует задачи на базе Taskpаne
        /// </summary>
        internal void InitTaskPane()
        {
            Trace.WriteLine("In InitTaskPane.", "ShellLayoutViewPresenter");
            // Создаём панель заданий для информации о текущем направлении 
            ScenarioView scenarioView = rootWorkItem.SmartParts.AddNew<ScenarioView>();

            // Получим презентер
            ScenarioViewPresenter presenter = scenarioView.Presenter;

            // Создаём панель заданий для избранных разделов
            FavoriteView favoriteView = rootWorkItem.SmartParts.AddNew<FavoriteView>();
            // The favorite and help views reuse the scenario view's presenter, so one presenter
            // instance serves all three task pane views.
            favoriteView.Presenter = presenter;

            // Создаём панель заданий для справки
            HelpView helpView = rootWorkItem.SmartParts.AddNew<HelpView>();
            helpView.Presenter = presenter;

            // Initialize runs only after the presenter has been assigned to all three views;
            // moving it above the assignments would run it while two views still lack their
            // presenter.
            presenter.Initialize();

            // Each view is shown in the task pane workspace with explorer bar settings that the
            // view itself supplies through GetSmartPartInfo.
            rootWorkItem.Workspaces["TaskpaneWorkspace"].Show(scenarioView,
                scenarioView.GetSmartPartInfo(typeof(UltraExplorerBarSmartPartInfo)));

            rootWorkItem.Workspaces["TaskpaneWorkspace"].Show(favoriteView,
                favoriteView.GetSmartPartInfo(typeof(UltraExplorerBarSmartPartInfo)));

            rootWorkItem.Workspaces["TaskpaneWorkspace"].Show(helpView,
                helpView.GetSmartPartInfo(typeof(UltraExplorerBarSmartPartInfo)));
        
            // Помещаем службу дерева навигации в хранилище служб
            rootWorkItem.Services.AddNew<NavigationTreeService, INavigationTreeService>();
        }

        /// <summary>
        /// Order matters here: styles and localization come before any view is created, the layout
        /// view is shown before its ParentForm is read, and the presentation context is filled
        /// before it is handed to the visual state service.
        /// </summary>
        public override void Load()
        {
            // Base setup runs before any of this module's work.
            base.Load();
            
            // Both this step and InitLocalization return quietly when their setting or file is
            // missing, so Load goes on with the current styles and strings.
            LoadStyleLibrary();

            //Определим ресурсы для локализации
            InitLocalization();

            //Помещаем представление в рабочую область компоновщика
            ShellLayoutView layoutView = rootWorkItem.Items.AddNew<ShellLayoutView>();
            // Showing the view puts it on the shell form; WinForms gives a null ParentForm until a
            // control is on a form, so this call must come before the WindowWorkspace is built.
            rootWorkItem.Workspaces["LayoutWorkspace"].Show(layoutView);

            //Создаём и записываем в "хранилище рабочих областей" рабочую область для окон.
            WindowWorkspace window = new WindowWorkspace(layoutView.ParentForm);
            // Registered under the key WindowWorkspace, which is how other code finds it in the
            // workspace collection.
            rootWorkItem.Workspaces.Add(window, "WindowWorkspace");

            //Добавляем ссылку на поставщика News (Новости).
            rootWorkItem.Providers.AddNew<UcMessageProvider, IUcMessageProvider>();
            // Each provider is registered under its interface type, so consumers resolve it by the
            // interface rather than the concrete class.
            rootWorkItem.Providers.AddNew<NavigationNodeVisualisationProvider, INavigationNodeVisualisationProvider>();
            rootWorkItem.Providers.AddNew<NavigationTreeProvider, INavigationTreeProvider>();

            // Создадим для УК единственный контекст презентации, пропишем ему кое-что и опубликуем его.
            UcPresentationContext ucPresentationContext = new UcPresentationContext( Guid.NewGuid( ), this.subsystemManagerService.UnifiedClientInfo.FeatureContext );
            ucPresentationContext.ResourceManagerName = "RecourceManager: CommonComponents.Uc.Infrastructure.Resources";

            // Passing true makes the lookup throw when the service is not registered instead of
            // returning null.
            IUcVisualStateInternalService ucVisualStateInternalService = this.rootWorkItem.Services.Get<IUcVisualStateInternalService>( true );
            IWindowsTreeService windowsTreeService = this.rootWorkItem.Services.Get<IWindowsTreeService>( true );
            // The navigation command state is adjusted before the context is filled and published.
            windowsTreeService.ModifyNavigationCommandsState();
            // Fills the context with all ribbon tools and the service tab; it has to run before
            // SetUnifiedClientPresentationContext so the service receives the finished context.
            UpdateUcPresentationContext( ucPresentationContext );
            // После формирования контекста презентации занесём его в службу контекстов презентации.
            ucVisualStateInternalService.SetUnifiedClientPresentationContext( ucPresentationContext );

            // Создание окна всплывающих подсказок
            this.tooltipWindow = new TooltipFloatingWindows();
            // Both floating windows go into the root WorkItem's items as well as into the fields
            // that reference them.
            rootWorkItem.Items.Add(tooltipWindow);

            // Создание окна о программе
            this.aboutWindow = new AboutFloatingWindows( );
            rootWorkItem.Items.Add( aboutWindow );
            
            // Инициализация окна задач
            InitTaskPane();
        }

        #endregion Методы, используемые для инициализации модуля
    
        #region Загрузка библиотеки стилей

        /// <summary>
        /// Loads the style library named by the style-library setting; a missing setting or file
        /// leaves the current styles untouched, and a load failure goes to the exception policy.
        /// </summary>
        private void LoadStyleLibrary()
        {
            string styleLibraryFileName = ConfigurationManager.AppSettings["style-library"];
            if( string.IsNullOrEmpty( styleLibraryFileName ) )
            {
                return;
            }

            // Relative names are resolved against the module assembly's folder, not the working
            // directory.
            styleLibraryFileName = GetFilePath(styleLibraryFileName);
            if (!File.Exists( styleLibraryFileName ))
            {
                return;
            }

            // This lookup sits outside the try, so a missing policy service propagates out of Load
            // instead of reaching the catch below.
            IUcExceptionPolicyInternalService exceptionPolicies = rootWorkItem.Services.Get<IUcExceptionPolicyInternalService>(true);

            try
            {
                StyleManager.Load( styleLibraryFileName );
            }
            catch (Exception e)
            {
                string message = String.Concat( "Не удалось загрузить библиотеку стилей из файла ", styleLibraryFileName );
                UcUnhandledException ucUnhandledException = new UcUnhandledException( message, e );
                Exception resultException;
                // The policy decides: false swallows the failure and keeps the current styles;
                // true with no replacement rethrows the original exception with its stack, and
                // true with a replacement throws that exception instead.
                bool shouldRethrow = exceptionPolicies.HandleException( ucUnhandledException, "ExceptionPolicyName: UnifiedClient.Self", out resultException );
                if( shouldRethrow == true )
                {
                    if( resultException == null )
                        throw;

                    throw resultException;
                }

                return;
            }
        }

        /// <summary>
        /// Формирует полный путь к файлу.
        /// </summary>
        /// <param name="fileName">Имя файла (может быть как полным, так и относительным)</param>
        /// <returns></returns>
        private string GetFilePath(string fileName)
        {
            // Example: with the module assembly in folder X\Bin, the name ..\Styles\App.isl is
            // combined to X\Bin\..\Styles\App.isl and GetFullPath turns it into X\Styles\App.isl;
            // a rooted name skips the combine and is only normalized.
            string result = fileName;
            // Если пришло имя файла без полного пути...
            if (!Path.IsPathRooted(result))
            {
                // Uses the location of the assembly holding this class, so the result follows
                // where the module DLL lives.
                string modulePath = Path.GetDirectoryName(this.GetType().Assembly.Location);
                // Добавим к нему путь к модулю...
                result = Path.Combine(modulePath, result);
            }
            // Создадим полный путь, раскрыв относительные части.
            return Path.GetFullPath(result);
        }

        #endregion Загрузка библиотеки стилей

        /// <summary>
        /// Builds every ribbon element of the shell into the context: tool contexts are published
        /// to named tool containers, the Service tab's groups refer to tools by ItemName, and at
        /// the end all elements are added to UiVisualizationCollection.
        /// </summary>
        private void UpdateUcPresentationContext( UcPresentationContext context )
        {
            // The title is taken from the application name in the feature context that Load passed
            // to the context's constructor.
            context.UcTitle = context.UcFeatureContext.WindowTitleInfo.ApplicationName;
            context.ApplicationMenuButtonImageName = "Internet24";

            // Инструменты для QuickAccessToolbar.
            UcRibbonButtonToolContext ucNavigationBackButtonContext = new UcRibbonButtonToolContext( context, "ucNavigationBackButton", "command: UnifiedClient.CAI.Interface.WindowNavigationBack" )
            {
                Text = "Назад",
                Visible = true,
                LargeImageName = "ArrowBlueLeft32",
                SmallImageName = "ArrowBlueLeft16",
                Order = 1
            };
            // Back and Forward are published both to the quick access toolbar and to its context
            // menu; Up, below, is published to the toolbar only.
            ucNavigationBackButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBar" );
            ucNavigationBackButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBarContextMenu" );

            UcRibbonButtonToolContext ucNavigationForwardButtonContext = new UcRibbonButtonToolContext( context, "ucNavigationForwardButton", "command: UnifiedClient.CAI.Interface.NavigationForward" )
            {
                Text = "Вперед",
                Visible = true,
                LargeImageName = "ArrowBlueRight32",
                SmallImageName = "ArrowBlueRight16",
                Order = 2
            };
            ucNavigationForwardButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBar" );
            ucNavigationForwardButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBarContextMenu" );

            UcRibbonButtonToolContext ucNavigationUpButtonContext = new UcRibbonButtonToolContext( context, "ucNavigationUpButton", "command: UnifiedClient.CAI.Interface.NavigationUp" )
            {
                Text = "Вверх",
                Visible = true,
                LargeImageName = "ArrowBlueUp32",
                SmallImageName = "ArrowBlueUp16",
                Order = 3
            };
            ucNavigationUpButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBar" );

            UcRibbonButtonToolContext showTooltipButtonContext = new UcRibbonButtonToolContext( context, "ucShowTooltipButton", "command: UnifiedClient.CAI.Interface.UcToggleTooltipButton" )
            {
                Text = "Подсказка",
                Visible = true,
                LargeImageName = "Help24v",
                SmallImageName = "Help12v",
                Order = 12
            };
            // The tooltip toggle goes to the same two containers as Back and Forward, and shares
            // its icon names with the About button below.
            showTooltipButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBar" );
            showTooltipButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBarContextMenu" );

            // Инструменты для FindReplaceGroup
            UcRibbonControlContainerToolContext ucFindReplaceControlToolContext = new UcRibbonControlContainerToolContext( context, "FindReplaceControl" )
            {
                ControlName = "findReplaceControl"
            };

            // Инструменты для ServiceGroup
            UcRibbonButtonToolContext ucServiceJournalButton = new UcRibbonButtonToolContext( context, "ucServiceJournalButton", "command: UnifiedClient.CAI.Interface.ShowServiceJournal" )
            {
                Text = "Журнал",
                Visible = true,
                LargeImageName = "Journal24",
                SmallImageName = "Journal14",
                Order = 10
            };
            UcRibbonButtonToolContext ucAboutButton = new UcRibbonButtonToolContext( context, "ucAboutButton", "command: UnifiedClient.CAI.Interface.UcShowAboutButton" )
            {
                Text = "О программе",
                Visible = true,
                LargeImageName = "Help24v",
                SmallImageName = "Help12v",
                Order = 14
            };
            // About is published to the tab item toolbar, whereas the journal and profile buttons
            // and the find-replace control are never published and reach the UI only through the
            // Service tab's group tool lists.
            ucAboutButton.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.TabItemToolBar" );
            UcRibbonButtonToolContext ucServiceProfileButton = new UcRibbonButtonToolContext( context, "ucServiceProfileButton", "command: UnifiedClient.CAI.Interface.ShowServiceProfile" )
            {
                Text = "Настройки",
                Visible = true,
                LargeImageName = "Options32",
                SmallImageName = "Options16",
                Order = 11
            };

            // Инструменты для ApplicationMenuFooterToolbarImpl
            UcRibbonButtonToolContext ucApplicationExitButton = new UcRibbonButtonToolContext( context, "ucApplicationExitButton", "command: UnifiedClient.CAI.Interface.ApplicationExit" )
            {
                Text = "Выход",
                Visible = true,
                Order = 1
            };
            // Publish returns an object whose DisplayStyle is set here, so the exit button shows
            // as text only in the application menu footer; it has no image names assigned.
            ucApplicationExitButton.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.ApplicationMenuFooter" ).DisplayStyle = UcRibbonToolDisplayStyle.TextOnly;

            // Инструменты для TabItemToolbar

            UcRibbonPopupToolContext ucWindowsButtonContext = new UcRibbonPopupToolContext( context, "ucWindowsButton", "command: UnifiedClient.CAI.Interface.UcShowWindowsListWindow" )
            {
                Text = "История",
                Visible = true,
                LargeImageName = "Windows24",
                SmallImageName = "Windows12",
                DropDownArrowStyle = UcRibbonDropDownArrowStyle.DropDown,
                Order = 20
            };

            // The History popup with its drop-down arrow goes to the same tab item toolbar
            // container as About.
            ucWindowsButtonContext.Publish( "UcRibbonToolsContainer: CommonComponents.UnifiedClient.TabItemToolBar" );

            // Контекст вкладки "Служебные"
            UcRibbonTabContext ucServiceTabContext = new UcRibbonTabContext( context, "ucServiceTab" )
            {
                Text = "Сервис",
                Visible = true,
                Order = 11
            };
            // Each AddGroup call adds a group to the tab; its ToolList holds
            // UcRibbonToolInstanceSettings built from ItemName, so tools are linked to groups by
            // name rather than by reference.
            UcRibbonGroupContext ucNavigationTabNavigationGroupContext = ucServiceTabContext.AddGroup( "ucNavigationTab.NavigationGroup" );
            ucNavigationTabNavigationGroupContext.Text = "Навигация по окнам";
            ucNavigationTabNavigationGroupContext.PreferredToolSize = UcRibbonToolSize.Large;
            // This group reuses the back, forward and up tools that were already published to the
            // quick access toolbar.
            ucNavigationTabNavigationGroupContext.ToolList.AddRange( new UcRibbonToolInstanceSettings[] { new UcRibbonToolInstanceSettings( ucNavigationBackButtonContext.ItemName ), 
                new UcRibbonToolInstanceSettings( ucNavigationForwardButtonContext.ItemName), new UcRibbonToolInstanceSettings( ucNavigationUpButtonContext.ItemName) } );

            UcRibbonGroupContext ucNavigationTabUcUIAdditionsGroupContext = ucServiceTabContext.AddGroup( "ucNavigationTab.UcUIAdditionsGroup" );
            ucNavigationTabUcUIAdditionsGroupContext.Text = "Дополнительно";
            ucNavigationTabUcUIAdditionsGroupContext.PreferredToolSize = UcRibbonToolSize.Large;
            ucNavigationTabUcUIAdditionsGroupContext.ToolList.AddRange( new UcRibbonToolInstanceSettings[] { new UcRibbonToolInstanceSettings( showTooltipButtonContext.ItemName ) } );

            UcRibbonGroupContext ucServiceTabServiceGroupContext = ucServiceTabContext.AddGroup( "ucServiceTab.ServiceGroup" );
            ucServiceTabServiceGroupContext.Text = "Служебные";
            ucServiceTabServiceGroupContext.PreferredToolSize = UcRibbonToolSize.Large;
            ucServiceTabServiceGroupContext.ToolList.AddRange( new UcRibbonToolInstanceSettings[] { new UcRibbonToolInstanceSettings( ucServiceProfileButton.ItemName ),
                new UcRibbonToolInstanceSettings( ucServiceJournalButton.ItemName ) } );

            UcRibbonGroupContext ucNavigationTabFindReplaceGroupContext = ucServiceTabContext.AddGroup( "ucNavigationTab.FindReplaceGroup" );
            ucNavigationTabFindReplaceGroupContext.Text = "Поиск";
            ucNavigationTabFindReplaceGroupContext.PreferredToolSize = UcRibbonToolSize.Large;
            // The find-replace control gets its own settings object so that its KeyTip applies to
            // this placement in the group.
            UcRibbonToolInstanceSettings findReplaceControlSettings = new UcRibbonToolInstanceSettings( ucFindReplaceControlToolContext.ItemName );
            findReplaceControlSettings.KeyTip = "П";
            ucNavigationTabFindReplaceGroupContext.ToolList.AddRange( new UcRibbonToolInstanceSettings[] { findReplaceControlSettings } );

            // All ten tool contexts created above plus the tab with its four groups, eleven
            // elements in total, are added here, including the tools that were never published to
            // a container.
            context.UiVisualizationCollection.AddRange( new VisualizationElementBase[] 
            { 
                ucNavigationBackButtonContext, ucNavigationForwardButtonContext, ucNavigationUpButtonContext,
                ucServiceJournalButton, ucServiceProfileButton, ucAboutButton, ucWindowsButtonContext, 
                showTooltipButtonContext, ucApplicationExitButton, ucFindReplaceControlToolContext, ucServiceTabContext
            } );
        }

        // Логика работы с локализацией
        private void InitLocalization()
        {
            // Stays null when the setting is missing; fileExists turns true only when the
            // formatted and resolved path points to an existing file.
            string localizationXmlFileName = null;
            bool fileExists = false;

            // Получаем строку с шаблоном для имени файла с ресурсами
            string resourceFile = ConfigurationManager.AppSettings[ "localization-resource" ];

            if( !string.IsNullOrEmpty( resourceFile ) )
            {
                string culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;

                // The setting is a format template whose {0} receives the current thread's culture
                // name, so Localization.{0}.xml under ru-RU becomes Localization.ru-RU.xml; a
                // template without a placeholder yields the same file for every culture.
                localizationXmlFileName = string.Format( resourceFile, culture );

                localizationXmlFileName = GetFilePath( localizationXmlFileName );

                if( File.Exists( localizationXmlFileName ) )
                {
                    fileExists = true;
                }
            }

            // Если файл с локализацией не найден, то выходим
            if( fileExists == false )
            {
                // Without a setting or a file there is no localization at all, and the
                // AssemblyLoad handler is never attached.
                return;
            }

            // На событие загрузки сборки подписываемся только тогда, когда требуется только иницилизация локализации
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler( CurrentDomain_AssemblyLoad );

            // Получаем ссылку на политики исключений, которые описаны для данного модуля
            IUcExceptionPolicyInternalService exceptionPolicies = rootWorkItem.Services.Get<IUcExceptionPolicyInternalService>( true );

            // The handler is attached before the loaded assemblies are enumerated, so an assembly
            // loaded in between is still covered by the event or by the enumeration.
            try
            {
                // Fills the static document that every later LocalizeAssembly call queries; a
                // missing or malformed file lands in the catch below.
                _localizationXml.Load( localizationXmlFileName );

                // Обработка локализации уже загруженных библиотек
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    // Covers the assemblies loaded before the handler was attached; each call
                    // sends its own errors to the policy.
                    LocalizeAssembly( assembly );
                }
            }
            catch (Exception e)
            {
                // The resource message receives the file path; rethrow handling follows the same
                // three-way policy rule as in LoadStyleLibrary.
                string message = String.Format( CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.Str_LocalizationFileNotFound, localizationXmlFileName );
                UcUnhandledException ucUnhandledException = new UcUnhandledException( message, e );
                Exception resultException;
                bool shouldRethrow = exceptionPolicies.HandleException( ucUnhandledException, "ExceptionPolicyName: UnifiedClient.Self", out resultException );

                if( shouldRethrow == true )
                {
                    if( resultException == null )
                        throw;

                    throw resultException;
                }
                
                return;
            }
        }

        #region Минимальный обработчик события загрузки сборки AppDomain.CurrentDomain.AssemblyLoad
        /// <summary>
        /// Runs for each assembly loaded into the AppDomain after InitLocalization attached it,
        /// using the document that was loaded there.
        /// </summary>
        private void CurrentDomain_AssemblyLoad( object sender, AssemblyLoadEventArgs args )
        {
            LocalizeAssembly( args.LoadedAssembly );
        }
        #endregion Событие загрузки сборки AppDomain.CurrentDomain.AssemblyLoad

        // Локализует всю загруженную сборку, если описание для неё найдено в загруженном файле
        private void LocalizeAssembly( Assembly asm )
        {
            // Получаем ссылку на политики исключений, которые описаны для данного модуля
            IUcExceptionPolicyInternalService exceptionPolicies = rootWorkItem.Services.Get<IUcExceptionPolicyInternalService>( true );

            // Looks for a Library element whose name attribute equals the assembly's simple name;
            // an assembly without such an entry is skipped without error.
            try
            {
                // Пытаемся получить описание ресурсов сборки из файла
                XmlElement assemblyNode = ( XmlElement )_localizationXml.SelectSingleNode( string.Format( "//Library[@name='{0}']", asm.GetName( ).Name ) );
                
                // Если не удалось получить описание ресурсов, то выходим
                if( assemblyNode == null )
                {
                    return;
                }

                // Получаем ссылку на класс ResourceCustomizer
                Type resourceCustomizerType = asm.GetType( assemblyNode.GetAttribute( "customizerType" ), true, true );

                // Получаем ссылку на Customizer внутри этого класса
                PropertyInfo customizerPropInfo = resourceCustomizerType.GetProperty( "Customizer" );
                
                // customizerType names a type inside this assembly, found case-insensitively, and
                // a missing type makes GetType throw into the catch; that type must also expose a
                // public property named Customizer, or this branch throws.
                if (customizerPropInfo == null)
                {
                    throw new Exception("Ошибка с ресурсами"); // Неправильная настройка указателя на класс, отвечающий за локализацию
                }

                // A null target with the Static flag reads Customizer as a static property; a
                // value that is not a ResourceCustomizer becomes null through the as cast and is
                // reported below.
                ResourceCustomizer customizer = customizerPropInfo.GetValue( null, BindingFlags.Static | BindingFlags.GetProperty, null, null, null ) as ResourceCustomizer;
                
                // Если не удалось получить ResourceCustomizer для этой сборки, то сообщаем об ошибке
                if( customizer == null )
                {
                    throw new Exception("Ошибка с ресурсами"); // Неправильная настройка указателя на класс, отвечающий за локализацию
                }
                
                // В цикле перебираются ресурсы, определённые в файле
                foreach( XmlElement resourceNode in assemblyNode.SelectNodes( "Resource" ) )
                {
                    // Заменяем ресурс
                    customizer.SetCustomizedString( resourceNode.GetAttribute( "name" ), resourceNode.GetAttribute( "value" ) );
                }
            }
            catch( Exception e )
            {
                // A failure at any step for this assembly is reported with its name; strings
                // replaced before the failure stay replaced, and if the policy does not rethrow,
                // the remaining assemblies are still processed.
                string message = String.Format( CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.Str_LocalizationError, asm.GetName( ).Name );
                UcUnhandledException ucUnhandledException = new UcUnhandledException( message, e );
                Exception resultException;
                bool shouldRethrow = exceptionPolicies.HandleException( ucUnhandledException, "ExceptionPolicyName: UnifiedClient.Self", out resultException );

                if( shouldRethrow == true )
                {
                    if( resultException == null )
                        throw;

                    throw resultException;
                }
                
                return;
            }
        }
    }
}
