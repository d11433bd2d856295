using System;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace GARVANEX.ThesAccess.Cache
{
  /// <summary>
  /// Действие при удалении классификатора из кэша: ничего не загружает заранее,
  /// классификатор перечитывается у провайдера при следующем запросе
  /// </summary>
  [Serializable]
  internal sealed class ClassifierCacheRefresher : ICacheItemRefreshAction
  {
    public void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason)
    {
    }
  }
}
