using System;
using System.Collections.Generic;
using System.Globalization;

using CommonComponents.Shared;
using CommonComponents.Communication.Properties;

namespace CommonComponents.Communication.Client
{
    /// <summary>
    /// Ñîñòîÿíèå ñëóæáû.
    /// </summary>
    public sealed class ClientContextService : IClientContextService
    {
        // Ïîñòàâùèê êàíàëîâ âçàèìîäåéñòâèÿ.
        private ITransportChannelResolver channelResolver;
        // Ñëóæáà êîëëåêöèé ñîñòîÿíèé.
        private IProviderService providerService;
        // ñëóæáà ñîáûòèé
        private IStrategyEventService strategyEventService;
        // Îáùåå äëÿ ñåàíñà õðàíèëèùå.
        private IDataContext sharedDataContext;

        #region Constructors
        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="ClientContextService"/>.
        /// </summary>
        /// <param name="channelResolver">Ïîñòàâùèê êàíàëîâ âçàèìîäåéñòâèÿ.</param>
        /// <param name="providerService">Ñëóæáà êîëëåêöèé ñîñòîÿíèé.</param>
        /// <param name="strategyEventService">Ñëóæáà ñîáûòèé.</param>
        public ClientContextService(ITransportChannelResolver channelResolver, IProviderService providerService, IStrategyEventService strategyEventService)
        {
            // All three dependencies are required; rejecting null here means every later call can
            // use them without checks.
            if (ReferenceEquals(channelResolver, null))
                throw new ArgumentNullException("channelResolver");
            if (ReferenceEquals(providerService, null))
                throw new ArgumentNullException("providerService");
            if (ReferenceEquals(strategyEventService, null))
                throw new ArgumentNullException("strategyEventService");

            this.channelResolver = channelResolver;
            this.providerService = providerService;
            this.strategyEventService = strategyEventService;

            // One data context per service instance, so every factory made by CreateFactory shares
            // the same storage.
            this.sharedDataContext = new DataContext();
        }

        #endregion

        #region IContextDispatcher memebers

        #region IClientContextService Members

        /// <summary>
        /// Ñîçäàåò åäèíèöó èíôîðìàöèè î òóìîëü êëèåíòà, óêàçàííîãî â êà÷åñòâå ïàðàìåòðà, èñïîëüçóÿ êîíôèãóðàöèîííûå äàííûå.
        /// </summary>
        /// <param name="contextName">Èìÿ êëèíåòñîãî òóìîëü.</param>
        /// <returns>Åäèíèöà èíôîðìàöèè.</returns>
        public ClientContext InitializeDefaultContext(string contextName)
        {
            // Ïðîâåðÿåì èìÿ êëèåíòñêîãî òóìîëü.
            if (string.IsNullOrEmpty(contextName))
                throw new ArgumentNullException("contextName");
            
            // Îïðåäåëÿåì òèï êëèåíòñêîãî òóìîëü ïî èìåíè.
            string contextType = this.GetContextType(contextName);
            // Ïîëó÷àåì äåòàëüíîå îïèñàíèå êëèåíòñêîãî òóìîëü ïî åãî èìåíè.
            ContextDetails contextDetails = this.providerService.GetCollection<IContextProvider>(false).Get(contextType).InitializeDefaultContext(contextName);

            // The context type found by name is kept in the result, so a factory can later reach
            // the same provider that described it.
            return new ClientContext(contextType, contextDetails.Description, contextDetails.TransportRules, contextDetails.Channels);
        }

        /// <summary>
        /// Ñîçäàåò åäèíèöó èíôîðìàöè î òóìîëü êëèåíòà íà îñíîâå åãî îïèñàíèÿ.
        /// </summary>
        /// <param name="contextDescription">Îïèñàíèå êëèåíòñêîãî òóìîëü.</param>
        /// <returns>Åäèíèöà èíôîðìàöèè.</returns>
        public ClientContext InitializeContext(ContextDescription contextDescription)
        {
            // Only null is rejected here; an empty or unknown name in the description fails later,
            // inside GetContextType.
            if (ReferenceEquals(contextDescription, null))
                throw new ArgumentNullException("contextDescription");

            // Îïðåäåëÿåì òèïå êëèåíòñêîãî òóìîëü ïî èìåíè.
            string contextType = this.GetContextType(contextDescription.Name);
            // Ïîëó÷àåì äåòàëüíîå îïèñàíèå êëèåíòñêîãî òóìîëü ïî åãî èìåíè.
            ContextDetails contextDetails = this.providerService.GetCollection<IContextProvider>(false).Get(contextType).InitializeContext(contextDescription);
            
            return new ClientContext(contextType, contextDetails.Description, contextDetails.TransportRules, contextDetails.Channels);
        }

