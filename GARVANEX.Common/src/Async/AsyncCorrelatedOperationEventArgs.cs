using System;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Описывает параметры коррелированной асинхронной операции с двумя параметрами
    /// </summary>
    public class AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2>
        : EventArgs
    {
        /// <summary>
        /// The correlation value is fixed at construction so a completion handler can match these
        /// arguments back to the call that started it.
        /// </summary>
        readonly TCorrelationParameter _correlationParameter;
        /// <summary>
        /// Result is the only mutable field here, so a handler can replace the outcome before later
        /// handlers see it; the parameters stay read-only.
        /// </summary>
        TResult _result;
        readonly TParameter1 _parameter1;
        readonly TParameter2 _parameter2;

        /// <summary>
        /// Arguments are stored as given, with no null checks, so any parameter or the result may
        /// be null or default.
        /// </summary>
        public AsyncCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TResult result, TParameter1 parameter1, TParameter2 parameter2)
        {
            _correlationParameter = correlationParameter;
            _result = result;
            _parameter1 = parameter1;
            _parameter2 = parameter2;
        }

        /// <summary>
        /// Параметр коррелированной асинхронной операции
        /// </summary>
        public TCorrelationParameter CorrelationParameter
        {
            get { return _correlationParameter; }
        }

        /// <summary>
        /// Результат операции
        /// </summary>
        public TResult Result
        {
            get { return _result; }
            // Handlers share one instance, so a value set here is what every later subscriber and
            // the raiser read back.
            set { _result = value; }
        }

        /// <summary>
        /// Первый класса "параметр"
        /// </summary>
        public TParameter1 Parameter1
        {
            get { return _parameter1; }
        }

        /// <summary>
        /// Второй класса "параметр"
        /// </summary>
        public TParameter2 Parameter2
        {
            get { return _parameter2; }
        }
    }

    /// <summary>
    /// Описывает параметры коррелированной асинхронной операции с тремя параметрами
    /// </summary>
    public class AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3>
        : EventArgs
    {
        /// <summary>
        /// Same layout as the two-parameter form, with a third read-only parameter; the correlation
        /// value and parameters cannot change after construction.
        /// </summary>
        readonly TCorrelationParameter _correlationParameter;
        /// <summary>
        /// Only the result can be reassigned after construction.
        /// </summary>
        TResult _result;
        readonly TParameter1 _parameter1;
        readonly TParameter2 _parameter2;
        readonly TParameter3 _parameter3;

        /// <summary>
        /// Values are stored as passed, without validation.
        /// </summary>
        public AsyncCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TResult result, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3)
        {
            _correlationParameter = correlationParameter;
            _result = result;
            _parameter1 = parameter1;
            _parameter2 = parameter2;
            _parameter3 = parameter3;
        }

        /// <summary>
        /// Параметр коррелированной асинхронной операции
        /// </summary>
        public TCorrelationParameter CorrelationParameter
        {
            get { return _correlationParameter; }
        }

        /// <summary>
        /// Результат операции
        /// </summary>
        public TResult Result
        {
            get { return _result; }
            // Replacing the result here is visible to every holder of this instance.
            set { _result = value; }
        }

        /// <summary>
        /// Первый класса "параметр"
        /// </summary>
        public TParameter1 Parameter1
        {
            get { return _parameter1; }
        }

        /// <summary>
        /// Второй класса "параметр"
        /// </summary>
        public TParameter2 Parameter2
        {
            get { return _parameter2; }
        }

        /// <summary>
        /// Третий класса "параметр"
        /// </summary>
        public TParameter3 Parameter3
        {
            get { return _parameter3; }
        }
    }

    /// <summary>
    /// Описывает параметры коррелированной асинхронной операции с четырьмя параметрами
    /// </summary>
    public class AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3, TParameter4>
        : EventArgs
    {
        /// <summary>
        /// Four-parameter form; the correlation value and all four parameters are fixed once built.
        /// </summary>
        readonly TCorrelationParameter _correlationParameter;
        /// <summary>
        /// The result stays writable so a handler can supply or override it.
        /// </summary>
        TResult _result;
        readonly TParameter1 _parameter1;
        readonly TParameter2 _parameter2;
        readonly TParameter3 _parameter3;
        readonly TParameter4 _parameter4;

        /// <summary>
        /// No argument is checked, so null or default values pass through unchanged.
        /// </summary>
        public AsyncCorrelatedOperationEventArgs(TCorrelationParameter correlationParameter, TResult result, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3, TParameter4 parameter4)
        {
            _correlationParameter = correlationParameter;
            _result = result;
            _parameter1 = parameter1;
            _parameter2 = parameter2;
            _parameter3 = parameter3;
            _parameter4 = parameter4;
        }

        /// <summary>
        /// Параметр коррелированной асинхронной операции
        /// </summary>
        public TCorrelationParameter CorrelationParameter
        {
            get { return _correlationParameter; }
        }

        /// <summary>
        /// Результат операции
        /// </summary>
        public TResult Result
        {
            get { return _result; }
            // A set here overwrites the result for all later readers of this instance.
            set { _result = value; }
        }

        /// <summary>
        /// Первый класса "параметр"
        /// </summary>
        public TParameter1 Parameter1
        {
            get { return _parameter1; }
        }

        /// <summary>
        /// Второй класса "параметр"
        /// </summary>
        public TParameter2 Parameter2
        {
            get { return _parameter2; }
        }

        /// <summary>
        /// Третий класса "параметр"
        /// </summary>
        public TParameter3 Parameter3
        {
            get { return _parameter3; }
        }

        /// <summary>
        /// Четвертый класса "параметр"
        /// </summary>
        public TParameter4 Parameter4
        {
            get { return _parameter4; }
        }
    }
}
