/*
 * Configuration section registered under the name thesaccess.service; its namedConfigs element
 * holds a collection whose entries are written as namedConfig elements and returned through
 * NamedConfigs.
 */
using System.Configuration;

namespace GARVANEX.ThesAccess.Config.Service
{
  /// <summary>
  /// Section ThesAccess.Service -- необходима для хранения Named-конфигураций
  /// </summary>
  public sealed class ServiceSection : ConfigurationSection
  {
    /// <summary>
    /// Имя секции
    /// </summary>
    public const string ConfigurationSectionName = "thesaccess.service";

    /// <summary>
    /// Настройки именованных конфигураций
    /// </summary>
    [ConfigurationProperty("namedConfigs", IsDefaultCollection = false)]
    [ConfigurationCollection(typeof(ServiceNamedConfigElementCollection), AddItemName = "namedConfig")]
      // коллекция
    public ServiceNamedConfigElementCollection NamedConfigs
    {
      // There is no setter, because the configuration system creates the collection when it loads
      // the section.
      get { return (ServiceNamedConfigElementCollection)this["namedConfigs"]; }
    }
  }
}
