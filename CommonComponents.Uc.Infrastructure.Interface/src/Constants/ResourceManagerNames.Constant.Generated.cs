namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
/// <summary>Контракт имен менеджеров ресурсов</summary>
public class ResourceManagerNames
{
  /// <summary>
  /// UnifiedClient
  /// </summary>
  public const string UnifiedClient = "RecourceManager: CommonComponents.Uc.Infrastructure.Resources";
}
}
