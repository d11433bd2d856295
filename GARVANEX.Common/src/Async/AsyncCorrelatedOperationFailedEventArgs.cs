using System;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Аргументы события завершения с ошибкой асинхронной операции, которая ассоциирована с параметром.
    /// </summary>
    /// <typeparam name="TCorrelationParameter">Тип параметра, с которым ассоциирована асинхронная операция.</typeparam>
    public class AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter> : EventArgs
    {
        /// <summary>
        /// Carries the parameter of the failed operation so that a handler can match the error to
        /// the call that caused it.
        /// </summary>
        private readonly TCorrelationParameter _correlationParameter;
        private readonly Exception _exception;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncCorrelatedOperationFailedEventArgs{TCorrelationParameter}"/>.
        /// </summary>
        /// <param name="correlationParameter">Параметр, с которым ассоциирована асинхронная операция.</param>
        /// <param name="exception">Объект исключения, которое выбросила асинхронная операция.</param>
        public AsyncCorrelatedOperationFailedEventArgs(TCorrelationParameter correlationParameter, Exception exception)
        {
            // Neither argument is checked, so a null exception or a default parameter is stored as
            // given.
            _correlationParameter = correlationParameter;
            _exception = exception;
        }

        /// <summary>
        /// Возвращает параметр, с которым ассоциирована асинхронная операция.
        /// </summary>
        public TCorrelationParameter CorrelationParameter
        {
            get { return _correlationParameter; }
        }

        /// <summary>
        /// Возвращает объект исключения, которое выбросила асинхронная операция.
        /// </summary>
        public Exception Exception
        {
            get { return _exception; }
        }
    }
}
