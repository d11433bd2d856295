/*
 * Registers the Communication library's services into a host service collection in three sets:
 * common, server side and client side. Each set resolves IProviderService from the same collection
 * and adds implementation types to a provider collection under string keys, so IProviderService
 * must already be registered before any of these methods run. The server and client sets also
 * register interface-to-implementation mappings for their own services.
 */
using CommonComponents.GenericHost;
using CommonComponents.Shared;
using CommonComponents.Communication.Transport.Remoting.Client;
using CommonComponents.Communication.Transport.Remoting.Server;
using CommonComponents.Communication.Transport;
using CommonComponents.Communication.Server;
using CommonComponents.Communication.Client;

namespace CommonComponents.Communication
{
    internal static class ServiceRegistrator
    {
        /// <summary>
        /// Key of the context provider that serves contexts from local configuration.
        /// </summary>
        public const string LocalHostContext = "local";
        /// <summary>
        /// Key of the context provider that serves contexts through RemoteContextProvider.
        /// </summary>
        public const string ServerHostContext = "server";
        /// <summary>
        /// One key shared by the server channel host provider and the client channel provider; they
        /// live in separate collections, so the keys do not clash.
        /// </summary>
        public const string RemotingTransportKey = "remoting";

        /// <summary>
        /// Регистрирует используемые в библиотеке Communication службы
        /// </summary>
        /// <param name="services"></param>
        public static void RegisterCommonServices(IServiceCollection services)
        {
            var providerService = services.Resolve<IProviderService>();

            //Регистрация провайдеров контекста
            var providerCollection = providerService.GetCollection<IContextProvider>(true);
            // Registers the provider type rather than an instance, so creation is left to the
            // provider collection.
            providerCollection.AddNew(LocalHostContext, typeof(LocalContextProvider));
            providerCollection.AddNew(ServerHostContext, typeof(RemoteContextProvider));
        }

        public static void RegisterServerServices(IServiceCollection services)
        {
            // Each AddNew call maps the implementation type (first) to the interface it is
            // resolved by (second).
            services.AddNew<ServiceHost, IServiceHost>();
            services.AddNew<ServerContextService, IServerContextService>();
            services.AddNew<TransportSink, ITransportSink>();

            //Регистрация провайдера каналов хоста
            var providerService = services.Resolve<IProviderService>();
            var providerCollection = providerService.GetCollection<ITransportChannelHostProvider>(true);
            // Channel host providers are looked up by transport key; only the remoting transport
            // is registered here.
            providerCollection.AddNew(RemotingTransportKey, typeof(TransportChannelHostProvider));
        }

        public static void RegisterClientServices(IServiceCollection services)
        {
            services.AddNew<TransportChannelResolver, ITransportChannelResolver>();
            services.AddNew<ClientContextService, IClientContextService>();

            //Регистрация провайдера клиентских каналов
            var providerService = services.Resolve<IProviderService>();
            var providerCollection = providerService.GetCollection<ITransportChannelProvider>(true);
            // Mirrors the server registration for client channels under the same remoting key.
            providerCollection.AddNew(RemotingTransportKey, typeof(TransportChannelProvider));
        }   
    }
}
