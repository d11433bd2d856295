using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using CommonComponents.Communication.Configuration;
using CommonComponents.Communication.Properties;
using CommonComponents.Communication.Transport;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;
using CommonComponents.Communication.Client;
using CommonComponents.GenericHost;

namespace CommonComponents.Communication
{
    /// <summary>
    /// Реализует инициализацию и управление транспортными контекстами транзакций
    /// на удаленном компьютере.
    /// </summary>
    internal sealed class RemoteContextProvider : IContextProvider
    {
        /// <summary>
        /// All three services are required; each is checked for null so that failures appear at
        /// construction rather than on first use.
        /// </summary>
        public RemoteContextProvider(IConfigurationSourceService configService, IProviderService providerService, IStrategyEventService strategyEventService)
        {
            if (ReferenceEquals(configService, null))
            {
                throw new ArgumentNullException("configService");
            }

            if (ReferenceEquals(providerService, null))
            {
                throw new ArgumentNullException("providerService");
            }

            if (ReferenceEquals(strategyEventService, null))
            {
                throw new ArgumentNullException("strategyEventService");
            }

            this.configService = configService;
            this.providerService = providerService;
            this.strategyEventService = strategyEventService;
        }

        #region IContextProvider Members

        /// <summary>
        /// Определяет, существует ли указанный контекст доступа.
        /// </summary>
        /// <param name="contextName">
        /// Имя контекста доступа.
        /// </param>
        /// <returns>
        /// Видимость запрошенного контекста доступа.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>Имя определенного контекста доступа не указано.</para>
        /// </exception>
        public bool HasContext(string contextName)
        {
            // An empty name is rejected with the same exception as null.
            if (string.IsNullOrEmpty(contextName))
            {
                throw new ArgumentNullException("contextName");
            }
            RemoteContextElement configDetails;
            // Returns false for an unknown name but throws when the communication section itself
            // is absent.
            return TryGetContextConfig(contextName, out configDetails);
        }

        /// <summary>
        /// Запрашивает инициализацию контекста доступа.
        /// </summary>
        /// <param name="contextName">
        /// Имя контекста доступа.
        /// Значение не может быть пустым или содержать только пробелы.
        /// </param>
        /// <returns>
        /// Информация о контексте доступа.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>Имя определенного контекста доступа не указано.</para>
        /// </exception>
        public ContextDetails InitializeDefaultContext(string contextName)
        {
            if (string.IsNullOrEmpty(contextName))
            {
                throw new ArgumentNullException("contextName");
            }

            // Throws InvalidOperationException, not ArgumentException, when no remote context
            // carries this name.
            RemoteContextElement contextConfig = LookupContextConfig(contextName);

            // Each contract assembly is loaded locally so that the coordinator receives full
            // assembly names; a contract assembly that cannot be loaded makes the whole request
            // fail.
            List<string> contracts = new List<string>(contextConfig.Contracts.Count);
            foreach (HostContractElement curContract in contextConfig.Contracts)
            {
                contracts.Add(Assembly.Load(new AssemblyName(curContract.AssemblyName)).FullName);
            }

            // A new coordinator proxy and channel are created on every call; nothing is cached
            // between requests.
            return GetContextCoordinator(contextConfig).InitializeDefaultHostContext(contextConfig.Name, contracts.ToArray());
        }

        /// <summary>
        /// Запрашивает инициализацию контекста доступа.
        /// </summary>
        /// <param name="contextDescription">
        /// Запрашиваемые характеристики контекста доступа.
        /// Не может быть null.
        /// </param>
        /// <returns>
        /// Информация об инициализированном контексте доступа.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>Параметр <paramref name="contextDescription"/> не может быть равен null.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para>Запрошенный контекст не существует.</para>
        /// </exception>
        public ContextDetails InitializeContext(ContextDescription contextDescription)
        {
            if (ReferenceEquals(contextDescription, null))
            {
                throw new ArgumentNullException("contextDescription");
            }

            RemoteContextElement contextConfig = LookupContextConfig(contextDescription.Name);

            List<string> contracts = new List<string>(contextConfig.Contracts.Count);
            foreach (HostContractElement curContract in contextConfig.Contracts)
            {
                contracts.Add(Assembly.Load(new AssemblyName(curContract.AssemblyName)).FullName);
            }

            // Unlike the default variant, the whole client description is sent, not just the name.
            return GetContextCoordinator(contextConfig).InitializeHostContext(contextDescription, contracts.ToArray());
        }

