/*
 * Describes one client channel in configuration by two required attributes, a name and an address,
 * both marked as key, while the element's own Key property returns only the name.
 */
using System.Configuration;

namespace CommonComponents.Communication.Transport.Remoting.Configuration
{
    /// <summary>
    /// Êëèåíòñêèé êàíàë dot net remoting.
    /// </summary>
    public sealed class ClientChannelElement : ConfigurationElement
    {
        #region Private Static Fields
        
        private static ConfigurationPropertyCollection _properties;
        
        /// <summary>
        /// StringValidator(1) sets a minimum length of one, so an empty name fails validation;
        /// IsRequired makes a missing attribute a configuration error.
        /// </summary>
        private static readonly ConfigurationProperty _propName = new ConfigurationProperty(
                "name", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
        
        /// <summary>
        /// Being marked as key alongside the name, the address also takes part in identifying this
        /// element within a configuration collection.
        /// </summary>
        private static readonly ConfigurationProperty _propAddress = new ConfigurationProperty(
                "address", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
        
        #endregion

        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="ClientChannelElement"/>.
        /// </summary>
        static ClientChannelElement()
        {
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propAddress);
        }
        
        /// <summary>
        /// Returns only Name, although both Name and Address are declared as keys.
        /// </summary>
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
            // Reads the stored value through the static property object and casts it to string.
            get { return (string)this[_propName]; }
            set { this[_propName] = value; }
        }

        /// <summary>
        /// Àáñîëþòíûé àäðåñ ôàáðèêè îáúåêòîâ êàíàëà.
        /// </summary>
        [ConfigurationProperty("address", DefaultValue = "", 
                Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public string Address
        {
            get { return (string)this[_propAddress]; }
            set { this[_propAddress] = value; }
        }
        #endregion
    }
}
