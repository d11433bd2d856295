using System;
using System.ComponentModel;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Объект для выполнения ассинхронных процедур, возвращающих значение
    /// Аналогичен <see cref="AsyncWorker"/> но глобально перехватывает исключения,
    /// произошедшие при выполнении метода такие как <see cref="CommunicationObjectFaultedException"/>,
    /// <see cref="CommunicationObjectAbortedException"/>, "<see cref="TimeoutException"/> и другие
    /// </summary>
    public class AsyncCorrelatedWorker<TCorrelationParameter, TResult>
    {
        /// <summary>
        /// The DoWork handler gives back its result through the shared _args object, which Complete
        /// then reads.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;
        private AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult> _args;

        /// <summary>
        /// Происходит во время выполнения асинхронной операции
        /// </summary>
        public event EventHandler<AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult>> DoWork;
        /// <summary>
        /// Происходит, когда асинхронная операция завершена
        /// </summary>
        public event EventHandler<AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult>> Complete;
        /// <summary>
        /// Происходит, когда асинхронная операция завершилась с ошибкой
        /// </summary>
        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncCorrelatedWorker{TCorrelationParameter, TResult}"/>
        /// </summary>
        public AsyncCorrelatedWorker(TCorrelationParameter correlationParameter)
        {
            // The result starts as default(TResult) and stays so unless a DoWork handler sets it.
            _args = new AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult>(correlationParameter, default(TResult));

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on a thread-pool thread; handler exceptions come back through e.Error.
        /// </summary>
        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exactly one of Failed or Complete is raised per run, each with the correlation
            // parameter.
            if (e.Error != null)
            {
                RaiseFailedEvent(e.Error);
            }
            else
            {
                RaiseCompleteEvent();
            }
        }

        private void RaiseFailedEvent(Exception exception)
        {
            var eh = Failed;

            if (eh != null)
            {
                // The correlation parameter is passed with the error so the handler knows which
                // call failed.
                eh(this, new AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>(_args.CorrelationParameter, exception));
            }
        }

        private void RaiseCompleteEvent()
        {
            var eh = Complete;

            if (eh != null)
            {
                // The result is read from _args after DoWork ends; with no DoWork handler it is
                // default(TResult).
                eh(this, new AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult>(_args.CorrelationParameter, _args.Result));
            }
        }

        private void RaiseDoWorkEvent()
        {
            var eh = DoWork;

            if (eh != null)
            {
                eh(this, _args);
            }
        }
        /// <summary>
        /// Возвращает 1, если ассинхронная операция выполняется, в другом случае - 0
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return m_backgroundWorker.IsBusy;
            }
        }
        /// <summary>
        /// Запускает ассинхронную операцию
        /// </summary>
        public void Start()
        {
            // Only one run at a time; a second Start while busy throws instead of queuing.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }
            m_backgroundWorker.RunWorkerAsync();
        }
    }
}
