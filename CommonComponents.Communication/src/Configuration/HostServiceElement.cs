/*
 * Describes one host service entry in configuration as a name and an assembly name. Both are
 * required strings of at least one character, and the name is the element's key.
 */
namespace CommonComponents.Communication.Configuration
{
	using System;
	using System.Configuration;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml;

	public sealed class HostServiceElement : ConfigurationElement
	{
		private static ConfigurationPropertyCollection _properties;
		private static readonly ConfigurationProperty _propName;
		private static readonly ConfigurationProperty _propAssemblyName;

		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.Configuration.StringValidator.#ctor(System.Int32)")]
		static HostServiceElement()
		{
			_propName = new ConfigurationProperty("name", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
			_propAssemblyName = new ConfigurationProperty("assemblyName", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired);
			_properties = new ConfigurationPropertyCollection();
			_properties.Add(_propName);
			_properties.Add(_propAssemblyName);
		}

		/// <summary>
		/// Returns Name, so code that needs the element's key does not have to know which attribute
		/// holds it.
		/// </summary>
		internal string Key
		{
			get { return this.Name; }
		}

		[ConfigurationProperty("name", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
		public string Name
		{
			// Reads through the static property definition, so the value is the one its validator
			// checked.
			get { return (string)this[_propName]; }
			set { this[_propName] = value; }
		}

		[ConfigurationProperty("assemblyName", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
		public string AssemblyName
		{
			get { return (string)this[_propAssemblyName]; }
			set { this[_propAssemblyName] = value; }
		}

		protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey)
		{
			base.DeserializeElement(reader, serializeCollectionKey);
		}
	}
}
