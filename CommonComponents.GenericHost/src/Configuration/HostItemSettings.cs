using System.Configuration;
namespace CommonComponents.GenericHost.Configuration
{
  /// <summary>
  /// Represents a configuration element within a configuration file that
  /// contains host configuration information.
  /// </summary>
  public sealed class HostItemSettings : ConfigurationElement
  {
    #region Fields
    /// <summary>
    /// The static constructor fills this collection; the attribute declarations on the properties
    /// below describe the same names.
    /// </summary>
    private static ConfigurationPropertyCollection _properties;
    private static readonly ConfigurationProperty _propName;
    private static readonly ConfigurationProperty _propHostControllerAssembly;
    private static readonly ConfigurationProperty _propHostControllerType;
    private static readonly ConfigurationProperty _propHostConfiguration;
    private static readonly ConfigurationProperty _propBasePath;
    private static readonly ConfigurationProperty _propStrategyGroup;
    #endregion

    #region Constructor

    static HostItemSettings()
    {
      // Required key of at least one character; it also forms the default configuration file name.
      _propName = new ConfigurationProperty(
        "name",
        typeof(string), null, null,
        new StringValidator(1),
        ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
      // Null when the attribute is absent, which is what lets the getter fall back to a default
      // name.
      _propHostConfiguration = new ConfigurationProperty(
        "hostConfiguration",
        typeof(string), null, null,
        new StringValidator(1),
        ConfigurationPropertyOptions.None);
      _propBasePath = new ConfigurationProperty(
        "basePath",
        typeof(string), null, null,
        new StringValidator(1),
        ConfigurationPropertyOptions.None);
      // Both the controller type and its assembly are required and must be non-empty.
      _propHostControllerType = new ConfigurationProperty(
        "type",
        typeof(string), null, null,
        new StringValidator(1),
        ConfigurationPropertyOptions.IsRequired);
      _propHostControllerAssembly = new ConfigurationProperty(
        "assembly",
        typeof(string), null, null,
        new StringValidator(1),
        ConfigurationPropertyOptions.IsRequired);

      // A nested element. When the attribute is absent, the framework supplies an element with
      // default values, so the getter does not return null.
      _propStrategyGroup = new ConfigurationProperty(
        "strategyGroup",
        typeof(StrategyGroupItemSettings), null, ConfigurationPropertyOptions.None);

      _properties = new ConfigurationPropertyCollection();
      _properties.Add(_propName);
      _properties.Add(_propHostConfiguration);
      _properties.Add(_propBasePath);
      _properties.Add(_propHostControllerType);
      _properties.Add(_propHostControllerAssembly);
      _properties.Add(_propStrategyGroup);
    }
    #endregion

    /// <summary>
    /// The element key is the host name, which the collection uses to detect duplicates.
    /// </summary>
    internal string Key
    {
      get { return Name; }
    }

    #region Properties
    /// <summary>
    /// Gets or sets the type, that will be loaded as host controller.
    /// </summary>
    [ConfigurationProperty("type", IsRequired = true)]
    public string HostType
    {
      get
      {
        return (string)this[_propHostControllerType];
      }
      set
      {
        this[_propHostControllerType] = value;
      }
    }
    /// <summary>
    /// Gets or sets the name of the file that contains the host controller type.
    /// </summary>
    [ConfigurationProperty("assembly", IsRequired = true)]
    public string HostTypeAssembly
    {
      get
      {
        return (string)this[_propHostControllerAssembly];
      }
      set
      {
        this[_propHostControllerAssembly] = value;
      }
    }
    /// <summary>
    /// Gets or sets the name of the host.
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
    /// Gets or sets the configuration file of the host.
    /// If none is provided by configuration file, "&lt;name&gt;.config" is returned.
    /// </summary>
    [ConfigurationProperty("hostConfiguration")]
    public string HostConfiguration
    {
      get
      {
        // Falls back to the host name, for example "Orders" gives "Orders.config". An empty
        // attribute fails the validator instead of taking the fallback.
        return (string)this[_propHostConfiguration] ?? string.Format("{0}.config", Name);
      }
      set
      {
        this[_propHostConfiguration] = value;
      }
    }
    /// <summary>
    /// Gets or sets the base path of the host.
    /// </summary>
    [ConfigurationProperty("basePath")]
    public string BasePath
    {
      get
      {
        // No default is applied, so this is null when the attribute is absent.
        return (string)this[_propBasePath];
      }
      set
      {
        this[_propBasePath] = value;
      }
    }

    /// <summary>
    /// Gets the strategy group settings of the host.
    /// </summary>
    [ConfigurationProperty("strategyGroup")]
    public StrategyGroupItemSettings StrategyGroup
    {
      get
      {
        return (StrategyGroupItemSettings)this[_propStrategyGroup];
      }
    }

    #endregion

  }
}
