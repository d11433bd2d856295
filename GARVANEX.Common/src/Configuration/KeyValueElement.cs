/*
 * Declares a configuration element with a required string attribute "key", marked as the element's
 * key, and an optional string attribute "value". Both property descriptors are static and
 * registered once into a shared collection that Properties returns, and Key and Value read and
 * write through the base indexer with those same descriptors.
 */
namespace GARVANEX.Common.Configuration
{
    using System.Configuration;

    /// <summary>
    /// Представляет пары &lt;ключ, значение&gt; в конфигурационном файле
    /// </summary>
    public class KeyValueElement : ConfigurationElement
    {
        private static readonly ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
        /// <summary>
        /// StringValidator(1) demands at least one character, and IsRequired makes a missing "key"
        /// attribute a configuration error.
        /// </summary>
        private static readonly ConfigurationProperty _propKey = new ConfigurationProperty(
            "key", 
            typeof(string), 
            null, 
            null,
            new StringValidator(1),
            ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
        /// <summary>
        /// With options None the attribute may be absent, and Value then returns null.
        /// </summary>
        private static readonly ConfigurationProperty _propValue = new ConfigurationProperty(
            "value", 
            typeof(string), 
            null, 
            null,
            new StringValidator(1), 
            ConfigurationPropertyOptions.None);

        static KeyValueElement()
        {            
            // The static constructor runs once per type, so every instance shares these two
            // registrations.
            _properties.Add(_propKey);
            _properties.Add(_propValue);
        }

        /// <summary>
        /// Коллекция свойств/атрибутов
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties;}
        }

        /// <summary>
        /// Ключ
        /// </summary>
        public string Key
        {
            get { return (string) base[_propKey]; }
            set { base[_propKey] = value; }
        }

        /// <summary>
        /// Значение
        /// </summary>
        public string Value
        {
            get { return (string)base[_propValue]; }
            set { base[_propValue] = value; }
        }
    }
}
