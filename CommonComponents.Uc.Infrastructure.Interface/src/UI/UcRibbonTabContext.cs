namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
using System.Collections.ObjectModel;
using System.Collections.Generic;

using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

/// <summary>
/// Контекст закладок на RibbonPage/TabControl.
/// </summary>
public sealed class UcRibbonTabContext
  :VisualizationElementBase
{
  /// <summary>
  /// Группы кнопок.
  /// </summary>
  private ITypedDataContextItem<List<UcRibbonGroupContext>> _GroupsItem;

  /// <summary>
  /// Идентификатор для бстрой кнопки
  /// </summary>
  private ITypedDataContextItem<string> keyTipItem;

  /// <summary>
  /// Создает контекст закладок.
  /// </summary>
  /// <param name="owner">Контекст -владелец.</param>
  /// <param name="visualizationItemName">Имя закладки, которое считывается из ресурса и показывается пользователю.</param>
  public UcRibbonTabContext(PresentationContext owner, string visualizationItemName)
    : base(owner, "InfragisticRibonTabProvider", visualizationItemName)
  {}
   
  #region Состав/создание

  /// <summary>
  /// Размещаем состав контекста.
  /// </summary>
  protected override void Initialize()
  {
    // Base items first. This runs inside the base constructor, so the items exist before any
    // constructor body of this class.
    base.Initialize();
    // The group list starts empty and is never null.
    this._GroupsItem = new ValidatableDataContextItem<List<UcRibbonGroupContext>>("Groups", new List<UcRibbonGroupContext>());
    this.keyTipItem = new ValidatableDataContextItem<string>("KeyTip");
    InternalContext.Add(this.keyTipItem);
    this.InternalContext.Add(this._GroupsItem);
  }
  #endregion

  /// <summary>
  /// Возвращает коллекцию только для чтения группы интерфейса, которые находятся в данной панели.
  /// </summary>
  /// <returns>коллекция только для чтения группы интерфейса, которые находятся в данной панели.</returns>
  public ICollection<UcRibbonGroupContext> GetGroupCollection()
  {
    // A read-only view over the live list. Later AddGroup calls show up in it, but callers cannot
    // add through it.
    return new ReadOnlyCollection<UcRibbonGroupContext>(this._GroupsItem.ContextItemValue);
  }

  /// <summary>
  /// Добавляет группу элементов компоновки.
  /// </summary>
  /// <param name="name">Имя группы элементов компоновки.</param>
  /// <returns>Группа элементов компоновки.</returns>
  public UcRibbonGroupContext AddGroup(string name)
  {
    // Each call adds a new group, even when the name repeats. Order follows the order of the
    // calls.
    UcRibbonGroupContext group = new UcRibbonGroupContext(this.Owner, name);
    this._GroupsItem.ContextItemValue.Add(group);
    return group;
  }

  /// <summary>
  /// Идентификатор для бстрой кнопки
  /// </summary>
  public string KeyTip
  {
    get { return this.keyTipItem.ContextItemValue; }
    set { this.keyTipItem.ContextItemValue= value; }
  }
}
}
