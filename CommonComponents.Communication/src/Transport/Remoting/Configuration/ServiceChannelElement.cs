/*
 * Describes one server channel in configuration: a required name that serves as its key, a
 * required type name, an optional sink provider element, and any further attributes. Attributes
 * that match none of the declared properties are collected into a private dictionary during
 * deserialization instead of causing an error, and DinamicProperties hands out a copy of them.
 */
using System.Collections.Generic;
using System.Configuration;

namespace CommonComponents.Communication.Transport.Remoting.Configuration
{
    /// <summary>
    /// Ñåðâåðíûé êàíàë dot net remoting.
    /// </summary>
    public sealed class ServiceChannelElement : ConfigurationElement
    {
        #region Private Static Fields

        private static ConfigurationPropertyCollection _properties;
        
        private static readonly ConfigurationProperty _propName = new ConfigurationProperty(
                "name", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
        
        /// <summary>
        /// Required with a minimum length of one, but unlike the name it is not marked as key.
        /// </summary>
        private static readonly ConfigurationProperty _propType = new ConfigurationProperty(
                "type", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired);
        
        /// <summary>
        /// Options None makes the sink provider child element optional.
        /// </summary>
        private static readonly ConfigurationProperty _propSinkProvider = new ConfigurationProperty("sinkProvider", typeof(SinkProviderElement), null, ConfigurationPropertyOptions.None);

        #endregion
        
        #region Private Instance Fields

        /// <summary>
        /// Filled only by OnDeserializeUnrecognizedAttribute; values are stored as the raw
        /// attribute strings.
        /// </summary>
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        #endregion

        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="ServiceChannelElement"/>.
        /// </summary>
        static ServiceChannelElement()
        {
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propType);
            _properties.Add(_propSinkProvider);
        }
        
        internal string Key
        {
            get { return this.Name; }
        }

        #region Properties

        /// <summary>
        /// Èìÿ êàíàëà.
        /// </summary>
        [ConfigurationProperty("name", DefaultValue = "", 
                Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public string Name
        {
            get { return (string)this[_propName]; }
            set { this[_propName] = value; }
        }

        /// <summary>
        /// Ïîëíîå êâàëèôèöèðîâàííîå èìÿ òèïà ôàáðèêè îáúåêòîâ.
        /// </summary>
        [ConfigurationProperty("type", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired)]
        public string Type
        {
            get { return (string)this[_propType]; }
            set { this[_propType] = value; }
        }

        /// <summary>
        /// Ïðîâàéäåð ïîñëåäîâàòåëåé îáîðô÷èêîâ.
        /// </summary>
        [ConfigurationProperty("sinkProvider", Options = ConfigurationPropertyOptions.None)]
        public SinkProviderElement SinkProvider
        {
            get { return (SinkProviderElement)this[_propSinkProvider]; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // When a name is already present the earlier value is kept and the new one ignored.
            if (!this.properties.ContainsKey(name))
                this.properties.Add(name, value);

            // Returning true tells the configuration system the attribute was handled, so unknown
            // attributes do not raise a configuration error.
            return true;
        }

        /// <summary>
        /// Ïîå÷àåò äèíàìè÷åñêèå ñâîéñòâà è èõ çíà÷åíèå.
        /// </summary>
        public IDictionary<string, object> DinamicProperties
        {
            // Returns a new dictionary each time, so callers can change the result without
            // touching the element's own entries.
            get { return new Dictionary<string, object>(this.properties); }
        }

        #endregion
    }
}
