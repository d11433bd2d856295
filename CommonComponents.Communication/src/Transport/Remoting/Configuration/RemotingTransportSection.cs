/*
 * Defines the remoting transport configuration section, which holds a collection of client channel
 * elements and a collection of service channel elements. Both collections are defined once in the
 * static constructor and read through the base indexer.
 */
namespace CommonComponents.Communication.Transport.Remoting.Configuration
{
	using System.Configuration;
	using CommonComponents.Shared;

	public sealed class RemotingTransportSection : ConfigurationSection
	{
		private static ConfigurationPropertyCollection _properties;
		private static readonly ConfigurationProperty _propClientChannels;
		private static readonly ConfigurationProperty _propServiceChannels;

		static RemotingTransportSection()
		{
			// clientChannels and serviceChannels are the XML names that each collection is read
			// from.
			_propClientChannels = new ConfigurationProperty("clientChannels", typeof(ClientChannelElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
			_propServiceChannels = new ConfigurationProperty("serviceChannels", typeof(ServiceChannelElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
			_properties = new ConfigurationPropertyCollection();
			_properties.Add(_propClientChannels);
			_properties.Add(_propServiceChannels);
		}

		[ConfigurationProperty("clientChannels", Options = ConfigurationPropertyOptions.None)]
		public ClientChannelElementCollection ClientChannels
		{
			// Returns the collection held by the section, so entries are edited in place.
			get { return (ClientChannelElementCollection)base[_propClientChannels]; }
		}

		[ConfigurationProperty("serviceChannels", Options = ConfigurationPropertyOptions.None)]
		public ServiceChannelElementCollection ServiceChannels
		{
			get { return (ServiceChannelElementCollection)base[_propServiceChannels]; }
		}

	}	// class RemotingTransportSection
}	// namespace CommonComponents.Communication.Transport.Remoting.Configuration
