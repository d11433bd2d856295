/*
 * Describes one remote context in configuration: a name, a coordinator channel name, a channel
 * type and a default collection of contract entries. The three strings are required and must be at
 * least one character long. The element's key is taken from the name.
 */
namespace CommonComponents.Communication.Configuration
{
	using System;
	using System.Configuration;

	public sealed class RemoteContextElement : ConfigurationElement
	{
		private static ConfigurationPropertyCollection _properties;
		private static readonly ConfigurationProperty _propName;
		private static readonly ConfigurationProperty _propChannelName;
		private static readonly ConfigurationProperty _propChannelType;
		private static readonly ConfigurationProperty _propContracts;

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.Configuration.StringValidator.#ctor(System.Int32)")]
		static RemoteContextElement()
		{
			_propName = new ConfigurationProperty("name", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
			_propChannelName = new ConfigurationProperty("coordinatorChannelName", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
			_propChannelType = new ConfigurationProperty("channelType", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired);
			// As the default collection, contract entries can appear directly inside this element
			// without a wrapping tag.
			_propContracts = new ConfigurationProperty("contracts", typeof(HostContractElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
			_properties = new ConfigurationPropertyCollection();
			_properties.Add(_propName);
			_properties.Add(_propChannelName);
			_properties.Add(_propChannelType);
			_properties.Add(_propContracts);
		}

		/// <summary>
		/// Returns Name, the attribute its property definition flags as IsKey.
		/// </summary>
		internal string Key
		{
			get { return this.Name; }
		}

		[ConfigurationProperty("name", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
		public string Name
		{
			get { return (string)this[_propName]; }
			set { this[_propName] = value; }
		}

		[ConfigurationProperty("coordinatorChannelName", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
		public string CoordinatorChannelName
		{
			get { return (string)this[_propChannelName]; }
			set { this[_propChannelName] = value; }
		}

		[ConfigurationProperty("channelType", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
		public string ChannelType
		{
			get { return (string)this[_propChannelType]; }
			set { this[_propChannelType] = value; }
		}

		[ConfigurationProperty("contracts", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
		public HostContractElementCollection Contracts
		{
			// Has no setter, so contract entries are changed through the returned collection
			// rather than by replacing it.
			get { return (HostContractElementCollection)this[_propContracts]; }
		}
	}
}
