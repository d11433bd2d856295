/*
 * Describes one strategy entry: a required, non-empty `name` that serves as its key, and a
 * required, non-empty `instanceType` string. `ApplyStrategyConfigurationStrategy` passes the
 * instance type to a strategy builder. The static constructor builds both property definitions
 * once and registers them in `_properties`. The accessors read and write through those
 * definitions.
 */
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    public sealed class StrategyItemSettings : ConfigurationElement
    {
        #region Construction

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propInstanseType;

        static StrategyItemSettings()
        {
            // Because of `IsKey`, two entries with the same name count as the same element within
            // their collection.
            _propName = new ConfigurationProperty("name",
                                                  typeof (string),
                                                  null,
                                                  null,
                                                  new StringValidator(1),
                                                  ConfigurationPropertyOptions.IsRequired |
                                                  ConfigurationPropertyOptions.IsKey);

            // `InstanceType` is kept as a raw string here and is only interpreted when the
            // strategy is built.
            _propInstanseType = new ConfigurationProperty("instanceType",
                                                          typeof (string),
                                                          null,
                                                          null,
                                                          new StringValidator(1),
                                                          ConfigurationPropertyOptions.IsRequired);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propInstanseType);
        }

        #endregion

        #region ConfigurationSection

        /// <summary>
        /// Returns `Name` so a parent collection can look up elements by strategy name.
        /// </summary>
        internal string Key
        {
            get { return Name; }
        }

        [ConfigurationProperty("name", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
        public string Name
        {
            get { return (string) this[_propName]; }
            set { this[_propName] = value; }
        }

        [ConfigurationProperty("instanceType")]
        public string InstanceType
        {
            get { return (string) this[_propInstanseType]; }
            set { this[_propInstanseType] = value; }
        }

        #endregion
    }
}
