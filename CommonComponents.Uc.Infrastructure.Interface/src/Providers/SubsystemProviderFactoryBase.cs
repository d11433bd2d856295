namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
  using CommonComponents.Uc.Infrastructure.Interface.Contexts;

  /// <summary>
  /// фабрика провайдеров подсистем
  /// </summary>
  public abstract class SubsystemProviderFactoryBase
  {
    private SubsystemInstanceInfoContext instanceInfo;

    /// <summary>
    /// Создание провайдера подсистемы.
    /// </summary>
    /// <returns>Экземпляр провайдера подсистемы.</returns>
    public abstract ISubsystemInstanceProvider CreateProvider();
    
    /// <summary>
    /// Базовый конструктор фабрики провайдеров подсистем.
    /// </summary>
    /// <param name="instanceInfo">Общие свойства подсистемы.</param>
    protected SubsystemProviderFactoryBase(SubsystemInstanceInfoContext instanceInfo) 
    {
      // Stored as given, with no null check. CreateProvider implementations read it through
      // InstanceInfo.
      this.instanceInfo = instanceInfo;
    }

    /// <summary>
    /// Общие свойства подсистемы
    /// </summary>
    public SubsystemInstanceInfoContext InstanceInfo {get { return this.instanceInfo; }}
  }
}
