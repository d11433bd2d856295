/*
 * Two-parameter form of the correlated worker. The constructor packs the correlation value, both
 * parameters and a default Result into one argument object. DoWork handlers receive that object on
 * the worker's background thread. When the run ends, the completion callback raises Complete with
 * the correlation value and the Result the handlers left, or raises Failed with the handler's
 * exception. The correlation value lets a listener of several workers tell which run an event
 * belongs to.
 */
using System;

namespace GARVANEX.Common.Async
{
    public class AsyncCorrelatedWorker<TCorrelationParameter, TResult, TParameter1, TParameter2>
    {
        private System.ComponentModel.BackgroundWorker m_backgroundWorker;

        private AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2> _args;
        public event EventHandler<AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2>> DoWork;
        public event EventHandler<AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult>> Complete;
        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;


        public AsyncCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2)
        {
            // This object is created once and kept. Every run passes it to DoWork again, so a
            // Result set in one run is still present when the next run starts.
            _args = new AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2>(correlationParameter, default(TResult), parameter1, parameter2);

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

            // BackgroundWorker catches an exception thrown in DoWork and delivers it here as
            // e.Error. So exactly one of Complete or Failed is raised per run, never both.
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
            // A second Start before RunWorkerCompleted has fired throws here, with this class's
            // own message.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }

            m_backgroundWorker.RunWorkerAsync();
        }
    }

}
