using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using System.Runtime.CompilerServices;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
    /// <summary>
    /// Класс, описывающий коллекцию визуальных контроллеров.
    /// </summary>
    public sealed class VisualizationControllerCollection: IDisposable
    {
        /// <summary>
        /// Maps a visualization element id to the controllers created for it. Null after Dispose,
        /// which the guard relies on.
        /// </summary>
        private Dictionary<Guid, List<IVisualizationElementController>> allControllers;

        /// <summary>
        /// Создает экземпляр класса <see cref="VisualizationControllerCollection"/>.
        /// </summary>
        /// <param name="name">Имя коллекции визуальных контроллеров.</param>
        public VisualizationControllerCollection(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            this.Id = Guid.NewGuid();
            this.Name = name;
            this.allControllers = new Dictionary<Guid, List<IVisualizationElementController>>();
        }

        /// <summary>
        /// Every public member except Dispose calls this guard, so use after Dispose throws
        /// InvalidOperationException.
        /// </summary>
        private void GuardIsDisposed()
        {
            if (this.allControllers == null)
            {
                throw new InvalidOperationException("VisualizationControllerCollection is disposed");
            }
        }
        #region public properties

        /// <summary>
        /// Идентификатор коллекции визуальных контроллеров.
        /// </summary>
        public Guid Id { get; private set;}
        /// <summary>
        /// Имя коллекции визуальных контроллеров.
        /// </summary>
        public string Name { get; private set; }
        #endregion
        #region public methods

        /// <summary>
        /// Проверяет коллекцию визуальных контроллеров, определяет контроллеры, которые необходимо создать
        /// и удаляет устаревшие контроллеры. 
        /// </summary>
        public List<VisualizationElementBase> UpdateControllersList(VisualizationElementCollection elements)
        {
            // Returns the elements that have no controllers yet, and destroys the controllers of
            // ids that no longer appear. Example: known {A,B}, elements {B,C} gives the result
            // [C], and A's controllers are destroyed.
            this.GuardIsDisposed();

            //список id всех проверенных контекстов
            List<Guid> list = new List<Guid>(this.allControllers.Keys);
            //выходной список
            List<VisualizationElementBase> result = new List<VisualizationElementBase>();

            // Elements that are already known are left alone; their controllers are not recreated.
            foreach (VisualizationElementBase context in elements)
            {
                if (list.Contains(context.Id))
                {
                    //удаляем имя контекста из списка нуждающихся в проверках
                    list.Remove(context.Id);
                }
                else
                {
                    //добавляем контекст в список подходящих для создания контроллеров
                    result.Add(context);
                }
            }

            //в оставшемся списке обрабатываем контроллеры контекстов
            foreach(Guid id in list)
            {
                // A null list is treated as empty, so the id is still removed.
                List<IVisualizationElementController> controllers = this.allControllers[id] ?? new List<IVisualizationElementController>();
                foreach(IVisualizationElementController controller in controllers)
                {
                    controller.Destroy();
                }
                // The loop runs over a copy of the keys, so removing from the dictionary here does
                // not break the enumeration.
                this.allControllers.Remove(id);
            }
            return result;
        }

        /// <summary>
        /// Добавляет контроллер для контекста в коллекцию элементов управления представления
        /// </summary>
        /// <param name="context">Контекст, соответствующий контроллеру</param>
        /// <param name="controller">Контроллер</param>
        public void AddController(VisualizationElementBase context, IVisualizationElementController controller)
        {
            this.GuardIsDisposed();

            List<IVisualizationElementController> controllers;
            // The first controller for an element creates its list lazily.
            if (!this.allControllers.TryGetValue(context.Id, out controllers))
            {
                controllers = new List<IVisualizationElementController>();
                this.allControllers.Add(context.Id, controllers);
            }
            // Adding the same controller twice for one element throws. The same controller may
            // still be added under another element.
            if (controllers.Contains(controller))
            {
                throw new InvalidOperationException();
            }
            controllers.Add(controller);
        }

        /// <summary>
        /// Удаляет контроллер из коллекции элементов управления представления
        /// </summary>
        /// <param name="controller">Удаляемый контроллер</param>
        public bool RemoveController(IVisualizationElementController controller)
        {
            this.GuardIsDisposed();

            // Only the first list containing the controller loses it. An element whose list
            // becomes empty stays as a key.
            foreach (List<IVisualizationElementController> controllers in this.allControllers.Values)
            {
                if (controllers.Remove(controller))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Возвращает итератор по всем контроллерам
        /// </summary>
        public IEnumerable<IVisualizationElementController> GetAllControllers()
        {
            // The body is an iterator, so this guard runs on the first MoveNext, not when the
            // method is called. Modifying the collection during enumeration throws.
            this.GuardIsDisposed();
            foreach (List<IVisualizationElementController> controllers in this.allControllers.Values)
            {
                foreach (IVisualizationElementController controller in controllers)
                {
                    yield return controller;
                }
            }
        }

        /// <summary>
        /// Освобождает коллекцию контроллеров
        /// </summary>
        public void DestroyControllers()
        {
            // Destroys every controller, then empties the map. The collection stays usable
            // afterwards.
            this.GuardIsDisposed();
            foreach(List<IVisualizationElementController> controllers in this.allControllers.Values)
            {
                foreach(IVisualizationElementController controller in controllers)
                {
                    controller.Destroy();
                }

                controllers.Clear();
            }

            this.allControllers.Clear();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public void Dispose()
        {
            // Dispose may be called repeatedly: after the first call the field is null and nothing
            // is destroyed again.
            if (allControllers != null && allControllers.Count > 0)
            {
                DestroyControllers();
            }

            // Setting the field to null is what marks the collection as disposed for
            // GuardIsDisposed.
            allControllers = null;
            
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
