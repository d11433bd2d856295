namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
using System;
using CommonComponents.Shared;
using CommonComponents.Uc.Cab;

/// <summary>
/// Describes one subsystem instance. Every value is stored as a named item in the inner context.
/// Code that goes through IDataContext sees only the wrapper, which allows adding items.
/// </summary>
[Serializable]
public class SubsystemInstanceInfoContext
  : IDataContext
{
  /// <summary>
  /// Контекст родительского уровня, который не должен использоваться в дочерних указанного контекста.
  /// </summary>
  private IDataContext internalParentContext;

  /// <summary>
  /// Context, который реально предоставит доступ к внутреннему контексту.
  /// </summary>
  private DataContextRoWrapper publicContext;

  /// <summary>
  /// Внутренний контекст, который содержит внутреннее состояние.
  /// </summary>
  private DataContextHelper context;

  /// <summary>
  /// Конструктор контекста информации об экземпляре подсистемы.
  /// Основное назначение <see cref="SubsystemInstanceInfoContext"/> описание
  /// компонента (подсистемы), предоставляемый для использования контейнером.
  /// </summary>
  /// <remarks>
  /// ВНИМАНИЕ! Контекс является аналогом <see cref="SubsystemInfo"/>, но ориентирован
  /// на использование в определяемых в конфигурационных файлах экземплярах провайдеров.
  /// </remarks>
  public SubsystemInstanceInfoContext(string name, string ufName, string description)
    :this(name, ufName, description, null, true, new SubsystemPresentationContext(Guid.NewGuid(), new FeatureContextBase(Guid.NewGuid())))
  {
    // The presentation context is built here with new Guids. Its title is set to ufName after the
    // main constructor has stored it.
    this.PresentationContext.UcTitle = ufName;
  }

  /// <summary>
  /// Конструктор контекста информации об экземпляре подсистемы.
  /// Основное назначение <see cref="SubsystemInstanceInfoContext"/> описание
  /// компонента (подсистемы), предоставляемый для использования контейнером.
  /// </summary>
  /// <remarks>
  /// ВНИМАНИЕ! Контекс является аналогом <see cref="SubsystemInfo"/>, но ориентирован
  /// на использование в определяемых в конфигурационных файлах экземплярах провайдеров.
  /// </remarks>
  public SubsystemInstanceInfoContext(string name, string ufName, string description, 
    IDataContext parentContext, bool hideParentContext)
    : this(name, ufName, description, parentContext, hideParentContext, new SubsystemPresentationContext(Guid.NewGuid(), new FeatureContextBase(Guid.NewGuid())))
  {
    this.PresentationContext.UcTitle = ufName;
  }

  /// <summary>
  /// Конструктор контекста информации об экземпляре подсистемы.
  /// Основное назначение <see cref="SubsystemInstanceInfoContext"/> описание
  /// компонента (подсистемы), предоставляемый для использования контейнером.
  /// </summary>
  /// <remarks>
  /// ВНИМАНИЕ! Контекс является аналогом <see cref="SubsystemInfo"/>, но ориентирован
  /// на использование в определяемых в конфигурационных файлах экземплярах провайдеров.
  /// </remarks>
  public SubsystemInstanceInfoContext(string name, string ufName, string description,
    IDataContext parentContext, bool hideParentContext, SubsystemPresentationContext presentationContext)
  {
    // name and ufName must be non-empty. description may be empty but must not be null.
    if (string.IsNullOrEmpty(name))
      throw new ArgumentNullException("name", "Parameter must be not null and not empty.");
    if (string.IsNullOrEmpty(ufName))
      throw new ArgumentNullException("ufName", "Parameter must be not null and not empty.");
    if (description == null)
      throw new ArgumentNullException("description", "Parameter must be not null.");
    if (presentationContext == null)
      throw new ArgumentNullException("presentationContext");

    // Only the short type name is used, so every instance of the same type gets the same context
    // name.
    string contextName = string.Format("Context: CommonComponents.Uc.SubsystemInstanceInfoContext[{0}]", this.GetType().Name );

    // parentContext may be null. hideParentContext is passed to the inner context unchanged.
    this.context = new DataContextHelper(new DataContext(contextName, parentContext, hideParentContext));
    this.internalParentContext = parentContext;
    // Here the wrapper sets only CanAddItem. Changing values through IDataContext therefore
    // follows the wrapper's default, while the properties below write through the helper.
    this.publicContext = new DataContextRoWrapper(this.context, new DataContextRoWrapperOptions { CanAddItem = true });

    // Уже созданные заполняем здесь
    this.Name = name;
    this.UfName = ufName;
    this.Description = description;
    // It is assigned after the null check, so PresentationContext is never null once construction
    // ends.
    this.PresentationContext = presentationContext;

    // Runs after the four values are stored, so overrides can read them. Overrides run before any
    // derived constructor body.
    this.Initialize(this.context);
  }

  /// <summary>
  /// Позволяет наследнику добавить другие переменные в создаваемый контекст.
  /// В случае, когда контекст будет without parent нужно использовать <see cref="IDataContext.CreateChildContext(string)"/>.
  /// </summary>
  /// <param name="context">Добавляемые в дочерний контекст переменные.</param>
  protected virtual void Initialize(DataContextHelper context)
  {}

  /// <summary>
  /// Предоставляет доступ к внутреннему родительскому контексту
  /// </summary>
  protected IDataContext InternalParentContext
  {
    get { return this.internalParentContext; }
  }

  #region Специфические свойства

  /// <summary>
  /// Технологическое (внутренне) имя экземпляра подсистемы.
  /// </summary>
  public string Name 
  {
    // Each property acquires its item by name on the inner helper. These item names are what
    // readers going through IDataContext must use.
    get { return this.context.Acquire<string>("Name").ContextItemValue; }
    protected set { this.context.Acquire<string>("Name").ContextItemValue = value; }
  }

  /// <summary>
  /// Информация для конечного пользователя - как наименование подсистемы, которая будет видна пользователю.
  /// </summary>
  public string UfName 
  {
    get { return this.context.Acquire<string>("UfName").ContextItemValue; }
    protected set { this.context.Acquire<string>("UfName").ContextItemValue = value; }
  }

  /// <summary>
  /// Информация для конечного пользователя - как описание подсистемы, которая будет видна пользователю.
  /// </summary>
  public string Description 
  {
    get { return this.context.Acquire<string>("Description").ContextItemValue; }
    protected set { this.context.Acquire<string>("Description").ContextItemValue = value; }
  }

  /// <summary>
  /// Параметры интеграции дочерней подсистемы с родителем.
  /// </summary>
  public SubsystemIntegration SubsystemIntegration 
  { 
    // No setter exists and the constructor stores nothing under this name.
    get { return this.context.Acquire<SubsystemIntegration>("SubsystemIntegration").ContextItemValue; }
  }

  /// <summary>
  /// Контекст представления.
  /// </summary>
  public SubsystemPresentationContext PresentationContext
  {
    // The item name differs from the property name. Lookups through IDataContext must use
    // "SubsystemPresentationContextItem".
    get { return this.context.Acquire<SubsystemPresentationContext>("SubsystemPresentationContextItem").ContextItemValue; }
    protected set { this.context.Acquire<SubsystemPresentationContext>("SubsystemPresentationContextItem").ContextItemValue = value; }
  }

  #endregion Специфические свойства

  #region IDataContext

  /// <summary>
  /// All members forward to the wrapper, not to the helper.
  /// </summary>
  string IDataContext.Name { get { return this.publicContext.Name; } }
  bool IDataContext.HideParentContext { get { return this.publicContext.HideParentContext; } }
  IDataContext IDataContext.ParentContext { get { return this.publicContext.ParentContext; } }
  IDataContext IDataContext.CreateChildContext(string name){ return this.publicContext.CreateChildContext(name); }
  IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext) { return this.publicContext.CreateChildContext(name, hideParentContext); }
  int IDataContext.Count { get { return this.publicContext.Count; } }
  void IDataContext.Clear(){ this.publicContext.Clear(); }
  bool IDataContext.IsReadOnly { get { return this.publicContext.IsReadOnly; } }
  void IDataContext.Add(IDataContextItem item){ this.publicContext.Add(item); }
  bool IDataContext.Remove(IDataContextItem item){ return this.publicContext.Remove(item); }
  bool IDataContext.Remove(string name){ return this.publicContext.Remove(name); }
  bool IDataContext.Contains(string name){ return this.publicContext.Contains(name); }
  bool IDataContext.Contains(string name, bool localOnly){ return this.publicContext.Contains(name, localOnly); }
  bool IDataContext.Contains(IDataContextItem item, bool localOnly) { return this.publicContext.Contains(item, localOnly); }
  IDataContextItem IDataContext.GetItem(string name){ return this.publicContext.GetItem(name); }
  IDataContextItem IDataContext.GetItem(string name, bool localOnly){ return this.publicContext.GetItem(name, localOnly); }
  bool IDataContext.TryGetItem(string name, out IDataContextItem item){ return this.publicContext.TryGetItem(name, out item); }
  bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item) { return this.publicContext.TryGetItem(name, localOnly, out item); }
  System.Collections.Generic.ICollection<IDataContextItem> IDataContext.Collection { get { return this.publicContext.Collection; } }
  bool IDataContext.IsDisposed { get { return this.publicContext.IsDisposed; } }

  #endregion

  #region IEnumerable
  System.Collections.Generic.IEnumerator<IDataContextItem> System.Collections.Generic.IEnumerable<IDataContextItem>.GetEnumerator() {return this.publicContext.GetEnumerator();}
  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator(){ return this.publicContext.GetEnumerator(); }

  #endregion
}
}
