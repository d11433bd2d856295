/*
 * Sends the client request over the transport channel. The pre handler reads the request
 * TransportMessage and the ITransportChannel from the lifetime policies. The ITransportChannel is
 * the one that CommunicationProxy.Invoke registers. The reply is stored under PolicyKeys.Response.
 */
using CommonComponents.Communication.Transport;
using CommonComponents.Communication.Utility;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Submit transport message to client configuration.
    /// </summary>
    public sealed class SubmitTransportMessageStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Invokes the logic to process the client request.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler("Communication.ClientSubmitMessage")]
        public void PreHandler(IStrategyContext context)
        {
            IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();
            TransportMessage request = policies.Get(PolicyKeys.Request).GetValue<TransportMessage>();
            ContextGuard.PolicyNotNull(request, PolicyKeys.Request);

            ITransportChannel channel = policies.Get(typeof(ITransportChannel)).GetValue<ITransportChannel>();
            ContextGuard.PolicyNotNull(channel, typeof(ITransportChannel));

            TransportMessage response = channel.SubmitMessage(request);

            // SubmitMessagePostHandler reads this Response policy later in the same event to
            // decide whether to raise a fault exception.
            policies.Add(PolicyKeys.Response, new SingletonLifetimePolicy(response));
        }
    }
}