        /// <summary>
        /// Ïîëó÷àåò îïèñàíèå âñåõ âîçìîæíûõ òóìîëåé êëèåíòà äëÿ óêàçàííîãî òèïà êîíòåêñòà.
        /// </summary>
        /// <param name="contextName">Òèï êîíòåêñòà.</param>
        /// <returns>Åäèíèöà èíôîðìàöèè.</returns>
        public ContextDescription[] GetAvailableContext(string contextName)
        {
            // Ïðîâåðÿåì èìÿ êëèåíòñêîãî òóìîëü.
            if (string.IsNullOrEmpty(contextName))
                throw new ArgumentNullException("contextName");

            // Îïðåäåëÿåì òèï êëèåíòñêîãî òóìîëü ïî èìåíè.
            string contextType = this.GetContextType(contextName);
            // Ïîëó÷àåì îïèñàíèÿ êëèåíòñêîãî òóìîëü äëÿ çàäàííîãî òèïà.
            ContextDescription[] descriptions = this.providerService.GetCollection<IContextProvider>(false).Get(contextType).GetAvailableContext(contextName);

            // The provider's array is returned as is, without copying or filtering.
            return descriptions;
        }

        /// <summary>
        /// Ñîçäàåò ôàáðèêó îáúåêòîâ, ñîîòâåòñòâóþùóþ êëèåíòñêîìó òóìîëü.
        /// </summary>
        /// <param name="context">Åäèíèöà èíôîðìàöèè.</param>
        public IObjectFactory CreateFactory(ClientContext context)
        {
            if (ReferenceEquals(context, null))
                throw new ArgumentNullException("context");

            // Each call builds a new factory, but all factories get the same SharedDataContext,
            // resolver, provider service and event service.
            return new ObjectFactory(context, this.SharedDataContext, this.channelResolver, this.providerService, this.strategyEventService);
        }

        /// <summary>
        /// Ñîçäàåò ôàáðèêó îáúåêòîâ, ñîîòâåòñòâóþùóþ ïðîâàéäåðó.
        /// </summary>
        /// <param name="contextName">Èìÿ êëèåíòñêîãî òóìîëü.</param>
        public IObjectFactory CreateFactory(string contextName)
        {
            // Fails the same way InitializeDefaultContext does: a null or empty name, or a name no
            // provider knows or more than one provider claims.
            return CreateFactory(InitializeDefaultContext(contextName));
        }

        /// <summary>
        /// Ñîçäàåò ôàáðèêó îáúåêòîâ, ñîîòâåòñòâóþùóþ îïèñàíèþ êëèåíòñêîãî òóìîëÿ.
        /// </summary>
        /// <param name="contextDescription">Îïèñàíèå êëèåíòñêîãî òóìîëÿ.</param>
        public IObjectFactory CreateFactory(ContextDescription contextDescription)
        {
            return CreateFactory(InitializeContext(contextDescription));
        }

        /// <summary>
        /// Ïîëó÷àåò îáùåå äëÿ ñåàíñà èëè ñîåäèíåíèÿ õðàíèëèùå.
        /// </summary>
        public IDataContext SharedDataContext
        {
            get { return this.sharedDataContext; }
        }
        #endregion

        #endregion

        #region Private Methods

        // Îïðåäåëÿåò òèï òóìîëåé ïî åãî èìåíè.
        private string GetContextType(string contextName)
        {
            // Empty means no provider has claimed the name yet; a key that is itself empty would
            // never count as found.
            string contextType = string.Empty;
            // Every registered provider is checked, not only the first match, so an ambiguous name
            // can be detected.
            foreach (KeyValuePair<string, IContextProvider> item in providerService.GetCollection<IContextProvider>(false).Get(delegate { return true; }))
            {
                if (item.Value.HasContext(contextName))
                {
                    // A second provider claiming the same name throws instead of silently choosing
                    // one. For example, if providers "A" and "B" both report HasContext, the call
                    // fails.
                    if (!string.IsNullOrEmpty(contextType))
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_Context_Duplicated, contextName));

                    contextType = item.Key;
                }
            }

            // No provider claimed the name.
            if (string.IsNullOrEmpty(contextType))
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_Context_NotFound, contextName));

            return contextType;
        }
        #endregion
    }
}
