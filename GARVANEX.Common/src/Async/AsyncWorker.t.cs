using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Запускает процесс выполнения метода в отдельном потоке.
    /// </summary>
    /// <typeparam name="TResult">Тип результата выполнения метода </typeparam>
    /// <typeparam name="TParameter">Тип входного параметра метода</typeparam>
    public class AsyncWorker<TResult, TParameter>
    {
        /// <summary>
        /// A single BackgroundWorker serves every run of this instance, so overlapping runs are
        /// refused in Start.
        /// </summary>
        BackgroundWorker m_backgroundWorker;
        AsyncOperationEventArgs<TResult, TParameter> _args;

        /// <summary>
        /// Создает экземпляр класса <see cref="AsyncWorker{TResult, TParameter}"/>.
        /// </summary>
        /// <param name="parameter">Входной параметр метода.</param>
        public AsyncWorker(TParameter parameter)
        {
            // The parameter is fixed at construction, and every run of this instance receives the
            // same value.
            _args = new AsyncOperationEventArgs<TResult, TParameter>(default(TResult), parameter);
            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += m_backgroundWorker_DoWork;
            m_backgroundWorker.RunWorkerCompleted += m_backgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs on a thread-pool thread, so DoWork handlers execute away from the caller's thread.
        /// </summary>
        void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        /// <summary>
        /// Cancellation is never checked, so a run ends either as Complete or as Failed.
        /// </summary>
        void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        /// <summary>
        /// The exception is passed on unwrapped, as the DoWork handler threw it.
        /// </summary>
        void RaiseFailedEvent(Exception exception)
        {

            EventHandler<AsyncOperationFailedEventArgs> handler = Failed;
            if (handler != null)
                handler(this, new AsyncOperationFailedEventArgs(exception));

        }

        void RaiseCompleteEvent()
        {
            // The local copy means that a handler removed while the event is being raised does not
            // cause a NullReferenceException.
            EventHandler<AsyncOperationCompletedEventArgs<TResult>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncOperationCompletedEventArgs<TResult>(_args.Result));
        }

        /// <summary>
        /// When DoWork has no subscribers the run does nothing, and Complete later reports
        /// default(TResult).
        /// </summary>
        void RaiseDoWorkEvent()
        {
            EventHandler<AsyncOperationEventArgs<TResult, TParameter>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        /// <summary>
        /// Возвращает значение, указывающее выполняется ли операция.
        /// </summary>
        public bool IsBusy
        {
            get { return m_backgroundWorker.IsBusy; }
        }

        /// <summary>
        /// Запускает операцию.
        /// </summary>
        public void Start()
        {
            // IsBusy turns false only after the completion handlers have run, so Start cannot be
            // called from within Complete.
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Событие, возникающее при запуске асинхронной операции.
        /// </summary>
        public event EventHandler<AsyncOperationEventArgs<TResult, TParameter>> DoWork;
        /// <summary>
        /// Событие, возникающее при корректном завершении асинхронной операции.
        /// </summary>
        public event EventHandler<AsyncOperationCompletedEventArgs<TResult>> Complete;
        /// <summary>
        /// Событие, возникающее при возникновении ошибки в результате выполнения асинхронной операции.
        /// </summary>
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;
    }

    /// <summary>
    /// Запускает процесс выполнения метода в отдельном потоке.
    /// </summary>
    /// <typeparam name="TResult">Тип результата выполнения метода </typeparam>
    /// <typeparam name="TParameter1">Тип первого входного параметра метода</typeparam>
    /// <typeparam name="TParameter2">Тип второго входного параметра метода</typeparam>
    public class AsyncWorker<TResult, TParameter1, TParameter2>
    {
        /// <summary>
        /// Same design as the one-parameter worker, with both parameters held in a single argument
        /// object.
        /// </summary>
        BackgroundWorker m_backgroundWorker;
        AsyncOperationEventArgs<TResult, TParameter1, TParameter2> _args;

        /// <summary>
        /// Создает экземпляр класса <see cref="AsyncWorker{TResult, TParameter1, TParameter2}"/>.
        /// </summary>
        /// <param name="parameter1">Первый входной параметр метода.</param>
        /// <param name="parameter2">Второй входной параметр метода.</param>
        public AsyncWorker(TParameter1 parameter1, TParameter2 parameter2)
        {
            // Both parameters are stored once, and every Start call reuses them along with
            // whatever Result was left by an earlier run.
            _args = new AsyncOperationEventArgs<TResult, TParameter1, TParameter2>(default(TResult), parameter1, parameter2);
            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += m_backgroundWorker_DoWork;
            m_backgroundWorker.RunWorkerCompleted += m_backgroundWorker_RunWorkerCompleted;
        }

        void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        /// <summary>
        /// e.Error is set whenever a DoWork handler throws, and that case is routed to Failed.
        /// </summary>
        void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        void RaiseFailedEvent(Exception exception)
        {

            // The event field is read only once, so raising the event stays consistent when
            // handlers are added or removed on other threads.
            EventHandler<AsyncOperationFailedEventArgs> handler = Failed;
            if (handler != null)
                handler(this, new AsyncOperationFailedEventArgs(exception));

        }

        /// <summary>
        /// Complete is raised only when the run did not throw, and it receives the Result that
        /// DoWork left in _args.
        /// </summary>
        void RaiseCompleteEvent()
        {
            EventHandler<AsyncOperationCompletedEventArgs<TResult>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncOperationCompletedEventArgs<TResult>(_args.Result));
        }

        void RaiseDoWorkEvent()
        {
            // The same args instance is given to every handler, so several DoWork subscribers can
            // overwrite each other's Result.
            EventHandler<AsyncOperationEventArgs<TResult, TParameter1, TParameter2>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        /// <summary>
        /// Возвращает значение, указывающее выполняется ли операция.
        /// </summary>
        public bool IsBusy
        {
            get { return m_backgroundWorker.IsBusy; }
        }

        /// <summary>
        /// Запускает операцию.
        /// </summary>
        public void Start()
        {
            // Throws while a run is in progress, and the message text is shown as it stands in the
            // code.
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Событие, возникающее при запуске асинхронной операции.
        /// </summary>
        public event EventHandler<AsyncOperationEventArgs<TResult, TParameter1, TParameter2>> DoWork;
        /// <summary>
        /// Событие, возникающее при корректном завершении асинхронной операции.
        /// </summary>
        public event EventHandler<AsyncOperationCompletedEventArgs<TResult>> Complete;
        /// <summary>
        /// Событие, возникающее при возникновении ошибки в результате выполнения асинхронной операции.
        /// </summary>
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;
    }
}
