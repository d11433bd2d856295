/*
 * Runs a single operation on a BackgroundWorker and reports the result through events that carry a
 * correlation value given at construction. Start runs the worker. On its background thread the
 * worker raises DoWork with one shared argument object. When it finishes, the completion callback
 * raises Complete with the correlation value and whatever Result the DoWork handlers left on that
 * object. If a handler threw, it raises Failed with that exception instead.
 */
using System;

namespace GARVANEX.Common.Async
{
    public class AsyncCorrelatedWorker<TCorrelationParameter, TResult, TParameter>
    {
        private System.ComponentModel.BackgroundWorker m_backgroundWorker;

        private AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter> _args;
        public event EventHandler<AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter>> DoWork;
        public event EventHandler<AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult>> Complete;
        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;


        public AsyncCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter parameter)
        {
            // The argument object is built once and reused by every run, and Result starts as
            // default(TResult). A second Start therefore reports the previous run's Result unless
            // a DoWork handler overwrites it.
            _args = new AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter>(correlationParameter, default(TResult), parameter);

            m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private void m_backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            // e.Error is non-null when a DoWork handler threw. The exception is not rethrown here;
            // it reaches callers only through Failed.
            if (e.Error == null)
                RaiseCompleteEvent();
            else
                RaiseFailedEvent(e.Error);


        }

        private void RaiseFailedEvent(Exception exception)
        {
            if (Failed != null)
                Failed(this, new AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>(_args.CorrelationParameter, exception));
        }

        private void RaiseCompleteEvent()
        {
            if (Complete != null)
                Complete(this, new AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult>(_args.CorrelationParameter, _args.Result));
        }

        private void RaiseDoWorkEvent()
        {
            if (DoWork != null)
                DoWork(this, _args);
        }

        public bool IsBusy
        {
            get { return m_backgroundWorker.IsBusy; }
        }

        public void Start()
        {
            // Starting while a run is in progress throws. All runs share the single argument
            // object, so they can only follow one another, never overlap.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }

            m_backgroundWorker.RunWorkerAsync();
        }
    }

}
