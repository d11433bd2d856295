using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;

/// <summary>
/// Класс - обертка для Microsoft.Practices.CompositeUI.WorkItem
/// </summary>
namespace CommonComponents.Uc.Infrastructure.Interface
{
    /// <summary>
    /// Base controller that opens views as SmartParts inside named workspaces of the injected
    /// WorkItem.
    /// </summary>
    public abstract class WorkItemController : IWorkItemController
    {
        private WorkItem _workItem;
        [ServiceDependency]    // Ставится, если требуется внешние сервисы, которые не созданы в этом WorkItem и не добавлены в него.
        public WorkItem WorkItem
        {
            get
            {
                return _workItem;
            }
            set
            {
                _workItem = value;
            }
        }


        public CommonComponents.Uc.Infrastructure.Interface.Services.IActionCatalogService ActionCatalogService
        {
            // The service is looked up on every read; WorkItem must already be injected.
            get { return _workItem.Services.Get<CommonComponents.Uc.Infrastructure.Interface.Services.IActionCatalogService>(); }
        }

        public virtual void Run()
        {
        }

        /// <typeparam name="TView">Тип создаваемого класса-вью.</typeparam>
        /// <param name="workspaceName">Имя workspace'а, в который будет добавлен элемент.</param>
        protected virtual TView ShowViewInWorkspace<TView>(string workspaceName)
        {
            // Always creates a new view, even if one of this type is already shown.
            TView element = WorkItem.SmartParts.AddNew<TView>();
            WorkItem.Workspaces[workspaceName].Show(element);
            return element;
        }
        
        /// <typeparam name="TView">Тип создаваемого класса-вью.</typeparam>
        /// <param name="viewId">ID элемента View, если такового еще не было, то будет создан новый элемент.</param>
        /// <param name="workspaceName">Имя workspace'а, в который будет добавлен элемент.</param>
        protected virtual TView ShowViewInWorkspace<TView>(string viewId, string workspaceName)
        {
            TView element = default(TView);
            // An existing view is reused by id; a new one is created under that id, so a later
            // call with the same id finds it.
            if (WorkItem.SmartParts.Contains(viewId))
            {
                element= WorkItem.SmartParts.Get<TView>(viewId);
            }
            else
            {
                element = WorkItem.SmartParts.AddNew<TView>(viewId);
            }
            // The workspace indexer is used with the given name to show the view.
            WorkItem.Workspaces[workspaceName].Show(element);
            return element;
        }

      
    }
}
