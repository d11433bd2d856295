/*
 * Converts between call objects and transport messages on both sides of a service call. On the
 * client, the pre handler packs the CallMethodMessage policy into a new TransportMessage
 * registered as the request, and the post handler unpacks the return value from the response. On
 * the server, the pre handler unpacks the CallMethodMessage from the incoming request, and the
 * post handler packs the MethodCallReturnMessage into the message returned as the result.
 */
namespace CommonComponents.Communication.Strategies
{
	using CommonComponents.Shared;
	using CommonComponents.GenericHost.Strategies;
	using CommonComponents.Communication.Transport;
	using CommonComponents.Communication.Utility;

	public sealed class TransportMessageConverterStrategy : ConfigurationStrategyBase
	{
		/// <summary>
		/// Context item key for the method call. The client packing and the server unpacking must
		/// use the same key, and ReturnValueContext plays the same role for the reply.
		/// </summary>
		public static readonly string CallServiceContext = "CallServiceContext";

		public static readonly string ReturnValueContext = "ReturnValueContext";

		[PreHandler("Communication.ServerProcessMessage")]
		public void ProcessMessagePreHandler(IStrategyContext context)
		{
			IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();
			TransportMessage request = policies.Get(PolicyKeys.Request).GetValue<TransportMessage>();

			ContextGuard.PolicyNotNull(request, PolicyKeys.Request);

			CallMethodMessage methodMessage = new DataContextHelper(request).GetContextItemValue<CallMethodMessage>(TransportMessageConverterStrategy.CallServiceContext);
			policies.Add(typeof(CallMethodMessage), new SingletonLifetimePolicy(methodMessage));
		}


		[PostHandler("Communication.ServerProcessMessage")]
		public void ProcessMessagePostHandler(IStrategyContext context)
		{
			// Skips packing when the call is already marked complete, leaving whatever result it
			// holds in place.
			if (context.Complete)
			{
				return;
			}

			IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();
			MethodCallReturnMessage returnMessage = policies.Get(typeof(MethodCallReturnMessage))
				.GetValue<MethodCallReturnMessage>();

			TransportMessage returnValue = new TransportMessage();
			new DataContextHelper(returnValue)
				.Add<MethodCallReturnMessage>(TransportMessageConverterStrategy.ReturnValueContext, returnMessage);

			context.Existing = returnValue;
		}

		[PreHandler("Communication.ClientSubmitMessage")]
		public void SubmitMessagePreHandler(IStrategyContext context)
		{
			IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();

			CallMethodMessage methodMessage = policies.Get(typeof(CallMethodMessage))
				.GetValue<CallMethodMessage>();

			ContextGuard.PolicyNotNull(methodMessage, typeof(CallMethodMessage));

			TransportMessage request = new TransportMessage();
			new DataContextHelper(request)
				.Add<CallMethodMessage>(TransportMessageConverterStrategy.CallServiceContext, methodMessage);

			// Registers the packed message under PolicyKeys.Request, the same key the server pre
			// handler reads the incoming message from.
			policies.Add(PolicyKeys.Request, new SingletonLifetimePolicy(request));
		}

		[PostHandler("Communication.ClientSubmitMessage")]
		public void SubmitMessagePostHandler(IStrategyContext context)
		{
			if (context.Complete)
			{
				return;
			}

			IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();
			TransportMessage response = policies.Get(PolicyKeys.Response).GetValue<TransportMessage>();

			ContextGuard.PolicyNotNull(response, PolicyKeys.Response);

			// Sets the call's result to the untyped item stored under ReturnValueContext, with no
			// cast to MethodCallReturnMessage.
			context.Existing = new DataContextHelper(response).GetItemValue(TransportMessageConverterStrategy.ReturnValueContext);
		}
	}
}
