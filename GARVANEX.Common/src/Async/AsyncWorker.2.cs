/*
 * Runs a caller-supplied operation that produces a TResult on a background thread through a
 * BackgroundWorker, with three or four typed inputs fixed at construction. The DoWork handler
 * receives one args object that holds the inputs. After the handler returns, the worker reads that
 * object's Result and reports it through Complete. An exception that escapes the handler is
 * reported through Failed, with only the exception and no inputs attached. Start launches a run
 * and refuses to start while one is still in progress.
 */
using System;
using System.ComponentModel;

namespace GARVANEX.Common.Async
{
    /// <summary>
    /// Three-input variant; the inputs and the result slot travel together in one args object.
    /// </summary>
    public class AsyncWorker<TResult, TParameter1, TParameter2, TParameter3>
    {
        public AsyncWorker(TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3)
        {
            // default(TResult) fills the result slot at construction, so DoWork handlers are
            // expected to supply the real value.
            _args = new AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3>(default(TResult), parameter1, parameter2, parameter3);

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private BackgroundWorker m_backgroundWorker;

        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the pool thread and leaves e.Result unused, because the result travels in
            // the shared args object instead.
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
            // This Failed carries no inputs and no correlation value, so a subscriber shared by
            // several workers must tell them apart by sender.
            EventHandler<AsyncOperationFailedEventArgs> handler = Failed;
            if (handler != null)
                handler(this, new AsyncOperationFailedEventArgs(exception));
        }

        private void RaiseCompleteEvent()
        {
            EventHandler<AsyncOperationCompletedEventArgs<TResult>> handler = Complete;
            // Result is read only after all DoWork handlers have returned, so the value a handler
            // left there is what Complete reports; if no handler set it, Complete reports whatever
            // the args held from construction.
            if (handler != null)
                handler(this, new AsyncOperationCompletedEventArgs<TResult>(_args.Result));
        }

        private void RaiseDoWorkEvent()
        {
            EventHandler<AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        private AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3> _args;

        public bool IsBusy
        {
            get
            {
                return m_backgroundWorker.IsBusy;
            }
        }

        public void Start()
        {
            // Refuses an overlapping run, because both runs would share the one args object and
            // its Result.
            if (IsBusy)
                throw new InvalidOperationException("Процесс уже выполняется");

            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The events are declared after Start, but subscribers must still attach before calling
        /// it.
        /// </summary>
        public event EventHandler<AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3>> DoWork;
        public event EventHandler<AsyncOperationCompletedEventArgs<TResult>> Complete;
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;
    }

    /// <summary>
    /// Four-input variant, with the same flow and the same completion and failure args types.
    /// </summary>
    public class AsyncWorker<TResult, TParameter1, TParameter2, TParameter3, TParameter4>
    {
        public AsyncWorker(TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3, TParameter4 parameter4)
        {
            // The result slot again starts from default(TResult), so the result a DoWork handler
            // stores decides what Complete delivers.
            _args = new AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3, TParameter4>(default(TResult), parameter1, parameter2, parameter3, parameter4);

            m_backgroundWorker = new BackgroundWorker();
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private BackgroundWorker m_backgroundWorker;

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
            EventHandler<AsyncOperationFailedEventArgs> handler = Failed;
            if (handler != null)
                handler(this, new AsyncOperationFailedEventArgs(exception));
        }

        private void RaiseCompleteEvent()
        {
            EventHandler<AsyncOperationCompletedEventArgs<TResult>> handler = Complete;
            if (handler != null)
                handler(this, new AsyncOperationCompletedEventArgs<TResult>(_args.Result));
        }

        private void RaiseDoWorkEvent()
        {
            EventHandler<AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3, TParameter4>> handler = DoWork;
            if (handler != null)
                handler(this, _args);
        }

        private AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3, TParameter4> _args;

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

            // The run proceeds on the pool thread and its result comes back through Complete, not
            // as a return value of Start.
            m_backgroundWorker.RunWorkerAsync();
        }

        public event EventHandler<AsyncOperationEventArgs<TResult, TParameter1, TParameter2, TParameter3, TParameter4>> DoWork;
        public event EventHandler<AsyncOperationCompletedEventArgs<TResult>> Complete;
        public event EventHandler<AsyncOperationFailedEventArgs> Failed;
    }
}
