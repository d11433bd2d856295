namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
/// <summary>Контракт topic'ов сообщений событий</summary>
public class EventTopicNames
{
  /// <summary>
  /// StatusUpdate
  /// </summary>
  public const string StatusUpdate = "StatusUpdate";
  /// <summary>
  /// ShellLayoutViewLoad
  /// </summary>
  public const string ShellLayoutViewLoad = "ShellLayoutViewLoad";
}
}
