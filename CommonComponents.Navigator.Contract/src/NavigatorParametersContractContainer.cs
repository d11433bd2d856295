/*
 * Wraps the arguments for a navigator request in a named data context so they can be passed around
 * as an IDataContext. The constructor requires a template address. It creates two typed items,
 * TemplateAddress and ExecutionContext, and adds both to a private DataContextHelper. The typed
 * properties then read and write those same item objects through fields, while each IDataContext
 * member is forwarded to the helper. Because the interface is implemented explicitly, callers
 * reach the context operations only after casting to IDataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonComponents.Shared;

namespace CommonComponents.Navigator
{
    /// <summary>
    /// Used by clients to communicate the parameters for a Navigator request to NavigatorService
    /// </summary>
    [Serializable]
    public sealed class NavigatorParametersContractContainer : IDataContext
    {
        /// <summary>
        /// Holds the items of this container; every explicit IDataContext member below forwards to
        /// it.
        /// </summary>
        DataContextHelper internalContext;
        /// <summary>
        /// Keeps the same item object that is added to the context, so NavigatorAddress reads it
        /// directly instead of looking it up by name.
        /// </summary>
        ITypedDataContextItem<Uri> templateAddressItem;
        /// <summary>
        /// Created without a value and added to the context; it is filled later through the
        /// ExecutionContext setter.
        /// </summary>
        ITypedDataContextItem<IDataContext> executionContextItem;

        /// <summary>
        /// Constructor.
        /// </summary>
        public NavigatorParametersContractContainer(Uri navigatorTemplateAddress)
        {
            // A null address is rejected before any context is built, so a successfully
            // constructed container always has a non-null NavigatorAddress.
            if (navigatorTemplateAddress == null) { throw new ArgumentNullException("navigatorTemplateAddress"); }
            // The helper wraps a new DataContext given a fixed descriptive name, which
            // IDataContext.Name later returns.
            internalContext = new DataContextHelper(new DataContext("Context: CommonComponents.Navigator.NavigatorParametersContractContainer", null, false));
            templateAddressItem = new TypedDataContextItem<Uri>("TemplateAddress", navigatorTemplateAddress);
            executionContextItem = new TypedDataContextItem<IDataContext>("ExecutionContext");

            // Adding the items puts them in the helper, so they are part of what the interface
            // members such as Count, Collection and enumeration work over.
            InternalContext.Add(templateAddressItem);
            InternalContext.Add(executionContextItem);

            Initialize();
        }

        /// <summary>
        /// Gets the internal data context
        /// </summary>
        private DataContextHelper InternalContext { get { return internalContext; } }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
        }

        /// <summary>
        /// Gets the template address
        /// </summary>
        public Uri NavigatorAddress { get { return templateAddressItem.ContextItemValue; } }

        /// <summary>
        /// Get or set the execution data context
        /// </summary>
        public IDataContext ExecutionContext { get { return executionContextItem.ContextItemValue; } set { executionContextItem.ContextItemValue = value; } }

        #region IDataContext Members

        String IDataContext.Name { get { return internalContext.Name; } }
        Boolean IDataContext.HideParentContext { get { return internalContext.HideParentContext; } }
        IDataContext IDataContext.ParentContext { get { return internalContext.ParentContext; } }
        IDataContext IDataContext.CreateChildContext(String name) { return internalContext.CreateChildContext(name); }
        IDataContext IDataContext.CreateChildContext(String name, Boolean hideParentContext) { return internalContext.CreateChildContext(name, hideParentContext); }
        Int32 IDataContext.Count { get { return internalContext.Count; } }
        /// <summary>
        /// Clear and Remove act only on the helper; the fields still hold their items, so
        /// NavigatorAddress and ExecutionContext keep returning values even after those items are
        /// removed from the context.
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

        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator() { return internalContext.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return internalContext.GetEnumerator(); }

        #endregion
    }
}
