/*
 * Server-side step for ServerProcessMessage that performs the actual service call. It takes three
 * earlier policy values: the CallMethodMessage request, the contract implementation registered
 * under the request's contract type, and the target MethodInfo. It then invokes the method with
 * reflection. The outcome goes back into the lifetime policies: a MethodCallReturnMessage on
 * success, or the method's exception together with its reflection wrapper on failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;
using CommonComponents.Communication.Utility;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Вызывает метод сервиса по информации из запроса.
    /// </summary>
    public sealed class InvokeServiceInstanceMethodStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Выполняет основную работу стратегии.
        /// </summary>
        [PreHandler(StrategyEvents.ServerProcessMessage)]
        public void PreHandler(IStrategyContext context)
        {
            IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();

            CallMethodMessage request = policies.Get(typeof(CallMethodMessage)).GetValue<CallMethodMessage>();
            ContextGuard.PolicyNotNull(request, typeof(CallMethodMessage));

            // The implementation is found by the request's contract type, so an earlier step must
            // have stored an instance under exactly that type.
            object contractImpl = policies.Get(request.ContractType).GetValue();
            ContextGuard.PolicyNotNull(contractImpl, request.ContractType);

            MethodInfo method = policies.Get(typeof(MethodInfo)).GetValue<MethodInfo>();
            ContextGuard.PolicyNotNull(method, typeof(MethodInfo));

            try
            {
                object[] argumentList = request.ArgumentList;
                // Invoke writes ref and out results back into argumentList, which is why the array
                // is kept in a local and read again after the call.
                object returnValue = method.Invoke(contractImpl, argumentList);

                List<object> outArgumentList = new List<object>();
                ParameterInfo[] parameterInfos = method.GetParameters();
                // Collects byref parameters in declaration order; e.g. for (int a, out string b,
                // ref int c), the list holds the new b and c values and drops a.
                for (int i = 0; i < parameterInfos.Length; i++)
                {
                    if (parameterInfos[i].ParameterType.IsByRef)
                    {
                        outArgumentList.Add(argumentList[i]);
                    }
                }

                MethodCallReturnMessage response = new MethodCallReturnMessage(returnValue, outArgumentList.ToArray());
                policies.Add(typeof(MethodCallReturnMessage), new SingletonLifetimePolicy(response));
            }
            catch (TargetInvocationException ex)
            {
                // Both the original exception and its wrapper are stored, so later steps can read
                // either.
                policies.Add(typeof(Exception), new SingletonLifetimePolicy(ex.InnerException));
                policies.Add(typeof(TargetInvocationException), new SingletonLifetimePolicy(ex));
            }
        }
    }
}
