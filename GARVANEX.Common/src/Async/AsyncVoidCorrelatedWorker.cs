/*
 * Runs a caller-supplied operation that returns nothing on a background thread through a
 * BackgroundWorker, and tags each outcome with a correlation value fixed at construction, so a
 * subscriber listening to several workers can tell which one ended. The five classes differ only
 * in how many extra typed parameters, from zero to four, travel with the correlation value into
 * the DoWork event. Each class builds its event-args object once in the constructor and hooks the
 * BackgroundWorker's two events there. Start then launches a run: the BackgroundWorker calls the
 * DoWork subscribers on a pool thread and afterwards routes the outcome to exactly one of Complete
 * or Failed. Subscribe to DoWork before calling Start, because a run with no subscriber ends at
 * once and raises Complete.
 */
using System;
using System.ComponentModel;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Correlation-only variant: the DoWork args carry just the correlation value.
    /// </summary>
    public class AsyncVoidCorrelatedWorker<TCorrelationParameter>
    {
        /// <summary>
        /// Created once per instance and reused by every Start, so its IsBusy state is what blocks
        /// overlapping runs.
        /// </summary>
        private BackgroundWorker m_backgroundWorker;

        /// <summary>
        /// Raised on the background thread, and its handlers do the actual work. An exception a
        /// handler throws is caught by the BackgroundWorker and reaches the caller through Failed,
        /// not through Start.
        /// </summary>
        public event EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter>> DoWork;

        /// <summary>
        /// Raised after every DoWork handler returned without throwing, and carries only the
        /// correlation value. BackgroundWorker raises its completion through the
        /// SynchronizationContext captured by RunWorkerAsync, so a run started on a UI thread
        /// reports back on that thread.
        /// </summary>
        public event EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> Complete;

        /// <summary>
        /// Raised instead of Complete when a DoWork handler threw, and carries both the correlation
        /// value and that exception.
        /// </summary>
        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;

        public AsyncVoidCorrelatedWorker(TCorrelationParameter correlationParameter)
        {
            // Built once, so every run of this instance hands its DoWork subscribers this same
            // object.
            _args = new AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter>(correlationParameter);

            m_backgroundWorker = new BackgroundWorker();
            // Both hooks are attached here, before any Start can run, so no run can finish without
            // reaching the completion routing below.
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on the pool thread and writes nothing to e.Result, so the only outcome information
        /// is whether an exception escaped.
        /// </summary>
        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only Error is inspected: null means the handlers returned normally and Complete is
            // raised, otherwise Failed receives the exception that escaped DoWork.
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        private void RaiseFailedEvent(Exception exception)
        {
            // The delegate is copied to a local first, so a thread that unsubscribes between the
            // null check and the call cannot turn the call into a null invocation.
            EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> handler = Failed;
            if (handler != null)
                handler(this, new AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>(_args.CorrelationParameter, exception));
        }

        private void RaiseCompleteEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> handler = Complete;
            // With no subscriber the outcome is dropped silently, and the same holds for Failed,
            // so an unobserved failure leaves no trace.
            if (handler != null)
                handler(this, new AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>(_args.CorrelationParameter));
        }

        private void RaiseDoWorkEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        /// <summary>
        /// Holds the correlation value that Complete and Failed copy into their own freshly created
        /// args.
        /// </summary>
        private AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter> _args;

        public bool IsBusy
        {
            get
            {
                // Reports the BackgroundWorker's state, which turns true when RunWorkerAsync is
                // called and false once the run ends.
                return m_backgroundWorker.IsBusy;
            }
        }

        public void Start()
        {
            // BackgroundWorker would itself throw here if busy; checking first replaces its
            // exception with this class's own message.
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");

            // Returns at once, and the outcome arrives later through Complete or Failed.
            m_backgroundWorker.RunWorkerAsync();
        }
    }

    /// <summary>
    /// Adds one typed parameter to the DoWork args. Complete and Failed use the same args types as
    /// the correlation-only worker, so one handler can serve workers of every arity that share a
    /// correlation type.
    /// </summary>
    public class AsyncVoidCorrelatedWorker<TCorrelationParameter, TParameter>
    {
        private BackgroundWorker m_backgroundWorker;

        public event EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter>> DoWork;

        public event EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> Complete;

        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;

        public AsyncVoidCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter parameter)
        {
            // The correlation value and the parameter are fixed for the life of the instance, so
            // running with different inputs needs a new worker.
            _args = new AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter>(correlationParameter, parameter);

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Same routing as the other variants: a null Error leads to Complete, and any
            // exception leads to Failed.
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        private void RaiseFailedEvent(Exception exception)
        {
            EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> handler = Failed;
            if (handler != null)
                handler(this, new AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>(_args.CorrelationParameter, exception));
        }

        private void RaiseCompleteEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>(_args.CorrelationParameter));
        }

        private void RaiseDoWorkEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        private AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter> _args;

        public bool IsBusy
        {
            get
            {
                return m_backgroundWorker.IsBusy;
            }
        }

        public void Start()
        {
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");

            m_backgroundWorker.RunWorkerAsync();
        }
    }

    /// <summary>
    /// Two-parameter variant: both values are set in the constructor and reach DoWork subscribers
    /// through one args object.
    /// </summary>
    public class AsyncVoidCorrelatedWorker<TCorrelationParameter, TParameter1, TParameter2>
    {
        private BackgroundWorker m_backgroundWorker;

        public event EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2>> DoWork;

        public event EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> Complete;

        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;

        public AsyncVoidCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2)
        {
            // A repeated Start passes this same object again, so later runs see whatever an
            // earlier run left on it.
            _args = new AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2>(correlationParameter, parameter1, parameter2);

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        private void RaiseFailedEvent(Exception exception)
        {
            EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> handler = Failed;
            if (handler != null)
                handler(this, new AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>(_args.CorrelationParameter, exception));
        }

        private void RaiseCompleteEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>(_args.CorrelationParameter));
        }

        private void RaiseDoWorkEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        private AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2> _args;

        public bool IsBusy
        {
            get
            {
                return m_backgroundWorker.IsBusy;
            }
        }

        public void Start()
        {
            // A second Start issued before the first run has ended throws, and it does not queue
            // behind the running one.
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");

            m_backgroundWorker.RunWorkerAsync();
        }
    }

    /// <summary>
    /// Three-parameter variant with the same event flow and the same shared completion and failure
    /// args types.
    /// </summary>
    public class AsyncVoidCorrelatedWorker<TCorrelationParameter, TParameter1, TParameter2, TParameter3>
    {
        private BackgroundWorker m_backgroundWorker;

        public event EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3>> DoWork;

        public event EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> Complete;

        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;

        public AsyncVoidCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3)
        {
            _args = new AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3>(correlationParameter, parameter1, parameter2, parameter3);

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The Failed branch keeps the correlation value, so a failure can be matched to its
            // request just as a success can.
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        private void RaiseFailedEvent(Exception exception)
        {
            EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> handler = Failed;
            if (handler != null)
                handler(this, new AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>(_args.CorrelationParameter, exception));
        }

        private void RaiseCompleteEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>(_args.CorrelationParameter));
        }

        private void RaiseDoWorkEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        private AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3> _args;

        public bool IsBusy
        {
            get
            {
                return m_backgroundWorker.IsBusy;
            }
        }

        public void Start()
        {
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");

            m_backgroundWorker.RunWorkerAsync();
        }
    }

    /// <summary>
    /// Four-parameter variant, the widest in this set.
    /// </summary>
    public class AsyncVoidCorrelatedWorker<TCorrelationParameter, TParameter1, TParameter2, TParameter3, TParameter4>
    {
        private BackgroundWorker m_backgroundWorker;

        public event EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3, TParameter4>> DoWork;

        public event EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> Complete;

        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;

        public AsyncVoidCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3, TParameter4 parameter4)
        {
            // All four parameters and the correlation value are captured here, and none of them
            // can be changed after construction.
            _args = new AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3, TParameter4>(correlationParameter, parameter1, parameter2, parameter3, parameter4);

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);
        }

        private void RaiseFailedEvent(Exception exception)
        {
            EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> handler = Failed;
            if (handler != null)
                handler(this, new AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>(_args.CorrelationParameter, exception));
        }

        private void RaiseCompleteEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncVoidCorrelatedOperationCompletedEventArgs<TCorrelationParameter>(_args.CorrelationParameter));
        }

        private void RaiseDoWorkEvent()
        {
            EventHandler<AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3, TParameter4>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        private AsyncVoidCorrelatedOperationEventArgs<TCorrelationParameter, TParameter1, TParameter2, TParameter3, TParameter4> _args;

        public bool IsBusy
        {
            get
            {
                return m_backgroundWorker.IsBusy;
            }
        }

        public void Start()
        {
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");

            // Start only launches the run; subscribing to Complete and Failed must happen
            // beforehand, or the outcome of a fast run may be missed.
            m_backgroundWorker.RunWorkerAsync();
        }
    }
}
