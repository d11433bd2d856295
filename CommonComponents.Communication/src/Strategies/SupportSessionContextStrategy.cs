/*
 * Carries the caller's SessionContext from client to server inside the transport message. Before a
 * client submits a message, the request and the SessionContext are taken from the lifetime
 * policies; both must be non-null. The context is then stored in the message's data context under
 * SessionContextKey. Before the server processes a message, the handler reads that entry back and
 * makes it current; after processing, it clears it. The two handlers on
 * "Communication.ServerProcessMessage" therefore work as a pair.
 */
using CommonComponents.Communication.Transport;
using CommonComponents.Communication.Utility;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    public sealed class SupportSessionContextStrategy : StrategyBase
    {
        /// <summary>
        /// The client and server handlers both use this key, so the value stored on one side is
        /// found on the other.
        /// </summary>
        public static readonly string SessionContextKey = "SessionContextKey";

        [PreHandler("Communication.ClientSubmitMessage")]
        public void SubmitMessagePreHandler(IStrategyContext context)
        {
            IPolicyList<ILifetimePolicy> p = context.Policies.Acquire<ILifetimePolicy>();
            TransportMessage request = p.Get(PolicyKeys.Request).GetValue<TransportMessage>();
            ContextGuard.PolicyNotNull(request, PolicyKeys.Request);

            SessionContext sessionContext = p.Get(typeof(SessionContext)).GetValue<SessionContext>();
            ContextGuard.PolicyNotNull(sessionContext, typeof(SessionContext));

            DataContextHelper helper = new DataContextHelper(request);
            helper.Add<SessionContext>(SessionContextKey, sessionContext); 
        }

        [PreHandler("Communication.ServerProcessMessage")]
        public void ProcessMessagePreHandler(IStrategyContext context)
        {
            IPolicyList<ILifetimePolicy> p = context.Policies.Acquire<ILifetimePolicy>();
            TransportMessage request = p.Get(PolicyKeys.Request).GetValue<TransportMessage>();
            ContextGuard.PolicyNotNull(request, PolicyKeys.Request);

            DataContextHelper helper = new DataContextHelper(request);
            SessionContext sessionContext = helper.GetContextItemValue<SessionContext>(SessionContextKey);
            SessionContext.SetCurrentContext(sessionContext);
        }

        [PostHandler("Communication.ServerProcessMessage")]
        public void ProcessMessagePostHandler(IStrategyContext context)
        {
            SessionContext.ClearCurrentContext();
        }
    }
}
