namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
  using System;
  using System.Collections.Generic;
  using CommonComponents.Shared;

  /// <summary>
  /// Контекст содержащий описание папки в структре навигации приложения.
  /// </summary>
  /// <remarks>
  /// <para>Параметры в контексте камуфлируются для приложения.</para>
  /// <para>Полученный экземпляр контекста нельзя сохранять.</para>
  /// <para>Все названия параметров являются обязательными</para>
  /// </remarks>
  [Serializable]
  public class NavigationNodeFolderInfoContext : IDataContext
  {
    /// <summary>
    /// Item names under which the folder values are stored in the context; readers look values up
    /// by these exact strings, so renaming one breaks lookup of values already stored under the old
    /// name.
    /// </summary>
    private const string FolderNameName = "FolderName";
    private const string UserNotesName = "UserNotes";
    private const string OrderIdName = "OrderId";
    private const string ShowLevelsName = "ShowLevels";
    private const string ImageKeyName = "ImageKey";
    private const string ResourceManagerNameName = "ResourceManagerName";
    private const string IsExpandedName = "IsExpanded";

    /// <summary>
    /// Kept as passed to the constructor, including null, so derived classes can reach the parent
    /// context directly rather than through the read-only wrapper.
    /// </summary>
    private IDataContext internalParentContext;
    /// <summary>
    /// Every IDataContext member is routed through this wrapper, so outside callers can add items
    /// but get no write access beyond what the wrapper options allow.
    /// </summary>
    private DataContextRoWrapper publicContext;
    /// <summary>
    /// Backing context that the protected setters write to; it is the only path used for changes
    /// made from this class and its subclasses.
    /// </summary>
    private DataContextHelper context;

    /// <summary>
    /// Конструктор нового контекста.
    /// </summary>
    public NavigationNodeFolderInfoContext()
    : this(null, false)
    {
    }

    /// <summary>
    /// Конструктор нового контекста
    /// </summary>
    /// <param name="parentContext">
    /// Родительский контекст.
    /// </param>
    /// <param name="hideParentContext">
    /// Признак скрытия родительского контекста.
    /// </param>
    public NavigationNodeFolderInfoContext(IDataContext parentContext, bool hideParentContext)
    {
      // The context name embeds the runtime type name, so each derived class produces a distinct
      // name.
      string ctx = string.Format("Context: CommonComponents.Uc.NavigationNodeFolderInfoContext[{0}]", this.GetType().Name);
      // When hideParentContext is true, lookups in this context do not fall through to
      // parentContext.
      this.context = new DataContextHelper(new DataContext(ctx, parentContext, hideParentContext));
      this.internalParentContext = parentContext;
      // CanAddItem is true so items can be added through the public interface as well as by the
      // protected setters.
      this.publicContext = new DataContextRoWrapper(this.context, new DataContextRoWrapperOptions() { CanAddItem = true });

      // Called from the constructor, so an override runs before the derived class constructor body
      // and must not rely on fields that body sets.
      this.Initialize(this.context);
    }

    /// <summary>
    /// Инициализация контекста.
    /// </summary>
    /// <param name="context">
    /// Контекст к инициализации.
    /// </param>
    protected virtual void Initialize(DataContextHelper context)
    {
    }

    /// <summary>
    /// Внутренний родительский контекст, если его создание было не деструктивным.
    /// </summary>
    protected IDataContext InternalParentContext
    {
      get
      {
        return this.internalParentContext;
      }
    }

    /// <summary>
    /// Получает или устанавливает короткое имя группы.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">
    /// Если присваемое значение - <see langword="null"/>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Попытка записи в доступный только на чтение экземпляр <see cref="IDataContextItem"/>
    /// </exception>
    public string FolderName
    {
      // Unlike the other properties this uses Acquire with no fallback default, so reading it when
      // nothing has been set depends on what Acquire returns for a new item.
      get { return this.context.Acquire<string>(FolderNameName).ContextItemValue; }
      protected set { this.context.Acquire<string>(FolderNameName).ContextItemValue = value; }
    }

    /// <summary>
    /// Получает или устанавливает описание группы.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Попытка записи в доступный только на чтение экземпляр <see cref="IDataContextItem"/>
    /// </exception>
    public string UserNotes
    {
      get
      {
        string result;
        // A missing item reads as null, so null means both "not set" and "explicitly set to null".
        if (this.context.TryGetContextItemValue<string>(UserNotesName, out result))
        {
          return result;
        }
        else
        {
          return null;
        }
      }

      protected set { this.context.Acquire<string>(UserNotesName).ContextItemValue = value; }
    }

    /// <summary>
    /// Получает или устанавливает идентификатор группы навигации по которому она сортируется.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Попытка записи в доступный только на чтение экземпляр <see cref="IDataContextItem"/>
    /// </exception>
    public int OrderId
    {
      get
      {
        int result;
        // An unset OrderId reads as int.MaxValue, so folders without an order sort after all
        // folders that have one.
        if (this.context.TryGetContextItemValue<int>(OrderIdName, out result))
        {
          return result;
        }
        else
        {
          return int.MaxValue;
        }
      }

      protected set { this.context.Acquire<int>(OrderIdName).ContextItemValue = value; }
    }

    /// <summary>
    /// Получает или устанавливает глубину отображения узла.
    /// </summary>
    /// <remarks>
    /// По умолчанию - ноль(<see langword="0"/>) - неограниченно.
    /// </remarks>
    public int ShowLevels
    {
      get
      {
        int result;
        // Zero means unlimited depth, so an unset value and an explicit 0 behave the same.
        if (this.context.TryGetContextItemValue<int>(ShowLevelsName, out result))
        {
          return result;
        }
        else
        {
          return 0;
        }
      }

      protected set { this.context.Acquire<int>(ShowLevelsName).ContextItemValue = value; }
    }

    /// <summary>
    /// Получает или устанавливает имя пути к изображению.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">
    /// Присваение <see langword="null"/> при уже установленных менеджере ресурсов <see cref="ResourceManagerName"/>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Попытка записи в доступный только на чтение экземпляр <see cref="IDataContextItem"/>
    /// </exception>
    /// <remarks>
    /// В пути изображения для разделения должен использоваться пробел(' ').
    /// </remarks>
    /// <seealso cref="IDataContextItem"/>
    public string ImageKey
    {
      get
      {
        string result;
        // Null when unset; ImageKey is meant to be used together with ResourceManagerName.
        if (this.context.TryGetContextItemValue<string>(ImageKeyName, out result))
        {
          return result;
        }
        else
        {
          return null;
        }
      }

      protected set { this.context.Acquire<string>(ImageKeyName).ContextItemValue = value; }
    }

    /// <summary>
    /// Получает или устанавливает имя менеджера ресурсов хранящего изображения.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">
    /// Присваение <see langword="null"/> при уже установленных менеджере ресурсов <see cref="ImageKey"/>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Попытка записи в доступный только на чтение экземпляр <see cref="IDataContextItem"/>
    /// </exception>
    public string ResourceManagerName
    {
      get
      {
        string result;
        if (this.context.TryGetContextItemValue<string>(ResourceManagerNameName, out result))
        {
          return result;
        }
        else
        {
          return null;
        }
      }

      protected set { this.context.Acquire<string>(ResourceManagerNameName).ContextItemValue = value; }
    }

    /// <summary>
    /// Получает или устанавливает параметр, определяющий открыта ли по умолчанию папка или закрыта.
    /// </summary>
    public bool IsExpanded
    {
      get
      {
        bool result;
        // An unset value reads as true, so folders are expanded unless IsExpanded was stored as
        // false.
        if (this.context.TryGetContextItemValue<bool>(IsExpandedName, out result))
        {
          return result;
        }
        else
        {
          return true;
        }
      }

      protected set { this.context.Acquire<bool>(IsExpandedName).ContextItemValue = value; }
    }

    #region IDataContext Members

    /// <summary>
    /// Имя контекста.
    /// </summary>
    string IDataContext.Name
    {
      get { return this.publicContext.Name; }
    }

    /// <summary>
    /// Параметр определяющий скрытие родительского контекста <see cref="ParentContext"/>.
    /// </summary>
    bool IDataContext.HideParentContext
    {
      get { return this.publicContext.HideParentContext; }
    }

    /// <summary>
    /// Родительский контекст.
    /// </summary>
    IDataContext IDataContext.ParentContext
    {
      get { return this.publicContext.ParentContext; }
    }

    /// <summary>
    /// Создание дочернего контекста.
    /// </summary>
    /// <param name="name"> Имя контекста.</param>
    IDataContext IDataContext.CreateChildContext(string name)
    {
      return this.publicContext.CreateChildContext(name);
    }

    /// <summary>
    /// Создание дочернего контекста.
    /// </summary>
    /// <param name="name"> Имя контекста.</param>
    /// <param name="hideParentContext">
    /// <see langword="true"/> - при обращении к создаваемому дочернему контенсту поиск параметров не будет осуществляться в данном контексте (<see cref="ParentContext"/>);
    /// <br/>
    /// <see langword="false"/>- в остальных случаях.
    /// </param>
    IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext)
    {
      return this.publicContext.CreateChildContext(name, hideParentContext);
    }

    /// <summary>
    /// Количество элементов в контексте.
    /// </summary>
    int IDataContext.Count
    {
      get { return this.publicContext.Count; }
    }

    /// <summary>
    /// Удаление всех элементов из контекста.
    /// </summary>
    void IDataContext.Clear()
    {
      this.publicContext.Clear();
    }

    /// <summary>
    /// Признак 'только на чтение' контекста.
    /// </summary>
    bool IDataContext.IsReadOnly
    {
      get { return this.publicContext.IsReadOnly; }
    }

    /// <summary>
    /// Добавление нового элемента <paramref name="item"/> в контекст.
    /// </summary>
    /// <param name="item">
    /// Добавляемый элемент.
    /// </param>
    void IDataContext.Add(IDataContextItem item)
    {
      this.publicContext.Add(item);
    }

    /// <summary>
    /// Удаление элемента <paramref name="item"/> из контекста.
    /// </summary>
    /// <param name="item">
    /// Удаляемый элемент.
    /// </param>
    bool IDataContext.Remove(IDataContextItem item)
    {
      return this.publicContext.Remove(item);
    }

    /// <summary>
    /// Удаление элемента с именем <paramref name="name"/> из контекста.
    /// </summary>
    /// <param name="name">
    /// Имя удаляемого элемента.
    /// </param>
    bool IDataContext.Remove(string name)
    {
      return this.publicContext.Remove(name);
    }

    /// <summary>
    /// На наличие элемента с именем <paramref name="name"/> в контексте.
    /// </summary>
    /// <param name="name">
    /// Имя проверяемого элемента.
    /// </param>
    bool IDataContext.Contains(string name)
    {
      return this.publicContext.Contains(name);
    }

    /// <summary>
    /// На наличие элемента с именем <paramref name="name"/> в контексте.
    /// </summary>
    /// <param name="name">
    /// Имя проверяемого элемента.
    /// </param>
    /// <param name="localOnly">
    /// <see langword="true"/> - проверка осуществляется только в данном контексте (<seealso cref="IDataContext.CreateChildContext(string)"/>);
    /// <br/>
    /// <see langword="false"/> - поиск осуществляется с учетом родительских контекстов.
    /// </param>
    bool IDataContext.Contains(string name, bool localOnly)
    {
      return this.publicContext.Contains(name, localOnly);
    }

    /// <summary>
    /// На наличие элемента <paramref name="item"/> в контексте.
    /// </summary>
    /// <param name="item">
    /// Искомый элемент.
    /// </param>
    /// <param name="localOnly">
    /// <see langword="true"/> - проверка осуществляется только в данном контексте (<seealso cref="IDataContext.CreateChildContext(string)"/>);
    /// <br/>
    /// <see langword="false"/> - поиск осуществляется с учетом родительских контекстов.
    /// </param>
    /// <remarks>
    /// При поиске по значению (<paramref name="localOnly"/> == <see langword="false"/>, <paramref name="item"/>.Value = <see langword="null"/>) сравнение осуществляется по типу параметров.
    /// <note type="note">
    /// Так как парамеры в контексте могут быть вторичными, то поиск по значению рекомендуется использовать только для локального контекста.
    /// </note>
    /// </remarks>
    bool IDataContext.Contains(IDataContextItem item, bool localOnly)
    {
      return this.publicContext.Contains(item, localOnly);
    }

    /// <summary>
    /// Получение параметра по его имени <paramref name="name"/>.
    /// </summary>
    /// <param name="name">
    /// Имя запрашиваемого параметра.
    /// </param>
    IDataContextItem IDataContext.GetItem(string name)
    {
      return this.publicContext.GetItem(name);
    }

    /// <summary>
    /// Получение параметра по его имени <paramref name="name"/>.
    /// </summary>
    /// <param name="name">
    /// Имя запрашиваемого параметра.
    /// </param>
    /// <param name="localOnly">
    /// <see langword="true"/> - поиск осуществляется только в данном контексте (<seealso cref="IDataContext.CreateChildContext(string)"/>);
    /// <br/>
    /// <see langword="false"/> - поиск осуществляется с учетом родительских контекстов.
    /// </param>
    IDataContextItem IDataContext.GetItem(string name, bool localOnly)
    {
      return this.publicContext.GetItem(name, localOnly);
    }

    /// <summary>
    /// Попытка получить параметр <paramref name="item"/> по его имени <paramref name="name"/>.
    /// </summary>
    /// <remarks>
    /// Если данный контекст не содержит искомого значения - он возвращается из родительских контекстов в порядке их приоритетности.
    /// </remarks>
    /// <param name="name">
    /// Имя запрашиваемого параметра.
    /// </param>
    /// <param name="item">
    /// Запрашиваемый объект <see cref="IDataContextItem"/>.
    /// </param>
    bool IDataContext.TryGetItem(string name, out IDataContextItem item)
    {
      return this.publicContext.TryGetItem(name, out item);
    }

    /// <summary>
    /// Попытка получить параметр <paramref name="item"/> по его имени <paramref name="name"/>.
    /// </summary>
    /// <param name="name">
    /// Имя запрашиваемого параметра.
    /// </param>
    /// <param name="item">
    /// Запрашиваемый объект <see cref="IDataContextItem"/>.
    /// </param>
    /// <param name="localOnly">
    /// </param>
    /// <seealso cref="IDataContext.Contains(string, bool)"/>
    bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
    {
      return this.publicContext.TryGetItem(name, localOnly, out item);
    }

    /// <summary>
    /// Получение контекстного хранилища.
    /// </summary>
    /// <remarks>
    /// Возвращаемое контекстное хранилище не содержит информации о родительских контекстах.
    /// </remarks>
    ICollection<IDataContextItem> IDataContext.Collection
    {
      get { return this.publicContext.Collection; }
    }

    /// <summary>
    /// Признак удаления контекста.
    /// </summary>
    bool IDataContext.IsDisposed
    {
      get { return this.publicContext.IsDisposed; }
    }

    #endregion

    #region IEnumerable<IDataContextItem> Members

    IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
    {
      return this.publicContext.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.publicContext.GetEnumerator();
    }

    #endregion
  }
}
