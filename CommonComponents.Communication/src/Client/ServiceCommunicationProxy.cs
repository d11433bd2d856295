using System;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using CommonComponents.Communication.Properties;
using CommonComponents.Communication.Transport;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Client
{
    /// <summary>
    /// Выполняет перехват команд на обработку сообщений, производимых объектами-клиентами.
    /// Производит корректную инициализацию транспорта канала прокси клиента.
    /// </summary>
    /// <seealso cref="CommunicationProxy"/>
    internal sealed class ServiceCommunicationProxy : CommunicationProxy
    {
        /// <summary>
        /// The client context is required here, unlike in the base proxy, because the channel is
        /// resolved from the context's channel list.
        /// </summary>
        public ServiceCommunicationProxy(Type proxiedType, ClientContext clientContext, IDataContext sharedData,
            Guid factoryId, string channelName, IProviderService providerService, IStrategyEventService strategyEventService)
            : base(proxiedType, clientContext, sharedData, factoryId, strategyEventService)
        {
            if (ReferenceEquals(clientContext, null))
            {
                throw new ArgumentNullException("clientContext");
            }

            if (string.IsNullOrEmpty(channelName))
            {
                throw new ArgumentNullException("channelName");
            }

            if (ReferenceEquals(providerService, null))
            {
                throw new ArgumentNullException("providerService");
            }

            this.ChannelName = channelName;
            this.providerService = providerService;

            // The channel is bound in the constructor, so an unknown channel name fails at proxy
            // creation rather than on the first call.
            InitializeTransportChannel();
        }

        /// <summary>
        /// Имя транспортного канала взаимодействия с целевым объектом.
        /// </summary>
        /// <value>
        /// Имя транспортного канала взаимодействия с целевым объектом.
        /// </value>
        public string ChannelName { get; private set; }

        #region CommunicationProxy Overrides
        /// <summary>
        /// Открытый интерфейсный метод, предназначенный для вызова службами RealProxy
        /// или через удаленные вызовы в контексте, имеющим местный прокси вместе с сообщением
        /// вызова (вызов команды).
        /// <para>Переопределение базового класса <see cref="CommunicationProxy"/>. Производит переинициализацию транспортного канала
        /// в случае сбоя транспорта и повторяет вызов.</para> 
        /// </summary>
        /// <param name="msg">
        /// IMesage - интерфейс, который содержит сообщения, которые проходят через удаленные 
        /// или местный точки завершения.
        /// Представляет простую модель сообщения, которое доставляется в HostProvider и из него.
        /// </param>
        /// <returns>
        /// Сообщение, возвращаемое в качестве результата вызова.
        /// Возвращаемое значение может равняться null.
        /// </returns>
        public override IMessage Invoke(IMessage msg)
        {
            // Only transport failures are retried, and only once: the second call is outside the
            // try block, so a second failure propagates to the caller.
            try
            {
                return base.Invoke(msg);
            }
            catch (Transport.TransportException transportEx)
            {
                // The context must be reinitialized before the channel is rebuilt, because the
                // channel settings are read from the refreshed context.
                if (ReinitializeContext(transportEx))
                {
                    InitializeTransportChannel();
                    return base.Invoke(msg);
                }
                // Reached when reinitialization reports false; the original transport exception is
                // rethrown with its stack trace kept.
                throw;
            }
        }
        #endregion CommunicationProxy Overrides

        private void InitializeTransportChannel()
        {
            TransportChannelInfo curChannelConfig;
            // The channel name must exist in the current context's channel list; after
            // reinitialization the list comes from the server's answer.
            if (!ClientContext.Channels.TryGetChannel(this.ChannelName, out curChannelConfig))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.EM_TransportChannel_NotFound, this.ChannelName, ClientContext.Name));
            }

            ITransportChannelProvider cp = providerService.GetCollection<ITransportChannelProvider>(false).Get(curChannelConfig.ChannelType);
            TransportChannel = cp.GetChannel(curChannelConfig);
        }

        private bool ReinitializeContext(Transport.TransportException ex)
        {
            // The context provider is chosen by the client context's context type, and the
            // transport exception is not used in that choice.
            return providerService.GetCollection<IContextProvider>(false).Get(ClientContext.СontextType).TryToReinitializeContext(ClientContext);
        }

        private IProviderService providerService;
    }
}
