using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using CommonComponents.Communication.Strategies;
using CommonComponents.Communication.Transport;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Client
{
    /// <summary>
    /// A <see cref="RealProxy"/>-derived class that encapsulates the underlying communication mechanism and presents
    /// a representation of a remote contract implementation.
    /// </summary>
    internal class CommunicationProxy : RealProxy, IRemotingTypeInfo
    {
        /// <summary>
        /// clientContext may be null; Invoke then uses a fresh session id for each call.
        /// </summary>
        public CommunicationProxy(Type proxiedType, ClientContext clientContext, IDataContext sharedData, Guid factoryId,
            IStrategyEventService strategyEventService)
            : base(proxiedType)
        {
            if (object.ReferenceEquals(proxiedType, null))
            {
                throw new ArgumentNullException("proxiedType");
            }

            if (object.ReferenceEquals(sharedData, null))
            {
                throw new ArgumentNullException("sharedData");
            }

            if (object.ReferenceEquals(strategyEventService, null))
            {
                throw new ArgumentNullException("strategyEventService");
            }

            this.Id = Guid.NewGuid();
            this.ProxiedType = proxiedType;
            this.ClientContext = clientContext;
            this.SharedData = sharedData;
            this.FactoryId = factoryId;
            this.strategyEventService = strategyEventService;
        }

        /// <summary>
        /// Gets the unique ID of the instance.
        /// </summary>
        /// <value>The unique ID.</value>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the <see cref="ClientContext"/> instance.
        /// </summary>
        /// <value>The <see cref="ClientContext"/> instance.</value>
        public ClientContext ClientContext { get; private set; }

        /// <summary>
        /// Gets the <see cref="IDataContext"/> instance contains shared data beween client and server.
        /// </summary>
        /// <value>The <see cref="IDataContext"/> instance contains shared data beween client and server.</value>
        public IDataContext SharedData { get; private set; }

        /// <summary>
        /// Gets the unique ID of the proxy factory.
        /// </summary>
        /// <value>The unique ID of the proxy factory.</value>
        public Guid FactoryId { get; private set; }

        /// <summary>
        /// Every call on the transparent proxy arrives here. Object members run locally and
        /// contract members go through the strategy chain.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage methodCall = (IMethodCallMessage)msg;
            if (methodCall.MethodBase.DeclaringType == typeof(Object))
            {
                // GetType must report the contract type rather than the proxy's own type.
                if (methodCall.MethodBase == methodGetType)
                {
                    return new ReturnMessage(this.ProxiedType, null, 0, methodCall.LogicalCallContext, methodCall);
                }
                // Other Object members such as ToString and Equals run against this proxy instance
                // itself.
                object result = methodCall.MethodBase.Invoke(this, methodCall.Args);
                return new ReturnMessage(result, methodCall.Args, methodCall.ArgCount, methodCall.LogicalCallContext, methodCall);
            }
            else
            {
                // A fresh policy container per call means the call message, channel and session
                // are isolated to this invocation.
                IPolicyContainer pc = strategyEventService.CreatePolicyContainer();
                IPolicyList<ILifetimePolicy> policies = pc.Acquire<ILifetimePolicy>();
                policies.Add(typeof(Guid), new SingletonLifetimePolicy(this.Id));
                policies.Add(typeof(ITransportChannel), new SingletonLifetimePolicy(this.TransportChannel));
                CallMethodMessage callMessage = new CallMethodMessage(this.ProxiedType, methodCall);
                policies.Add(typeof(CallMethodMessage), new SingletonLifetimePolicy(callMessage));
                // With no client context every call gets a new random session id, so calls share
                // no session.
                SessionContext sessionContext = new SessionContext(
                    null == this.ClientContext ? Guid.NewGuid() : this.ClientContext.Id,
                    this.FactoryId,
                    this.Id,
                    this.SharedData);
                policies.Add(typeof(SessionContext), new SingletonLifetimePolicy(sessionContext));

                // Through the strategy events to inject the communicaton logic.
                object o = null;
                try
                {
                    // TransportChannel is read when the call is made, so it must be set before the
                    // first contract call.
                    o = strategyEventService.ApplyStrategyEvent("Communication.ClientSubmitMessage", pc, null);
                }
                catch (StrategyChainExecuteException ex)
                {
                    if (!object.ReferenceEquals(ex.InnerException, null))
                    {
                        // Unwrapping lets callers see the exception raised inside a strategy
                        // instead of the chain wrapper; the original stack trace is replaced.
                        throw ex.InnerException;
                    }
                    else
                    {
                        throw;
                    }
                }

                // A fault exception produced by the post handler becomes a ReturnMessage, which
                // the proxy throws to the caller.
                Exception exception = o as Exception;
                if (!object.ReferenceEquals(exception, null))
                {
                    return new ReturnMessage(exception, methodCall);
                }

                MethodCallReturnMessage result = o as MethodCallReturnMessage;
                if (object.ReferenceEquals(result, null))
                {
                    // Any result other than an exception or a return message means no strategy
                    // produced a reply.
                    throw new InvalidOperationException();
                }

                // Out argument values come back in parameter order for by-ref parameters only; j
                // indexes that shorter list. Example: for (int a, ref int b, out int c),
                // OutArgumentList [b, c] fills args[1] and args[2].
                object[] args = new object[methodCall.ArgCount];
                ParameterInfo[] methodParameters = methodCall.MethodBase.GetParameters();
                for (int i = 0, j = 0; i < methodParameters.Length; ++i)
                {
                    if (methodParameters[i].ParameterType.IsByRef)
                    {
                        args[i] = result.OutArgumentList[j++];
                    }
                }

                return new ReturnMessage(result.ReturnValue, args, args.Length, methodCall.LogicalCallContext, methodCall);
            }
        }

        /// <summary>
        /// Gets the type of the proxied contract.
        /// </summary>
        /// <value>The type of the proxied contract.</value>
        public Type ProxiedType { get; private set; }

        /// <summary>
        /// Gets or sets the <see cref="ITransportChannel"/> to use.
        /// </summary>
        /// <value>The <see cref="ITransportChannel"/> to use.</value>
        public ITransportChannel TransportChannel { get; set; }

        /// <summary>
        /// Determines whether the proxy can be cast to the type specified by <paramref name="fromType"/>.
        /// </summary>
        /// <param name="fromType">The <see cref="Type"/> to cast to.</param>
        /// <param name="o">The <see cref="Object"/> being examined.</param>
        /// <returns><c>true</c> if the proxy can be cast to <paramref name="fromType"/>; otherwise, <c>false</c>.</returns>
        public bool CanCastTo(Type fromType, object o)
        {
            // Casting succeeds only for the proxied contract and its base types or interfaces; the
            // object argument is not consulted.
            return fromType.IsAssignableFrom(this.ProxiedType);
        }

        /// <summary>
        /// Gets the type of the object this proxy represents.
        /// </summary>
        /// <value>The type of the object this proxy represents.</value>
        public string TypeName
        {
            get
            {
                return this.ProxiedType.FullName;
            }

            // The setter ignores assignment so the reported name always follows ProxiedType.
            set { }
        }

        private IStrategyEventService strategyEventService;

        private static readonly MethodInfo methodGetType = typeof(Object).GetMethod("GetType", BindingFlags.Instance | BindingFlags.Public);
    }
}
