/*
 * Maps each recipientDefinition child element of the configuration section to a
 * RecipientDefinitionElement, keyed by its Name, so callers can look definitions up by name.
 */
using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
	/// <summary>
	/// A collection of <see cref="RecipientDefinitionElement" />. Only the add element tag is supported.
	/// </summary>
	[ConfigurationCollection (typeof (RecipientDefinitionElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName="recipientDefinition")]
	public class RecipientDefinitionElementCollection : ConfigurationElementCollection
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			get
			{
				return ConfigurationElementCollectionType.BasicMap;
			}
		}

		protected override ConfigurationElement CreateNewElement ()
		{
			return new RecipientDefinitionElement ();
		}

		/// <summary>
		/// The Name is the map key, so two entries with the same name collide in the collection.
		/// </summary>
		protected override object GetElementKey (ConfigurationElement element)
		{
			return ((RecipientDefinitionElement)element).Name;
		}

		/// <summary>
		/// BasicMap collections match their child elements by this name, so it must agree with
		/// AddItemName in the attribute above.
		/// </summary>
		protected override string ElementName
		{
			get { return "recipientDefinition"; }
		}

		/// <summary>
		/// The cast assumes every stored element was made by CreateNewElement.
		/// </summary>
		new public RecipientDefinitionElement this[string name]
		{
			get
			{
				return (RecipientDefinitionElement)BaseGet (name);
			}
		}
	}
}
