namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
  using CommonComponents.Shared;
  using System;

  /// <summary>
  /// Аргументы события узла навигации
  /// </summary>
  public class NavigationNodeEventArgs : EventArgs
  {
    /// <summary>
    /// Создает экземпляр <see cref="NavigationNodeEventArgs"/>.
    /// </summary>
    /// <param name="eventName">
    /// См. <see cref="EventName"/>.
    /// </param>
    /// <param name="connectionContext">
    /// См. <see cref="ConnectionContext"/>.
    /// </param>
    /// <param name="eventContext">
    /// См. <see cref="EventContext"/>.
    /// </param>
    /// <param name="nodeContext">
    /// См. <see cref="NodeContext"/>.
    /// </param>
    public NavigationNodeEventArgs(string eventName, IDataContext connectionContext, IDataContext eventContext, NavigationNodeContext nodeContext)
        : base()
    {
      // All values are fixed at construction; only NeedRedrawNode can be changed afterwards.
      this.connectionContext = connectionContext;
      this.eventContext = eventContext;
      this.eventName = eventName;
      this.nodeContext = nodeContext;
    }

    /// <summary>
    /// Получение параметра указывающего на необходимость перерисовки узла.
    /// </summary>
    public bool NeedRedrawNode
    {
      // Starts false; an event handler sets it to true to request a redraw of the node once the
      // event has been handled.
      get { return this.needRedrawNode; }

      set { this.needRedrawNode = value; }
    }

    /// <summary>
    /// Получение контекста.
    /// </summary>
    public IDataContext ConnectionContext
    {
      get { return this.connectionContext; }
    }

    /// <summary>
    /// Получение имени события, пришедшего на ветку навигации.
    /// </summary>
    public string EventName
    {
      get { return this.eventName; }
    }

    /// <summary>
    /// Получение контекста связанного с пришедшим событием.
    /// </summary>
    public IDataContext EventContext
    {
      get { return this.eventContext; }
    }

    /// <summary>
    /// Получение контекста пользователя для данного узла навигации.
    /// </summary>
    public NavigationNodeContext NodeContext
    {
      get { return this.nodeContext; }
    }

    private string eventName;
    private IDataContext eventContext;
    private IDataContext connectionContext;
    private NavigationNodeContext nodeContext;
    private bool needRedrawNode;
  }
}
