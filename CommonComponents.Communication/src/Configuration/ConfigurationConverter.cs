using System;
using System.Collections.Generic;
using System.Reflection;
using CommonComponents.Communication.Transport;
using CommonComponents.Communication.Utility;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// A static class that provides methods to convert Communication framework configuration settings to CommonComponents objects.
    /// </summary>
    public static class ConfigurationConverter
    {
        /// <summary>
        /// Creates a new <see cref="TransportRules"/> object from a <see cref="RulesElement"/> object.
        /// </summary>
        /// <param name="rulesConfig">The <see cref="RulesElement"/> object supplying the configuration settings.</param>
        /// <returns>A <see cref="TransportRules"/> object.</returns>
        public static TransportRules ConvertRules(RulesElement rulesConfig)
        {
            // Any bad entry throws and stops the whole conversion; no partial rules are returned.
            if (object.ReferenceEquals(rulesConfig, null))
            {
                throw new ArgumentNullException("rulesConfig");
            }

            Dictionary<Type, string> contractRules = new Dictionary<Type, string>();
            foreach (ContractRuleElement item in rulesConfig.ContractRules)
            {
                // Type.GetType with throwOnError true fails on an unresolvable type, and Add
                // throws when two entries resolve to the same Type.
                contractRules.Add(Type.GetType(item.ContractType, true), item.ChannelName);
            }

            Dictionary<string, string> assemblyRules = new Dictionary<string, string>();
            foreach (AssemblyRuleElement item in rulesConfig.AssemblyRules)
            {
                // Names are normalised through AssemblyName, so equivalent spellings collide and
                // throw a duplicate key error.
                assemblyRules.Add(new AssemblyName(item.AssemblyName).FullName, item.ChannelName);
            }

            Dictionary<string, string> namespaceRules = new Dictionary<string, string>();
            foreach (NamespaceRuleElement item in rulesConfig.NamespaceRules)
            {
                // Namespaces are matched as written; duplicates throw.
                namespaceRules.Add(item.Namespace, item.ChannelName);
            }

            return new TransportRules(contractRules, assemblyRules, namespaceRules);
        }

        /// <summary>
        /// Creates a new <see cref="TransportChannelList"/> object from a <see cref="TransportChannelElementCollection"/> object.
        /// </summary>
        /// <param name="channelsConfig">The <see cref="TransportChannelElementCollection"/> object supplying the configuration settings.</param>
        /// <returns>A <see cref="TransportChannelList"/> object.</returns>
        public static TransportChannelList ConvertChannels(TransportChannelElementCollection channelsConfig)
        {
            if (object.ReferenceEquals(channelsConfig, null))
            {
                throw new ArgumentNullException("channelsConfig");
            }

            List<TransportChannelInfo> channels = new List<TransportChannelInfo>();
            // The collection order and the IsDefault flags are passed through unchanged; no check
            // is made for one default.
            foreach (TransportChannelElement item in channelsConfig)
            {
                TransportChannelInfo channelInfo = new TransportChannelInfo(item.Name, item.ChannelType, item.IsDefault);
                channels.Add(channelInfo);
            }

            return new TransportChannelList(channels);
        }
    }
}
