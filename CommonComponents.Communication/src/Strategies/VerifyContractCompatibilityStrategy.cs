/*
 * Pre-step that rejects a host initialization request when the client asks for a contract assembly
 * the host does not publish. It reads InitializeHostRequest from the lifetime policies and takes
 * the host engine from context.Existing. It then checks each requested assembly against the server
 * context service's list of service contract assemblies.
 */
using System;
using System.Globalization;

using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;
using CommonComponents.Communication.Server;
using CommonComponents.Communication.Utility;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Выполняет проверку совместимости контрактов хоста и клиента.
    /// </summary>
    public class VerifyContractCompatibilityStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Выполняет основную работу стратегии.
        /// </summary>
        [PreHandler]
        public void PreHandler(IStrategyContext context)
        {
            IPolicyList<ILifetimePolicy> policies = context.Policies.Acquire<ILifetimePolicy>();

            InitializeHostRequest request = policies.Get(typeof(InitializeHostRequest)).GetValue<InitializeHostRequest>();
            ContextGuard.PolicyNotNull(request, typeof(InitializeHostRequest));

            // context.Existing must be the host engine; otherwise, the step fails with an
            // InvalidOperationException that has no message.
            IHostEngineService hostEngine = context.Existing as IHostEngineService;
            if (object.ReferenceEquals(hostEngine, null)) throw new InvalidOperationException();

            IServerContextService hostDetails = hostEngine.HostPublishedServices.GetService<IServerContextService>();

            // Stops at the first unsupported assembly; an empty request list passes without error.
            foreach (string contractAssembly in request.ContractAssemblies)
            {
                if (!hostDetails.ServiceContractAssemblies.Contains(contractAssembly))
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Невозможно выполнить инициализацию клиентского контекста для хоста \"{0}\". Контрактная сборока клиента {1} не поддерживается хостом.", request.HostName, contractAssembly, StrategyEvents.ServerProcessMessage));
                }
            }
        }
    }
}
