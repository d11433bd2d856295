using System;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface
{
    /// <summary>
    /// WorkItem, который создает собственный контроллер.
    /// </summary>
    /// <typeparam name="TController">Тип контроллера.</typeparam>
    /// <remarks>
    /// Класс контроллера должен иметь конструктор по умолчанию.
    /// </remarks>
    public sealed class ControlledWorkItem<TController> : WorkItem
    {
        /// <summary>
        /// Stays default until OnBuiltUp runs, so Controller is not available right after
        /// construction.
        /// </summary>
        private TController _controller;

        /// <summary>
        /// Контроллер.
        /// </summary>
        public TController Controller
        {
            get { return _controller; }
        }

        /// <inheritdoc/>
        /// <remarks>
        /// Метод вызывает <code>Items.AddNew(TController)</code> и сохраняет результат
        /// в свойстве <see cref="Controller"/>.
        /// </remarks>
        /// <seealso cref="ManagedObjectCollection{T}"/>
        /// <seealso cref="ManagedObjectCollection{T}.AddNew{TService}()"/>
        public override void OnBuiltUp(String id)
        {
            // The base is built up first, so Items is ready. The controller is then created
            // through the container and can receive injected dependencies.
            base.OnBuiltUp(id);

            _controller = Items.AddNew<TController>();
        }
    }
}
