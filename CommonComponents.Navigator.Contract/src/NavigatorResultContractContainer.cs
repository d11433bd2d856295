/*
 * Carries what the navigator service hands back to a caller, stored in a data context that callers
 * can also treat as an IDataContext. The constructor adds no items. Each typed property stores and
 * fetches its value through Acquire on a private DataContextHelper under a fixed key string, and
 * the Has properties test the same keys with Contains. The helper is the only field, so the typed
 * properties and the interface view share one store. All explicit IDataContext members forward to
 * that helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonComponents.Shared;

namespace CommonComponents.Navigator
{
    /// <summary>
    /// Used by NavigatorService to communicate state associated with Navigator result to its clients
    /// </summary>
    [Serializable]
    public sealed class NavigatorResultContractContainer : IDataContext
    {
        /// <summary>
        /// Only store for this container; unlike the parameters container, no item fields are kept,
        /// so every property access goes through a key name.
        /// </summary>
        DataContextHelper internalContext;

        /// <summary>
        /// Constructor.
        /// </summary>
        public NavigatorResultContractContainer()
        {
            // No items are added here; values enter the context only by name through the property
            // accessors or IDataContext.Add.
            internalContext = new DataContextHelper (new DataContext("Context: CommonComponents.Navigator.NavigatorContractContainer.", null, false));
        }

        /// <summary>
        /// Has the CommonOperations value been set?
        /// </summary>
        public bool HasCommonOperations { get { return internalContext.Contains("CommonOperations"); } }
        /// <summary>
        /// Gets or sets the generic object if implementing CommonOperations interface
        /// </summary>
        public object CommonOperations
        {
            // The key string here must match the one in the setter and in HasCommonOperations; if
            // they differ, the property and its Has check look at different items.
            get { return internalContext.Acquire<Object>("CommonOperations").ContextItemValue; }
            set { internalContext.Acquire<Object>("CommonOperations").ContextItemValue = value; }
        }

        /// <summary>
        /// Has the Requests value been set?
        /// </summary>
        public bool HasRequests { get { return internalContext.Contains("Requests"); } }
        /// <summary>
        /// Gets or sets the generic object if implementing Requests interface
        /// </summary>
        public object Requests
        {
            get { return internalContext.Acquire<Object>("Requests").ContextItemValue; }
            set { internalContext.Acquire<Object>("Requests").ContextItemValue = value; }
        }

        /// <summary>
        /// Has the ResultContainer value been set?
        /// </summary>
        public bool HasResultContainer { get { return internalContext.Contains("ResultContainer"); } }
        /// <summary>
        /// Gets or sets the generic object if implementing ResultContainer interface
        /// </summary>
        public object ResultContainer
        {
            // Same key pattern as CommonOperations and Requests, under ResultContainer; the value
            // is typed as Object, so callers cast it to the type they expect.
            get { return internalContext.Acquire<Object>("ResultContainer").ContextItemValue; }
            set { internalContext.Acquire<Object>("ResultContainer").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the navigator template parameter declaration list
        /// </summary>
        public List<Object> NavigatorTemplateParameterDeclarationList
        {
            // Unlike the other three values, this list has no matching Has property, and it is
            // acquired as List<Object> rather than Object under its own key.
            get { return internalContext.Acquire<List<Object>>("NavigatorTemplateParameterDeclarationList").ContextItemValue; }
            set { internalContext.Acquire<List<Object>>("NavigatorTemplateParameterDeclarationList").ContextItemValue = value; }
        }

        #region IDataContext Members

        String IDataContext.Name { get { return internalContext.Name; } }
        Boolean IDataContext.HideParentContext { get { return internalContext.HideParentContext; } }
        IDataContext IDataContext.ParentContext { get { return internalContext.ParentContext; } }
        IDataContext IDataContext.CreateChildContext(String name) { return internalContext.CreateChildContext(name); }
        IDataContext IDataContext.CreateChildContext(String name, Boolean hideParentContext) { return internalContext.CreateChildContext(name, hideParentContext); }
        Int32 IDataContext.Count { get { return internalContext.Count; } }
        /// <summary>
        /// Clear and Remove work on the same store the typed properties use, so calling them
        /// through the interface can change what the Has properties report.
        /// </summary>
        void IDataContext.Clear() { internalContext.Clear(); }
        Boolean IDataContext.IsReadOnly { get { return internalContext.IsReadOnly; } }
        void IDataContext.Add(IDataContextItem item) { internalContext.Add(item); }
        Boolean IDataContext.Remove(IDataContextItem item) { return internalContext.Remove(item); }
        Boolean IDataContext.Remove(String name) { return internalContext.Remove(name); }
        Boolean IDataContext.Contains(String name) { return internalContext.Contains(name); }
        Boolean IDataContext.Contains(String name, Boolean localOnly) { return internalContext.Contains(name, localOnly); }
        Boolean IDataContext.Contains(IDataContextItem item, Boolean localOnly) { return internalContext.Contains(item, localOnly); }
        IDataContextItem IDataContext.GetItem(String name) { return internalContext.GetItem(name); }
        IDataContextItem IDataContext.GetItem(String name, Boolean localOnly) { return internalContext.GetItem(name, localOnly); }
        Boolean IDataContext.TryGetItem(String name, out IDataContextItem item) { return internalContext.TryGetItem(name, out item); }
        Boolean IDataContext.TryGetItem(String name, Boolean localOnly, out IDataContextItem item) { return internalContext.TryGetItem(name, localOnly, out item); }
        ICollection<IDataContextItem> IDataContext.Collection { get { return internalContext.Collection; } }
        Boolean IDataContext.IsDisposed { get { return internalContext.IsDisposed; } }

        /// <summary>
        /// Enumeration yields the helper's items, which include whatever the typed properties have
        /// stored by key.
        /// </summary>
        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator() { return internalContext.GetEnumerator (); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return internalContext.GetEnumerator(); }

        #endregion
    }
}
