namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
  using System;
  using CommonComponents.Shared;
  using CommonComponents.Uc.Infrastructure.Interface.Contexts;
  using IDataContext = CommonComponents.Shared.IDataContext;

  /// <summary>
  /// Команда выполняемая в <see cref="NavigationNodeContext"/>
  /// </summary>
  /// <seealso cref="CommandGroups"/>
  public class CommandNode
  {
    /// <summary>
    /// Создание экземпляра команды.
    /// </summary>
    /// <param name="context">
    /// Контекст, из которого заполняется команда.
    /// </param>
    public CommandNode(IDataContext context)
    {
      // Checked here because every property below reads from this context.
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }

      this.context = new DataContextHelper(context);
    }

    /// <summary>
    /// Имя команды.
    /// </summary>
    /// <returns> Возвращает имя команды.</returns> 
    public string Name
    {
      // Name, FullName, Enabled and Visible use GetTypedItem with no fallback, so the given
      // context has to supply these items with these types.
      get { return this.context.GetTypedItem<string>("Name").ContextItemValue; }
    }

    /// <summary>
    /// <para>Уникальное имя команды.</para>
    /// </summary>
    public string FullName
    {
      get { return this.context.GetTypedItem<string>("FullName").ContextItemValue; }
    }

    /// <summary>
    /// Доступность команды.
    /// </summary>
    public bool Enabled
    {
      get { return this.context.GetTypedItem<bool>("Enabled").ContextItemValue; }
    }

    /// <summary>
    /// Видимость команды.
    /// </summary>
    public bool Visible
    {
      get { return this.context.GetTypedItem<bool>("Visible").ContextItemValue; }
    }

    /// <summary>
    /// Контекст команды.
    /// </summary>
    public CommandNodeContext Context
    {
      get
      {
        // The command context is created on first access and stored back into the context, so
        // later reads return the same instance.
        var ctx = this.context.Acquire<CommandNodeContext>("CommandNodeContext");
        if (ctx.ContextItemValue == null)
        {
          // Built from Name, so the Name item has to exist before the first access to Context.
          ctx.ContextItemValue = new CommandNodeContext(this.Name);
        }

        return ctx.ContextItemValue;
      }
    }

    private DataContextHelper context;
  }
}
