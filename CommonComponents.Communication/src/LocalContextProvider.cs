/*
 * Provides execution contexts whose settings live in the local CommunicationSection of the host's
 * configuration. On the first request for a name, it finds the LocalContextElement whose name
 * matches ordinally, builds a ContextDetails from its description, transport rules and channels,
 * and caches it under that name. The cache is copy-on-write: under a lock, a copy of the
 * dictionary gets the new entry and then replaces the stored reference, so lookups that run
 * without the lock see either the old or the new dictionary. Availability checks and description
 * queries consult the cache or the configuration directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;
using CommonComponents.Communication.Configuration;
using CommonComponents.Communication.Properties;

namespace CommonComponents.Communication
{
    /// <summary>
    /// Представляет провайдера контекста для выполнения команд в контексте хоста
    /// в котором развернут данных провайдер.
    /// </summary>
    internal sealed class LocalContextProvider : IContextProvider
    {
        #region Поля

        IConfigurationSourceService configService;
        IProviderService providerService;
        /// <summary>
        /// Cache of built contexts keyed by name; a published dictionary is never modified, only
        /// replaced as a whole by SwapContexts.
        /// </summary>
        Dictionary<string, ContextDetails> contexts = new Dictionary<string, ContextDetails>();
        /// <summary>
        /// Serializes context creation so that concurrent first calls for one name build and store
        /// a single ContextDetails.
        /// </summary>
        object lockObject = new object();

        #endregion

        #region Ctor

        /// <summary>
        /// Инициализирует новый экземпляр объекта провайдера.
        /// </summary>
        /// <param name="configService">Служба, предоставляющая данные конфигурации.</param>
        /// <param name="providerService">Служба провайдеров.</param>
        public LocalContextProvider(IConfigurationSourceService configService, IProviderService providerService)
        {
            if (object.ReferenceEquals(configService, null)) throw new ArgumentNullException("configService");
            if (object.ReferenceEquals(providerService, null)) throw new ArgumentNullException("providerService");

            this.configService = configService;
            this.providerService = providerService;
        }

        #endregion
        #region Интерфейс IContextProvider

        /// <summary>
        /// Проверяет, доступен ли заданный контекст.
        /// </summary>
        /// <param name="contextName">Локальное имя провайдера контекста.</param>
        public bool HasContext(string contextName)
        {
            // An empty name is rejected with ArgumentNullException as well, not ArgumentException.
            if (string.IsNullOrEmpty(contextName)) throw new ArgumentNullException("contextName");

            //Все контексты инициализируются локально
            ContextDetails details;
            // A cached context counts as available without reading the configuration again.
            if (contexts.TryGetValue(contextName, out details)) return true;

            LocalContextElement contextConfig;
            // Otherwise, availability means a configuration entry with exactly this name exists; a
            // missing CommunicationSection makes this throw instead of returning false.
            return TryGetContextConfig(contextName, out contextConfig);
        }

        /// <summary>
        /// Выполняет инициализацию контекста исполнения.
        /// </summary>
        /// <param name="contextName">Локальное имя провайдера контекста.</param>
        public ContextDetails InitializeDefaultContext(string contextName)
        {
            if (string.IsNullOrEmpty(contextName)) throw new ArgumentNullException("contextName");

            //Все контексты инициализируются локально
            ContextDetails clientContext;
            // Unlocked fast path; the check is repeated under the lock because another thread may
            // have stored the name between this check and taking the lock.
            if (!contexts.TryGetValue(contextName, out clientContext))
            {
                lock (lockObject)
                {
                    if (!contexts.TryGetValue(contextName, out clientContext))
                    {
                        // Throws InvalidOperationException when no entry matches; nothing is
                        // cached then, so a later call tries the configuration again.
                        LocalContextElement contextConfig = LookupContextConfig(contextName);
                        clientContext = new ContextDetails(
                            LoadHostDescription(contextConfig),
                            ConfigurationConverter.ConvertRules(contextConfig.TransportRules),
                            ConfigurationConverter.ConvertChannels(contextConfig.TransportChannels)
                        );

                        // The entry goes into a copy, not the live dictionary, because readers at
                        // the unlocked checks may be using it; e.g. with {a} stored, initializing
                        // "b" builds {a, b}, and readers keep seeing {a} until the swap.
                        var newContexts = CloneContexts();
                        newContexts.Add(contextName, clientContext);
                        SwapContexts(newContexts);
                    }
                }
            }
            // Returns the cached instance, so every call for the same name yields the same
            // ContextDetails object.
            return clientContext;
        }

        /// <summary>
        /// Выполняет инициализацию контекста исполнения.
        /// </summary>
        /// <param name="contextDescription">Описание контекста исполнения.</param>
        public ContextDetails InitializeContext(ContextDescription contextDescription)
        {
            // Only InstanceName from the description is used; the other fields do not affect which
            // context is returned.
            return InitializeDefaultContext(contextDescription.InstanceName);
        }

        /// <summary>
        /// Возвращает описания контекстов,
        /// предоставляемых провайдером контекста.
        /// </summary>
        /// <param name="contextName">Локальное имя провайдера контекста.</param>
        /// <returns> Массив описаний хостов.</returns>
        public ContextDescription[] GetAvailableContext(string contextName)
        {
            if (string.IsNullOrEmpty(contextName)) throw new ArgumentNullException("contextName");
            // Reads the configuration on every call and neither consults nor fills the cache; the
            // result always holds exactly one description.
            LocalContextElement contextConfig = LookupContextConfig(contextName);
            return new ContextDescription[] { LoadHostDescription(contextConfig) };
        }

        /// <summary>
        /// Производит переинициализации заданного контекста.
        /// </summary>
        /// <param name="context">Переинициализуремый контекст.</param>
        public bool TryToReinitializeContext(ContextDetails context)
        {
            return false;
        }

        #endregion

        #region Обслуживание контекстов

        /// <summary>
        /// Возвращает копию внутреннего словаря контекстов.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, ContextDetails> CloneContexts()
        {
            // The copy constructor copies the entries only; the ContextDetails objects are shared
            // between the old and new dictionaries.
            return new Dictionary<string, ContextDetails>(contexts);
        }

        /// <summary>
        /// Заменяет хранимый словарь контекстов на новый.
        /// </summary>
        /// <param name="newContexts">Новый словарь.</param>
        private void SwapContexts(Dictionary<string, ContextDetails> newContexts)
        {
            contexts = newContexts;
            // A full fence after publishing the new reference keeps that write from being
            // reordered with the memory operations that follow it.
            System.Threading.Thread.MemoryBarrier();
        }

        #endregion

        #region Поиск/получение конфигурации контекстов

        LocalContextElement LookupContextConfig(string contextName)
        {
            LocalContextElement contextConfig;
            // Converts a missing entry into an exception whose message is formatted from resources
            // with the requested name.
            if (!TryGetContextConfig(contextName, out contextConfig))
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, Resources.EM_ContextDetails_NotFound, contextName)
                );
            return contextConfig;
        }

        bool TryGetContextConfig(string hostName, out LocalContextElement contextConfig)
        {
            contextConfig = null;

            CommunicationSection config;
            // The first CommunicationSection is required; if it is absent, this throws rather than
            // reporting that the context is missing.
            if (!configService.TryGetFirstSection<CommunicationSection>(out config))
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_CommunicationSection_NotFound));

            // Linear scan where the first match wins; the ordinal comparison is case-sensitive, so
            // "Local" does not match "local".
            foreach (LocalContextElement localHost in config.ClientContext.LocalContexts)
            {
                if (string.Equals(localHost.Name, hostName, StringComparison.Ordinal))
                {
                    contextConfig = localHost;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Загружает описание локального контекста исполнения из конфигурации.
        /// </summary>
        /// <param name="contextConfig">Конфигурация контекста исполнения.</param>
        /// <returns>Описание контекста исполнения.</returns>
        public static ContextDescription LoadHostDescription(LocalContextElement contextConfig)
        {
            // The context name is passed as both of the first two arguments, followed by true and
            // the configured host description.
            return new ContextDescription(contextConfig.Name, contextConfig.Name, true, contextConfig.HostDescription);
        }

        #endregion
    }
}
