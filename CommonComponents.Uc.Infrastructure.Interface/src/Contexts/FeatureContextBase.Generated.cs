/*
 * Gives each feature a data context keyed by a non-empty Guid. The constructor builds an inner
 * context through DataContextHelper and wraps it in a DataContextRoWrapper that permits adding
 * items and changing values. It then stores a read-only Id item and calls Initialize. Subclasses
 * fill the context through InternalContext, while every explicit IDataContext member forwards to
 * the wrapper.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
using System;
using CommonComponents.Shared;

[Serializable]
public class FeatureContextBase
  : IDataContext
{
  private DataContextRoWrapper context;

  private DataContextHelper internalContext;

  private ITypedDataContextItem<System.Guid> idItem;

  public FeatureContextBase(global::System.Guid id)
    : this(id, null)
  {}

  public FeatureContextBase(global::System.Guid id, IDataContext parentContext)
  {
    // An empty Guid counts as a missing id, so it is rejected with ArgumentNullException rather
    // than ArgumentException.
    if(id == global::System.Guid.Empty)
      throw new ArgumentNullException("id");

    // The name joins the runtime type, the id in "P" format (hyphenated hex digits inside
    // parentheses) and the parent's name or "NoParent". The final true is the hideParentContext
    // flag.
    this.internalContext = new DataContextHelper(new DataContext(string.Format("Context: {0}.{1}[{2}]", this.GetType().FullName, id.ToString("P"), parentContext == null ? "NoParent" : parentContext.Name ), parentContext, true));

    this.context = new DataContextRoWrapper(this.internalContext, new DataContextRoWrapperOptions { CanAddItem = true, CanChangeItemValue = true });

    // TypedReadOnly yields a read-only view of the item, so the Id entry seen through the context
    // is not writable even though the wrapper allows value changes.
    this.idItem = new TypedDataContextItem<System.Guid>("Id", id).TypedReadOnly;

    this.internalContext.Add(this.idItem);

    // Initialize runs last, after the Id item exists. Because it is a virtual call from the
    // constructor, an override executes before the body of a derived constructor.
    this.Initialize();
  }

  protected virtual void Initialize()
  {}

  /// <summary>
  /// Unlike the explicit IDataContext members, this bypasses the wrapper and its options.
  /// </summary>
  protected DataContextHelper InternalContext { get { return this.internalContext; } }

  public System.Guid Id { get { return this.idItem.ContextItemValue; } }

  public string Name { get { return this.internalContext.Name; } }

  #region IDataContext

  /// <summary>
  /// Explicit members route through the wrapper, so callers holding only an IDataContext are
  /// limited by its CanAddItem and CanChangeItemValue options.
  /// </summary>
  string IDataContext.Name { get { return this.context.Name; } }

  bool IDataContext.HideParentContext { get { return this.context.HideParentContext; } }

  IDataContext IDataContext.ParentContext { get { return this.context.ParentContext; } }

  IDataContext IDataContext.CreateChildContext(string name)
  {
    return this.context.CreateChildContext(name);
  }

  IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext)
  {
    return this.context.CreateChildContext(name, hideParentContext);
  }

  int IDataContext.Count { get { return this.context.Count; } }

  void IDataContext.Clear()
  {
    this.context.Clear();
  }

  bool IDataContext.IsReadOnly { get { return this.context.IsReadOnly; } }

  void IDataContext.Add(IDataContextItem item)
  {
    this.context.Add(item);
  }

  bool IDataContext.Remove(IDataContextItem item)
  {
    return this.context.Remove(item);
  }

  bool IDataContext.Remove(string name)
  {
    return this.context.Remove(name);
  }

  bool IDataContext.Contains(string name)
  {
    return this.context.Contains(name);
  }

  bool IDataContext.Contains(string name, bool localOnly)
  {
    return this.context.Contains(name, localOnly);
  }
  
  bool IDataContext.Contains(IDataContextItem item, bool localOnly)
  {
    return this.context.Contains(item, localOnly);
  }

  IDataContextItem IDataContext.GetItem(string name)
  {
    return this.context.GetItem(name);
  }  

  IDataContextItem IDataContext.GetItem(string name, bool localOnly)
  {
    return this.context.GetItem(name, localOnly);
  }

  bool IDataContext.TryGetItem(string name, out IDataContextItem item)
  {
    return this.context.TryGetItem(name, out item);
  }

  bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
  {
    return this.context.TryGetItem(name, localOnly, out item);
  }

  System.Collections.Generic.ICollection<IDataContextItem> IDataContext.Collection { get { return this.context.Collection; } }

  bool IDataContext.IsDisposed { get { return this.context.IsDisposed; } }

  #endregion

  #region IEnumerable
  System.Collections.Generic.IEnumerator<IDataContextItem> System.Collections.Generic.IEnumerable<IDataContextItem>.GetEnumerator()
  {
    return this.context.GetEnumerator();
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
  {
    return this.context.GetEnumerator();
  }
  #endregion
}
}
