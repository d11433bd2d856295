/*
 * Lets the configuration system read the remoting client channel list. It creates a
 * ClientChannelElement for every entry it parses and files it under that element's Key.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Transport.Remoting.Configuration
{
    /// <summary>
    /// Collection of <see cref="ClientChannelElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(ClientChannelElement))]
    public sealed class ClientChannelElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Keys are matched with OrdinalIgnoreCase, so a key differing only in letter case finds
        /// the same entry.
        /// </summary>
        public ClientChannelElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ClientChannelElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ClientChannelElement)element).Key;
        }
    }
}
