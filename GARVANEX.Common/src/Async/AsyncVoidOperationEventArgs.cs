using System;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Аргументы события завершения асинхронной операции, которая не возвращает результат.
    /// </summary>
    public class AsyncVoidOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidOperationEventArgs"/>.
        /// </summary>
        public AsyncVoidOperationEventArgs()
        { }
    }
}
