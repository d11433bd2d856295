using System;
using System.Collections.Generic;
using CommonComponents.Shared;


namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Provides data context for navigation node operation.
    /// </summary>
    [Serializable]
    public class NavigationNodeContext : IDataContext
    {
        /// <summary>
        /// This keeps the caller's parent so subclasses can reach it through InternalParentContext,
        /// even when hideParentContext hides it from the data context.
        /// </summary>
        IDataContext internalParentContext;
        /// <summary>
        /// All explicit IDataContext members go through this wrapper; its options allow adding
        /// items, so outside callers reach the data only through it and never through the raw
        /// helper.
        /// </summary>
        DataContextRoWrapper publicContext;
        DataContextHelper context;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="NavigationNodeContext"/>.
        /// </summary>
        public NavigationNodeContext()
            : this(/* parentContext */ null, /* hideParentContext */ false)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="NavigationNodeContext"/>.
        /// </summary>
        /// <param name="parentContext">The parent context.</param>
        /// <param name="hideParentContext">A value indicates whether the parent context should be hidden.</param>
        public NavigationNodeContext(IDataContext parentContext, bool hideParentContext)
        {
            // GetType() gives the runtime subclass name, so each derived node type gets its own
            // context name, for example "...NavigationNodeContext[TaskNodeContext]".
            string contextName = string.Format("Context: CommonComponents.Uc.NavigationNodeContext[{0}]", GetType().Name);
            context = new DataContextHelper(new DataContext(contextName, parentContext, hideParentContext));
            internalParentContext = parentContext;
            // The wrapper must be created before Initialize runs, so any override already sees a
            // fully wired object.
            publicContext = new DataContextRoWrapper(context, new DataContextRoWrapperOptions { CanAddItem = true });
            // This virtual call runs inside the base constructor, before any subclass constructor
            // body, so overrides must not rely on subclass fields that are set in their own
            // constructors.
            Initialize(context);
        }

        /// <summary>
        /// Initializes the underlining data context.
        /// </summary>
        /// <param name="context">The helper wrapping the node's data context.</param>
        protected virtual void Initialize(DataContextHelper context)
        {
        }

        #endregion

        #region NavigationNodeContext members

        /// <summary>
        /// Gets the wrapped parent context.
        /// </summary>
        protected IDataContext InternalParentContext
        {
            get { return internalParentContext; }
        }

        /// <summary>
        /// Gets or sets the node identifier.
        /// </summary>
        public Guid NodeId
        {
            // Every property reads its value by its string key on each access and stores nothing
            // in fields; renaming a key string cuts it off from data that is already stored.
            get { return context.Acquire<Guid>("NodeId").ContextItemValue; }
            protected set { context.Acquire<Guid>("NodeId").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the node source name.
        /// </summary>
        public string Source
        {
            get { return context.Acquire<string>("Source").ContextItemValue; }
            protected set { context.Acquire<string>("Source").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the node's name.
        /// </summary>
        public string Name
        {
            get { return context.Acquire<string>("Name").ContextItemValue; }
            protected set { context.Acquire<string>("Name").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the universal friendly name of the Navigation node.
        /// </summary>
        public string UfName
        {
            get { return context.Acquire<string>("UfName").ContextItemValue; }
            protected set { context.Acquire<string>("UfName").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the NavigationNode's description.
        /// </summary>
        public string Description
        {
            get { return context.Acquire<string>("Description").ContextItemValue; }
            protected set { context.Acquire<string>("Description").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the image key of the node.
        /// </summary>
        public string ImageKey
        {
            get { return context.Acquire<string>("ImageKey").ContextItemValue; }
            protected set { context.Acquire<string>("ImageKey").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the name of the resource manager name
        /// being used to localize the node.
        /// </summary>
        public string ResourceManagerName
        {
            get { return context.Acquire<string>("ResourceManagerName").ContextItemValue; }
            protected set { context.Acquire<string>("ResourceManagerName").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the Order id of the node.
        /// </summary>
        public int OrderId
        {
            get { return context.Acquire<int>("OrderId").ContextItemValue; }
            protected set { context.Acquire<int>("OrderId").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets a value which indicates whether the node should be visible or not.
        /// </summary>
        public bool IsVisible
        {
            get { return context.Acquire<bool>("IsVisible").ContextItemValue; }
            protected set { context.Acquire<bool>("IsVisible").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets a value which indicates whether the node should be expanded or not.
        /// </summary>
        public bool IsExpanded
        {
            get { return context.Acquire<bool>("IsExpanded").ContextItemValue; }
            protected set { context.Acquire<bool>("IsExpanded").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets a value which indicates whether the node can expand or not.
        /// </summary>
        public bool CanExpand
        {
            get { return context.Acquire<bool>("CanExpand").ContextItemValue; }
            protected set { context.Acquire<bool>("CanExpand").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets a value which indicates whether the node can be added to favorite list.
        /// </summary>
        public bool CanAddToFavorite
        {
            get { return context.Acquire<bool>("CanAddToFavorite").ContextItemValue; }
            protected set { context.Acquire<bool>("CanAddToFavorite").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets a <see cref="NavigationNodeFavoriteInfoContext"/> object which groups all the
        /// information that is necessary to add the specified node to the favorite list.
        /// </summary>
        public NavigationNodeFavoriteInfoContext FavoriteInfo
        {
            get { return context.Acquire<NavigationNodeFavoriteInfoContext>("FavoriteInfo").ContextItemValue; }
            protected set { context.Acquire<NavigationNodeFavoriteInfoContext>("FavoriteInfo").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the node's publish information context.
        /// </summary>
        public NavigationNodePublishInfo PublishInfo
        {
            get { return context.Acquire<NavigationNodePublishInfo>("PublishInfo").ContextItemValue; }
            protected set { context.Acquire<NavigationNodePublishInfo>("PublishInfo").ContextItemValue = value; }
        }

        /// <summary>
        /// Indicates whether the navigation operation is handled by another plugin.
        /// </summary>
        public bool HandleNavigate
        {
            get { return context.Acquire<bool>("HandleNavigate").ContextItemValue; }
            protected set { context.Acquire<bool>("HandleNavigate").ContextItemValue = value; }
        }

        /// <summary>
        /// Gets the node children <see cref="NavigationNodeContext"/>.
        /// </summary>
        public IList<NavigationNodeContext> Nodes
        {
            get
            {
                // If the stored list is null, an empty list is returned; the caller always gets a
                // copy, so changes to the result are not stored.
                var nodes = context.Acquire<IList<NavigationNodeContext>>("Nodes").ContextItemValue;
                nodes = nodes ?? new List<NavigationNodeContext>();
                return new List<NavigationNodeContext>(nodes);
            }
            set
            {
                // Setting null is rejected; clear the children by assigning an empty list instead.
                if (value == null) { throw new ArgumentNullException("value"); }
                // A copy is stored, so later changes to the caller's list do not reach the
                // context.
                context.Acquire<IList<NavigationNodeContext>>("Nodes").ContextItemValue = new List<NavigationNodeContext>(value);
            }
        }

        /// <summary>
        /// Gets the folder information regarding this Navigation Node.
        /// </summary>
        public IList<NavigationNodeFolderInfoContext> Folders
        {
            get
            {
                // Same pattern as Nodes: null reads as empty, and each read returns a copy.
                var folders = context.Acquire<IList<NavigationNodeFolderInfoContext>>("Folders").ContextItemValue;
                folders = folders ?? new List<NavigationNodeFolderInfoContext>();
                return new List<NavigationNodeFolderInfoContext>(folders);
            }
            set
            {
                if (value == null) { throw new ArgumentNullException("value"); }
                // A copy is stored, so later changes to the caller's list do not reach the
                // context.
                context.Acquire<IList<NavigationNodeFolderInfoContext>>("Folders").ContextItemValue = new List<NavigationNodeFolderInfoContext>(value);
            }
        }

        /// <summary>
        /// Gets the visualisation provider name of the Navigation node.
        /// </summary>
        public string VisualisationProviderName
        {
            get { return context.Acquire<string>("VisualisationProviderName").ContextItemValue; }
            protected set { context.Acquire<string>("VisualisationProviderName").ContextItemValue = value; }
        }
        #endregion

        #region IDataContext Members

        /// <summary>
        /// The explicit IDataContext members forward to the wrapper rather than to the helper, so
        /// its rules apply to every outside access.
        /// </summary>
        string IDataContext.Name
        {
            get { return publicContext.Name; }
        }

        bool IDataContext.HideParentContext
        {
            get { return publicContext.HideParentContext; }
        }

        IDataContext IDataContext.ParentContext
        {
            get { return publicContext.ParentContext; }
        }

        IDataContext IDataContext.CreateChildContext(string name)
        {
            return publicContext.CreateChildContext(name);
        }

        IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext)
        {
            return publicContext.CreateChildContext(name, hideParentContext);
        }

        int IDataContext.Count
        {
            get { return publicContext.Count; }
        }

        void IDataContext.Clear()
        {
            publicContext.Clear();
        }

        bool IDataContext.IsReadOnly
        {
            get { return publicContext.IsReadOnly; }
        }

        void IDataContext.Add(IDataContextItem item)
        {
            publicContext.Add(item);
        }

        bool IDataContext.Remove(IDataContextItem item)
        {
            return publicContext.Remove(item);
        }

        bool IDataContext.Remove(string name)
        {
            return publicContext.Remove(name);
        }

        bool IDataContext.Contains(string name)
        {
            return publicContext.Contains(name);
        }

        bool IDataContext.Contains(string name, bool localOnly)
        {
            return publicContext.Contains(name, localOnly);
        }

        bool IDataContext.Contains(IDataContextItem item, bool localOnly)
        {
            return publicContext.Contains(item, localOnly);
        }

        IDataContextItem IDataContext.GetItem(string name)
        {
            return publicContext.GetItem(name);
        }

        IDataContextItem IDataContext.GetItem(string name, bool localOnly)
        {
            return publicContext.GetItem(name, localOnly);
        }

        bool IDataContext.TryGetItem(string name, out IDataContextItem item)
        {
            return publicContext.TryGetItem(name, out item);
        }

        bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
        {
            return publicContext.TryGetItem(name, localOnly, out item);
        }

        ICollection<IDataContextItem> IDataContext.Collection
        {
            get { return publicContext.Collection; }
        }

        bool IDataContext.IsDisposed
        {
            get { return publicContext.IsDisposed; }
        }

        #endregion

        #region IEnumerable<IDataContextItem> Members

        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
        {
            return publicContext.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return publicContext.GetEnumerator();
        }

        #endregion
    }
}
