/*
 * Base for visualization elements that keep their state as named items in a data context rather
 * than in plain fields. The constructor checks its arguments and builds InternalContext around a
 * fresh DataContext, with ItemWraper as the wrapping function. It then wraps that in context, adds
 * six standard items, and last calls the virtual Initialize so subclasses add their own items.
 * Typed properties read and write those items, and changes reported through Changed bump a version
 * counter under a lock. Every IDataContext member is implemented explicitly and forwards to
 * context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Represents all stuff that is common to each visualization element.
    /// </summary>
    [Serializable]
    public class VisualizationElementBase : IDataContext
    {
        private Guid id;
        /// <summary>
        /// Counts notifications delivered to Changed; it is only written under lock(this).
        /// </summary>
        ulong version;

        /// <summary>
        /// The view that every explicit IDataContext member forwards to, built over InternalContext
        /// with CanAddItem set.
        /// </summary>
        DataContextRoWrapper context;
        PresentationContext owner;
        ITypedDataContextItem<string> resourceManagerNameItem;
        ITypedDataContextItem<bool> enabledItem;
        ITypedDataContextItem<bool> visibleItem;
        ITypedDataContextItem<int> orderItem;
        ITypedDataContextItem<string> textItem;
        ITypedDataContextItem<string> toolTipTextItem;

        /// <summary>
        /// Settable only here; subclasses add their own items to it, as the ribbon tool contexts
        /// do.
        /// </summary>
        protected DataContextHelper InternalContext { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualizationElementBase"/> class.
        /// </summary>
        /// <param name="owner">The owner of each visualization element.</param>
        /// <param name="providerName">The name of visualization element provider.</param>
        /// <param name="visualizationItemName">The name of visualization element.</param>
        public VisualizationElementBase(PresentationContext owner, string providerName, string visualizationItemName)
        {
            // Checked first because owner is dereferenced below, both to build ItemName and to
            // read ResourceManagerName.
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            // A null or empty element name is rejected; providerName is not checked and may be
            // stored as null.
            if (string.IsNullOrEmpty(visualizationItemName))
            {
                throw new ArgumentNullException("name");
            }

            // A new id per instance, so two elements with the same name still have different ids.
            id = Guid.NewGuid();
            this.owner = owner;
            ProviderName = providerName;
            ItemName = this.owner.MakeFullUiElementName(visualizationItemName);
            // The context name uses the short element name, not ItemName: for "Save" it becomes
            // "Context: CommonComponents.Uc.VisualizationElementContext[Save]".
            InternalContext =
                new DataContextWrapperHelper(new DataContext(string.Format("Context: CommonComponents.Uc.VisualizationElementContext[{0}]", visualizationItemName), null), ItemWraper);
            context = new DataContextRoWrapper(InternalContext, new DataContextRoWrapperOptions {CanAddItem = true});
            // Defaults: Enabled and Visible are true, Order is 0, and Text and ToolTipText are
            // empty. Each of these five gets Changed as its change callback, and the two strings
            // also get GuardIsNotNull as their validator.
            enabledItem = new ValidatableDataContextItem<bool>("Enabled", true, Changed);
            visibleItem = new ValidatableDataContextItem<bool>("Visible", true, Changed);
            orderItem = new ValidatableDataContextItem<int>("Order", 0, Changed);
            textItem = new ValidatableDataContextItem<string>("Text", string.Empty, GuardIsNotNull<string>, Changed);
            toolTipTextItem = new ValidatableDataContextItem<string>("ToolTipText", string.Empty, GuardIsNotNull<string>, Changed);
            // Reads the owner's ResourceManagerName once, at construction, and gets neither a
            // validator nor Changed.
            resourceManagerNameItem = new ValidatableDataContextItem<string>("ResourceManagerName", owner.ResourceManagerName);
            // Items are added only after all of them exist; subclasses add theirs afterwards.
            InternalContext.Add(resourceManagerNameItem);
            InternalContext.Add(toolTipTextItem);
            InternalContext.Add(textItem);
            InternalContext.Add(orderItem);
            InternalContext.Add(visibleItem);
            InternalContext.Add(enabledItem);

            // Runs last, once the standard items are in place. As a virtual call from a base
            // constructor, it executes before any derived constructor body, so an override cannot
            // rely on fields that a derived constructor sets.
            Initialize();
        }

        /// <summary>
        /// Empty hook; overrides should call base.Initialize so that items from intermediate
        /// classes are still added.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Gets the identifier specifies visualization element.
        /// </summary>
        public Guid Id
        {
            get { return id; }
        }

        /// <summary>
        /// Gets a full name of visualization element.
        /// </summary>
        /// <remarks>
        /// Every visualization element has a name upon it will bind commands and actions. Given name
        /// is a full version of visualization element. It is a concatenation of name of owner
        /// <see cref="PresentationContext"/> with name of <see cref="VisualizationElementBase"/>.
        /// </remarks>
        public string ItemName { get; private set; }

        /// <summary>
        /// Gets a name of visualization element provider.
        /// </summary>
        public string ProviderName { get; private set; }

        /// <summary>
        /// Gets the owner of visualization element.
        /// </summary>
        public PresentationContext Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// Gets a name of ResourceManager used to localize context.
        /// </summary>
        public string ResourceManagerName
        {
            get { return resourceManagerNameItem.ContextItemValue; }
            set { resourceManagerNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets a "tool tip" of visualization element.
        /// </summary>
        public string ToolTipText
        {
            get { return toolTipTextItem.ContextItemValue; }
            set { toolTipTextItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets element "text".
        /// </summary>
        public string Text
        {
            // The setter goes through textItem, where GuardIsNotNull checks the new value.
            get { return textItem.ContextItemValue; }
            set { textItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the "order" in which the visualization element(s) should be placed.
        /// </summary>
        public int Order
        {
            get { return orderItem.ContextItemValue; }
            set { orderItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the value that indicates visualization element(s) should be visible.
        /// </summary>
        public bool Visible
        {
            get { return visibleItem.ContextItemValue; }
            set { visibleItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the value that indicates visualization element(s) should be enabled.
        /// </summary>
        public bool Enabled
        {
            get { return enabledItem.ContextItemValue; }
            set { enabledItem.ContextItemValue = value; }
        }

        IDataContextItem ItemWraper(IDataContextItem input)
        {
            // Builds ChangableDataContextItem<T> with T taken from the item at run time. For
            // example, an item whose ItemType is bool becomes ChangableDataContextItem<bool>,
            // which wraps input and reports to Changed. Activator.CreateInstance throws if no
            // constructor accepts these two arguments.
            Type locgenericType = typeof (ChangableDataContextItem<>).MakeGenericType(input.ItemType);
            return
                (IDataContextItem) Activator.CreateInstance(locgenericType, input, new Action<IDataContextItem>(Changed)
                    );
        }

        void Changed(IDataContextItem item)
        {
            // The lock keeps concurrent change callbacks from losing increments; in the default
            // unchecked context the ulong wraps to zero after its maximum.
            lock (this)
            {
                ++version;
            }
        }

        void GuardIsNotNull<TType>(ValidationData<TType> data)
        {
            // Equals(x, null) works for any TType; a boxed value type is never null, so for value
            // types this guard always passes.
            if (Equals(data.newValue, null))
            {
                // The exception is stored in data.throwException rather than thrown; its parameter
                // name is the item's name, for example "Text".
                data.throwException = new ArgumentNullException(data.currentItem.Name);
            }
        }

        void GuardIsNotNullAndEmpty(ValidationData<string> data)
        {
            if (string.IsNullOrEmpty(data.newValue))
            {
                data.throwException = new ArgumentNullException(data.currentItem.Name);
            }
        }

        #region IDataContext Members

        /// <summary>
        /// Explicit implementations: these members are reachable only through an IDataContext
        /// reference, and all of them forward to context rather than straight to InternalContext.
        /// </summary>
        string IDataContext.Name
        {
            get { return context.Name; }
        }

        bool IDataContext.HideParentContext
        {
            get { return context.HideParentContext; }
        }

        IDataContext IDataContext.ParentContext
        {
            get { return context.ParentContext; }
        }

        IDataContext IDataContext.CreateChildContext(string name)
        {
            return context.CreateChildContext(name);
        }

        IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext)
        {
            return context.CreateChildContext(name, hideParentContext);
        }

        int IDataContext.Count
        {
            get { return context.Count; }
        }

        void IDataContext.Clear()
        {
            context.Clear();
        }

        bool IDataContext.IsReadOnly
        {
            get { return context.IsReadOnly; }
        }

        /// <summary>
        /// Items added from outside go through context, the wrapper created with CanAddItem set.
        /// </summary>
        void IDataContext.Add(IDataContextItem item)
        {
            context.Add(item);
        }

        bool IDataContext.Remove(IDataContextItem item)
        {
            return context.Remove(item);
        }

        bool IDataContext.Remove(string name)
        {
            return context.Remove(name);
        }

        bool IDataContext.Contains(string name)
        {
            return context.Contains(name);
        }

        bool IDataContext.Contains(string name, bool localOnly)
        {
            return context.Contains(name, localOnly);
        }

        bool IDataContext.Contains(IDataContextItem item, bool localOnly)
        {
            return context.Contains(item, localOnly);
        }

        IDataContextItem IDataContext.GetItem(string name)
        {
            return context.GetItem(name);
        }

        IDataContextItem IDataContext.GetItem(string name, bool localOnly)
        {
            return context.GetItem(name, localOnly);
        }

        bool IDataContext.TryGetItem(string name, out IDataContextItem item)
        {
            return context.TryGetItem(name, out item);
        }

        bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
        {
            return context.TryGetItem(name, localOnly, out item);
        }

        ICollection<IDataContextItem> IDataContext.Collection
        {
            get { return context.Collection; }
        }

        #endregion

        #region IDisposable Members

        bool IDataContext.IsDisposed
        {
            get { return context.IsDisposed; }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Both enumerators come from context, so enumeration goes through the same view as Count
        /// and Collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return context.GetEnumerator();
        }

        #endregion

        #region IEnumerable<IDataContextItem> Members

        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
        {
            return context.GetEnumerator();
        }

        #endregion
    }
}
