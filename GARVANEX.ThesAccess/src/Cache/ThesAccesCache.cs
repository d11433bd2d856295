using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace GARVANEX.ThesAccess.Cache
{
  /// <summary>
  ///  Кэширование объектов фреймворка ThesAccess
  ///  <remarks>Обертка для Enterprise Library Caching Application Block</remarks>
  /// </summary>
  internal sealed class ThesAccesCache
  {
    /// <summary>
    /// Ключ - Имя cacheManager'a, Значение - CacheManager
    /// </summary>
    private Dictionary<string, CacheManager> _cacheManagers = new Dictionary<string, CacheManager>();

    /// <summary>
    /// Объект блокировки доступа к Dictionary _cacheManagers
    /// </summary>
    private object _lockObj = new object();

    /// <summary>
    /// Возвращает признак того, что в кэше содержится объект асоциированный с указанным ключом
    /// </summary>
    /// <param name="cacheManagerName">Имя именованного кэша</param>
    /// <param name="key">Ключ</param>
    /// <returns>Признак того, что в кэше содержится объект асоциированный с указанным ключом</returns>
    public bool Contains(string cacheManagerName, string key)
    {
      if (String.IsNullOrEmpty(cacheManagerName))
      {
        throw new ArgumentNullException("cacheManagerName");
      }

      if (String.IsNullOrEmpty(key))
      {
        throw new ArgumentNullException("key");
      }

      CacheManager cacheManager = GetCacheManager(cacheManagerName);
      return cacheManager.Contains(key);
    }

    /// <summary>
    /// Возвращает объект из кэша по заданному ключу
    /// </summary>
    /// <param name="cacheManagerName">Имя именованного кэша</param>
    /// <param name="key">Ключ</param>
    /// <returns>Объект из кэша</returns>
    public CacheItem GetData(string cacheManagerName, string key)
    {
      if (String.IsNullOrEmpty(cacheManagerName))
      {
        throw new ArgumentNullException("cacheManagerName");
      }

      if (String.IsNullOrEmpty(key))
      {
        throw new ArgumentNullException("key");
      }

      return GetCacheManager(cacheManagerName).GetData(key) as CacheItem;
    }

    /// <summary>
    /// Добавляет объект в кэш
    /// </summary>
    /// <param name="cacheManagerName">Имя именованного кэша</param>
    /// <param name="key">Ключ</param>
    /// <param name="value">Объект</param>
    /// <param name="cacheExpirationType">Тип кэширования</param>
    /// <param name="cacheExpirationTimeInSeconds">Время кэширования в секундах</param>
    public void Add(string cacheManagerName, string key, CacheItem value, CacheExpirationType cacheExpirationType, int cacheExpirationTimeInSeconds)
    {
      if (String.IsNullOrEmpty(cacheManagerName))
      {
        throw new ArgumentNullException("cacheManagerName");
      }

      if (String.IsNullOrEmpty(key))
      {
        throw new ArgumentNullException("key");
      }

      if (cacheExpirationTimeInSeconds <= 0)
      {
        throw new ArgumentOutOfRangeException("cacheExpirationTimeInSeconds", String.Format("Время хранения объекта в кэше должно быть больше нуля (указанное значение «{0}»).", cacheExpirationTimeInSeconds));
      }

      CacheManager cacheManager = GetCacheManager(cacheManagerName);
      cacheManager.Add(key, value, CacheItemPriority.Normal, new ClassifierCacheRefresher(), GetCacheItemExpirationObject(cacheExpirationType, cacheExpirationTimeInSeconds));
    }

    /// <summary>
    /// Возвращает время устаревания объекта в кэше
    /// </summary>
    /// <param name="cacheExpirationType">Тип кэширования</param>
    /// <param name="cacheExpirationTimeInSeconds">Время кэширования в секундах</param>
    /// <returns>Время устаревания объекта в кэше</returns>
    private ICacheItemExpiration GetCacheItemExpirationObject(CacheExpirationType cacheExpirationType, int cacheExpirationTimeInSeconds)
    {
      TimeSpan expirationTime = TimeSpan.FromSeconds(cacheExpirationTimeInSeconds);

      switch (cacheExpirationType)
      {
        case CacheExpirationType.Absolute:
          return new AbsoluteTime(expirationTime);

        case CacheExpirationType.Sliding:
          return new SlidingTime(expirationTime);

        default:
          throw new InvalidOperationException(String.Format("Тип хранения объектов в кэш «{0}» не реализован.", cacheExpirationType));
      }
    }

    /// <summary>
    /// Возвращает и (создает, если еще не создал) менеджер кэширования 
    /// </summary>
    /// <param name="cacheManagerName">Имя именованного кэша</param>
    /// <returns>Менеджер кэширования</returns>
    private CacheManager GetCacheManager(string cacheManagerName)
    {
      lock (_lockObj)
      {
        if (!_cacheManagers.ContainsKey(cacheManagerName))
        {
          _cacheManagers.Add(cacheManagerName, CacheFactory.GetCacheManager(cacheManagerName));
        }

        return _cacheManagers[cacheManagerName];
      }
    }

    /// <summary>
    /// Возвращает ключ в соответствии с каноническим представлением -- имя-конфигурации.classifier.имя-классификатора в нижнем регистре
    /// </summary>
    /// <param name="namedConfig">Имя именованной конфигурации</param>
    /// <param name="classifier">Имя классификатора</param>
    /// <returns>Ключ для классификатора</returns>
    public static string GetClassifierCacheKey(string namedConfig, string classifier)
    {
      return String.Format("{0}.classifier.{1}", namedConfig.ToLower(), classifier.ToLower());
    }
  }
}
