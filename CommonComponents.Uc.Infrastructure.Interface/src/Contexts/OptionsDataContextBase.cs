/*
 * Keeps named options in two layers: a defaults layer of IDefaultOptionItem entries that describe,
 * check and (de)serialize each option, and a value layer holding the values actually set. Defaults
 * are registered with AddDefault until Freeze is called; after that, values can only be set for
 * names that already have a default. Every setter follows the same path: find the default, call
 * Validate, raise Changing, store the value, raise Changed. Reads look in the value layer first
 * and then in the defaults. The IDataContext members expose the value layer through a restricted
 * wrapper, and Serialize/Deserialize move overridden values to and from XML.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using System.Xml;
  using CommonComponents.Shared;
  using Microsoft.Practices.ObjectBuilder;

  /// <summary>
  /// Базовый класс контекста опций.
  /// </summary>
  [Serializable]
  public class OptionsDataContextBase : IDataContext
  {
    /// <summary>
    /// Holds only default items. Every setter looks up a name here before storing anything, so a
    /// name with no default can never get a value.
    /// </summary>
    private DataContextHelper defaultContext;
    /// <summary>
    /// Wrapper around context that outside callers see through the IDataContext members. Its
    /// options forbid adding items and creating child contexts, but allow Clear and Remove, which
    /// drop set values and leave defaults untouched.
    /// </summary>
    private IDataContext internalContext;
    /// <summary>
    /// Holds the values that have been set. Its parent is the defaults context with
    /// hideParentContext set to true. Under the IDataContext contract that stops lookups from
    /// falling through to the parent, which is why the getters query defaultContext themselves.
    /// </summary>
    private DataContextHelper context;
    private string shortName;
    private string ufName;
    private string description;
    /// <summary>
    /// Becomes true only through Freeze and is never reset here, so freezing is one-way for the
    /// life of the instance.
    /// </summary>
    private bool addDefaultFrozen = false;
    private event ChangeOptionEventHandler changing;
    private event ChangeOptionEventHandler changed;

    /// <summary>
    /// Создает экземпляр конечного класса.
    /// </summary>
    /// <param name="name">
    /// Имя конечного класса.
    /// </param>
    /// <param name="ufName">
    /// Имя ТС в которую встроен класс.
    /// </param>
    /// <param name="description">
    /// Описание конечного класса.
    /// </param>
    public OptionsDataContextBase(string name, string ufName, string description)
    {
      // An empty string is rejected too, because the short name goes into the context name and
      // into the shortName XML attribute.
      if (string.IsNullOrEmpty(name))
      {
        throw new ArgumentNullException("name");
      }

      this.shortName = name;
      this.ufName = ufName;
      this.description = description;

      // The defaults context is built first because the value context below takes its internal
      // context as parent.
      this.defaultContext = new DataContextHelper(new DataContext((string.Format("Context: DefaultOptionsDataContext[{0}]", this.GetType().Name))));
      this.context = new DataContextHelper(new DataContext(string.Format("Context: {0}[{1}]", this.GetType().FullName, this.shortName), this.defaultContext.InternalContext, true));

      // CanAddItem is false, so new items should come in through SetOptionValue/TrySetOptionValue,
      // which write to this.context directly and bypass the wrapper.
      this.internalContext = new DataContextRoWrapper(this.context, new DataContextRoWrapperOptions() { CanAddItem = false, CanClear = true, CanCreateChildContext = false, CanRemoveItem = true });
    }

    /// <summary>
    /// Короткое имя конечного класса
    /// </summary>
    public string ShortName
    {
      get { return this.shortName; }
    }

    /// <summary>
    /// Имя ТС в которую встроен конечный класс.
    /// </summary>
    public string UfName
    {
      get { return this.ufName; }
    }

    /// <summary>
    /// Описание конечного класса.
    /// </summary>
    public string Description
    {
      get { return this.description; }
    }

    /// <summary>
    /// Признак того, что нельзя добавлять дефолтные опции.
    /// </summary>
    public bool AddDefaultFrozen
    {
      get { return this.addDefaultFrozen; }
    }

    #region Methods

    /// <summary>
    /// Заморозка Default'ов. После этого их нельзя добавлять.
    /// </summary>
    public void Freeze()
    {
      this.addDefaultFrozen = true;
    }

    /// <summary>
    /// Возвращает все Default опции.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<KeyValuePair<string, IDefaultOptionItem>> GetAllDefaults()
    {
      // This is a lazy iterator, so each enumeration reads defaultContext again. Items that do not
      // implement IDefaultOptionItem are skipped.
      foreach (IDataContextItem item in this.defaultContext)
      {
        if (item is IDefaultOptionItem)
        {
          yield return new KeyValuePair<string, IDefaultOptionItem>(item.Name, (IDefaultOptionItem)item);
        }
      }
    }

    /// <summary>
    /// Добавить дефолтное значение.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="item"/> - <see langword="null"/>.</para>
    /// </exception>
    public void AddDefault<TItem>(DefaultOptionItem<TItem> item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }

      // Checked after the null test, so a null item gives ArgumentNullException even when frozen.
      if (this.addDefaultFrozen)
      {
        throw new InvalidOperationException("Добавление новых опций запрещено.");
      }

      this.defaultContext.Add((IDataContextItem)item);
    }

    /// <summary>
    /// Добавить дефолтное значение.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="item"/> - <see langword="null"/>.</para>
    /// </exception>
    public void AddDefault(IDataContextItem item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }

      if (this.addDefaultFrozen)
      {
        throw new InvalidOperationException("Добавление новых опций запрещено.");
      }

      // The cast through IDefaultOptionItem is a precondition check: an item that does not
      // implement it throws InvalidCastException before anything is added.
      this.defaultContext.Add((IDataContextItem)(IDefaultOptionItem)item);
    }

    /// <summary>
    /// Получение признака наличия параметра в контексте.
    /// </summary>
    /// <param name="name"> Имя запрашиваемого параметра.</param>
    /// <returns> Признак наличия параметра.</returns>
    public bool ContainsDefault(string name)
    {
      return this.defaultContext.Contains(name);
    }

    /// <summary>
    /// The same cast as in AddDefault applies here. The lookup is local only, so just
    /// defaultContext itself is searched.
    /// </summary>
    public bool ContainsDefault(IDataContextItem item)
    {
      return this.defaultContext.Contains((IDataContextItem)(IDefaultOptionItem)item, true);
    }

    public void SetOptionValue(string name, object value)
    {
      IDataContextItem defaultItem; 
      // The default is required both as a type source and as the validator. For an unknown name
      // the method throws before any event is raised.
      if (!this.defaultContext.TryGetItem(name, out defaultItem))
      {
        throw new KeyNotFoundException(string.Format("Default Item with name [{0}] not found.", name));
      }

      IDefaultOptionItem defaultOptionItem = (IDefaultOptionItem)defaultItem;

      string message = null;

      // Validation happens before Changing, so subscribers are told only about values that passed.
      // Note the argument order in the message: UfName fills {0} and the validator's text fills
      // {1}.
      if (!defaultOptionItem.Validate(value, out message))
      {
        throw new System.FormatException(string.Format("Ошибка [{1}] при проверке параметра: [{0}].", defaultOptionItem.UfName, message));
      }

      // Order: Changing, then the assignment, then Changed. A handler that throws in Changing
      // stops the assignment. The item is acquired only then, so a rejected value leaves none in
      // context.
      if (this.changing != null)
      {
        this.changing(this, new OptionsDataContextEventArgs(this, name));
      }

      // The value is stored under the default's ItemType, not under value's runtime type. For
      // example, a default of type int keeps the value as an int item even if it arrives boxed as
      // object.
      IDataContextItem item = this.context.Acquire(name, true, defaultItem.ItemType);
      item.ItemValue = value;

      if (this.changed != null)
      {
        this.changed.Invoke(this, new OptionsDataContextEventArgs(this, name));
      }
    }

    /// <summary>
    /// The typed lookup requires that TryGetTypedItem&lt;T&gt; finds the default under name for
    /// this T. When it does not, the result is the same KeyNotFoundException as for a missing name.
    /// </summary>
    public void SetOptionValue<T>(string name, T value)
    {
      ITypedDataContextItem<T> defaultTypedItem;
      if (!this.defaultContext.TryGetTypedItem<T>(name, out defaultTypedItem))
      {
        throw new KeyNotFoundException(string.Format("Default Item with name [{0}] not found.", name));
      }

      IDefaultOptionItem defaultOptionItem = (IDefaultOptionItem)defaultTypedItem;

      string message = null;

      if (!defaultOptionItem.Validate(value, out message))
      {
        throw new System.FormatException(string.Format("Ошибка [{1}] при проверке параметра: [{0}].", defaultOptionItem.UfName, message));
      }

      if (this.changing != null)
      {
        this.changing(this, new OptionsDataContextEventArgs(this, name));
      }

      // Unlike the untyped overload, the item type here comes from T itself.
      ITypedDataContextItem<T> typedItem = this.context.Acquire<T>(name, true);
      typedItem.ContextItemValue = value;

      if (this.changed != null)
      {
        this.changed.Invoke(this, new OptionsDataContextEventArgs(this, name));
      }
    }

    /// <summary>
    /// Пытается установить новое значение для опции.
    /// </summary>
    public bool TrySetOptionValue(string name, object value, out string message)
    {
      // This follows the same steps as SetOptionValue, but lookup and validation failures come
      // back as false with a message. Exceptions thrown by Changing or Changed handlers are not
      // caught, so they still leave this method as exceptions.
      IDataContextItem defaultItem;
      if (!this.defaultContext.TryGetItem(name, out defaultItem))
      {
        message = String.Format("Default Item with name [{0}] not found.", name);
        return false;
      }

      IDefaultOptionItem defaultOptionItem = (IDefaultOptionItem)defaultItem;

      // Validate writes message directly, and the next line wraps that text with the option's
      // UfName.
      if (!defaultOptionItem.Validate(value, out message))
      {
        message = String.Format("Ошибка [{1}] при проверке параметра: [{0}].", defaultOptionItem.UfName, message);
        return false;
      }

      if (this.changing != null)
      {
        this.changing(this, new OptionsDataContextEventArgs(this, name));
      }

      IDataContextItem item = this.context.Acquire(name, true, defaultItem.ItemType);
      item.ItemValue = value;

      if (this.changed != null)
      {
        this.changed.Invoke(this, new OptionsDataContextEventArgs(this, name));
      }

      // On success message is set to String.Empty rather than left as null.
      message = String.Empty;
      return true;
    }

    /// <summary>
    /// Пытается установить новое значение для опции.
    /// </summary>
    public bool TrySetOptionValue<T>(string name, T value, out string message)
    {
      // A typed counterpart of the method above. A missing name and a default that the T lookup
      // does not find both report the same not-found message.
      ITypedDataContextItem<T> defaultTypedItem; 
      if (!this.defaultContext.TryGetTypedItem<T>(name, out defaultTypedItem))
      {
        message = String.Format("Default Item with name [{0}] not found.", name);
        return false;
      }

      IDefaultOptionItem defaultOptionItem = (IDefaultOptionItem)defaultTypedItem;

      if (!defaultOptionItem.Validate(value, out message))
      {
        message = String.Format("Ошибка [{1}] при проверке параметра: [{0}].", defaultOptionItem.UfName, message);
        return false;
      }

      if (this.changing != null)
      {
        this.changing(this, new OptionsDataContextEventArgs(this, name));
      }

      ITypedDataContextItem<T> typedItem = this.context.Acquire<T>(name, true);
      typedItem.ContextItemValue = value;

      if (this.changed != null)
      {
        this.changed.Invoke(this, new OptionsDataContextEventArgs(this, name));
      }

      message = String.Empty;
      return true;
    }

    /// <summary>
    /// Происходит перед изменением значения опции.
    /// </summary>
    public event ChangeOptionEventHandler Changing
    {
      // Synchronized on an instance accessor locks on the instance, so concurrent subscribe and
      // unsubscribe calls to changing and changed are serialized.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.changing += value; }

      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.changing -= value; }
    }

    /// <summary>
    /// Произошло изменение значение для опции.
    /// </summary>
    public event ChangeOptionEventHandler Changed
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.changed += value; }

      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.changed -= value; }
    }

    /// <summary>
    /// Возвращает типизированное значение параметра типа
    /// <typeparamref name="T"/> по имени <paramref name="name"/>. 
    /// </summary>
    /// <typeparam name="T">Тип параметра.</typeparam>
    /// <param name="name">Имя параметра.</param>
    /// <returns>Возаращаемое типизированное значение.</returns>
    public T GetOptionValue<T>(string name)
    {
      // Resolution order is set value, then default, then exception. For example, if default X =
      // 10 and SetOptionValue("X", 20) was called, this returns 20. After Remove("X") it returns
      // 10 again.
      ITypedDataContextItem<T> item;
      if (this.context.TryGetTypedItem<T>(name, out item))
      {
        return item.ContextItemValue;
      }

      if (this.defaultContext.TryGetTypedItem<T>(name, out item))
      {
        return item.ContextItemValue;
      }

      throw new KeyNotFoundException(string.Format("Default Item with name [{0}] not found.", name));
    }

    /// <summary>
    /// Возвращает типизированное значение параметра типа
    /// <typeparamref name="T"/> по имени <paramref name="name"/>. 
    /// Если параметра <paramref name="name"/> не существет, то возвращает
    /// <paramref name="localDefaultValue"/>. 
    /// </summary>
    /// <typeparam name="T">Тип параметра.</typeparam>
    /// <param name="name">Имя параметра.</param>
    /// <returns>Возаращаемое типизированное значение.</returns>
    public T GetOptionValue<T>(string name, T localDefaultValue)
    {
      // Uses the same two-step lookup. localDefaultValue is returned only when neither layer has
      // the name for T.
      ITypedDataContextItem<T> item;
      if (this.context.TryGetTypedItem<T>(name, out item))
      {
        return item.ContextItemValue;
      }

      if (this.defaultContext.TryGetTypedItem<T>(name, out item))
      {
        return item.ContextItemValue;
      }

      return localDefaultValue;
    }

    public bool TryGetOptionValue<T>(string name, out T result)
    {
      // result is set before any lookup, so on a false return the caller gets default(T), for
      // example 0 for int or null for a reference type.
      result = default(T);
      ITypedDataContextItem<T> item;
      if (this.context.TryGetTypedItem<T>(name, out item))
      {
        result = item.ContextItemValue;
        return true;
      }

      if (this.defaultContext.TryGetTypedItem<T>(name, out item))
      {
        result = item.ContextItemValue;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Reads only the defaults layer and ignores any value that has been set, so it gives the value
    /// that Remove or Clear would fall back to.
    /// </summary>
    public T GetOptionDefault<T>(string name)
    {
      ITypedDataContextItem<T> item;
      if (this.defaultContext.TryGetTypedItem<T>(name, out item))
      {
        return item.ContextItemValue;
      }

      throw new KeyNotFoundException(string.Format("Default Item with name [{0}] not found.", name));
    }

    public T GetOptionDefault<T>(string name, T localDefaultValue)
    {
      ITypedDataContextItem<T> item;
      if (this.defaultContext.TryGetTypedItem<T>(name, out item))
      {
        return item.ContextItemValue;
      }

      return localDefaultValue;
    }

    /// <summary>
    /// result is default(T) when the default is missing.
    /// </summary>
    public bool TryGetOptionDefault<T>(string name, out T result)
    {
      result = default(T);
      ITypedDataContextItem<T> item;
      if (this.defaultContext.TryGetTypedItem<T>(name, out item))
      {
        result = item.ContextItemValue;
        return true;
      }

      return false;
    }
    
    /// <summary>
    /// Сериализовать контекст.
    /// </summary>
    /// <param name="writer"></param>
    public virtual void Serialize(
      XmlWriter writer,
      Action<KeyValuePair<IDefaultOptionItem, Exception>> exceptionHandler)
    {
      writer.WriteComment(this.description);
      writer.WriteStartElement("OptionsDataContext");
      writer.WriteAttributeString("shortName", this.shortName);
      // longName is the wrapper's context name, built in the constructor from the class's full
      // type name and shortName.
      writer.WriteAttributeString("longName", this.Name);

      // Walks the defaults so that each written option has a matching serializer. Only names that
      // also have a local entry in context are written, which means options left at their default
      // produce no Item element.
      foreach (IDataContextItem item in this.defaultContext)
      {
        IDefaultOptionItem defaultItem = item as IDefaultOptionItem;

        IDataContextItem contextItem;
        if ((defaultItem != null) && (this.context.TryGetItem(((IDataContextItem)defaultItem).Name, true, out contextItem)))
        {
          string strItem;

          try
          {
            // The value is serialized before any XML for the item is written. If Serializer
            // throws, that item adds nothing to the output and the loop moves on to the next item.
            strItem = defaultItem.Serializer(contextItem);

            writer.WriteComment(defaultItem.Description);
            writer.WriteStartElement("Item");
            writer.WriteAttributeString("name", ((IDataContextItem)defaultItem).Name);
            writer.WriteString(strItem);
            writer.WriteEndElement();
          }
          catch (Exception exc)
          {
            // With no handler, serialization failures are silently skipped and the enclosing
            // element is still closed.
            if (exceptionHandler != null)
            {
              exceptionHandler(new KeyValuePair<IDefaultOptionItem, Exception>(defaultItem, exc));
            }
          }
        }
      }

      writer.WriteEndElement();
    }

    /// <summary>
    /// Десериализовать контекст и положить его во внутренний контекст.
    /// </summary>
    /// <param name="reader"></param>
    public virtual void Deserialize(
      XmlReader reader,
      Action<KeyValuePair<IDefaultOptionItem, Exception>> exceptionHandler)
    {
      // Each Item found triggers a fresh pass over this lazy sequence, so defaults are scanned
      // once per element and a default added mid-read would be seen.
      IEnumerable<KeyValuePair<string, IDefaultOptionItem>> defaults = this.GetAllDefaults();
      // ReadToFollowing moves forward to each later Item element in the reader. Elements whose
      // name matches no default are skipped.
      while (reader.ReadToFollowing("Item"))
      {
        string attrName = reader.GetAttribute("name");

        foreach (KeyValuePair<string, IDefaultOptionItem> item in defaults)
        {
          if (item.Key == attrName)
          {
            try
            {
              // The deserialized item is used only for its value. That value then goes through
              // SetOptionValue, so every loaded option is validated and raises Changing and
              // Changed just like a direct set.
              IDataContextItem temp = item.Value.Deserializer(reader.ReadString());

              this.SetOptionValue(item.Key, temp.ItemValue);
            }
            catch (FormatException exc)
            {
              // exceptionHandler is called here without a null test, so a caller must supply one
              // whenever a value may fail format or cast checks. Any other exception type
              // propagates out of Deserialize.
              exceptionHandler(new KeyValuePair<IDefaultOptionItem, Exception>(item.Value, exc));
            }
            catch (InvalidCastException exc)
            {
              exceptionHandler(new KeyValuePair<IDefaultOptionItem, Exception>(item.Value, exc));
            }
          }
        }
      }
    }

    #endregion

    #region IDataContext Members

    /// <inheritdoc cref="IDataContext.Name"/>
    public string Name
    {
      get { return this.internalContext.Name; }
    }

    /// <inheritdoc cref="IDataContext.HideParentContext"/>
    public bool HideParentContext
    {
      get { return this.internalContext.HideParentContext; }
    }

    /// <inheritdoc cref="IDataContext.ParentContext"/>
    public IDataContext ParentContext
    {
      get { return this.internalContext.ParentContext; }
    }

    /// <inheritdoc cref="IDataContext.Count"/>
    public int Count
    {
      get { return this.internalContext.Count; }
    }

    /// <inheritdoc cref="IDataContext.CreateChildContext(string)"/>
    public IDataContext CreateChildContext(string name)
    {
      return this.internalContext.CreateChildContext(name);
    }

    /// <inheritdoc cref="IDataContext.CreateChildContext(string,bool)"/>
    public IDataContext CreateChildContext(string name, bool hideParentContext)
    {
      return this.internalContext.CreateChildContext(name, hideParentContext);
    }

    /// <inheritdoc cref="IDataContext.Add"/>
    public void Add(IDataContextItem item)
    {
      // Goes through the wrapper built with CanAddItem = false. The setters above are the route
      // for storing values.
      this.internalContext.Add(item);
    }

    /// <inheritdoc cref="IDataContext.Remove(IDataContextItem)"/>
    public bool Remove(IDataContextItem item)
    {
      return internalContext.Remove(item);
    }

    /// <inheritdoc cref="IDataContext.Remove(string)"/>
    public bool Remove(string name)
    {
      return this.internalContext.Remove(name);
    }

    /// <inheritdoc cref="IDataContext.Clear"/>
    public void Clear()
    {
      // Clears only the value layer, so afterwards every option reads back its default.
      this.internalContext.Clear();
    }

    /// <inheritdoc cref="IDataContext.Contains(string)"/>
    public bool Contains(string name)
    {
      return this.internalContext.Contains(name);
    }

    /// <inheritdoc cref="IDataContext.Contains(string,bool)"/>
    public bool Contains(string name, bool localOnly)
    {
      return this.internalContext.Contains(name, localOnly);
    }

    /// <inheritdoc cref="IDataContext.Contains(IDataContextItem,bool)"/>
    public bool Contains(IDataContextItem item, bool localOnly)
    {
      return this.internalContext.Contains(item, localOnly);
    }

    /// <inheritdoc cref="IDataContext.GetItem(string)"/>
    public IDataContextItem GetItem(string name)
    {
      return this.internalContext.GetItem(name);
    }

    /// <inheritdoc cref="IDataContext.GetItem(string,bool)"/>
    public IDataContextItem GetItem(string name, bool localOnly)
    {
      return this.internalContext.GetItem(name, localOnly);
    }

    /// <inheritdoc cref="IDataContext.TryGetItem(string,out IDataContextItem)"/>
    public bool TryGetItem(string name, out IDataContextItem item)
    {
      return this.internalContext.TryGetItem(name, out item);
    }

    /// <inheritdoc cref="IDataContext.TryGetItem(string,bool,out IDataContextItem)"/>
    public bool TryGetItem(string name, bool localOnly, out IDataContextItem item)
    {
      return this.internalContext.TryGetItem(name, localOnly, out item);
    }

    /// <inheritdoc cref="IDataContext.IsReadOnly"/>
    public bool IsReadOnly
    {
      get { return this.internalContext.IsReadOnly; }
    }

    /// <inheritdoc cref="IDataContext.Collection"/>
    public ICollection<IDataContextItem> Collection
    {
      get { return this.internalContext.Collection; }
    }

    /// <inheritdoc cref="IDataContext.IsDisposed"/>
    public bool IsDisposed
    {
      get { return this.internalContext.IsDisposed; }
    }

    #endregion

    #region IEnumerable<IDataContextItem> Members

    /// <inheritdoc cref="IEnumerable{IDataContextItem}.GetEnumerator"/>
    public IEnumerator<IDataContextItem> GetEnumerator()
    {
      // Enumerates the set values only, not the defaults. GetAllDefaults covers those.
      return ((IEnumerable<IDataContextItem>)this.internalContext).GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    /// <inheritdoc cref="System.Collections.IEnumerable.GetEnumerator"/>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<IDataContextItem>)this.internalContext).GetEnumerator();
    }

    #endregion
  }
}
