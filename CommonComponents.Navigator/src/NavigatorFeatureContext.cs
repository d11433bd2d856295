/*
 * A data context layered over a parent context that exposes one DataTable item named
 * "SourceTable". Outside code can read that item, but only code in this assembly can set it,
 * through SelectedRowsTable. An inner DataContext named "NavigatorDataContext" is held by a
 * DataContextHelper, and most IDataContext members delegate to a DataContextRoWrapper over that
 * same inner context. The wrapper is configured to allow adding items and creating child contexts.
 * A few overloads go to the helper instead, and Dispose does nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonComponents.Shared;

namespace CommonComponents.Navigator {
  /// <summary>
  /// Represents a Client Custom Context wich is a View over the SourceTable in the Main DataContext
  /// </summary>
  [Serializable]
  public sealed class NavigatorFeatureContext : IDataContext, IEnumerable<IDataContextItem> {
    /// <summary>
    /// Kept as given; the inner context is created with it as its parent.
    /// </summary>
    private IDataContext parentContext;
    /// <summary>
    /// Helper used to add the SourceTable item and to serve the CreateChildContext(name) and
    /// TryGetItem(name, out) overloads.
    /// </summary>
    private DataContextHelper internalContext;
    /// <summary>
    /// Wrapper used by nearly all public members; its options permit adding items and child
    /// contexts.
    /// </summary>
    private DataContextRoWrapper publicContext;

    /// <summary>
    /// Typed handle kept here so the value can be set directly, while the context holds only its
    /// TypedReadOnly form.
    /// </summary>
    private ITypedDataContextItem<DataTable> sourceTableItem;
      
    public NavigatorFeatureContext(IDataContext parentContext){
      this.parentContext = parentContext;
      this.internalContext = new DataContextHelper(new DataContext("NavigatorDataContext", this.parentContext, true));
      DataContextRoWrapperOptions options = new DataContextRoWrapperOptions();
      options.CanCreateChildContext = true;
      options.CanAddItem = true;
      this.publicContext = new DataContextRoWrapper(internalContext.InternalContext, options);
      Initialize();
    }

    private void Initialize() {
      sourceTableItem = new TypedDataContextItem<DataTable>("SourceTable");
      // Adds the TypedReadOnly form instead of the item itself, so users of the context get the
      // read-only form while this class keeps the writable handle.
      internalContext.Add(sourceTableItem.TypedReadOnly);
    }
      
    /// <summary>
    /// Gets the SelectedRowsTable DataTable wich is a read only item in the Custom Context
    /// </summary>
    public DataTable SelectedRowsTable {
      get { return sourceTableItem.ContextItemValue; }
      // The internal setter is the only way to replace the table from outside this class.
      internal set { sourceTableItem.ContextItemValue = value; }
    }

    public string ActiveTableName {
      // If SelectedRowsTable is null, reading this throws NullReferenceException.
      get { return SelectedRowsTable.TableName; }
    }

    #region IDataContext Members

    public void Add(IDataContextItem item) {
      this.publicContext.Add(item);
    }

    public void Clear() {
      this.publicContext.Clear();
    }

    public ICollection<IDataContextItem> Collection {
      get { return this.publicContext.Collection; }
    }

    public bool Contains(IDataContextItem item, bool localOnly) {
      return this.publicContext.Contains(item, localOnly);
    }

    public bool Contains(string name, bool localOnly) {
      return this.publicContext.Contains(name, localOnly);
    }

    public bool Contains(string name) {
      return this.publicContext.Contains(name);
    }

    public int Count {
      get { return this.publicContext.Count; }
    }

    public IDataContext CreateChildContext(string name, bool hideParentContext) {
      return this.publicContext.CreateChildContext(name, hideParentContext);
    }

    /// <summary>
    /// Unlike the two-argument overload, this goes to the helper, not the wrapper, so the wrapper's
    /// options do not apply to it.
    /// </summary>
    public IDataContext CreateChildContext(string name) {
      return this.internalContext.CreateChildContext(name);
    }

    public IDataContextItem GetItem(string name, bool localOnly) {
      return this.publicContext.GetItem(name, localOnly);
    }

    public IDataContextItem GetItem(string name) {
      return this.publicContext.GetItem(name);
    }

    public bool HideParentContext {
      get { return this.publicContext.HideParentContext; }
    }

    public bool IsDisposed {
      get { return this.publicContext.IsDisposed; }
    }

    public bool IsReadOnly {
      get { return this.publicContext.IsReadOnly; }
    }

    public string Name {
      get { return this.publicContext.Name; }
    }

    public IDataContext ParentContext {
      get { return this.publicContext.ParentContext; }
    }

    public bool Remove(string name) {
      return this.publicContext.Remove(name);
    }

    public bool Remove(IDataContextItem item) {
      return this.publicContext.Remove(item);
    }

    public bool TryGetItem(string name, bool localOnly, out IDataContextItem item) {
      return this.publicContext.TryGetItem(name, localOnly, out item);
    }

    /// <summary>
    /// Also goes to the helper, unlike the three-argument overload that uses the wrapper.
    /// </summary>
    public bool TryGetItem(string name, out IDataContextItem item) {
      return this.internalContext.TryGetItem(name, out item);
    }

    #endregion

    #region IEnumerable<IDataContextItem> Members

    public IEnumerator<IDataContextItem> GetEnumerator() {
      return this.publicContext.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return this.publicContext.GetEnumerator();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Empty: neither the inner context nor the wrapper is disposed here.
    /// </summary>
    public void Dispose() {
    }

    #endregion
  }
}
