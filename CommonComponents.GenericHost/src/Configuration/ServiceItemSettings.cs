using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Represents service with its configuration used in factory instantiation.
    /// </summary>
    public sealed class ServiceItemSettings : ConfigurationElement
    {
        #region Configuration designer

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propServiceRegiasterAs;
        private static readonly ConfigurationProperty _propServiceInstanseType;
        private static readonly ConfigurationProperty _propAddOnDemand;

        static ServiceItemSettings()
        {
            // The name is the element key, so duplicate service names in one section collide.
            _propName = new ConfigurationProperty( "name", typeof( string ), null,
                null, new StringValidator( 1 ), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey );
            // Both type names are required and non-empty; instanceType is resolved to a type when
            // the services strategy applies this configuration.
            _propServiceInstanseType = new ConfigurationProperty( "instanceType", typeof( string ), null,
                null, new StringValidator( 1 ), ConfigurationPropertyOptions.IsRequired );
            // registerAs is required by this descriptor even though the services strategy falls
            // back to the instance type when the value it receives is empty.
            _propServiceRegiasterAs = new ConfigurationProperty( "registerAs", typeof( string ), null,
                null, new StringValidator( 1 ), ConfigurationPropertyOptions.IsRequired );
			// Defaults to false, so services are created eagerly unless addOnDemand is set.
			_propAddOnDemand = new ConfigurationProperty( "addOnDemand", typeof( bool ), false,
				null, null, ConfigurationPropertyOptions.None );
			
			_properties = new ConfigurationPropertyCollection();
			_properties.Add(_propName);
            _properties.Add( _propServiceInstanseType );
            _properties.Add( _propServiceRegiasterAs );
			_properties.Add(_propAddOnDemand);
		}		

		#endregion // Configuration designer

        /// <summary>
        /// Collection key, identical to the service name.
        /// </summary>
        internal string Key { get { return Name; } }

        /// <summary>
        /// Gets or sets the type of the instance.
        /// </summary>
        /// <value>The type of the instance.</value>
        [ConfigurationProperty("instanceType", Options = ConfigurationPropertyOptions.IsRequired)]
        public string InstanceTypeName
        {
            get { return (string)base[_propServiceInstanseType]; }
            set { base[_propServiceInstanseType] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the type the service is registered as.
        /// </summary>
        /// <value>The name of the type the service is registered as.</value>
        [ConfigurationProperty("registerAs", Options = ConfigurationPropertyOptions.IsRequired)]
        public string RegisterAsTypeName
        {
            get { return (string)base[_propServiceRegiasterAs]; }
            set { base[_propServiceRegiasterAs] = value; }
        }

		/// <summary>
		/// Gets or sets a value indicating whether the service should be added on demand.
		/// </summary>
		/// <value><c>true</c> if add on demand; otherwise, <c>false</c>.</value>
		[ConfigurationProperty( "addOnDemand", Options = ConfigurationPropertyOptions.None )]
		public bool AddOnDemand
		{
			get { return (bool)base[_propAddOnDemand]; }
			set { base[_propAddOnDemand] = value; }
		}

		/// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        /// <value>The name of the service.</value>
        [ConfigurationProperty("name", DefaultValue = "", IsRequired = true, IsKey = true, Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public string Name
        {
            get { return (string)base[_propName]; }
            set { base[_propName] = value; }
        }
    }
}
