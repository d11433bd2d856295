// Stand-in for Enterprise Library 3.x Common (Microsoft.Practices.EnterpriseLibrary.Common): the configuration source
// over the AppDomain's config file, the element that names a type, and the attribute that maps a configured type to
// the configuration element it is read with.
using System;
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common
{
    /// <summary>Holds nothing this code uses; the namespace is imported.</summary>
    internal static class NamespaceDoc { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public interface IConfigurationSource
    {
        ConfigurationSection GetSection(string sectionName);
    }

    /// <summary>Reads sections from the config file of the current AppDomain.</summary>
    public class SystemConfigurationSource : IConfigurationSource
    {
        public ConfigurationSection GetSection(string sectionName)
        {
            return ConfigurationManager.GetSection(sectionName) as ConfigurationSection;
        }
    }

    /// <summary>Names the configuration element class a configured type (formatter, listener, handler) is read with.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }

    /// <summary>A configuration element with a name and the type it builds.</summary>
    public class NameTypeConfigurationElement : ConfigurationElement
    {
        public NameTypeConfigurationElement()
        {
        }

        public NameTypeConfigurationElement(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        public Type Type
        {
            get { return System.Type.GetType(TypeName, true); }
            set { TypeName = value.AssemblyQualifiedName; }
        }
    }
}
