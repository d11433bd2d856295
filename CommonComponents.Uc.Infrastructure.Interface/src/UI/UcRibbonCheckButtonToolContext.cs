namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

/// <summary>
/// Элемент управления с возможностью только состояния CHECKED.
/// </summary>
public class UcRibbonCheckButtonToolContext
  : UcRibbonToolContext
{
  /// <summary>
  /// Состояние кнопки.
  /// </summary>
  private ITypedDataContextItem<bool> checkedItem;

  /// <summary>
  /// Создает элемент управления
  /// </summary>
  /// <param name="owner">Контекст владелец.</param>
  /// <param name="visualizationItemName">Имя инструмента ленты компоновки окна.</param>
  public UcRibbonCheckButtonToolContext(PresentationContext owner, string visualizationItemName)
    : base(owner, visualizationItemName, null)
  {}

  /// <summary>
  /// Создает элемент управления
  /// </summary>
  /// <param name="owner">Контекст владелец.</param>
  /// <param name="visualizationItemName">Имя инструмента ленты компоновки окна.</param>
  /// <param name="commandName">Имя команды, вызываемой при активации инструмента.</param>
  public UcRibbonCheckButtonToolContext(PresentationContext owner, string visualizationItemName, string commandName)
    : base(owner, visualizationItemName, commandName)
  {}

  #region Создание

  /// <summary>
  /// Размещает состав контекста.
  /// </summary>
  protected override void Initialize()
  {
    // Base items are added first. This override runs inside the base constructor, so checkedItem
    // is set before any constructor body here.
    base.Initialize();

    // Every tool starts unchecked.
    this.checkedItem = new ValidatableDataContextItem<bool>("Checked", false);
    this.InternalContext.Add(this.checkedItem);
  }

  #endregion Создание

  /// <summary>
  /// Находится ли элемент в состоянии CHECKED.
  /// </summary>
  public bool Checked
  {
    set
    {
      // The value lives in the context item, so readers of "Checked" through the context see the
      // same state.
      this.checkedItem.ContextItemValue = value;
    }
    get
    {
      return this.checkedItem.ContextItemValue;
    }
  }
}
}
