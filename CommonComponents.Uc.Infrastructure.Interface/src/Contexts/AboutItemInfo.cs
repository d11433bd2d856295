namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
/// <summary>
/// Информация об элементе, которую можно записать в окно "О программе".
/// </summary>
public sealed class AboutItemInfo
{
  /// <summary>
  /// Имя элемента.
  /// </summary>
  public string Name { get; set; }
  
  /// <summary>
  /// Информация об элементе.
  /// </summary>
  public string Info { get; set; }
}
}
