using System;
using System.Globalization;
using System.Runtime.Remoting.Channels;
using CommonComponents.Communication.Transport.Remoting.Configuration;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;
using CommonComponents.Communication.Properties;
using CommonComponents.Communication.Utility;

namespace CommonComponents.Communication.Transport.Remoting.Strategies
{
    /// <summary>
    /// Стратегия на критерии <see cref="ConfigureChannelHostStrategyCriteria"/>,
    /// которая конфигурирует устройство приема сообщений для сервера.
    /// </summary>
    /// <see cref="ConfigureChannelHostStrategyCriteria"/>
    public sealed class ConfigureChannelHostStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Обработчик предварительных действий стратегии, который
        /// конфигурирует устройства приема сообщений для сервера.
        /// </summary>
        /// <param name="context">
        /// Контекст выполнения цепочки обязанностей.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// Наследуется всеми бросаемыми из методов данного класса
        /// исключениями, если была запрошена конфигурация для несуществующего транспортного канала.
        /// Оригинальное исключение возможно доступно через <see cref="Exception.InnerException"/>
        /// в случае если исключение было сгенерированно не самой библиотекой, а в результате
        /// сбоя подключения или инициализации других подсистем.
        /// </exception>
        [PreHandler]
        public void PreHander(IStrategyContext context)
        {
            // The transport channel description must already be registered as a lifetime policy by
            // an earlier step in the chain; the check below fails fast when it is missing.
            TransportChannelInfo transportConfig = context.Policies.Acquire<ILifetimePolicy>().Get(typeof(TransportChannelInfo)).GetValue<TransportChannelInfo>();

            ContextGuard.PolicyNotNull(typeof(TransportChannelInfo), transportConfig);

            IConfigurationSourceService configService = GetConfigurationSourceService(context);

            RemotingTransportSection section = configService.GetFirstSection<RemotingTransportSection>();

            // Only the first service channel whose name matches ordinally (case-sensitive) is
            // used; later entries with the same name are ignored.
            foreach (ServiceChannelElement channelItem in section.ServiceChannels)
            {
                if (channelItem.Name.Equals(transportConfig.Name, StringComparison.Ordinal))
                {
                    SinkProviderElement curSinkElem = channelItem.SinkProvider;

                    // Passing true makes an unresolvable type name throw instead of returning
                    // null, so a misspelt type in configuration fails here rather than with a null
                    // reference.
                    Type curSinlProviderType = Type.GetType(curSinkElem.Type, true);

                    // The sink provider type must expose a constructor that accepts the element's
                    // dynamic properties, otherwise activation throws.
                    IServerChannelSinkProvider sinkProvider = (IServerChannelSinkProvider)
                        Activator.CreateInstance(curSinlProviderType, curSinkElem.DinamicProperties);

                    // The sink provider is built first because the receiver's constructor takes it
                    // as its second argument.
                    Type curChannelReceiverType = Type.GetType(channelItem.Type, true);

                    IChannelReceiver receiver = (IChannelReceiver)
                        Activator.CreateInstance(curChannelReceiverType, channelItem.DinamicProperties, sinkProvider);

                    // The created receiver becomes the chain's result, and the method returns so
                    // that the "not found" exception below is never reached.
                    context.Existing = receiver;
                    return;
                }
            }
            // Reached only when no configured service channel carries the requested name,
            // including when the section has no channels.
            throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_ServerChannel_ConfigNotFound, transportConfig.ChannelType, transportConfig.Name));
        }

    }
}
