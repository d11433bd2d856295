using System;
using System.Collections.ObjectModel;
using System.Globalization;

using CommonComponents.Communication.Properties;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;
using CommonComponents.Communication.Configuration;

namespace CommonComponents.Communication.Server
{
    /// <summary>
    /// Ñëóæáà ðåãèñòðàöèè ñàìîé òóìîëè êëèåíòà.
    /// </summary>
    public sealed class ServerContextService : MarshalByRefObject, IServerContextService, IPublishedService
    {
        #region Private Instance Fields

        // Ïðîâàéäåð ñåêöèé êîíôèãóðàöèîííîãî ôàéëà.
        private IConfigurationSourceService configService;
        // Ñëóæáà êîëëåêöèé ñîñòîÿíèé.
        private IProviderService providerService;
        // Ðåãèñòðàòîð ñåðâèñîâ.
        private IServiceHost serviceHost;
        // Òóìîëü ñåðâåðà.
        private ServerContext serverContext;

        // Îáúåêò, èñïîëüçóåìûé äëÿ áëîêèðîâàíèÿ.
        private object lockObject = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="ServerContextService"/>.
        /// </summary>
        /// <param name="configService">Ïðîâàéäåð ñåêöèé êîíôèãóðàöèîííîãî ôàéëà.</param>
        /// <param name="providerService">Ñëóæáà êîëëåêöèé ñîñòîÿíèé.</param>
        /// <param name="serviceHost">Ðåãèñòðàòîð ñåðâèñîâ.</param>
        public ServerContextService(IConfigurationSourceService configService, IProviderService providerService, IServiceHost serviceHost)
        {
            if (ReferenceEquals(configService, null))
                throw new ArgumentNullException("configService");
            if (ReferenceEquals(providerService, null))
                throw new ArgumentNullException("providerService");
            if (ReferenceEquals(serviceHost, null))
                throw new ArgumentNullException("serviceHost");

            this.configService = configService;
            this.providerService = providerService;
            this.serviceHost = serviceHost;
        }
        #endregion

        #region IServerDispatcher Members

        /// <summary>
        /// Ïîâîëÿåò ïîëó÷àòü ñïèñîê âñåõ çàãðóæàåìûõ ñáîðîê ñ äàííûìè êîíòðàêòàìè.
        /// </summary>
        public ReadOnlyCollection<string> ServiceContractAssemblies
        {
            get { return serviceHost.ServiceContractAssemblies; }
        }

        /// <summary>
        /// Ñîçäàåò òóìîëü ñåðâåðà íà îñíîâå äàííûõ êîíôèãóðàöèîííîãî ôàéëà.
        /// </summary>
        /// <returns>Òóìîëü ñåðâåðà.</returns>
        public ServerContext GetContext()
        {
            ServerContext serverContext;
            if (!this.TryGetContext(out serverContext))
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, Resources.EM_ServerContext_NotFound));

            return serverContext;
        }

        /// <summary>
        /// Ñîçäàåò òóìîëü ñåðâåðà íà îñíîâå äàííûõ êîíôèãóðàöèîííîãî ôàéëà.
        /// </summary>
        /// <param name="serverContext">Òóìîëü ñåðâåðà.</param>
        /// <returns>Ðåçóëüòàò ñîçäàíèÿ òóìîëü ñåðâåðà.</returns>
        public bool TryGetContext(out ServerContext serverContext)
        {
            serverContext = null;

            // Fast path without the lock once the context has been built.
            if (!ReferenceEquals(this.serverContext, null))
            {
                serverContext = this.serverContext;

                return true;
            }

            lock (this.lockObject)
            {
                // Checked again under the lock so the context is built only once.
                if (!ReferenceEquals(this.serverContext, null))
                {
                    serverContext = this.serverContext;

                    return true;
                }

                // Åñëè íåâîçìîæíî çàãðóçèòü ñåêöèþ êîíôèãóðàöèîííîãî ôàéëà.
                CommunicationSection communicationSection;
                // A missing section returns false without caching anything, so a later call tries
                // again.
                if (!configService.TryGetFirstSection<CommunicationSection>(out communicationSection))
                    return false;

                // Åñëè ñåêöèÿ íå îïðåäåëåíà.
                ServerContextElement element = communicationSection.ServerContext;
                if (ReferenceEquals(element, null))
                    return false;

                // The context is cached only after it is fully built, so the fast path never
                // returns a partial object.
                this.serverContext = new ServerContext(ConfigurationConverter.ConvertRules(element.TransportRules), ConfigurationConverter.ConvertChannels(element.TransportChannels));
                serverContext = this.serverContext;

                return true;
            }

        }
        #endregion
    }
}
