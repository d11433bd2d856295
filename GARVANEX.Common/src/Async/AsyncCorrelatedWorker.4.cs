/*
 * Four-parameter form of the correlated worker. The constructor bundles the correlation value,
 * four parameters and a default Result into one argument object. Start hands that object to the
 * DoWork handlers on a background thread. When the run ends, either Complete is raised with the
 * correlation value and the Result left on the object, or Failed is raised with the exception a
 * handler threw. The same worker can be started again after a run ends, and it reuses the same
 * argument object each time.
 */
using System;

namespace GARVANEX.Common.Async
{
    public class AsyncCorrelatedWorker<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3, TParameter4>
    {
        private System.ComponentModel.BackgroundWorker m_backgroundWorker;

        private AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3, TParameter4> _args;
        public event EventHandler<AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3, TParameter4>> DoWork;
        public event EventHandler<AsyncCorrelatedOperationCompletedEventArgs<TCorrelationParameter, TResult>> Complete;
        public event EventHandler<AsyncCorrelatedOperationFailedEventArgs<TCorrelationParameter>> Failed;


        public AsyncCorrelatedWorker(TCorrelationParameter correlationParameter, TParameter1 parameter1, TParameter2 parameter2, TParameter3 parameter3, TParameter4 parameter4)
        {
            // The four parameters are fixed here for the worker's whole life. A different set of
            // inputs needs a new worker instance.
            _args = new AsyncCorrelatedOperationEventArgs<TCorrelationParameter, TResult, TParameter1, TParameter2, TParameter3, TParameter4>(correlationParameter, default(TResult), parameter1, parameter2, parameter3, parameter4);

            m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
        }

        private void m_backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // If DoWork has no subscribers, the run does nothing and then reports Complete with
            // the default Result.
            RaiseDoWorkEvent();
        }

        private void m_backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            // BackgroundWorker raises RunWorkerCompleted on the synchronization context captured
            // when the run started, where one exists, so Complete and Failed handlers run there.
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
            // Check the busy flag first. Calling RunWorkerAsync on a running worker would throw
            // anyway, but this throws earlier with the message shown.
            if (IsBusy)
            {
                throw new InvalidOperationException("Процесс уже выполняется");
            }

            m_backgroundWorker.RunWorkerAsync();
        }

    }
}
