using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface of the window
    /// </summary>
    public interface IWindowInfo 
    {
        /// <summary>
        /// GUID ID of the window
        /// </summary>
        Guid Id { get; }
        /// <summary>
        /// Показывает id панели связанный с окном
        /// </summary>
        string PaneId { get; }
        /// <summary>
        /// Связываем окно с панелью
        /// </summary>
        /// <param name="paneId">id панели</param>
        /// <param name="pane">Панель</param>
        void AttachPane(string paneId, object pane);
        /// <summary>
        /// Проверяем на наличие панели
        /// </summary>
        /// <param name="paneId">id панели</param>
        /// <param name="pane">Панель</param>
        void CheckPane(string paneId, object pane);

        /// <summary>
        /// Get the pane of the window as the requested type. TPane must be a reference type.
        /// </summary>
        TPane GetPane<TPane>() where TPane : class;

        /// <summary>
        /// Время загрузки окна
        /// </summary>
        DateTime LoadTime { get; }
        /// <summary>
        /// Получить контекст окна
        /// </summary>
        PresentationContext Context { get; }
        /// <summary>
        /// Заголовок окна
        /// </summary>
        string WindowTitle { get; }
        
        /// <summary>
        /// Информация об модуле
        /// </summary>
        SubsystemInstanceInfoContext SubsystemInfo { get; }
        
        /// <summary>
        /// Авторизация на смену окна
        /// </summary>
        bool CanNavigate { get; }
        /// <summary>
        /// Возра "true", если возможно закрыть окно
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        bool CanClose(out string message);
        /// <summary>
        /// true, если окно активно
        /// </summary>
        bool IsActive { get; }
// ReSharper disable MemberCanBePrivate.Global
        IList<IWindowInfo> Nodes { get; }
// ReSharper restore MemberCanBePrivate.Global
        /// <summary>
        /// Политика окна
        /// </summary>
        IPolicyContainer WindowPolicy { get; }
        /// <summary>
        /// Окно было ликвидированно
        /// </summary>
        bool IsDisposed { get; }
    }
}
