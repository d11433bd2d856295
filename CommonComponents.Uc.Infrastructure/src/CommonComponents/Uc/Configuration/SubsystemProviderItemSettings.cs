/*
 * Describes one subsystem provider entry read from configuration: a required unique name, optional
 * text attributes, and a nested integration block that lists referenced subsystems and their
 * navigation nodes. Attributes that the schema does not declare are stored instead of rejected.
 * After reading, the declared values are added to the same data context, together with a
 * SubsystemIntegration object built from the nested block. Callers then read free-form and
 * declared settings from one place through AnyProps.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Configuration;

using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Configuration 
{
	public sealed class SubsystemProviderItemSettings : ConfigurationElement
	{
		private static ConfigurationPropertyCollection _properties;
        
        private static readonly ConfigurationProperty _propName;
		private static readonly ConfigurationProperty _propUfName;
		private static readonly ConfigurationProperty _propDescription;
		private static readonly ConfigurationProperty _propFactoryType;
        private static readonly ConfigurationProperty _propIntegration;


	    static SubsystemProviderItemSettings()
		{
			// Name is both required and the collection key; StringValidator(1) demands at least
			// one character, so an empty name fails validation.
			_propName = new ConfigurationProperty("name", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
			_propUfName = new ConfigurationProperty("ufName", typeof(string), "", ConfigurationPropertyOptions.None);
			_propDescription = new ConfigurationProperty("description", typeof(string), "", ConfigurationPropertyOptions.None);
			_propFactoryType = new ConfigurationProperty("factoryType", typeof(string), "", ConfigurationPropertyOptions.None);
	        _propIntegration = new ConfigurationProperty("Integration", typeof (SubsystemIntegrationSettings));
			
            _properties = new ConfigurationPropertyCollection();
			_properties.Add(_propName);
            _properties.Add(_propUfName);
			_properties.Add(_propDescription);
			_properties.Add(_propFactoryType);
            _properties.Add(_propIntegration);
		}

        internal string Key { get { return this.Name; } }

		[ConfigurationProperty("name", IsRequired = true, IsKey = true, DefaultValue = "")]
		public string Name { get { return ((string)(base[_propName])); } set { base[_propName] = value; } }

        [ConfigurationProperty("ufName")]
        public string UfName { get { return ((string)(base[_propUfName])); } set { base[_propUfName] = value; } }
		
        [ConfigurationProperty("description")]
		public string Description { get { return (string)base[_propDescription]; } set { base[_propDescription] = value; } }

		[ConfigurationProperty("factoryType")]
		public string FactoryType { get { return (string)base[_propFactoryType]; } set { base[_propFactoryType] = value; } }

		[ConfigurationProperty("Integration")]
	    public SubsystemIntegrationSettings PropIntegration
	    {
	        get { return ((SubsystemIntegrationSettings)(base[_propIntegration])); }
	        set { base[_propIntegration] = value; }
	    }

	    /// <summary>
	    /// Each element instance creates its own context, so extra values from one provider entry
	    /// never mix with those of another.
	    /// </summary>
	    private DataContextHelper _anyProps = new DataContextHelper(new DataContext());

	    public IDataContext AnyProps
	    {
	        get
	        {
	            return _anyProps.InternalContext;
	        }
	    }

	    /// <summary>
	    /// Returning true tells the configuration reader that the attribute was handled, so an
	    /// unknown attribute is kept in AnyProps instead of raising a configuration error.
	    /// </summary>
	    protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
	    {
	        _anyProps.Add(name, value);
	        return true;
	    }


        protected override void PostDeserialize()
        {
            // Take all from ConfigurationPropertyCollection to ensure a data cannot be damaged of changed
            _anyProps.Add(_propName.Name, Name);
            _anyProps.Add(_propUfName.Name, UfName);
            _anyProps.Add(_propDescription.Name, Description);
            _anyProps.Add(_propFactoryType.Name, FactoryType);

            // Each integration item becomes a SubsystemReference with its name, public name,
            // required flag and node list, in the order the items are read from configuration.
            List<SubsystemReference> subsystemReferences = new List<SubsystemReference>();

            foreach (SubsystemIntegrationItemSettings integrationSettings in this.PropIntegration.ProvidersSettings)
            {
                subsystemReferences.Add(
                    new SubsystemReference(integrationSettings.Name, integrationSettings.PublicName, integrationSettings.Required, GetNodes(integrationSettings.NodesSettings)));
            }

            SubsystemIntegration subsystemIntegration = new SubsystemIntegration(subsystemReferences);

            // The integration object is stored in the same context as the attributes, under the
            // fixed key SubsystemIntegration.
            _anyProps.Add("SubsystemIntegration", subsystemIntegration);

            base.PostDeserialize();
        }

        /// <summary>
        /// Maps each node entry to a NavigationNodeReference with its node name, public name and
        /// required flag, keeping the configured order; an empty collection yields an empty list.
        /// </summary>
        private List<NavigationNodeReference> GetNodes(SubsystemNodeSettingsCollection collection)
        {
            List<NavigationNodeReference> nodeReferenceList = new List<NavigationNodeReference>();
            foreach (SubsystemNodeItemSettings nodeSettings in collection)
            {
                nodeReferenceList.Add(new NavigationNodeReference(nodeSettings.Node, nodeSettings.PublicName, nodeSettings.Required));
            }
            return nodeReferenceList;
        }
	}

}
