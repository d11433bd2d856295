using System;
using System.Reflection;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;
using CommonComponents.Communication.Utility;
using CommonComponents.Communication.Properties;
using System.Globalization;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Стратегия, на критерии <see cref="ResolveServiceInstanceStrategyCriteria"/>.
    /// Устанавливает экземпляр целевой службы, через которую будет производиться
    /// обработка входящего сообщения.
    /// <para>Если экземпляр целевой службы или метод не был найден, то в контекст выполнения добавляется исключение
    /// и стратегия выставляет <see cref="IStrategyContext.Complete"/> в true.</para>
    /// </summary>
    /// <see cref="ResolveServiceInstanceStrategyCriteria"/>
    /// <seealso cref="ServiceHostItem"/>
    public sealed class ResolveServiceInstanceStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Обработчик предварительных действий стратегии, который
        /// находит желаемую службу через интерфейс ее контракта на клиенте и
        /// в локальном контексте выполнения для последующей обработки.
        /// <para>Данный метод добавляет в контекст выполнения, в словарь Policies, экземпляр службы по ключу <see cref="CallMethodMessage.ContractType"/> и целевой метод для последующей обработки сообщения.</para>
        /// </summary>
        /// <param name="context">
        /// Контекст выполнения цепочки обязанностей.
        /// </param>
        [PreHandler("Communication.ServerProcessMessage")]
        public void PreHandler(IStrategyContext context)
        {
            // Failures here are reported through policies rather than thrown: an exception is
            // stored under the Exception type key and the chain is marked complete.
            IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();

            CallMethodMessage procMessage = policies.Get(typeof(CallMethodMessage)).GetValue<CallMethodMessage>();
            // The incoming call message must have been placed in the policies by an earlier step.
            ContextGuard.PolicyNotNull(procMessage, typeof(CallMethodMessage));

            Type contractType = procMessage.ContractType;
            MethodBase methodInfo = procMessage.Method;

            // The declaring type of the called method is the interface used for the mapping, which
            // may differ from the contract type when the method is inherited from a base
            // interface.
            Type serviceType = methodInfo.DeclaringType;

            IServiceHost serviceHost = GetServiceCollection(context).Resolve<IServiceHost>();

            object serviceInstance;
            // The service is looked up by its contract type; an unregistered contract ends
            // processing with a stored error.
            if (!serviceHost.TryResolve(contractType, out serviceInstance))
            {
                Exception serviceResolveException = new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_ServiceHost_ServiceNotFound, contractType.FullName, "CommunicationLayer.InitializeHostByCoordinator"));
                policies.Add(typeof(Exception), new SingletonLifetimePolicy(serviceResolveException));
                context.Complete = true;
                return;
            }

            // Different ways to find the target method for generic and non-generic calls.
            Type serviceInstanceType = serviceInstance.GetType();
            MethodInfo targetMethodInfo;

            // The interface map pairs each interface method with its implementing method at the
            // same index, so one index links both arrays.
            InterfaceMapping imap = serviceInstanceType.GetInterfaceMap(serviceType);

            if (methodInfo.IsGenericMethod)
            {
                // The interface map lists only open generic definitions, so a closed generic call
                // is matched through its definition and closed again afterwards.
                int genIndex = Array.IndexOf(imap.InterfaceMethods, ((MethodInfo)methodInfo).GetGenericMethodDefinition());
                if (genIndex == -1)
                {
                    Exception methodNotFoundException = new InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture, Resources.EM_ServiceHost_MethodNotFound,
                        procMessage.Method.Name, procMessage.ContractType.FullName));

                    policies.Add(typeof(Exception), new SingletonLifetimePolicy(methodNotFoundException));
                    context.Complete = true;
                    return;
                }

                // The implementing method is closed over the call's own type arguments; for
                // example, Get<int> maps to Impl.Get<T>, which becomes Impl.Get<int>.
                targetMethodInfo = imap.TargetMethods[genIndex].MakeGenericMethod(methodInfo.GetGenericArguments());
            }
            else
            {
                // A non-generic method is matched by reference equality with the interface method
                // from the message.
                int methodIndex = Array.IndexOf(imap.InterfaceMethods, procMessage.Method);
                if (methodIndex == -1)
                {
                    Exception methodNotFoundException = new InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture, Resources.EM_ServiceHost_MethodNotFound,
                        procMessage.Method.Name, procMessage.ContractType.FullName));

                    policies.Add(typeof(Exception), new SingletonLifetimePolicy(methodNotFoundException));
                    context.Complete = true;
                    return;
                }
                targetMethodInfo = imap.TargetMethods[methodIndex];
            }

            // Both the instance and the resolved method are stored for the later steps that
            // perform the invocation.
            policies.Add(procMessage.ContractType, new SingletonLifetimePolicy(serviceInstance));
            policies.Add(typeof(MethodInfo), new SingletonLifetimePolicy(targetMethodInfo));
        }
    }
}
