/*
 * Groups the transport rules of a server context into three nested collections, read from the
 * "namespaces", "assemblies" and "contracts" child elements. The static constructor defines each
 * property once, with a null default and no validator. The getters are read-only: each one casts
 * whatever the base indexer holds for its property to the matching collection type.
 * ServerContextElement exposes an instance of this element as its "transportRules" child, so
 * ContextCoordinator reaches these rules through the server context a started host reports.
 */
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    public sealed class RulesElement : ConfigurationElement
    {
        static RulesElement()
        {
            _propNamespaceRules = new ConfigurationProperty("namespaces", typeof(NamespaceRuleElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _propAssemblyRules = new ConfigurationProperty("assemblies", typeof(AssemblyRuleElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _propContractRules = new ConfigurationProperty("contracts", typeof(ContractRuleElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propNamespaceRules);
            _properties.Add(_propAssemblyRules);
            _properties.Add(_propContractRules); 
        }
        
        [ConfigurationProperty("namespaces", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public NamespaceRuleElementCollection NamespaceRules
        {
            get { return (NamespaceRuleElementCollection)base[_propNamespaceRules]; }
        }

        [ConfigurationProperty("assemblies", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public AssemblyRuleElementCollection AssemblyRules
        {
            get { return (AssemblyRuleElementCollection)base[_propAssemblyRules]; }
        }

        [ConfigurationProperty("contracts", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public ContractRuleElementCollection ContractRules
        {
            get { return (ContractRuleElementCollection)base[_propContractRules]; }
        }

        private static readonly ConfigurationProperty _propNamespaceRules;
        private static readonly ConfigurationProperty _propAssemblyRules;
        private static readonly ConfigurationProperty _propContractRules;
        private static ConfigurationPropertyCollection _properties;
    }
}
