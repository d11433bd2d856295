/*
 * Server-side entry point for incoming transport messages. ProcessMessage places the request in a
 * new policy container under PolicyKeys.Request and runs the "Communication.ServerProcessMessage"
 * strategy event. It returns the TransportMessage that the chain produces; handlers such as those
 * of SupportSessionContextStrategy read the request from that key. If the chain yields null or any
 * other type, an InvalidOperationException naming the event is thrown.
 */
using System;
using System.Globalization;
using CommonComponents.Communication.Strategies;
using CommonComponents.Communication.Transport;
using CommonComponents.Shared;

namespace CommonComponents.Communication
{
    public sealed class TransportSink : ITransportSink
    {
        #region ctor
        public TransportSink(IStrategyEventService strategyEventService)
        {
            if (object.ReferenceEquals(strategyEventService, null))
            {
                throw new ArgumentNullException("strategyEventService");
            }
            this.strategyService = strategyEventService; 
        }
        #endregion

        #region ITransportSink
        public TransportMessage ProcessMessage(TransportMessage request)
        {
            IPolicyContainer policyContainer = strategyService.CreatePolicyContainer(); 
            // A fresh container on every call keeps one request's policies apart from those of
            // other calls.
            policyContainer.Acquire<ILifetimePolicy>().Add(PolicyKeys.Request, new SingletonLifetimePolicy(request));
            TransportMessage response = strategyService.ApplyStrategyEvent(
                    "Communication.ServerProcessMessage", 
                    policyContainer, null) as TransportMessage;
            if(object.ReferenceEquals(response, null))
            {
                throw new InvalidOperationException(
                    String.Format(CultureInfo.CurrentCulture,
                    "Возвращаемое транспорное сообщение не было сформированно цепочкой стратегий \"{0}\" коммуникационного слоя.", "Communication.ServerProcessMessage"));
            }
            
            return response; 
        }
        #endregion

        #region Fields
        private IStrategyEventService strategyService = null;  
        #endregion
    }
}
