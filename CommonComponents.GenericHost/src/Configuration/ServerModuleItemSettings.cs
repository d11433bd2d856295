using System.ComponentModel;
using System.Configuration;
using System.Reflection;
namespace CommonComponents.GenericHost.Configuration
{
  /// <summary>
  /// Represents a configuration element within a configuration file that
  /// contains module configuration information.
  /// </summary>
  public sealed class ServerModuleItemSettings : ConfigurationElement
  {
    #region Fields
    /// <summary>
    /// The static constructor fills this collection; the base class does not see it unless
    /// Properties is overridden, which this class does not do here.
    /// </summary>
    private static ConfigurationPropertyCollection _properties;
    private static readonly ConfigurationProperty _propName;
    private static readonly ConfigurationProperty _propAssemblyName;
    private static readonly ConfigurationProperty _propModuleTypes;
    private static readonly ConfigurationProperty _propDiscoverTypes;
    #endregion

    #region Constructor

    static ServerModuleItemSettings()
    {
      // Required key with a minimum length of one, so a module entry cannot have an empty name.
      _propName = new ConfigurationProperty(
        "name",
        typeof(string), null, null,
        new StringValidator(1),
        ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
      // Defaults to an empty string rather than null, so readers get "" when the attribute is
      // absent.
      _propAssemblyName = new ConfigurationProperty(
        "assemblyName",
        typeof(string), "", ConfigurationPropertyOptions.None);
      // The validator requires at least one character when the value is present; the absent value
      // is null.
      _propModuleTypes = new ConfigurationProperty(
        "moduleTypes",
        typeof(string), null, null,
        new StringValidator(1),
        ConfigurationPropertyOptions.None);
      // Defaults to true, so types are discovered unless the attribute sets it to false.
      _propDiscoverTypes = new ConfigurationProperty(
        "discoverTypes",
        typeof(bool), true, null, null, ConfigurationPropertyOptions.None);

      _properties = new ConfigurationPropertyCollection();
      _properties.Add(_propName);
      _properties.Add(_propAssemblyName);
      _properties.Add(_propModuleTypes);
      _properties.Add(_propDiscoverTypes);
    }
    #endregion

    /// <summary>
    /// The element key is the module name, which the collection uses to detect duplicates.
    /// </summary>
    internal string Key
    {
      get { return Name; }
    }

    #region Properties
    /// <summary>
    /// Gets or sets the name of the module.
    /// </summary>
    [ConfigurationProperty("name", DefaultValue = "", IsKey = true, IsRequired = true)]
    public string Name
    {
      get
      {
        return (string)this[_propName];
      }
      set
      {
        this[_propName] = value;
      }
    }
    /// <summary>
    /// Gets or sets the name of the assembly of the module.
    /// </summary>
    [ConfigurationProperty("assemblyName")]
    public string AssemblyName
    {
      get
      {
        return (string)this[_propAssemblyName];
      }
      set
      {
        this[_propAssemblyName] = value;
      }
    }
    /// <summary>
    /// Gets or sets the module types.
    /// </summary>
    [ConfigurationProperty("moduleTypes")]
    public string ModuleTypes
    {
      get
      {
        return (string)this[_propModuleTypes];
      }
      set
      {
        this[_propModuleTypes] = value;
      }
    }

    /// <summary>
    /// Gets or sets whether the host will discover types in <see cref="ModuleTypes"/>.
    /// </summary>
    [ConfigurationProperty("discoverTypes")]
    public bool DiscoverTypes
    {
      get
      {
        return (bool)this[_propDiscoverTypes];
      }
      set
      {
        this[_propDiscoverTypes] = value;
      }
    }
    #endregion

  }
}
