namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
  /// <summary>
  /// Имена стандартных контейнеров.
  /// </summary>
  public class UcRibbonToolsContainerNames
  {
    /// <summary>
    /// Фиксированная часть всех имен контейнеров.
    /// </summary>
    private const string fixedPart = "UcRibbonToolsContainer: CommonComponents.UnifiedClient.";

    /// <summary>
    /// Имя *контейнера кнопок нижнего угла левой вкладки* вкладки приложений(и быстрого доступа), в которую встроен UC.
    /// </summary>
    public const string ApplicationMenuFooter = fixedPart + "ApplicationMenuFooter";

    /// <summary>
    /// Имя *контейнера кнопок левой вкладки* вкладки приложений(и быстрого доступа), в которую встроен UC.
    /// </summary>
    public const string ApplicationMenuLeft = fixedPart + "ApplicationMenuLeft";

    /// <summary>
    /// Имя *контейнера кнопок правой вкладки* вкладки приложений(и быстрого доступа), в которую встроен UC.
    /// </summary>
    public const string ApplicationMenuRight = fixedPart + "ApplicationMenuRight";

    /// <summary>
    /// Имя *контейнера панели быстрого доступа* вкладки приложений(и быстрого доступа), в которую встроен UC.
    /// </summary>
    public const string QuickAccessToolBar = fixedPart + "QuickAccessToolBar";

    /// <summary>
    /// Имя *контейнера меню кнопки панели быстрого доступа* вкладки приложений(и быстрого доступа), в которую встроен UC.
    /// </summary>
    public const string QuickAccessToolBarContextMenu = fixedPart + "QuickAccessToolBarContextMenu";

    /// <summary>
    /// Имя *контейнера кнопок верхней панели* вкладки навигации приложения, в которую встроен UC.
    /// </summary>
    public const string TabItemToolBar = fixedPart + "TabItemToolBar";
  }
}
