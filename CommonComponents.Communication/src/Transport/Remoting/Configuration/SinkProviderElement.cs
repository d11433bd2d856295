/*
 * Describes a sink provider in configuration by a required type name, which is also its key. Any
 * other attributes are kept as name and value pairs through the same unrecognized-attribute
 * handling used for server channels.
 */
using System.Collections.Generic;
using System.Configuration;

namespace CommonComponents.Communication.Transport.Remoting.Configuration
{
    /// <summary>
    /// Ïðîâàéäåð ïîñëåäîâàòåëåé îáîðô÷èêîâ.
    /// </summary>
    public sealed class SinkProviderElement : ConfigurationElement
    {
        #region Private Static Fields
        
        private static ConfigurationPropertyCollection _properties;

        /// <summary>
        /// Minimum length one, required and marked as key; the Key property below returns this same
        /// type name.
        /// </summary>
        private static readonly ConfigurationProperty _propType = new ConfigurationProperty(
                "type", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
        
        #endregion
        
        #region Private Instance Fields
        
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        #endregion

        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="SinkProviderElement"/>.
        /// </summary>
        static SinkProviderElement()
        {
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propType);
        }
        
        internal string Key
        {
            get { return this.Type; }
        }

        #region Properties

        /// <summary>
        /// Ïîëíîå êâàëèôèöèðîâàííîå èìÿ òèïà ïðîâàéäåðà ëîãîâ.
        /// </summary>
        [ConfigurationProperty("type", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired)]
        public string Type
        {
            get { return (string)this[_propType]; }
            set { this[_propType] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // A repeated name keeps its first value.
            if (!this.properties.ContainsKey(name))
                this.properties.Add(name, value);

            // Returning true accepts the unknown attribute instead of letting deserialization
            // fail.
            return true;
        }

        /// <summary>
        /// Ïîë÷àåò äèíàìè÷åñêèå ñâîéñòâà è èõ çíà÷åíèå.
        /// </summary>
        public IDictionary<string, object> DinamicProperties
        {
            // A fresh copy per call; changes to it do not reach the stored attributes.
            get { return new Dictionary<string, object>(this.properties); }
        }

        #endregion
    }
}