        /// <summary>
        /// Повторно запрашивает инициализацию контекста доступа.
        /// </summary>
        /// <param name="clientDetails">
        /// Информация о контексте доступа.
        /// Не может быть null.
        /// </param>
        /// <returns>
        /// Возвращает True, если контекст успешно реинициализирован; в противном случае возвращается False.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>Параметр <paramref name="clientDetails"/> не может быть равен null.</para>
        /// </exception>
        public bool TryToReinitializeContext(ContextDetails clientDetails)
        {
            // The name reported in the exception differs from the parameter name.
            if (ReferenceEquals(clientDetails, null))
            {
                throw new ArgumentNullException("clientContext");
            }

            // The context is looked up by the name in the client's description, so a renamed or
            // removed configuration entry makes reinitialization throw instead of returning false.
            RemoteContextElement contextConfig = LookupContextConfig(clientDetails.Description.Name);

            List<string> contracts = new List<string>(contextConfig.Contracts.Count);
            foreach (HostContractElement curContract in contextConfig.Contracts)
            {
                contracts.Add(Assembly.Load(new AssemblyName(curContract.AssemblyName)).FullName);
            }

            // The server's answer replaces the client's description, rules and channels in place,
            // so existing holders of clientDetails see the new state.
            ContextDetails serverDetails = GetContextCoordinator(contextConfig).InitializeHostContext(clientDetails.Description, contracts.ToArray());
            clientDetails.Initialize(serverDetails.Description, serverDetails.TransportRules, serverDetails.Channels);

            // Returns true on every normal path; failures surface only as exceptions from the
            // lookup, the assembly loading or the coordinator call.
            return true;
        }

        /// <summary>
        /// Запрашивает описания всех возможных контекстов доступа.
        /// </summary>
        /// <returns>
        /// Описания всех возможных контекстов доступа.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>Имя определенного контекста доступа не указано.</para>
        /// </exception>
        public ContextDescription[] GetAvailableContext(string contextName)
        {
            if (string.IsNullOrEmpty(contextName))
            {
                throw new ArgumentNullException("contextName");
            }

            RemoteContextElement contextConfig = LookupContextConfig(contextName);

            // The coordinator is queried with the requested name, not with the configuration
            // entry's name, although both match ordinally.
            return GetContextCoordinator(contextConfig).GetAvailableHostContext(contextName);
        }
        #endregion

        private RemoteContextElement LookupContextConfig(string contextName)
        {
            RemoteContextElement contextConfig;
            if (!TryGetContextConfig(contextName, out contextConfig))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_ContextDetails_NotFound, contextName));
            }
            return contextConfig;
        }

        /// <summary>
        /// The first remote context with an ordinally equal name wins; the lookup is
        /// case-sensitive.
        /// </summary>
        private bool TryGetContextConfig(string contextName, out RemoteContextElement contextConfig)
        {
            contextConfig = null;

            CommunicationSection communicationSection;
            if (!configService.TryGetFirstSection(out communicationSection))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_CommunicationSection_NotFound));
            }

            foreach (RemoteContextElement curConfig in communicationSection.ClientContext.RemoteContexts)
            {
                if (string.Equals(curConfig.Name, contextName, StringComparison.Ordinal))
                {
                    contextConfig = curConfig;
                    return true;
                }
            }
            return false;
        }

        private IContextCoordinator GetContextCoordinator(RemoteContextElement contextConfig)
        {
            // The channel provider is chosen by the channel type of the context configuration; the
            // coordinator is reached over its own named channel.
            ITransportChannelProvider cp = providerService.GetCollection<ITransportChannelProvider>(false).Get(contextConfig.ChannelType);
            ITransportChannel channel = cp.GetChannel(new TransportChannelInfo(contextConfig.CoordinatorChannelName, contextConfig.ChannelType, true));

            IDataContext ctxHandlerData = Host.Services.Resolve<IClientContextService>().SharedDataContext;
            // The proxy is created with no client context, because it is used before any access
            // context exists.
            return (IContextCoordinator)new CommunicationProxy(typeof(IContextCoordinator), null, ctxHandlerData, Guid.NewGuid(), strategyEventService)
            {
                TransportChannel = channel
            }.GetTransparentProxy();
        }

        private IConfigurationSourceService configService;
        private IProviderService providerService;
        private IStrategyEventService strategyEventService;
    }
}
