/*
 * Chooses the transport channel name for a contract type within a client context. Rules are tried
 * from most to least specific: exact contract type, then the assembly's full name, then the
 * namespace. If none matches, the context's default channel is used. If the context has no default
 * channel either, the call fails with InvalidOperationException.
 */
using System;

using CommonComponents.Communication.Properties;

namespace CommonComponents.Communication
{
    internal sealed class TransportChannelResolver : ITransportChannelResolver
    {
        #region Интерфейс ITransportChannelResolver

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// ITransportChannelResolver reference.
        /// </summary>
        string ITransportChannelResolver.Resolve(Type contractType, ClientContext clientContext)
        {
            if (object.ReferenceEquals(contractType, null)) throw new ArgumentNullException("contractType");
            if (object.ReferenceEquals(clientContext, null)) throw new ArgumentNullException("clientContext");

            //Ресолвим транспортный канал по его имени
            string channelName;
            if (!ResolveChannel(contractType, clientContext.TransportRules, out channelName))
            {
                Transport.TransportChannelInfo defaultChannel = clientContext.Channels.DefaultChannel;
                // The message names the contract type and the context instance name to show which
                // resolution failed.
                if (object.ReferenceEquals(defaultChannel, null)) throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.EM_TransportChannel_NotResolved, contractType.FullName, clientContext.Description.InstanceName));

                channelName = defaultChannel.Name;
            }
            return channelName;
        }

        bool ResolveChannel(Type contractType, TransportRules rules, out string channelName)
        {
            // E.g. for contract Foo.Bar.IService, a rule for that exact type wins over one for its
            // assembly, which wins over one for namespace "Foo.Bar"; a rule for "Foo" alone never
            // matches.
            if (rules.ContractRules.TryGetValue(contractType, out channelName)) return true;
            if (rules.AssemblyRules.TryGetValue(contractType.Assembly.FullName, out channelName)) return true;
            if (rules.NamespaceRules.TryGetValue(contractType.Namespace, out channelName)) return true;

            return false;
        }

        #endregion
    }
}
