using System.Configuration;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Configuration
{
	/// <summary>
	/// Represents an event with the chain applied to it.
	/// </summary>
	public sealed class EventItemSettings : ConfigurationElement
	{
		#region Configuration designer

		private static ConfigurationPropertyCollection _properties;

		private static readonly ConfigurationProperty _propName;
		private static readonly ConfigurationProperty _propDirection;
		private static readonly ConfigurationProperty _propChainName;

		static EventItemSettings()
		{
			// Event names are the element key and must be non-empty.
			_propName = new ConfigurationProperty( "name", typeof( string ), null,
				null, new StringValidator( 1 ), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey );
			// Kept as a string and converted by the Direction property, so an invalid value passes
			// the configuration load and fails only when Direction is read.
			_propDirection = new ConfigurationProperty( "direction", typeof( string ), null,
				null, new StringValidator( 1 ), ConfigurationPropertyOptions.IsRequired );

			// Names the chain applied to this event; it is expected to match the name of a
			// configured chain.
			_propChainName = new ConfigurationProperty( "chainName", typeof( string ), null,
				null, new StringValidator( 1 ), ConfigurationPropertyOptions.IsRequired );
		
			_properties = new ConfigurationPropertyCollection();
			_properties.Add(_propName);
			_properties.Add(_propDirection);
			_properties.Add(_propChainName);
		}

		#endregion // Configuration designer

		internal string Key { get { return Name; } }

		/// <summary>
		/// Gets or sets the name of the event.
		/// </summary>
		/// <value>The name of the event.</value>
		[ConfigurationProperty("name", DefaultValue = "", IsRequired = true, IsKey = true, Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
		public string Name
		{
			get { return (string)base[_propName]; }
			set { base[_propName] = value; }
		}

		/// <summary>
		/// Gets or sets the name of the direction.
		/// </summary>
		/// <value>The name of the direction.</value>
		[ConfigurationProperty("direction", Options = ConfigurationPropertyOptions.IsRequired)]
		public string DirectionName
		{
			get { return (string)base[_propDirection]; }
			set { base[_propDirection] = value; }
		}

		/// <summary>
		/// Gets or sets the name of the chain.
		/// </summary>
		/// <value>The name of the chain.</value>
		[ConfigurationProperty("chainName", Options = ConfigurationPropertyOptions.IsRequired)]
		public string ChainName
		{
			get { return (string)base[_propChainName]; }
			set { base[_propChainName] = value; }
		}

		/// <summary>
		/// Gets the direction.
		/// </summary>
		/// <value>The direction.</value>
		public ApplyDirection Direction
		{
            // Enum.Parse is case-sensitive here; "Pre" and "pre" differ, and an unknown name
            // throws ArgumentException.
            get { return (ApplyDirection)System.Enum.Parse( typeof( ApplyDirection ), DirectionName ); }
		}
	}
}
