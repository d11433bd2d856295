/*
 * Configuration element holding the cache settings of one named configuration: the cache manager
 * name, the default expiration type and the default lifetime in seconds, each read from the XML
 * attribute of the same name.
 */
using System.Configuration;
using GARVANEX.ThesAccess.Cache;

namespace GARVANEX.ThesAccess.Config.Service
{
  /// <summary>
  /// Настройки кэширования классификаторов
  /// </summary>
  public sealed class CacheSettingsElement : ConfigurationElement
  {
    /// <summary>
    /// Имя именованной конфигурации
    /// </summary>
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
      set { this["name"] = value; }
    }

    /// <summary>
    /// Имя кэш-менеджера для при работе с кэшем классификаторов
    /// </summary>
    [ConfigurationProperty("cacheManagerName", IsRequired = true, IsKey = true)]
    public string CacheManagerName
    {
      get { return (string)this["cacheManagerName"]; }
      set { this["cacheManagerName"] = value; }
    }

    /// <summary>
    /// Тип хранения объектов в кэш
    /// </summary>
    [ConfigurationProperty("defaultCacheExpirationType", IsRequired = true)]
    public CacheExpirationType DefaultCacheExpirationType
    {
      // The attribute text is parsed into CacheExpirationType; ThesAccesCache accepts only
      // Absolute and Sliding and throws for any other value.
      get { return (CacheExpirationType)this["defaultCacheExpirationType"]; }
      set { this["defaultCacheExpirationType"] = value; }
    }

    /// <summary>
    /// Время хранения объектов в кэш по умолчанию
    /// </summary>
    /// <remarks>Используется сервисом для кэширования классификаторов, если для классификатора свойство CacheExpirationTimeInSeconds не установлено</remarks>
    [ConfigurationProperty("defaultCacheExpirationTimeInSeconds", IsRequired = true)]
    public int DefaultCacheExpirationTimeInSeconds
    {
      // Must be above zero if it reaches ThesAccesCache.Add, which rejects zero and negative
      // lifetimes with ArgumentOutOfRangeException.
      get { return (int)this["defaultCacheExpirationTimeInSeconds"]; }
      set { this["defaultCacheExpirationTimeInSeconds"] = value; }
    }
  }
}
