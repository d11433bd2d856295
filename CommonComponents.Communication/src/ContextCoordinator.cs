/*
 * Resolves virtual contexts from configuration and starts their hosts. Each public method first
 * finds the named virtual context in the first CommunicationSection from the configuration
 * service. It then works on that context's hosts: listing them, picking the default one, or
 * initializing one by host name. Initialization runs the
 * "CommunicationLayer.InitializeHostByCoordinator" strategy event under a lock, with the request
 * placed in a fresh policy container. It then reads the server context from the host engine that
 * the event returns. Lookup and initialization failures surface as CommunicationFaultException
 * carrying a ContextCoordinatorFault.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using CommonComponents.Communication.Configuration;
using CommonComponents.Communication.Server;
using CommonComponents.Communication.Utility;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;

namespace CommonComponents.Communication
{
    [CommunicationContract(typeof(IContextCoordinator))]
    [CommunicationService(ServiceInstanceMode.Singleton)]
    internal sealed class ContextCoordinator : IContextCoordinator
    {
        #region ctor
        /// <summary>
        /// Both services are required; a null argument throws ArgumentNullException before any
        /// field is set.
        /// </summary>
        public ContextCoordinator(IConfigurationSourceService configService, IStrategyEventService strategyEventService)
        {
            if (object.ReferenceEquals(configService, null))
            {
                throw new ArgumentNullException("configService");
            }
            if (object.ReferenceEquals(strategyEventService, null))
            {
                throw new ArgumentNullException("strategyEventService"); 
            }
            this.configService = configService;
            this.strategyEventService = strategyEventService ; 
        } 
        #endregion

        #region IContextCoordinator interface
        /// <summary>
        /// Returns the first host in configuration order whose isDefault is true, and ignores any
        /// later defaults. For example, with hosts H1 (false) and H2 (true) under context A, the
        /// result describes A/H2. If no host is marked default, the same not-found fault is thrown
        /// as for a missing virtual context, carrying the virtual context name.
        /// </summary>
        public ContextDescription GetDefaultHostContext(string virtualContextName)
        {
            ServiceGuarid.ArgumentNotNull(virtualContextName, "virtualContextName");

            VirtualContextElement vContextElement = LookupVirtualContextConfig(virtualContextName);

            foreach (HostElement host in vContextElement.ChildHosts)
            {
                if (host.IsDefault)
                {
                    return ConvertToContextDescription(virtualContextName, host); 
                }
            }

            throw new CommunicationFaultException<ContextCoordinatorFault>(
                new ContextCoordinatorFault(Properties.Resources.EM_Coordinator_VContextNotFound, 
                virtualContextName)); 
        }

        /// <summary>
        /// A context with no hosts yields an empty array rather than a fault.
        /// </summary>
        public ContextDescription[] GetAvailableHostContext(string virtualContextName)
        {
            ServiceGuarid.ArgumentNotNull(virtualContextName, "virtualContextName"); 

            VirtualContextElement vContextElement = LookupVirtualContextConfig(virtualContextName);

            List<ContextDescription> list = new List<ContextDescription>(vContextElement.ChildHosts.Count); 
            foreach (HostElement host in vContextElement.ChildHosts)
            {
                list.Add(ConvertToContextDescription(virtualContextName, host));
            }

            return list.ToArray();
        }

        /// <summary>
        /// contextDescription.Name selects the virtual context and InstanceName selects the host,
        /// compared ordinally and case-sensitively; only the first matching host is initialized.
        /// </summary>
        public ContextDetails InitializeHostContext(ContextDescription contextDescription, string[] contractAssemblies)
        {
            ServiceGuarid.ArgumentNotNull(contextDescription, "contextDescription");
            ServiceGuarid.ArgumentNotNull(contractAssemblies, "contractAssemblies"); 

            VirtualContextElement vContextElement = LookupVirtualContextConfig(contextDescription.Name);

            foreach (HostElement host in vContextElement.ChildHosts)
            {
                if (host.HostName.Equals(contextDescription.InstanceName, StringComparison.Ordinal))
                {
                    ServerContext serverContext = InitializeHost(host.HostName, contractAssemblies);
                    return new ContextDetails(contextDescription, serverContext.TransportRules, serverContext.Channels); 
                }
            }

            // Virtual context \"{0}\" not found.
            throw new CommunicationFaultException<ContextCoordinatorFault>(
                new ContextCoordinatorFault(Properties.Resources.EM_Coordinator_VContextNotFound,
                contextDescription.InstanceName)); 
        }

        /// <summary>
        /// Configuration is read twice, once to find the default host and again inside
        /// InitializeHostContext; faults from either step propagate unchanged.
        /// </summary>
        public ContextDetails InitializeDefaultHostContext(string virtualContextName, string[] contractAssemblies)
        {
            ContextDescription descriptor = GetDefaultHostContext(virtualContextName);

            return InitializeHostContext(descriptor, contractAssemblies); 
        }
        #endregion

        #region Path
        private ContextDescription ConvertToContextDescription(string virtualContextName, HostElement hostElement)
        {
            return new ContextDescription(virtualContextName, hostElement.HostName, hostElement.IsDefault, hostElement.Description); 
        }

        /// <summary>
        /// Only the first CommunicationSection is searched. A missing section raises
        /// InvalidOperationException, while a missing virtual context raises a communication fault
        /// built from the name alone.
        /// </summary>
        private VirtualContextElement LookupVirtualContextConfig(string virtualContextName)
        {
            CommunicationSection communicationSection;
            if (!configService.TryGetFirstSection<CommunicationSection>(out communicationSection))
            {
                // не найден <communicationSection>
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.EM_CommunicationSection_NotFound));
            }
            foreach (VirtualContextElement item in communicationSection.VirtualContext)
            {
                if (String.Equals(item.Name, virtualContextName, StringComparison.Ordinal))
                {
                    return item; 
                }
            }

			// Virtual context \"{0}\" not found.
            throw new CommunicationFaultException<ContextCoordinatorFault>(
                new ContextCoordinatorFault(virtualContextName));  
        }

        private ServerContext InitializeHost(string hostName, string[] serviceContractAssemblies)
        {
            InitializeHostRequest redInitializeRequest = new InitializeHostRequest(hostName, serviceContractAssemblies); 

            IPolicyContainer policyContainer = this.strategyEventService.CreatePolicyContainer();

            // The request is stored as a singleton lifetime policy keyed by its type, so handlers
            // of the strategy event can fetch it from the container.
            policyContainer.Acquire<ILifetimePolicy>().Add(typeof(InitializeHostRequest), new SingletonLifetimePolicy(redInitializeRequest));

            IHostEngineService hostEngine;
            try
            {
                object temp;
                // Host initializations on this instance run one at a time; the finally block
                // releases the lock even when a fault is thrown.
                Monitor.Enter(temp = lockObject);
                try
                {
                    // The event result must be an IHostEngineService; any other result, including
                    // null, becomes an initialization fault naming the host.
                    hostEngine = this.strategyEventService.ApplyStrategyEvent("CommunicationLayer.InitializeHostByCoordinator",
                        policyContainer, null) as IHostEngineService;
                    if (object.ReferenceEquals(hostEngine, null))
                    {
                        // Virutal context \"{0}\" initialization fault.
                        throw new CommunicationFaultException<ContextCoordinatorFault>(
                            new ContextCoordinatorFault(Properties.Resources.EM_Coordinator_VContextInitFault, hostName));
                    }

                    ServerContext serverContext = hostEngine.HostPublishedServices.GetService<IServerContextService>().GetContext();

                    return serverContext;
                }
                finally
                {
                    Monitor.Exit(temp);
                }
            }
            catch (StrategyChainExecuteException ex)
            {
                // When the strategy chain wraps a failure, the inner exception is rethrown so
                // callers see the handler's own exception. Without an inner exception, the wrapper
                // itself propagates.
                if (!ReferenceEquals(ex.InnerException, null))
                {
                    throw ex.InnerException; 
                }
                throw; 
            }
        }
        #endregion

        #region Fields
        IConfigurationSourceService configService;
        IStrategyEventService strategyEventService; 
        private object lockObject = new object(); 
        #endregion
    }
}
