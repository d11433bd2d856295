using System;
using System.ComponentModel;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Запускает процесс выполнения метода без параметров в отдельном потоке.
    /// </summary>
    /// <typeparam name="TResult">Тип результата выполнения метода </typeparam>
    public class AsyncWorker<TResult>
    {
        /// <summary>
        /// A single BackgroundWorker is reused for every Start call, so the handlers are attached
        /// only once.
        /// </summary>
        BackgroundWorker m_backgroundWorker;
        AsyncOperationEventArgs<TResult> _args;

        /// <summary>
        /// Создает экземпляр класса <see cref="AsyncWorker{TResult}"/>.
        /// </summary>
        public AsyncWorker()
        {
            // One argument object is shared by every run, so a Result set in an earlier run
            // remains unless DoWork overwrites it.
            _args = new AsyncOperationEventArgs<TResult>(default(TResult));
            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += m_backgroundWorker_DoWork;
            m_backgroundWorker.RunWorkerCompleted += m_backgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs on the background thread, so DoWork handlers must not touch thread-bound state.
        /// </summary>
        void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        /// <summary>
        /// Completion is raised through the BackgroundWorker's captured context, so these handlers
        /// run on the starting thread when it has a synchronization context.
        /// </summary>
        void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown by a DoWork handler arrives here as e.Error and raises Failed
            // instead of Complete.
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        void RaiseFailedEvent(Exception exception)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread cannot
            // null it between the check and the call.
            EventHandler<AsyncOperationFailedEventArgs> handler = Failed;
            if (handler != null)
                handler(this, new AsyncOperationFailedEventArgs(exception));
        }

        void RaiseCompleteEvent()
        {
            EventHandler<AsyncOperationCompletedEventArgs<TResult>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncOperationCompletedEventArgs<TResult>(_args.Result));
        }

        void RaiseDoWorkEvent()
        {
            EventHandler<AsyncOperationEventArgs<TResult>> handler = DoWork;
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
            // Checked before starting so the caller gets a clear exception instead of the
            // BackgroundWorker's own busy error.
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Событие, возникающее при запуске асинхронной операции.
        /// </summary>
        public event EventHandler<AsyncOperationEventArgs<TResult>> DoWork;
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
