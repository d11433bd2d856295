using System;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Аргументы события <see cref="AsyncCorrelatedWorker{TCorrelationParameter, TResult}.Complete"/>
    /// </summary>
    /// <typeparam name="TCorrelationParameter">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    /// <typeparam name="TResult">
    /// Результат выполнения асинхронной операции
    /// </typeparam>
    public class AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult> : EventArgs
    {
        /// <summary>
        /// The correlation parameter travels with the result so a handler shared by several workers
        /// can tell which call finished.
        /// </summary>
        private readonly TCorrelationParameter _correlationParameter;
        private readonly TResult _result;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncCorrelatedOperationCompletedEventArgs{TCorrelationParameter, TResult}"/>
        /// </summary>
        /// <param name="correlationParameter">
        /// Параметр для выполнения асинхронной операции
        /// </param>
        /// <param name="result">
        /// Результат выполнения процедуры
        /// </param>
        public AsyncCorrelatedOperationCompletedEventArgs(TCorrelationParameter correlationParameter, TResult result)
        {
            // Both values are fixed at construction and exposed read-only.
            _correlationParameter = correlationParameter;
            _result = result;
        }

        /// <summary>
        /// Параметр для выполнения асинхронной операции
        /// </summary>
        /// <value>
        /// Параметр для выполнения асинхронной операции
        /// </value>
        public TCorrelationParameter CorrelationParameter
        {
            get
            {
                return _correlationParameter;
            }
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
