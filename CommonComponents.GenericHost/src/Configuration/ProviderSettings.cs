/*
 * Describes one configured provider, keyed by a required, non-empty `contractType`, with a nested
 * collection of operation settings. The static constructor builds the property definitions once
 * and registers both of them in `_properties`. The indexer reads the values through those
 * definitions. `Key` exposes the contract type so a parent collection can use it as the element
 * key.
 */
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    public sealed class ProviderSettings : ConfigurationElement
    {
        #region Construction

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propContractType;
        private static readonly ConfigurationProperty _propInstances;

        static ProviderSettings()
        {
            _propInstances = new ConfigurationProperty(null,
                                                       typeof (ProviderOperationSettingsCollection),
                                                       null,
                                                       ConfigurationPropertyOptions.IsDefaultCollection);


            // `StringValidator(1)` requires at least one character, and `IsKey` makes the contract
            // type the element's identity within its collection.
            _propContractType = new ConfigurationProperty("contractType",
                                                          typeof (string),
                                                          null,
                                                          null,
                                                          new StringValidator(1),
                                                          ConfigurationPropertyOptions.IsRequired |
                                                          ConfigurationPropertyOptions.IsKey);

            // This is the definition that is registered. It is named `instances`, but it is
            // flagged as the default collection.
            _propInstances = new ConfigurationProperty("instances",
                                                       typeof (ProviderOperationSettingsCollection),
                                                       null,
                                                       ConfigurationPropertyOptions.IsDefaultCollection);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propContractType);
            _properties.Add(_propInstances);
        }

        #endregion

        #region ConfigurationSection

        /// <summary>
        /// Returns the same value as `ContractType`. A null or missing contract type is rejected by
        /// the required flag and the validator.
        /// </summary>
        internal string Key
        {
            get { return ContractType; }
        }

        [ConfigurationProperty("contractType", Options = ConfigurationPropertyOptions.IsRequired)]
        public string ContractType
        {
            get { return (string) this[_propContractType]; }
            set { this[_propContractType] = value; }
        }

        [ConfigurationProperty("instances", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public ProviderOperationSettingsCollection Operations
        {
            get { return (ProviderOperationSettingsCollection) this[_propInstances]; }
        }

        #endregion
    }
}
