/*
 * Turns exceptions into fault messages on the server and back into exceptions on the client, as
 * post handlers of the two communication events. On the server, an Exception policy becomes a
 * TransportMessage with IsFault set, carrying a message and, for typed faults, a detail object
 * under ExceptionHandlingKeys entries. On the client, the same keys are read from the fault
 * response and rebuilt into a CommunicationFaultException or its generic form. Both handlers set
 * context.Existing and Complete; CommunicationProxy.Invoke returns an Exception result as a
 * faulted ReturnMessage.
 */
using System;
using System.Reflection;
using CommonComponents.Communication.Properties;
using CommonComponents.Communication.Transport;
using CommonComponents.Communication.Utility;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// A configuration strategy that pre-defines client and service side exception handling strategies.
    /// </summary>
    public sealed class BuildinExceptionHandlingStrategy : CommonComponents.GenericHost.Strategies.ConfigurationStrategyBase
    {
        /// <summary>
        /// Indicates the contract implementation throws a communication fault exception and handles
        /// the handling strategy.
        /// </summary>
        /// <param name="context">The context.</param>
        [PostHandler("Communication.ServerProcessMessage")]
        public void ProcessMessagePostHandler(IStrategyContext context)
        {
            IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();
            ILifetimePolicy exceptionPolicy;
            // Without an Exception policy the handler returns and leaves context.Existing as it
            // was.
            if (!policies.TryGet(typeof(Exception), out exceptionPolicy))
            {
                return;
            }

            Exception exception = exceptionPolicy.GetValue<Exception>();
            ContextGuard.PolicyNotNull(exception, typeof(Exception));

            TransportMessage responseMessage = new TransportMessage();
            // IsFault is set for every exception type, so one that matches neither branch below
            // gives a fault with no message key, and the client then uses its default resource
            // message.
            responseMessage.IsFault = true;
            DataContextHelper helperForResponse = new DataContextHelper(responseMessage);

            Type exType = exception.GetType();
            // This is an exact type match, so a class derived from CommunicationFaultException
            // skips this branch and only reaches the generic check below.
            if (exType == typeof(CommunicationFaultException))
            {
                helperForResponse.Add(ExceptionHandlingKeys.CommunicationFaultMessageKey, exception.Message);
            }
            else if (exType.IsGenericType && exType.GetGenericTypeDefinition() == typeof(CommunicationFaultException<>))
            {
                // Detail is read by reflection because the generic argument is known only at run
                // time.
                object detail = exType.InvokeMember("Detail",
                    BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance,
                    null,
                    exception,
                    null);
                CallMethodMessage callDetails = policies.Get(typeof(CallMethodMessage)).GetValue<CallMethodMessage>();
                ContextGuard.PolicyNotNull(callDetails, typeof(CallMethodMessage));
                // The detail is sent only if the invoked contract method declares a
                // FaultDetailAttribute whose DetailType equals the detail's runtime type exactly;
                // a derived or undeclared detail type leaves a fault with neither detail nor
                // message.
                object[] faultDetailAttributes = callDetails.Method.GetCustomAttributes(typeof(FaultDetailAttribute), false);
                bool found = false;
                foreach (FaultDetailAttribute item in faultDetailAttributes)
                {
                    if (item.DetailType == detail.GetType())
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    helperForResponse.Add<object>(ExceptionHandlingKeys.CommunicationFaultDetailKey, detail);
                    // An empty message is skipped so the client falls back to its default fault
                    // message.
                    if (!string.IsNullOrEmpty(exception.Message))
                        helperForResponse.Add(ExceptionHandlingKeys.CommunicationFaultMessageKey, exception.Message);
                }
            }

            // Complete the context and return the response message.
            context.Existing = responseMessage;
            // Completing here makes the fault response the result of the server event.
            context.Complete = true;
        }

        /// <summary>
        /// Indicates the communication framework has communication exception and handles the handling strategy.
        /// </summary>
        /// <param name="context">The context.</param>
        [PostHandler("Communication.ClientSubmitMessage")]
        public void SubmitMessagePostHandler(IStrategyContext context)
        {
            TransportMessage response = context.Policies.Acquire<ILifetimePolicy>()
                .Get(PolicyKeys.Response)
                .GetValue<TransportMessage>();
            ContextGuard.PolicyNotNull(response, PolicyKeys.Response);
            // A non-fault response is left untouched; only faults become exceptions.
            if (!response.IsFault)
            {
                return;
            }

            DataContextHelper helperForResponse = new DataContextHelper(response);
            string faultMessage;

            if (!helperForResponse.TryGetContextItemValue<string>(
                ExceptionHandlingKeys.CommunicationFaultMessageKey,
                out faultMessage))
            {
                faultMessage = Resources.EM_DefaultCommunicationFaultMessage;
            }

            Exception innerEx = null;
            if (helperForResponse.Contains(ExceptionHandlingKeys.InnerExceptionKey))
            {
                // The as cast leaves innerEx null when the stored item is not an Exception.
                innerEx = helperForResponse.GetItemValue(ExceptionHandlingKeys.InnerExceptionKey) as Exception;
            }

            object detail;
            if (!helperForResponse.TryGetContextItemValue<object>(
                    ExceptionHandlingKeys.CommunicationFaultDetailKey,
                    out detail))
            {
                context.Existing = new CommunicationFaultException(faultMessage, innerEx);
            }
            else
            {
                // The generic exception is rebuilt over the detail's runtime type, so a typed
                // server fault comes back as the matching CommunicationFaultException<T>;
                // Activator needs a constructor taking detail, message and inner exception.
                Type exType = typeof(CommunicationFaultException<>).MakeGenericType(detail.GetType());
                context.Existing = Activator.CreateInstance(exType, detail, faultMessage, innerEx);
            }

            // Complete the context and return the fault exception.
            context.Complete = true;
        }

        /// <summary>
        /// Pre-handler of the client submit message event.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler("Communication.ClientSubmitMessage")]
        public void SubmitMessagePreHandler(IStrategyContext context)
        {
        }

        /// <summary>
        /// Pre-handler of the server process message event.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler("Communication.ServerProcessMessage")]
        public void ProcessMessagePreHandler(IStrategyContext context)
        {
        }
    }
}
