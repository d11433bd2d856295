using System;
using System.ComponentModel;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Объект для выполнения асинхронных операций без параметров
    /// </summary>
    public class AsyncVoidWorker
    {
        /// <summary>
        /// Each worker owns one BackgroundWorker, so one instance runs one operation at a time.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;
        /// <summary>
        /// Created once and passed to every DoWork run, so data a handler stores in it stays for
        /// the next Start.
        /// </summary>
        private AsyncVoidOperationEventArgs _args;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершилась с ошибкой
        /// </summary>
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidWorker"/>
        /// </summary>
        public AsyncVoidWorker()
        {
            _args = new AsyncVoidOperationEventArgs();

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            // RunWorkerCompleted is raised through the captured synchronization context, which on
            // a UI thread means Failed and Complete run on that thread.
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on a thread-pool thread; an exception from a DoWork handler is caught by
        /// BackgroundWorker and comes back in e.Error.
        /// </summary>
        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exactly one of Failed or Complete is raised per run, never both.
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
            // Copied to a local so a handler that unsubscribes during the call cannot make the
            // delegate null between the check and the call.
            var eh = Failed;

            if (eh != null)
            {
                // With no Failed subscriber the error is dropped without being rethrown.
                eh(this, new AsyncOperationFailedEventArgs(exception));
            }
        }

        private void RaiseCompleteEvent()
        {
            var eh = Complete;

            if (eh != null)
            {
                eh(this, new AsyncVoidOperationCompletedEventArgs());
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
            // RunWorkerAsync would throw on a busy worker anyway; this check only gives a clearer
            // message.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }
            // Returns at once; the work runs on a background thread.
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Происходит во время выполнения ассинхронной операции
        /// </summary>
        public event EventHandler<AsyncVoidOperationEventArgs> DoWork;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершена
        /// </summary>
        public event EventHandler<AsyncVoidOperationCompletedEventArgs> Complete;
    }

    /// <summary>
    /// Объект для выполнения асинхронных операций с 1-м параметром 
    /// </summary>
    /// <typeparam name="TParameter">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    public class AsyncVoidWorker<TParameter>
    {
        /// <summary>
        /// Same design as the parameterless worker, but the parameter is given once in the
        /// constructor and reused by every Start.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;
        private AsyncVoidOperationEventArgs<TParameter> _args;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершилась с ошибкой
        /// </summary>
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidWorker{TParameter}"/>
        /// </summary>
        public AsyncVoidWorker(TParameter parameter)
        {
            // The parameter is kept for the worker's whole life; a new value needs a new worker.
            _args = new AsyncVoidOperationEventArgs<TParameter>(parameter);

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
            // Exactly one of Failed or Complete is raised per run.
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
            // Copied to a local so an unsubscribe during the call cannot cause a null call.
            var eh = Failed;

            if (eh != null)
            {
                // With no Failed subscriber the error is dropped.
                eh(this, new AsyncOperationFailedEventArgs(exception));
            }
        }

        private void RaiseCompleteEvent()
        {
            var eh = Complete;

            if (eh != null)
            {
                eh(this, new AsyncVoidOperationCompletedEventArgs());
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
            // Only one run at a time per instance.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Происходит во время выполнения ассинхронной операции
        /// </summary>
        public event EventHandler<AsyncVoidOperationEventArgs<TParameter>> DoWork;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершена
        /// </summary>
        public event EventHandler<AsyncVoidOperationCompletedEventArgs> Complete;
    }

    /// <summary>
    /// Объект для выполнения асинхронных операций с 2-мя параметрами 
    /// </summary>
    /// <typeparam name="TParameter1">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    /// <typeparam name="TParameter2">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    public class AsyncVoidWorker<TParameter1, TParameter2>
    {
        /// <summary>
        /// Same design with two parameters, fixed at construction.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;
        private AsyncVoidOperationEventArgs<TParameter1, TParameter2> _args;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершилась с ошибкой
        /// </summary>
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidWorker{TParameter1, TParameter2}"/>
        /// </summary>
        public AsyncVoidWorker(TParameter1 parameter1, TParameter2 parameter2)
        {
            // The arguments are kept for every run of this instance.
            _args = new AsyncVoidOperationEventArgs<TParameter1, TParameter2>(parameter1, parameter2);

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
            // Exactly one of Failed or Complete is raised per run.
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
            // Copied to a local so an unsubscribe during the call cannot cause a null call.
            var eh = Failed;

            if (eh != null)
            {
                // With no Failed subscriber the error is dropped.
                eh(this, new AsyncOperationFailedEventArgs(exception));
            }
        }

        private void RaiseCompleteEvent()
        {
            var eh = Complete;

            if (eh != null)
            {
                eh(this, new AsyncVoidOperationCompletedEventArgs());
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
            // Only one run at a time per instance.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Происходит во время выполнения ассинхронной операции
        /// </summary>
        public event EventHandler<AsyncVoidOperationEventArgs<TParameter1, TParameter2>> DoWork;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершена
        /// </summary>
        public event EventHandler<AsyncVoidOperationCompletedEventArgs> Complete;
    }

    /// <summary>
    /// Объект для выполнения асинхронных операций с 3-мя параметрами 
    /// </summary>
    /// <typeparam name="TParameter1">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    /// <typeparam name="TParameter2">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    /// <typeparam name="TParameter3">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    public class AsyncVoidWorker<TParameter1, TParameter2, TParameter3>
    {
        /// <summary>
        /// Same design with three parameters, fixed at construction.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;
        private AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3> _args;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершилась с ошибкой
        /// </summary>
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidWorker{TParameter1, TParameter2, TParameter3}"/>
        /// </summary>
        public AsyncVoidWorker(TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3)
        {
            // The arguments are kept for every run of this instance.
            _args = new AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3>(parameter1, parameter2, parameter3);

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
            // Exactly one of Failed or Complete is raised per run.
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
            // Copied to a local so an unsubscribe during the call cannot cause a null call.
            var eh = Failed;

            if (eh != null)
            {
                // With no Failed subscriber the error is dropped.
                eh(this, new AsyncOperationFailedEventArgs(exception));
            }
        }

        private void RaiseCompleteEvent()
        {
            var eh = Complete;

            if (eh != null)
            {
                eh(this, new AsyncVoidOperationCompletedEventArgs());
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
            // Only one run at a time per instance.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Происходит во время выполнения ассинхронной операции
        /// </summary>
        public event EventHandler<AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3>> DoWork;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершена
        /// </summary>
        public event EventHandler<AsyncVoidOperationCompletedEventArgs> Complete;
    }

    /// <summary>
    /// Объект для выполнения асинхронных операций с 4-мя параметрами 
    /// </summary>
    /// <typeparam name="TParameter1">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    /// <typeparam name="TParameter2">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    /// <typeparam name="TParameter3">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    /// <typeparam name="TParameter4">
    /// Тип данных параметра для выполнения асинхронной операции
    /// </typeparam>
    public class AsyncVoidWorker<TParameter1, TParameter2, TParameter3, TParameter4>
    {
        /// <summary>
        /// Same design with four parameters, fixed at construction.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;
        private AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3, TParameter4> _args;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершилась с ошибкой
        /// </summary>
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncVoidWorker{TParameter1, TParameter2, TParameter3, TParameter4}"/>
        /// </summary>
        public AsyncVoidWorker(TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3, TParameter4 parameter4)
        {
            // The arguments are kept for every run of this instance.
            _args = new AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3, TParameter4>(parameter1, parameter2, parameter3, parameter4);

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
            // Exactly one of Failed or Complete is raised per run.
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
            // Copied to a local so an unsubscribe during the call cannot cause a null call.
            var eh = Failed;

            if (eh != null)
            {
                // With no Failed subscriber the error is dropped.
                eh(this, new AsyncOperationFailedEventArgs(exception));
            }
        }

        private void RaiseCompleteEvent()
        {
            var eh = Complete;

            if (eh != null)
            {
                eh(this, new AsyncVoidOperationCompletedEventArgs());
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
            // Only one run at a time per instance.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Происходит во время выполнения ассинхронной операции
        /// </summary>
        public event EventHandler<AsyncVoidOperationEventArgs<TParameter1, TParameter2, TParameter3, TParameter4>> DoWork;

        /// <summary>
        /// Происходит, когда ассинхронная операция завершена
        /// </summary>
        public event EventHandler<AsyncVoidOperationCompletedEventArgs> Complete;
    }

    /// <summary>
    /// Аргументы события <see cref="AsyncVoidWorker.Failed"/>, <see cref="AsyncVoidWorker{TParameter}.Failed"/>, <see cref="AsyncVoidWorker{TParameter1, TParameter2, TParameter3}.Failed"/> 
    /// </summary>
    public class AsyncOperationFailedEventArgs : EventArgs
    {
        /// <summary>
        /// The exception is the one BackgroundWorker caught from the DoWork handler.
        /// </summary>
        private readonly Exception _exception;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AsyncOperationFailedEventArgs"/>
        /// </summary>
        /// <param name="exception">
        /// Возникшая ошибка
        /// </param>
        public AsyncOperationFailedEventArgs(Exception exception)
        {
            _exception = exception;
        }

        /// <summary>
        /// Возникшая ошибка
        /// </summary>
        /// <value>
        /// Возникшая ошибка
        /// </value>
        public Exception Exception
        {
            get
            {
                return _exception;
            }
        }
    }
}
