using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;


namespace CommonComponents.Navigator
{
    /// <summary>
    /// Presenter for the navigator screen that supplies the panel info and the window event
    /// handlers.
    /// </summary>
    public class NavigatorFormPresenter : Presenter<NavigatorForm>, IWindowEventsSubscriber, ISmartPartInfo
    {
        /// <summary>
        /// Контекст, который был передан модулю при запуске
        /// </summary>
        private PresentationContext context;

        /// <summary>
        /// Сервис для сохранения состояния экрана
        ///  при закрытии экрана и работы с Visual State 
        /// </summary>
        private IUcVisualStateService visualState;

        /// <summary>
        /// Служба для работы с информацией о состоянии интерфейса
        /// </summary>
        [ServiceDependency]
        public IUcVisualStateService VisualState
        {
            get { return visualState; }
            set { visualState = value; }
        }

        #region Свойства представления

        /// <summary>
        /// Контекст представления
        /// На экран может быть выведено несколько интерфейсов
        /// В этом случае будет несколько презентеров, со всеми с ними связанными контроллерами. 
        /// Контекст уже сформирован и готов к использованию. 
        /// </summary>
        public PresentationContext Context
        {
            get { return context; }

            set { context = value; }
        }

        /// <summary>
        /// Описание создаваемого представления
        /// получаем из ManifestDataDispatcher и передаем в создаваемвый SmartPart
        /// Пока не используется
        /// </summary>
        public string Description
        {
            // Fixed text; the setter discards any value, so the description can't be changed from
            // outside.
            get { return "Навигатор"; }

            set { }
        }

        /// <summary>
        /// Заголовок панели
        /// Пока не используется смена заголовка панели при ее создании
        /// </summary>
        public string Title
        {
            // The title is constant as well; assignments are ignored.
            get { return "Навигатор"; }

            set { }
        }

        #endregion

        #region Методы обработчики событий

        /// <summary>
        /// The window event handlers have no body, so load, activation and closing don't change
        /// presenter state and never cancel closing.
        /// </summary>
        public void OnLoad()
        {
        }

        public void OnActivate()
        {
        }

        public void OnDeactivate()
        {
        }

        /// <summary>
        /// eventArgs.Cancel is left untouched, so closing always goes on.
        /// </summary>
        public void OnBeforeClosing(WindowCloseContextBase closeContext, System.ComponentModel.CancelEventArgs eventArgs)
        {
        }

        public void OnChildClosed(WindowCloseContextBase closeContext)
        {
        }

        public void OnClosing(WindowCloseContextBase closeContext, System.ComponentModel.CancelEventArgs eventArgs)
        {
        }

        public void OnClosed(WindowCloseContextBase closeContext)
        {
        }

        public void OnUnload()
        {
        }

        #endregion
    }
}
