/*
 * Describes one namespace rule with two required, non-empty attributes: "namespace", which is used
 * as the key, and "channelName". The static constructor defines both properties once, each with a
 * StringValidator of minimum length 1, so an empty string is rejected. The accessors read and
 * write through the base indexer with those definitions. Key returns the namespace value, which is
 * the attribute marked IsKey.
 */
using System;
using System.Configuration; 

namespace CommonComponents.Communication.Configuration
{
    public sealed class NamespaceRuleElement : ConfigurationElement
    {
        static NamespaceRuleElement()
        {
            _propName = new ConfigurationProperty("namespace", typeof(string), null, null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            _propChannelName = new ConfigurationProperty("channelName", typeof(string), null, null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propChannelName); 
        }

        internal string Key
        {
            get { return Namespace; }
        }

        [ConfigurationProperty("namespace", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public String Namespace
        {
            get { return (string)base[_propName]; }
            set { base[_propName] = value; }
        }

        [ConfigurationProperty("channelName", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public String ChannelName
        {
            get { return (string)base[_propChannelName]; }
            set { base[_propChannelName] = value; }
        }

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propChannelName;
    }
}
