using System;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Аргументы события <see cref="AsyncWorker.Complete"/>
    /// </summary>
    /// <typeparam name="TResult">
    /// Результат выполнения асинхронной операции
    /// </typeparam>
    public class AsyncOperationCompletedEventArgs<TResult> : EventArgs
    {
        /// <summary>
        /// Set once in the constructor, so the event args cannot change after they are raised.
        /// </summary>
        private readonly TResult _result;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncOperationCompletedEventArgs{TResult}"/>
        /// </summary>
        /// <param name="result">
        /// Результат выполнения процедуры
        /// </param>
        public AsyncOperationCompletedEventArgs(TResult result)
        {
            // May be default(TResult) when the operation set no result.
            _result = result;
        }

        /// <summary>
        /// Результат выполнения асинхронной операции
        /// </summary>
        /// <value>
        /// Результат выполнения асинхронной операции
        /// </value>
        public TResult Result
        {
            get
            {
                return _result;
            }
        }
    }
}
