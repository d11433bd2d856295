namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
  using System;
  using System.Collections.Generic;
  using Microsoft.Practices.CompositeUI;
  using CommonComponents.Shared;
  using CommonComponents.Uc.Infrastructure.Interface.Commands;
  using CommonComponents.Uc.Infrastructure.Interface.Providers;
  using CommonComponents.Uc.Infrastructure.Interface.Services;

  /// <summary>
  /// Приватная информация о подсистеме.
  /// </summary>
  /// <remarks>
  /// Подразумевается два случая использования
  /// - виртуальная подсистема, когда провайдер описал описал множество экземпляров подсистемы
  /// - настоящая подсистема, когда описан именно конкретный экземпляр.
  /// </remarks>
  public abstract class PrivateSubsystemInstanceInfo
  {
    /// <summary>
    /// Each instance gets its own policy container and a fresh public id, so PublicId differs even
    /// between two entries for the same provider.
    /// </summary>
    private PolicyContainer subsystemWorkingPolicy = new PolicyContainer();
    private Guid publicId = Guid.NewGuid();
   
    protected PrivateSubsystemInstanceInfo()
    {}

    public CommonComponents.Shared.IPolicyContainer SubsystemWorkingPolicy { get { return this.subsystemWorkingPolicy; } }

    /// <summary>
    /// Отмечает подсистему (ее представление) инициализированной.
    /// </summary>
    /// <param name="subsystemWorkItem">Рабочая область подсистемы.</param>
    public abstract void MarkInitialized(WorkItem subsystemWorkItem);

    /// <summary>
    /// Объявляет является ли подсистема (ее представление) инициализированной.
    /// </summary>
    public abstract bool Initialized { get; }

    /// <summary>
    /// Провайдер подсистемы (ее представления), которую она инициализировал.
    /// </summary>
    public abstract ISubsystemInstanceProvider Provider { get; }

    /// <summary>
    /// Приватный необщедоступный идентификатор подсистемы.
    /// </summary>
    public abstract Guid PrivateId{ get;}

    /// <summary>
    /// Публичный идентификатор.
    /// </summary>
    public virtual Guid PublicId { get { return this.publicId; } }

    /// <summary>
    /// Рабочая область подсистемы, которую она инициализировала.
    /// </summary>
    public abstract WorkItem SubsystemWorkItem { get;}

    /// <summary>
    /// Контекст с информацией о подсистеме.
    /// </summary>
    public abstract SubsystemInstanceInfoContext Info {get;}

    /// <summary>
    /// Признак является ли объект описанием подсистемы или оно виртуальное.
    /// </summary>
    public abstract bool IsRealSubsystem{get;}

    /// <summary>
    /// Has no backing rules and stays null until it is set.
    /// </summary>
    public virtual ICollection<NavigationNodeContext> PublishedNodes{ get; set; }

    /// <summary>
    /// Конструктор окружения для подсистемы с определенными данным объектом параметрами.
    /// </summary>
    public abstract ICommandCallerConstructor CommandCallerConstructor { get; }
  }

  /// <summary>
  /// Entry for a virtual subsystem described by a provider. It can be marked initialized at most
  /// once.
  /// </summary>
  public sealed class PrivateVirtualSubsystemInstanceInfo
    : PrivateSubsystemInstanceInfo
  {
    private System.Guid privateId;
    private WorkItem subsystemWorkItem;
    private ISubsystemInstanceProvider provider;
    private ICommandCallerConstructor commandCallerConstructor;
    private bool initialized;

    /// <summary>
    /// Конструктор информации о виртуальной подсистеме.
    /// </summary>
    /// <param name="privateId">Приватный идентификатор подсистемы.</param>
    /// <param name="provider">Провайдер, породивший этот экземпляр.</param>
    public PrivateVirtualSubsystemInstanceInfo(System.Guid privateId, ISubsystemInstanceProvider provider)
    {
      if(provider == null)
        throw new ArgumentNullException("provider");

      // The caller's id is kept as PrivateId and also drives the hash code.
      this.privateId = privateId;
      this.provider = provider;
    }

    #region PrivateSubsystemInstanceInfo
    /// <summary>
    /// Отмечает подсистему (ее представление) инициализированной.
    /// </summary>
    /// <param name="subsystemWorkItem">Рабочая область подсистемы.</param>
    public override void MarkInitialized(WorkItem subsystemWorkItem)
    {
      if (subsystemWorkItem == null)
        throw new ArgumentNullException("subsystemWorkItem");

      // A second call throws, and the message names the provider type and the instance name.
      if (initialized)
        throw new InvalidOperationException(string.Format("The provider [{0}] with name [{1}] already Initialized.", this.provider.GetType().FullName, this.provider.InstanceInfo.Name));

      // The work item and caller constructor are both set before the flag. Initialized being true
      // therefore means both are non-null, and before that both are null.
      this.subsystemWorkItem = subsystemWorkItem;
      this.commandCallerConstructor = new WorkItemCommandCallerConstructor(this.subsystemWorkItem);
      this.initialized = true;
    }

    public override bool IsRealSubsystem { get { return false; } }

    /// <summary>
    /// Объявляет является ли подсистема (ее представление) инициализированной.
    /// </summary>
    public override bool Initialized { get { return this.initialized; } }

    /// <summary>
    /// Провайдер подсистемы (ее представления), которую она инициализировал.
    /// </summary>
    public override ISubsystemInstanceProvider Provider { get { return this.provider; } }

    /// <summary>
    /// Приватный необщедоступный идентификатор подсистемы.
    /// </summary>
    public override Guid PrivateId { get { return this.privateId; } }

    /// <summary>
    /// Рабочая область подсистемы, которую она инициализировала.
    /// </summary>
    public override WorkItem SubsystemWorkItem { get { return this.subsystemWorkItem; } }

    /// <summary>
    /// Конструктор окружения для подсистемы с определенными данным объектом параметрами.
    /// </summary>
    public override ICommandCallerConstructor CommandCallerConstructor { get{ return this.commandCallerConstructor; } }

    /// <summary>
    /// Контекст с информацией о подсистеме.
    /// </summary>
    public override SubsystemInstanceInfoContext Info { get { return this.provider.InstanceInfo; } }

    /// <summary>
    /// The hash uses only the private id. Equals is not overridden, so equality stays by reference.
    /// </summary>
    public override int GetHashCode()
    {
      return this.privateId.GetHashCode();
    }
    #endregion PrivateSubsystemInstanceInfo

    #region WorkItemCommandCallerConstructor
    /// <summary>
    /// Builds command callers bound to one work item. Dispose drops that reference.
    /// </summary>
    private class WorkItemCommandCallerConstructor
      : ICommandCallerConstructor
    {
      private WorkItem workItem;
      public WorkItemCommandCallerConstructor(WorkItem workItem)
      {
        if (workItem == null)
          throw new ArgumentNullException("workItem");

        this.workItem = workItem;
      }

      #region ICommandCallerConstructor
      public bool TryCreateCaller(string commandName, out CommandNodeCaller caller)
      {
        // After Dispose the work item is null, so every later call throws.
        if (this.workItem == null)
          throw new ArgumentNullException("workItem");

        if (string.IsNullOrEmpty(commandName))
          throw new ArgumentNullException("commandName");

        // Passing true makes the lookup throw when the service is missing, instead of returning
        // null.
        IUcCommandService commandService = this.workItem.Services.Get<IUcCommandService>(true);
        CommandNode node = commandService.GetCommandNode(this.workItem, commandName);
        caller = new CommandNodeCaller(node, this.workItem);
        // Once both lookups succeed this always returns true. The node is passed on just as the
        // service returned it.
        return true;
      }

      #endregion ICommandCallerConstructor

      #region IDisposable
      public void Dispose()
      {
        this.workItem = null;
      }
      #endregion IDisposable
    }
    #endregion WorkItemCommandCallerConstructor
 }
}
