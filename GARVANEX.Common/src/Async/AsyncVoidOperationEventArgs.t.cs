using System;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Аргументы события завершения асинхронной операции, которая не возвращает результат.
    /// </summary>
    /// <typeparam name="TParameter">Тип параметра асинхронной операции.</typeparam>
    public class AsyncVoidOperationEventArgs<TParameter> : EventArgs
    {
        /// <summary>
        /// Stored once in the constructor and only read afterwards, so the instance stays immutable
        /// after it is handed to event handlers.
        /// </summary>
        private readonly TParameter _parameter;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidOperationEventArgs{TParameter}"/>.
        /// </summary>
        /// <param name="parameter">Параметр асинхронной операции.</param>
        public AsyncVoidOperationEventArgs(TParameter parameter)
        {
            // The value is stored as given, with no null check, so a null parameter is kept and
            // returned unchanged.
            _parameter = parameter;
        }

        /// <summary>
        /// Возвращает параметр асинхронной операции.
        /// </summary>
        public TParameter Parameter
        {
            // Returns the stored parameter, which is the same value that was passed to the
            // constructor.
            get { return _parameter; }
        }
    }

    /// <summary>
    /// Аргументы события завершения асинхронной операции, которая не возвращает результат.
    /// </summary>
    /// <typeparam name="TParameter1">Тип первого параметра асинхронной операции.</typeparam>
    /// <typeparam name="TParameter2">Тип второго параметра асинхронной операции.</typeparam>
    public class AsyncVoidOperationEventArgs<TParameter1, TParameter2> : EventArgs
    {
        /// <summary>
        /// These fields are readonly and set only in the constructor, so both parameters stay fixed
        /// for the life of the event arguments.
        /// </summary>
        private readonly TParameter1 _parameter1;
        private readonly TParameter2 _parameter2;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidOperationEventArgs{TParameter1, TParameter2}"/>.
        /// </summary>
        /// <param name="parameter1">Первый параметр асинхронной операции.</param>
        /// <param name="parameter2">Второй параметр асинхронной операции.</param>
        public AsyncVoidOperationEventArgs(TParameter1 parameter1, TParameter2 parameter2)
        {
            // Parameters are stored in argument order, so Parameter1 always maps to the first
            // constructor argument and Parameter2 to the second.
            _parameter1 = parameter1;
            _parameter2 = parameter2;
        }

        /// <summary>
        /// Возвращает первый параметр асинхронной операции.
        /// </summary>
        public TParameter1 Parameter1
        {
            get { return _parameter1; }
        }

        /// <summary>
        /// Возвращает второй параметр асинхронной операции.
        /// </summary>
        public TParameter2 Parameter2
        {
            get { return _parameter2; }
        }
    }

    /// <summary>
    /// Аргументы события завершения асинхронной операции, которая не возвращает результат.
    /// </summary>
    /// <typeparam name="TParameter1">Тип первого параметра асинхронной операции.</typeparam>
    /// <typeparam name="TParameter2">Тип второго параметра асинхронной операции.</typeparam>
    /// <typeparam name="TParameter3">Тип третьего параметра асинхронной операции.</typeparam>
    public class AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3> : EventArgs
    {
        /// <summary>
        /// All three fields are readonly, so handlers that share one instance cannot change what
        /// the others see.
        /// </summary>
        private readonly TParameter1 _parameter1;
        private readonly TParameter2 _parameter2;
        private readonly TParameter3 _parameter3;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidOperationEventArgs{TParameter1, TParameter2, TParameter3}" />.
        /// </summary>
        /// <param name="parameter1">Первый параметр асинхронной операции.</param>
        /// <param name="parameter2">Второй параметр асинхронной операции.</param>
        /// <param name="parameter3">Третий параметр асинхронной операции.</param>
        public AsyncVoidOperationEventArgs(TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3)
        {
            // Order matters: each argument goes to the field with the same index, and swapping two
            // of them would not be caught when both types match.
            _parameter1 = parameter1;
            _parameter2 = parameter2;
            _parameter3 = parameter3;
        }

        /// <summary>
        /// Возвращает первый параметр асинхронной операции.
        /// </summary>
        public TParameter1 Parameter1
        {
            get { return _parameter1; }
        }

        /// <summary>
        /// Возвращает второй параметр асинхронной операции.
        /// </summary>
        public TParameter2 Parameter2
        {
            get { return _parameter2; }
        }

        /// <summary>
        /// Возвращает третий параметр асинхронной операции.
        /// </summary>
        public TParameter3 Parameter3
        {
            get { return _parameter3; }
        }
    }

    /// <summary>
    /// Аргументы события завершения асинхронной операции, которая не возвращает результат.
    /// </summary>
    /// <typeparam name="TParameter1">Тип первого параметра асинхронной операции.</typeparam>
    /// <typeparam name="TParameter2">Тип второго параметра асинхронной операции.</typeparam>
    /// <typeparam name="TParameter3">Тип третьего параметра асинхронной операции.</typeparam>
    /// <typeparam name="TParameter4">Тип четвёртого параметра асинхронной операции.</typeparam>
    public class AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3, TParameter4> : EventArgs
    {
        /// <summary>
        /// Same immutable pattern as the smaller forms, extended to four parameters, with no
        /// validation of any of them.
        /// </summary>
        private readonly TParameter1 _parameter1;
        private readonly TParameter2 _parameter2;
        private readonly TParameter3 _parameter3;
        private readonly TParameter4 _parameter4;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidOperationEventArgs{TParameter1, TParameter2, TParameter3, TParameter4}" />.
        /// </summary>
        /// <param name="parameter1">Первый параметр асинхронной операции.</param>
        /// <param name="parameter2">Второй параметр асинхронной операции.</param>
        /// <param name="parameter3">Третий параметр асинхронной операции.</param>
        /// <param name="parameter4">Четвёртый параметр асинхронной операции.</param>
        public AsyncVoidOperationEventArgs(TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3,
                                           TParameter4 parameter4)
        {
            // Null or default values are accepted for every parameter and kept as they are.
            _parameter1 = parameter1;
            _parameter2 = parameter2;
            _parameter3 = parameter3;
            _parameter4 = parameter4;
        }

        /// <summary>
        /// Возвращает первый параметр асинхронной операции.
        /// </summary>
        public TParameter1 Parameter1
        {
            get { return _parameter1; }
        }

        /// <summary>
        /// Возвращает второй параметр асинхронной операции.
        /// </summary>
        public TParameter2 Parameter2
        {
            get { return _parameter2; }
        }

        /// <summary>
        /// Возвращает третий параметр асинхронной операции.
        /// </summary>
        public TParameter3 Parameter3
        {
            get { return _parameter3; }
        }

        /// <summary>
        /// Возвращает четвёртый параметр асинхронной операции.
        /// </summary>
        public TParameter4 Parameter4
        {
            get { return _parameter4; }
        }
    }
}
