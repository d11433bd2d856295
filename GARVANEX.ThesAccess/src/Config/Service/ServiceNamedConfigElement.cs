/*
 * Declares the configuration elements the classifier service reads. A named configuration holds a
 * provider type, the provider's parameters, required cache settings and a collection of
 * classifiers; each classifier holds a collection of properties. Every value is read through the
 * ConfigurationElement indexer under the attribute name declared in its ConfigurationProperty, so
 * the two strings must stay identical. The collections are keyed by name, and the service looks up
 * configurations and classifiers in them by that name.
 */
using System.Configuration;

namespace GARVANEX.ThesAccess.Config.Service
{
  /// <summary>
  /// Именованная конфигурация: провайдер данных, настройки кэширования и описания классификаторов
  /// </summary>
  public sealed class ServiceNamedConfigElement : ConfigurationElement
  {
    /// <summary>
    /// IsKey makes the name the element's identity within its collection. IsRequired makes loading
    /// fail when the attribute is missing.
    /// </summary>
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
    }

    /// <summary>
    /// Полное имя типа провайдера (реализация IProvider)
    /// </summary>
    [ConfigurationProperty("providerType", IsRequired = true)]
    public string ProviderType
    {
      get { return (string)this["providerType"]; }
    }

    /// <summary>
    /// Параметры инициализации провайдера (ключи «name», «transportChannel» и т.п.)
    /// </summary>
    [ConfigurationProperty("providerParameters")]
    public KeyValueConfigurationCollection ProviderParameters
    {
      get { return (KeyValueConfigurationCollection)this["providerParameters"]; }
    }

    /// <summary>
    /// Required, because the service reads the cache manager name and the expiration type and time
    /// from it on every load.
    /// </summary>
    [ConfigurationProperty("cacheSettings", IsRequired = true)]
    public CacheSettingsElement CacheSettings
    {
      get { return (CacheSettingsElement)this["cacheSettings"]; }
    }

    /// <summary>
    /// AddItemName makes the child tags of classifiers read "classifier" instead of the default
    /// "add"; properties below uses "property" the same way.
    /// </summary>
    [ConfigurationProperty("classifiers", IsDefaultCollection = false)]
    [ConfigurationCollection(typeof(ServiceClassifierElementCollection), AddItemName = "classifier")]
    public ServiceClassifierElementCollection Classifiers
    {
      get { return (ServiceClassifierElementCollection)this["classifiers"]; }
    }
  }

  public sealed class ServiceNamedConfigElementCollection : NamedElementCollection<ServiceNamedConfigElement>
  {
  }

  /// <summary>
  /// Описание классификатора: его свойства (поля)
  /// </summary>
  public sealed class ServiceClassifierElement : ConfigurationElement
  {
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
    }

    [ConfigurationProperty("properties", IsDefaultCollection = false)]
    [ConfigurationCollection(typeof(ServiceClassifierPropertyElementCollection), AddItemName = "property")]
    public ServiceClassifierPropertyElementCollection Properties
    {
      get { return (ServiceClassifierPropertyElementCollection)this["properties"]; }
    }
  }

  public sealed class ServiceClassifierElementCollection : NamedElementCollection<ServiceClassifierElement>
  {
  }

  /// <summary>
  /// Свойство классификатора: имя, тип, заголовок, признак индекса в кэше
  /// </summary>
  public sealed class ServiceClassifierPropertyElement : ConfigurationElement
  {
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
    }

    [ConfigurationProperty("type", IsRequired = true)]
    public string Type
    {
      get { return (string)this["type"]; }
    }

    /// <summary>
    /// When absent, caption reads as an empty string and index reads as false.
    /// </summary>
    [ConfigurationProperty("caption", DefaultValue = "")]
    public string Caption
    {
      get { return (string)this["caption"]; }
    }

    [ConfigurationProperty("index", DefaultValue = false)]
    public bool Index
    {
      get { return (bool)this["index"]; }
    }
  }

  public sealed class ServiceClassifierPropertyElementCollection : NamedElementCollection<ServiceClassifierPropertyElement>
  {
  }
}
