/*
 * Three-parameter form of the correlated worker. It moves a fixed set of inputs and a correlation
 * value from the constructor, through DoWork on a background thread, to Complete or Failed after
 * the run. The argument object is the state shared by these steps: handlers read the three
 * parameters from it and may set Result, which the completion callback copies into the Complete
 * arguments. If a handler throws, the exception goes to Failed together with the same correlation
 * value.
 */
using System;

namespace GARVANEX.Common.Async
{
    public class AsyncCorrelatedWorker<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3>
    {
        private System.ComponentModel.BackgroundWorker m_backgroundWorker;

        private AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3> _args;
        public event EventHandler<AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3>> DoWork;
        public event EventHandler<AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult>> Complete;
        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;


        public AsyncCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3)
        {
            // Result begins as default(TResult), for example null for a reference type or 0 for
            // int. Complete reports that value if no DoWork handler assigns one.
            _args = new AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3>(correlationParameter, default(TResult), parameter1, parameter2, parameter3);

            m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private void m_backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // This runs on the worker's background thread, so DoWork handlers must not touch
            // objects that are bound to the starting thread.
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            // Only a handler exception counts as failure. A run whose handlers never set Result
            // still raises Complete, with the default value.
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
            // IsBusy stays true until the completion callback has run. A Start issued from inside
            // a Complete or Failed handler may therefore still throw here.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }

            m_backgroundWorker.RunWorkerAsync();
        }
    }

}
