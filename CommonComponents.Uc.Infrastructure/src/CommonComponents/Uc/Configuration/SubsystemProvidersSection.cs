/*
 * Configuration section that holds the subsystem provider entries as its default collection, along
 * with log settings. Those settings are a log name (empty by default), a maximum log size
 * defaulting to 6 and a maximum number of log days defaulting to 32. GetRuntimeObject returns the
 * section itself after locking it, so code that obtains the section at run time gets a read-only
 * object.
 */
using System;
using System.Configuration;



namespace CommonComponents.Uc.Configuration 
{
	public sealed class SubsystemProvidersSection : ConfigurationSection
	{
		private static ConfigurationPropertyCollection _properties;
        
        private static readonly ConfigurationProperty _propProviderItemSettings;

		private static readonly ConfigurationProperty _propLogName;
		private static readonly ConfigurationProperty _propMaxLogSize;
		private static readonly ConfigurationProperty _propMaxLogDays;


		static SubsystemProvidersSection()
		{
			_properties = new ConfigurationPropertyCollection();
            
			// A null name with IsDefaultCollection lets provider entries appear directly inside
			// the section element.
			_propProviderItemSettings = new ConfigurationProperty(null, typeof (SubsystemProvidersSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

			_propLogName = new ConfigurationProperty("logName", typeof(string), "", ConfigurationPropertyOptions.None);
			_propMaxLogSize = new ConfigurationProperty("maxLogSize", typeof(Int32), 6, ConfigurationPropertyOptions.None);
			_propMaxLogDays = new ConfigurationProperty("maxLogDays", typeof(Int32), 32, ConfigurationPropertyOptions.None);
			
            _properties.Add(_propLogName);
			_properties.Add(_propMaxLogSize);
			_properties.Add(_propMaxLogDays);

            _properties.Add(_propProviderItemSettings);
		}
				
        protected override object GetRuntimeObject()
        {
            // After this call, setting LogName, MaxLogSize or MaxLogDays on the returned section
            // throws, because the element is read-only.
            SetReadOnly(); // Make this object readonly
            return this;  // Return self because we don't need a run-time object
        }

		protected override ConfigurationPropertyCollection Properties
		{
			get { return _properties; }
		}

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SubsystemProvidersSettingsCollection ProvidersSettings
        {
            get { return ((SubsystemProvidersSettingsCollection)(base[_propProviderItemSettings])); }
        }

		[ConfigurationProperty("logName")]
		public string LogName
		{
			get { return (string)base[_propLogName]; }
			set { base[_propLogName] = value; }
		}

		[ConfigurationProperty("maxLogSize")]
		public int MaxLogSize
		{
			get { return (int)base[_propMaxLogSize]; }
			set { base[_propMaxLogSize] = value; }
		}

		[ConfigurationProperty("maxLogDays")]
		public int MaxLogDays
		{
			get { return (int)base[_propMaxLogDays]; }
			set { base[_propMaxLogDays] = value; }
		}
	}

}
