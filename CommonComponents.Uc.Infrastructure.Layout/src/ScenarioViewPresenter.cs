/*
 * Drives the scenario (task), help and favourites navigation trees from a set of subsystem
 * instance providers. Initialize builds a login context and keeps the providers whose subsystems
 * are real and initialized. Once all three views report ready, BeginRefresh clears the trees, and
 * a background thread starts one loader thread per provider; each loader connects, fetches the
 * node hierarchy recursively and marshals roots and favourite lists onto the views with Invoke.
 * Each root node carries a private data-context entry holding its provider and connection context,
 * and child nodes carry their parent, so selection, launch, favourite, note and drawing calls walk
 * up to the root to find the provider. Subsystem errors are wrapped and handed to an exception
 * policy that decides whether to rethrow, and ProcessHotKey maps keyboard input onto these
 * operations, with Alt+L arming a one-key command mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonComponents.ExceptionHandling;
using CommonComponents.Shared;
using CommonComponents.Uc.Cab.Context;
using CommonComponents.Uc.Cab.Resource;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Layout.Providers;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Holds the three views, the injected services and the per-provider state; it has no base
    /// control, so every view update goes through the views' Invoke or the trees' BeginInvoke.
    /// </summary>
    public class ScenarioViewPresenter
    {
        /// <summary>
        /// Prefix for this presenter's private data-context keys, prepended by
        /// MakePrivatePropertyName.
        /// </summary>
        private const string ScenarioViewPresenterPrefixName = "CommonComponents.Uc.Infrastructure.Layout.ScenarioViewPresenter: ";
        /// <summary>
        /// Key under which AcquireAdditionalInfo stores per-node bookkeeping. Its static
        /// initializer calls MakePrivatePropertyName, which reads only the const prefix, so the
        /// order of static fields does not matter here.
        /// </summary>
        private static readonly string NavigationNodeContextAdditionalInfoItemName = MakePrivatePropertyName("NavigationNodeContextAdditionalInfo");
        /// <summary>
        /// Compared with UltraTree.Name in ProcessHotKey to limit some commands to one tree; these
        /// strings must match the controls' Name values.
        /// </summary>
        private const string ScenarioTreeName = "scenarioTree";
        private const string FavoriteTreeName = "favoriteTree";
        private const string HelpTreeName = "helpTree";
        private WorkItem _rootWorkItem;
        private ScenarioView _scenarioView;
        private HelpView _helpView;
        private FavoriteView _favoriteView;
        private IDataContext _loginContext;

        /// <summary>
        /// Initialize(services) reads providers and services from this work item, so it must be set
        /// before that method runs; DrawNode and SearchInTasks also use it.
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            get
            {
                return _rootWorkItem;
            }
            set
            {
                _rootWorkItem = value;
            }
        }

        private ISubsystemManagerService _subsystemManagerService;
        private IUcResourceManagersService _resorceManagersService;
        private ResourceManager _resourceManager;
        private IUcExceptionPolicyInternalService _exceptionPolicy;
        private ISubsystemNavigationInternalService _subsystemNavigationInternalService;
        private IUcVisualStateInternalService _visualStateService;
        private IWindowsTreeService _windowsTreeService;

        /// <summary>
        /// Called by the builder with the required services. Besides storing them, it resolves the
        /// resource manager and registers a search provider bound to RootWorkItem, both as a
        /// work-item provider and as a search-service entry under Guid.Empty.
        /// </summary>
        [InjectionMethod]
        public void Initialize(ISubsystemManagerService subsystemManagerService
            , IUcResourceManagersService resorceManagersService
            , ISubsystemNavigationInternalService subsystemNavigationInternalService
            , IUcVisualStateInternalService visualStateService
            , IWindowsTreeService windowsTreeService
            , IUcExceptionPolicyInternalService exceptionPolicy)
        {
            _exceptionPolicy = exceptionPolicy;
            _subsystemManagerService = subsystemManagerService;
            _resorceManagersService = resorceManagersService;
            _subsystemNavigationInternalService = subsystemNavigationInternalService;
            _visualStateService = visualStateService;
            _windowsTreeService = windowsTreeService;

            // TryGet leaves _resourceManager null when no manager is registered under that name,
            // and the next line then falls back to the assembly's own resources, so GetResource
            // has a manager once this method has run.
            _resorceManagersService.TryGet("RecourceManager: CommonComponents.Uc.Infrastructure.Resources",out _resourceManager);
            _resourceManager = _resourceManager ?? Properties.Resources.ResourceManager;

            UcSearchProvider searchProvider = new UcSearchProvider(RootWorkItem);
            RootWorkItem.Providers.Add<ISearchProvider>(searchProvider);
            RootWorkItem.Services.Get<ISearchInternalService>().Register(Guid.Empty, searchProvider);
        }


        /// <summary>
        /// ScenarioView, FavoriteView and HelpView must all be assigned before BeginRefresh runs:
        /// it clears each tree directly, and the loaders and selection methods call into them.
        /// </summary>
        internal ScenarioView ScenarioView
        {
            get
            {
                return _scenarioView;
            }
            set
            {
                _scenarioView = value;
            }
        }

        internal FavoriteView FavoriteView
        {
            get
            {
                return _favoriteView;
            }
            set
            {
                _favoriteView = value;
            }
        }

        internal HelpView HelpView
        {
            get
            {
                return _helpView;
            }
            set
            {
                _helpView = value;
            }
        }


        /// <summary>
        /// Per-provider state kept across refreshes. connectionContext starts as null and is stored
        /// by ConnectAndLoadTrees after a successful TryConnect; a later refresh in which the
        /// provider already reports IsConnected reuses that stored context instead of connecting
        /// again.
        /// </summary>
        private class SubsystemInstanceProviderInfo
        {
            public ISubsystemInstanceProvider provider;
            public IDataContext connectionContext;
        }
        /// <summary>
        /// Replaced wholesale by Initialize; RefreshTrees starts one loader thread per element. The
        /// same info objects are handed to every refresh, which is how connection contexts persist
        /// from one refresh to the next.
        /// </summary>
        private List<SubsystemInstanceProviderInfo> _instances;

        /// <summary>
        /// Read on the UI thread while worker threads write _refreshing, which is why the backing
        /// field is volatile.
        /// </summary>
        internal bool IsRefreshing
        {
            get { return _refreshing; }
        }

        volatile bool _refreshing;

        /// <summary>
        /// Bookkeeping attached to each loaded node through its data context. Root nodes get
        /// InstanceProvider and ConnectionContext with a null Parent, while children loaded by
        /// LoadSubTree get only Parent. Code that needs the provider therefore goes to the root
        /// through GetRootParent first.
        /// </summary>
        internal class NavigationNodeContextAdditionalInfo
        {
            public NavigationNodeContext Parent { get; set; }
            public ISubsystemInstanceProvider InstanceProvider { get; set; }

            public IDataContext ConnectionContext { get; set; }
        }

        /// <summary>
        /// Must run before any refresh, because it sets _loginContext and _instances, which the
        /// loader threads read. The login context carries the current Windows account name as
        /// LoginName and is what TryConnect receives.
        /// </summary>
        internal void Initialize()
        {
            _rootWorkItem.Services.Get<ILoginService>();
            _loginContext = new DataContext();
            _loginContext.Add(new TypedDataContextItem<string>("LoginName", WindowsIdentity.GetCurrent().Name, true));


            IList<Guid> instances = new List<Guid>();
            instances = _subsystemManagerService.CreateProviders();

            // Assigned before the try so that, if subsystem initialization fails and the policy
            // swallows the error, _instances is an empty list and a refresh starts no loader
            // threads.
            _instances = new List<SubsystemInstanceProviderInfo>();

            try
            {
                // Built locally and assigned only after the loop completes, so a failure part-way
                // through leaves _instances empty rather than partially filled.
                List<SubsystemInstanceProviderInfo> sips = new List<SubsystemInstanceProviderInfo>();

                _subsystemManagerService.InitializeSubsystems();


                PrivateSubsystemInstanceInfo info;
                foreach (Guid id in instances)
                {
                    info = _subsystemManagerService.GetInfo(id);

                    // Only real, initialized subsystems take part in tree loading; other ids
                    // returned by CreateProviders are skipped.
                    if (info.IsRealSubsystem && info.Initialized)
                    {
                        sips.Add(new SubsystemInstanceProviderInfo() { provider = info.Provider, connectionContext = null });
                    }
                }
                _instances = sips;
            }
            catch (Exception e)
            {
                // Policy contract used throughout this class: HandleException returns true when
                // the error must propagate and may supply a replacement through the out parameter.
                // A null replacement rethrows the original with throw;, keeping its stack, and a
                // non-null one is thrown instead. When it returns false the error is swallowed and
                // the method returns normally.
                if (_exceptionPolicy.HandleException(e, "ExceptionPolicyName: UnifiedClient.InitializeSubsystems", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }
        }

        /// <summary>
        /// Each view reports readiness here; the three flags are only ever set to true, and the
        /// first refresh starts when the last of the three arrives, whatever the order.
        /// </summary>
        internal void OnScenarioViewReady()
        {
            _scenarioViewReady = true;
            CheckBeginRefresh();
        }

        internal void OnFavoriteViewReady()
        {
            _favoriteViewReady = true;
            CheckBeginRefresh();
        }

        internal void OnHelpViewReady()
        {
            _helpViewReady = true;
            CheckBeginRefresh();
        }

        /// <summary>
        /// Because the flags stay set, any ready call after all three have arrived starts another
        /// refresh, and BeginRefresh ignores it while one is running.
        /// </summary>
        private void CheckBeginRefresh()
        {
            if (_scenarioViewReady && _helpViewReady && _favoriteViewReady)
                BeginRefresh();
        }

        /// <summary>
        /// Returns at once while a refresh is running. Otherwise it marks the refresh, clears all
        /// three trees on the calling thread, and hands the loading to a background thread, which
        /// clears _refreshing when every loader has finished.
        /// </summary>
        internal void BeginRefresh()
        {
            if (_refreshing)
                return;
            _refreshing = true;

            ScenarioView.ClearScenarioTree();
            HelpView.ClearHelpTree();
            FavoriteView.ClearFavoriteTree();
            // IsBackground lets the process exit without waiting for a refresh that is still in
            // progress.
            Thread newThread = new Thread(RefreshTrees);
            newThread.IsBackground = true;
            newThread.Start();
        }

        /// <summary>
        /// Reloads one subtree, and only after all three views are ready. ReloadSubtree runs on a
        /// separate thread that is joined at once, so the caller blocks until the reload ends.
        /// Unlike the parameterless overload, this one does not return early when _refreshing is
        /// already set.
        /// </summary>
        internal void BeginRefresh(NavigationNodeContext fromParent)
        {
            if (_scenarioViewReady && _helpViewReady && _favoriteViewReady)
            {
                _refreshing = true;
                Thread newThread = new Thread(ReloadSubtree);
                newThread.IsBackground = true;
                newThread.Start(fromParent);
                newThread.Join();
                _refreshing = false;
            }
        }

        /// <summary>
        /// Runs on the background thread and loads the providers in parallel, one thread each.
        /// Joining all of them before clearing _refreshing keeps the flag set until every loader
        /// has ended; with no instances the flag is cleared immediately.
        /// </summary>
        private void RefreshTrees()
        {
            List<Thread> threads = new List<Thread>();

            foreach (var instance in _instances)
            {
                Thread newThread = new Thread(ConnectAndLoadTrees);
                newThread.IsBackground = true;
                newThread.Start(instance);
                threads.Add(newThread);
            }

            foreach (var instance in threads)
            {
                instance.Join();
            }

            _refreshing = false;
        }


        /// <summary>
        /// Get-or-create for a node's bookkeeping entry. It wraps the node's data context, adds a
        /// fresh NavigationNodeContextAdditionalInfo under the private key when none exists, and
        /// otherwise returns the stored value. Callers set its properties afterwards, so both
        /// branches must return the object held by the node.
        /// </summary>
        private NavigationNodeContextAdditionalInfo AcquireAdditionalInfo(NavigationNodeContext navigationNodeContext)
        {
            DataContextHelper context = new DataContextHelper(navigationNodeContext);
            NavigationNodeContextAdditionalInfo info;
            if (!(context.Contains(NavigationNodeContextAdditionalInfoItemName)))
            {
                info = context.Add(NavigationNodeContextAdditionalInfoItemName, new NavigationNodeContextAdditionalInfo()).ContextItemValue;
            }
            else
            {
                info = context.GetContextItemValue<NavigationNodeContextAdditionalInfo>(NavigationNodeContextAdditionalInfoItemName);
            }
            return info;
        }


        /// <summary>
        /// Loader for one provider, run on its own thread. It connects if needed, then for each
        /// navigation source the provider supports it fetches the root node, records its
        /// bookkeeping, loads the full hierarchy and pushes it to the matching view. The task and
        /// help sources are handled independently, so when the policy swallows an error in one, the
        /// other still loads.
        /// </summary>
        private void ConnectAndLoadTrees(object objInstanceInfo)
        {
            if (objInstanceInfo == null)
                throw new ArgumentNullException("objInstanceInfo");

            SubsystemInstanceProviderInfo instanceInfo = (SubsystemInstanceProviderInfo)objInstanceInfo;

            ISubsystemInstanceProvider instanceProvider = instanceInfo.provider;
            SubsystemInstanceInfoContext currentInfo = null;
            // Starts with the context stored by an earlier refresh; it is replaced only when a new
            // connection is made below.
            IDataContext connectionContext = instanceInfo.connectionContext;

            try
            {
                currentInfo = instanceProvider.InstanceInfo;

                if (!instanceProvider.IsConnected)
                {
                    // A false return is turned into an exception, which the outer catch wraps as a
                    // connection error, and nothing is loaded for this provider.
                    if (!instanceProvider.TryConnect(_loginContext, out connectionContext))
                    {
                        UcSubsystemUnhandledException e = new UcSubsystemUnhandledException(currentInfo,
                            "ExceptionEventName: UnifiedClient.LoadNavigationTree",
                            "Провайдер экземпляра подсистемы '" + currentInfo.UfName + "' не смог установить соединение."
                            );
                        throw e;
                    }
                    // Written back to the shared info object, so later refreshes in which
                    // IsConnected is already true pass the same context to the provider.
                    instanceInfo.connectionContext = connectionContext;
                }

                ISubsystemNavigationNodesProvider navigationProvider = instanceProvider.TaskTreeProvider;
                if (navigationProvider == null)
                    throw new InvalidOperationException("TaskTreeProvider must be not null, when subsystem is connected.");

                // A null source list is treated as empty, and then neither tree is loaded. Sources
                // are matched by exact string.
                List<string> sources = new List<string>(navigationProvider.GetSupportedNavigationNodeSources() ?? new string[0]);

                // Task source: loads the scenario tree, records its published nodes on the
                // subsystem info and adds the favourites found in it to the favourites view.
                if (sources.Contains("NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource"))
                {
                    try
                    {
                        NavigationNodeContext rootNavigationNode = navigationProvider.GetRootNavigationNode(connectionContext,
                                        "NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource");
                        if (rootNavigationNode != null)
                        {
                            // Only the root receives the provider and connection context; its
                            // descendants find them through it.
                            NavigationNodeContextAdditionalInfo info = AcquireAdditionalInfo(rootNavigationNode);
                            info.Parent = null;
                            info.InstanceProvider = instanceProvider;
                            info.ConnectionContext = connectionContext;
                            LoadTaskTree(connectionContext, instanceProvider, rootNavigationNode);
                            // Collected after LoadTaskTree has filled Nodes; before that, only the
                            // root would be visited.
                            List<NavigationNodeContext> published = new List<NavigationNodeContext>();
                            LoadPublishedNodes(rootNavigationNode, published);
                            _subsystemManagerService.GetInfo(instanceProvider).PublishedNodes = published.AsReadOnly();
                            LoadFavoritesTree(connectionContext, instanceProvider, rootNavigationNode);
                        }
                    }
                    catch (Exception e)
                    {
                        // If the policy decides to rethrow, the error propagates to the outer
                        // catch below and is wrapped a second time under the connection event
                        // name.
                        UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(currentInfo,
                            "ExceptionEventName: UnifiedClient.LoadNavigationTree",
                            "",
                            e);
                        if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                        {
                            if (e == null)
                                throw;
                            throw e;
                        }
                    }
                }

                // Help source: the same flow as the task source without published nodes, and its
                // favourite nodes are also added to the favourites view.
                if (sources.Contains("NavigationNodeSource: CommonComponents.UnifiedClient.HelpSource"))
                {
                    try
                    {
                        NavigationNodeContext rootNavigationNode = navigationProvider.GetRootNavigationNode(connectionContext,
                                        "NavigationNodeSource: CommonComponents.UnifiedClient.HelpSource");
                        if (rootNavigationNode != null)
                        {
                            NavigationNodeContextAdditionalInfo info = AcquireAdditionalInfo(rootNavigationNode);
                            info.Parent = null;
                            info.InstanceProvider = instanceProvider;
                            info.ConnectionContext = connectionContext;
                            LoadHelpTree(connectionContext, instanceProvider, rootNavigationNode);
                            LoadFavoritesTree(connectionContext, instanceProvider, rootNavigationNode);
                        }
                    }
                    catch (Exception e)
                    {
                        UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(currentInfo,
                            "ExceptionEventName: UnifiedClient.LoadNavigationTree",
                            "",
                            e);
                        if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                        {
                            if (e == null)
                                throw;
                            throw e;
                        }
                    }
                }

            }

            catch (Exception e)
            {
                // Catches connection failures and anything the inner handlers rethrow; this method
                // is the thread's entry point, so there is no caller above to catch a rethrow.
                UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(currentInfo,
                    "ExceptionEventName: UnifiedClient.ConnectToSubsystem",
                    "",
                    e);
                if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }
        }

        /// <summary>
        /// Rebuilds the children of one node; it takes an object so it can serve as a thread start.
        /// It empties parent.Nodes, then uses the provider and connection context stored on the
        /// tree's root, which must have been loaded by ConnectAndLoadTrees. It uses that stored
        /// context without reconnecting, and refreshes favourites through UpdateFavoritesTree.
        /// </summary>
        internal void ReloadSubtree(object fromParent)
        {
            NavigationNodeContext parent = fromParent as NavigationNodeContext;
            if (parent == null)
                throw new ArgumentException("fromParent должен иметь тип NavigationNodeContext");

            // Cleared before loading, so that if CanExpand is false, or the fetch fails and the
            // error is swallowed, the node ends up with no children rather than stale ones.
            parent.Nodes = new List<NavigationNodeContext>();
            NavigationNodeContext rootParent = parent.GetRootParent();

            NavigationNodeContextAdditionalInfo info = AcquireAdditionalInfo(rootParent);


            ISubsystemInstanceProvider instanceProvider = info.InstanceProvider;
            IDataContext connectionContext = info.ConnectionContext;

            SubsystemInstanceInfoContext currentInfo = instanceProvider.InstanceInfo;

            ISubsystemNavigationNodesProvider navigationProvider = instanceProvider.TaskTreeProvider;

            if (navigationProvider == null)
                throw new InvalidOperationException("TaskTreeProvider must be not null, when subsystem is connected.");
            List<string> sources = new List<string>(navigationProvider.GetSupportedNavigationNodeSources() ?? new string[0]);

            if (sources.Contains("NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource"))
            {

                try
                {

                    // Passing the reloaded node rather than the root means only its descendants
                    // are fetched, and the scenario view receives this node through AddTaskNode.
                    LoadTaskTree(connectionContext, instanceProvider, parent);
                    // Collected after LoadTaskTree, as in the full load, so the reloaded subtree
                    // is in the list.
                    List<NavigationNodeContext> published = new List<NavigationNodeContext>();
                    LoadPublishedNodes(rootParent, published);
                    _subsystemManagerService.GetInfo(instanceProvider).PublishedNodes = published.AsReadOnly();
                    // Sends every node of the reloaded subtree, favourite or not, to
                    // FavoriteView.UpdateFavorites, whereas the full load sends only favourites.
                    UpdateFavoritesTree(connectionContext, instanceProvider, parent);
                }
                catch (Exception e)
                {
                    UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(currentInfo,
                        "ExceptionEventName: UnifiedClient.LoadNavigationTree",
                        "",
                        e);
                    if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                    {
                        if (e == null)
                            throw;
                        throw e;
                    }
                }
            }
            // When the policy swallows a task-source error, the help source is still reloaded.
            if (sources.Contains("NavigationNodeSource: CommonComponents.UnifiedClient.HelpSource"))
            {
                try
                {
                    LoadHelpTree(connectionContext, instanceProvider, parent);
                    UpdateFavoritesTree(connectionContext, instanceProvider, parent);
                }
                catch (Exception e)
                {
                    UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(currentInfo,
                        "ExceptionEventName: UnifiedClient.LoadNavigationTree",
                        "",
                        e);
                    if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                    {
                        if (e == null)
                            throw;
                        throw e;
                    }
                }
            }

        }

        /// <summary>
        /// Loads the whole hierarchy below node on the worker thread, then marshals it to the
        /// scenario view with Invoke, which waits until the UI thread has added it. If the view's
        /// handle is not yet created, the nodes are loaded but not shown.
        /// </summary>
        private void LoadTaskTree(IDataContext connectionContext, ISubsystemInstanceProvider provider, NavigationNodeContext node)
        {
            ISubsystemNavigationNodesProvider navigationProvider = provider.TaskTreeProvider;
            LoadSubTree(navigationProvider, node, connectionContext, "NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource"); ;
            if (ScenarioView.IsHandleCreated)
            {
                ScenarioView.Invoke((ScenarioView.AddTaskRootNodeDelegate)ScenarioView.AddTaskNode, node, provider, connectionContext);
            }
        }

        /// <summary>
        /// Same as LoadTaskTree but for the help view; the help hierarchy also comes from
        /// TaskTreeProvider, only under the help source name.
        /// </summary>
        private void LoadHelpTree(IDataContext connectionContext, ISubsystemInstanceProvider provider, NavigationNodeContext node)
        {
            ISubsystemNavigationNodesProvider navigationProvider = provider.TaskTreeProvider;
            LoadSubTree(navigationProvider, node, connectionContext, "NavigationNodeSource: CommonComponents.UnifiedClient.HelpSource");
            if (HelpView.IsHandleCreated)
            {
                HelpView.Invoke((HelpView.AddHelpRootNodeDelegate)HelpView.AddHelpNode, node, provider, connectionContext);
            }
        }

        /// <summary>
        /// Collects the favourite nodes of an already loaded tree and hands them to the favourites
        /// view as one list, through Invoke as above.
        /// </summary>
        private void LoadFavoritesTree(IDataContext connectionContext, ISubsystemInstanceProvider provider, NavigationNodeContext node)
        {
            List<NavigationNodeContext> loadedFavoriteNodes = new List<NavigationNodeContext>();
            LoadFavoriteNodes(node, loadedFavoriteNodes);
            if (FavoriteView.IsHandleCreated)
            {
                FavoriteView.Invoke((FavoriteView.AddFavoriteListDelegate)FavoriteView.AddFavoriteList, loadedFavoriteNodes, provider, connectionContext);
            }
        }

        /// <summary>
        /// Sends every node of the subtree, node itself included, to FavoriteView.UpdateFavorites,
        /// which shares its signature with AddFavoriteList through AddFavoriteListDelegate.
        /// </summary>
        private void UpdateFavoritesTree(IDataContext connectionContext, ISubsystemInstanceProvider provider, NavigationNodeContext node)
        {
            List<NavigationNodeContext> loadedFavoriteNodes = new List<NavigationNodeContext>();
            LoadNodesToList(node, loadedFavoriteNodes);
            if (FavoriteView.IsHandleCreated)
            {
                FavoriteView.Invoke((FavoriteView.AddFavoriteListDelegate)FavoriteView.UpdateFavorites, loadedFavoriteNodes, provider, connectionContext);
            }
        }

        /// <summary>
        /// Depth-first recursive load. For a node with CanExpand it fetches the children, stores
        /// them in Nodes, records each child's Parent and recurses; nodes without CanExpand keep
        /// whatever Nodes they already had. A null result counts as no children. If the fetch fails
        /// and the policy swallows the error, the node gets an empty child list and its siblings
        /// still load. Example: a root with two expandable children holding leaves costs three
        /// fetches, plus one for each leaf that reports CanExpand.
        /// </summary>
        private void LoadSubTree(ISubsystemNavigationNodesProvider navigationProvider, NavigationNodeContext currentNode, IDataContext connectionContext, string source)
        {
            if (currentNode.CanExpand)
            {
                List<NavigationNodeContext> loadedNodes = new List<NavigationNodeContext>();
                IList<NavigationNodeContext> newNodes;
                try
                {
                    newNodes = navigationProvider.GetNavigationNodes(connectionContext, currentNode) ?? new List<NavigationNodeContext>();
                    loadedNodes.AddRange(newNodes);
                }
                catch (Exception e)
                {
                    if (_exceptionPolicy.HandleException(e, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                    {
                        if (e == null)
                            throw;
                        throw e;
                    }
                }
                currentNode.Nodes = loadedNodes;
                foreach (NavigationNodeContext node in loadedNodes)
                {
                    NavigationNodeContextAdditionalInfo info = AcquireAdditionalInfo(node);
                    info.Parent = currentNode;
                    LoadSubTree(navigationProvider, node, connectionContext, source);
                }
            }
        }

        /// <summary>
        /// Pre-order collection, root included, of nodes that allow favourites and already carry
        /// FavoriteInfo. Example: a root with favourite child A and a child B whose child C is a
        /// favourite yields [A, C].
        /// </summary>
        private void LoadFavoriteNodes(NavigationNodeContext currentNode, List<NavigationNodeContext> favorites)
        {
            if (currentNode.CanAddToFavorite && currentNode.FavoriteInfo != null)
                favorites.Add(currentNode);
            if (currentNode.Nodes != null)
            {
                foreach (NavigationNodeContext node in currentNode.Nodes)
                {
                    LoadFavoriteNodes(node, favorites);
                }
            }
        }

        /// <summary>
        /// Pre-order collection, root included, of every node that has PublishInfo; the result
        /// becomes the subsystem's read-only PublishedNodes.
        /// </summary>
        private void LoadPublishedNodes(NavigationNodeContext currentNode, List<NavigationNodeContext> published)
        {
            if (currentNode.PublishInfo != null)
                published.Add(currentNode);
            if (currentNode.Nodes != null)
            {
                foreach (NavigationNodeContext node in currentNode.Nodes)
                {
                    LoadPublishedNodes(node, published);
                }
            }
        }


        /// <summary>
        /// Pre-order flattening of the subtree, starting with currentNode itself; a node with two
        /// leaf children gives a list of three.
        /// </summary>
        private void LoadNodesToList(NavigationNodeContext currentNode, List<NavigationNodeContext> collection)
        {
            collection.Add(currentNode);
            if (currentNode.Nodes != null)
            {
                foreach (NavigationNodeContext node in currentNode.Nodes)
                {
                    LoadNodesToList(node, collection);
                }
            }
        }


        /// <summary>
        /// Raises the selecting event, switches the active subsystem and its presentation context,
        /// then raises the selected event, in that order, so the switch falls between the two
        /// events. Both events share one fresh visualization context. An error swallowed in the
        /// first event stops neither the switch nor the second event.
        /// </summary>
        internal void SelectScenario(NavigationNodeContext navigationNodeContext)
        {
            NavigationNodeContext rootParent = navigationNodeContext.GetRootParent();

            var info = AcquireAdditionalInfo(rootParent);
            ISubsystemInstanceProvider instanceProvider = info.InstanceProvider;
            IDataContext connectionContext = info.ConnectionContext;

            IDataContext visualizationContext = new DataContext();

            ISubsystemNavigationNodesProvider navigationProvider = instanceProvider.TaskTreeProvider;

            try
            {
                navigationProvider.VisualizationEventHandler(null, new NavigationNodeEventArgs("NavigationNodeEvent: CommonComponents.UnifiedClient.SelectingNodeEvent", connectionContext, visualizationContext, navigationNodeContext));
            }
            catch (Exception e)
            {
                UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(instanceProvider.InstanceInfo, "ExceptionEventName: UnifiedClient.SelectScenario", "", e);
                if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }

            UpdateSubsystemPresentationContext(instanceProvider);

            try
            {
                navigationProvider.VisualizationEventHandler(null, new NavigationNodeEventArgs("NavigationNodeEvent: CommonComponents.UnifiedClient.SelectedNodeEvent", connectionContext, visualizationContext, navigationNodeContext));
            }
            catch (Exception e)
            {
                UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(instanceProvider.InstanceInfo, "ExceptionEventName: UnifiedClient.SelectScenario", "", e);
                if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }
        }

        /// <summary>
        /// If the subsystem is already active, it only reorders the visual-state contexts, and
        /// falls back to a Refresh with the subsystem's presentation context when
        /// RePrioritizeContexts reports false. Otherwise it deactivates the active window, then
        /// tries to make the subsystem active and, on success, installs its presentation context
        /// before reordering.
        /// </summary>
        private void UpdateSubsystemPresentationContext(ISubsystemInstanceProvider instanceProvider)
        {
            PrivateSubsystemInstanceInfo info = _subsystemManagerService.GetInfo(instanceProvider);
            if (_subsystemNavigationInternalService.IsActive(info.PrivateId))
            {
                if (!_visualStateService.RePrioritizeContexts(
                            VisualStateContextType.Workspace,
                            VisualStateContextType.Subsystem,
                            VisualStateContextType.Control))
                {
                    _visualStateService.Refresh(info.PrivateId, info.Info.PresentationContext.Id);
                }
            }
            else
            {
                IWindowInfo windowInfo;
                if (_windowsTreeService.TryGetActiveWindow(out windowInfo))
                {
                    _windowsTreeService.DeactivateWindow(windowInfo);
                }

                // info is replaced by the value TrySetActiveSubsystem returns, and that returned
                // info supplies the presentation context.
                if (_subsystemNavigationInternalService.TrySetActiveSubsystem(info.PrivateId, out info))
                {
                    _visualStateService.SetSubsystemPresentationContext(info.Info.PresentationContext);
                    _visualStateService.RePrioritizeContexts(
                            VisualStateContextType.Workspace,
                            VisualStateContextType.Subsystem,
                            VisualStateContextType.Control);
                }
            }
        }


        /// <summary>
        /// A null node throws, and a node whose HandleNavigate is false is ignored without notice.
        /// The presentation context is switched before NavigateEventHandler is called, and the
        /// switch stays even if navigation fails.
        /// </summary>
        internal void TryLaunchScenario(NavigationNodeContext navigationNodeContext)
        {
            if (navigationNodeContext == null)
                throw new ArgumentNullException("navigationNodeContext");
            if (!navigationNodeContext.HandleNavigate)
                return;

            NavigationNodeContext rootParent = navigationNodeContext.GetRootParent();

            var info = AcquireAdditionalInfo(rootParent);
            ISubsystemInstanceProvider instanceProvider = info.InstanceProvider;
            IDataContext connectionContext = info.ConnectionContext;

            IDataContext visualizationContext = new DataContext();

            UpdateSubsystemPresentationContext(instanceProvider);

            try
            {
                ISubsystemNavigationNodesProvider navigationProvider = instanceProvider.TaskTreeProvider;

                navigationProvider.NavigateEventHandler(connectionContext, navigationNodeContext, visualizationContext);
            }
            catch (Exception e)
            {
                UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(instanceProvider.InstanceInfo, "ExceptionEventName: UnifiedClient.TryLaunchScenario", "", e);
                if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }
        }



        /// <summary>
        /// Asks the subsystem's favourite provider to add the node, but only when the node is not
        /// yet a favourite. Success is read from the node itself: the view is updated only if
        /// FavoriteInfo is set after Add, so when the provider sets none, the view is left
        /// unchanged. It calls the view directly, without Invoke.
        /// </summary>
        internal void TryAddFavorite(NavigationNodeContext node)
        {
            NavigationNodeContext rootParent = node.GetRootParent();
            var info = AcquireAdditionalInfo(rootParent);
            ISubsystemInstanceProvider instanceProvider = info.InstanceProvider;
            IDataContext connectionContext = info.ConnectionContext;

            try
            {
                if (node.FavoriteInfo == null)
                {

                    ISubsystemFavoriteTreeProvider favoriteProvider = instanceProvider.FavoriteTreeProvider;
                    favoriteProvider.Add(node);
                    if (node.FavoriteInfo != null)
                    {
                        _favoriteView.AddFavorite(node, instanceProvider, connectionContext);
                    }
                }
            }
            catch (Exception e)
            {
                UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(instanceProvider.InstanceInfo,
                    "ExceptionEventName: UnifiedClient.TryAddNavigationNodeToFavorite",
                    "",
                    e);
                if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }
        }

        /// <summary>
        /// Mirror of TryAddFavorite: success is detected by FavoriteInfo becoming null after
        /// Remove. alreadyHandledByFavoriteView lets a caller that has already removed the node
        /// from the view skip a second removal.
        /// </summary>
        internal void TryRemoveFavorite(NavigationNodeContext node, bool alreadyHandledByFavoriteView)
        {

            NavigationNodeContext rootParent = node.GetRootParent();


            var info = AcquireAdditionalInfo(rootParent);
            ISubsystemInstanceProvider instanceProvider = info.InstanceProvider;

            try
            {
                if (node.FavoriteInfo != null)
                {
                    ISubsystemFavoriteTreeProvider favoriteProvider = instanceProvider.FavoriteTreeProvider;
                    favoriteProvider.Remove(node);
                    if (node.FavoriteInfo == null && !alreadyHandledByFavoriteView)
                    {
                        _favoriteView.RemoveFavorite(node);
                    }
                }
            }
            catch (Exception e)
            {
                UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(instanceProvider.InstanceInfo,
                    "ExceptionEventName: UnifiedClient.TryRemoveNavigationNodeFromFavorite",
                    "",
                    e);
                if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }
        }


        /// <summary>
        /// Example: "NavigationNodeContextAdditionalInfo" becomes
        /// "CommonComponents.Uc.Infrastructure.Layout.ScenarioViewPresenter:
        /// NavigationNodeContextAdditionalInfo".
        /// </summary>
        internal static string MakePrivatePropertyName(string propertyName)
        {
            return ScenarioViewPresenterPrefixName + propertyName;
        }

        /// <summary>
        /// Work-item-wide visualisation providers, read from RootWorkItem on the first DrawNode and
        /// reused afterwards, so providers registered later are not picked up.
        /// </summary>
        private List<INavigationNodeVisualisationProvider> providers;
        /// <summary>
        /// Lets several providers paint one node: each shared provider whose Name equals the node's
        /// VisualisationProviderName draws first, and the subsystem's own provider, if it has one,
        /// draws last. The argument checks throw before the try, so those errors bypass the
        /// exception policy.
        /// </summary>
        internal void DrawNode(ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext, INavigationNode node)
        {
            if (instanceProvider == null)
                throw new ArgumentNullException("instanceProvider");
            if (connectionContext == null)
                throw new ArgumentNullException("connectionContext");
            if (node == null)
                throw new ArgumentNullException("node");

            try
            {
                INavigationNodeVisualisationProvider provider = null;
                instanceProvider.TryGetSubsystemProvider<INavigationNodeVisualisationProvider>(out provider);
                // Double-checked creation under lockObject, so that concurrent first calls build
                // the list only once.
                if (providers == null)
                {
                    lock(lockObject)
                    {
                        if (providers == null)
                        {
                            providers = new List<INavigationNodeVisualisationProvider>(RootWorkItem.Providers.GetProviders<INavigationNodeVisualisationProvider>(SearchMode.Local));
                        }
                    }
                }
                foreach (INavigationNodeVisualisationProvider prd in providers)
                {
                    // String.Equals compares ordinally and accepts nulls, so a node with no
                    // VisualisationProviderName matches only a provider whose Name is also null.
                    if (String.Equals(prd.Name, node.NodeContext.VisualisationProviderName)) prd.DrawNode(instanceProvider, connectionContext, node);
                }
                if (provider != null)
                    provider.DrawNode(instanceProvider, connectionContext, node);
                return;
            }
            catch (Exception e)
            {
                UcSubsystemUnhandledException ucSubsysEx = new UcSubsystemUnhandledException(instanceProvider.InstanceInfo, "ExceptionEventName: UnifiedClient.NavigationNodeDrawing", "", e);
                if (_exceptionPolicy.HandleException(ucSubsysEx, "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking", out e))
                {
                    if (e == null)
                        throw;
                    throw e;
                }
            }
        }

        /// <summary>
        /// Guards the lazy creation of providers.
        /// </summary>
        object lockObject = new object();


        /// <summary>
        /// ResourceManager.GetObject returns null when no resource has that name.
        /// </summary>
        internal object GetResource(string p)
        {
            return _resourceManager.GetObject(p);
        }

        internal void Search()
        {
        }

        internal void SearchInTasks(NavigationNodeContext context)
        {
            RootWorkItem.Services.Get<INavigationTreeService>().ShowTasksTree(context);
        }

        /// <summary>
        /// Does nothing for nodes that are not favourites; otherwise it stores the note through the
        /// favourite provider and persists the node with Update.
        /// </summary>
        internal void AddNote(NavigationNodeContext context, string note)
        {
            if (context.FavoriteInfo == null) return;
            ISubsystemInstanceProvider instanceProvider = GetInstanceProvider(context);
            instanceProvider.FavoriteTreeProvider.SetNote(context.FavoriteInfo, note);
            instanceProvider.FavoriteTreeProvider.Update(context);
        }

        /// <summary>
        /// Clears the note by storing an empty string, persists the node, then redraws it in the
        /// favourites view.
        /// </summary>
        internal void RemoveNote(NavigationNodeContext context)
        {
            if (context.FavoriteInfo == null) return;
            ISubsystemInstanceProvider instanceProvider = GetInstanceProvider(context);
            instanceProvider.FavoriteTreeProvider.SetNote(context.FavoriteInfo, string.Empty);
            instanceProvider.FavoriteTreeProvider.Update(context);
            UpdateFavoriteNode(context);
        }
        /// <summary>
        /// Redraws one favourite, using the provider and connection context stored on its tree
        /// root.
        /// </summary>
        public void UpdateFavoriteNode(NavigationNodeContext node)
        {
            NavigationNodeContext rootParent = node.GetRootParent();
            var info = AcquireAdditionalInfo(rootParent);
            ISubsystemInstanceProvider instanceProvider = info.InstanceProvider;
            IDataContext connectionContext = info.ConnectionContext;
            FavoriteView.RerdrawFavoriteNode(node, instanceProvider, connectionContext);
        }

        /// <summary>
        /// Provider lookup through the root's bookkeeping. If the root was never loaded through
        /// ConnectAndLoadTrees, AcquireAdditionalInfo creates an empty entry and the result is
        /// null.
        /// </summary>
        private ISubsystemInstanceProvider GetInstanceProvider(NavigationNodeContext context)
        {
            NavigationNodeContext rootParent = context.GetRootParent();
            var info = AcquireAdditionalInfo(rootParent);
            ISubsystemInstanceProvider instanceProvider = info.InstanceProvider;
            return instanceProvider;
        }


        /// <summary>
        /// Puts the path of UfName values on the clipboard, root first and joined by backslashes.
        /// Example: for leaf B under root A the builder holds B\ and then A\B\, and trimming the
        /// last character gives A\B.
        /// </summary>
        internal void CopyPath(NavigationNodeContext context)
        {
            if (context == null)
                return;

            StringBuilder stringBuilder = new StringBuilder();
            // Walks upward with GetParent, inserting each name at the front so the root ends up
            // first.
            for (NavigationNodeContext item = context; item != null; item = item.GetParent())
            {
                stringBuilder.Insert(0, item.UfName + "\\");
            }
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }
            stringBuilder.Append(Environment.NewLine);
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }
            Clipboard.Clear();
            Clipboard.SetText(stringBuilder.ToString());
        }

        /// <summary>
        /// Same search without limiting matches to root-level nodes.
        /// </summary>
        internal static UltraTreeNode GetNavigationNodeContextOwner(UltraTree tree, NavigationNodeContext context)
        {
            return GetNavigationNodeContextOwner(tree, context, false);

        }
        /// <summary>
        /// Returns the first tree node, in pre-order over the root nodes, whose NodeContext has the
        /// same NodeId. With findRootInFavorites only root-level nodes can match, although the
        /// search still descends into their children. Returns null when nothing matches.
        /// </summary>
        internal static UltraTreeNode GetNavigationNodeContextOwner(UltraTree tree, NavigationNodeContext context, bool findRootInFavorites)
        {
            if (tree.Nodes != null)
            {
                UltraTreeNode searchedNode = null;
                foreach (UltraTreeNode node in tree.Nodes)
                {
                    if (FindNode(node, context.NodeId, out searchedNode, findRootInFavorites))
                    {
                        return searchedNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Every visited node must be a NavigationTreeNode, or the cast throws. searchedNode is
        /// reset on entry, so it is non-null only when true is returned.
        /// </summary>
        private static bool FindNode(UltraTreeNode node, Guid nodeId, out UltraTreeNode searchedNode, bool findRootInFavorites)
        {
            searchedNode = null;

            if (((NavigationTreeNode)node).NodeContext.NodeId == nodeId)
                if (!findRootInFavorites || (findRootInFavorites && node.IsRootLevelNode))
                {
                    searchedNode = node;
                    return true;
                }
            if (node.HasNodes)
            {
                foreach (UltraTreeNode subNode in node.Nodes)
                {
                    if (FindNode(subNode, nodeId, out searchedNode, findRootInFavorites))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Signature used to marshal SelectTreeNode onto the tree's UI thread.
        /// </summary>
        delegate void SelectTreeNodeDelegate(UltraTree tree, NavigationNodeContext context);

        /// <summary>
        /// The null check throws on the calling thread; the selection itself is queued to the
        /// scenario tree's thread.
        /// </summary>
        internal void SelectScenarioTreeNode(NavigationNodeContext context)
        {
            if (context == null)
                throw new ArgumentNullException("NavigationNodeContext не задан");

            BeginSelectTreeNode(ScenarioView.scenarioTree, context);
        }

        internal void SelectFavoriteTreeNode(NavigationNodeContext context)
        {
            if (context == null)
                throw new ArgumentNullException("NavigationNodeContext не задан");

            BeginSelectTreeNode(FavoriteView.favoriteTree, context);
        }

        internal void SelectHelpTreeNode(NavigationNodeContext context)
        {
            if (context == null)
                throw new ArgumentNullException("NavigationNodeContext не задан");
            BeginSelectTreeNode(HelpView.helpTree, context);
        }

        /// <summary>
        /// BeginInvoke returns without waiting, so the selection runs later on the tree's thread;
        /// it needs the tree's handle to exist.
        /// </summary>
        private void BeginSelectTreeNode(UltraTree tree, NavigationNodeContext context)
        {
            tree.BeginInvoke(new SelectTreeNodeDelegate(SelectTreeNode), tree, context);
        }

        /// <summary>
        /// Selects, activates and repaints the owner node; a context with no node in this tree is
        /// ignored.
        /// </summary>
        private void SelectTreeNode(UltraTree tree, NavigationNodeContext context)
        {
            UltraTreeNode ownerNode = GetNavigationNodeContextOwner(tree, context);
            if (ownerNode != null)
            {
                tree.SelectedNodes.AddRange(new UltraTreeNode[] { ownerNode }, true);
                tree.ActiveNode = ownerNode;
                ownerNode.Selected = true;
                tree.Refresh();
            }

        }

        /// <summary>
        /// Set by Alt+L and consumed by the next key. The field belongs to the presenter, so all
        /// three trees share it.
        /// </summary>
        bool _waitHotKeyMode = false;
        /// <summary>
        /// Two-stage key handling. Alt+L arms the command mode and returns without clearing it. For
        /// any other key, outside the mode Enter and Ctrl+C act on the first selected node, and
        /// inside the mode the key is looked up in the switch below. The mode is cleared at the end
        /// of every call except the arming one, so an unknown key just cancels it. Example: Alt+L
        /// then J expands or launches the node, and a second J does nothing special.
        /// </summary>
        internal void ProcessHotKey(UltraTree sender, KeyEventArgs e)
        {
            SelectedNodesCollection collection = sender.SelectedNodes;
            if (e.KeyCode == Keys.L && e.Alt)
            {
                _waitHotKeyMode = true;
                return;
            }

            // Enter toggles expansion for expandable nodes and launches the scenario for the rest;
            // only the first selected node is used.
            if (!_waitHotKeyMode && e.KeyCode == Keys.Enter)
            {
                if (collection.Count > 0)
                {
                    if (((NavigationTreeNode)collection[0]).NodeContext.CanExpand)
                    {
                        collection[0].Expanded = !collection[0].Expanded;
                    }
                    else
                    {
                        TryLaunchScenario(((NavigationTreeNode)collection[0]).NodeContext);
                    }
                }
            }
            else if (!_waitHotKeyMode && e.Control && e.KeyCode == Keys.C && collection.Count > 0)
            {
                CopyPath(((NavigationTreeNode)collection[0]).NodeContext);
            }

            // Command keys: F5 full refresh; J expand (never collapse) or launch; M add all
            // selected to favourites in the scenario tree; E remove all selected from the
            // favourites tree; Y show the first selected favourite in the tasks tree; H open the
            // note panel; V clear the first selected node's note; G search.
            if (_waitHotKeyMode)
            {
                switch (e.KeyCode)
                {
                    case Keys.F5:
                        BeginRefresh();
                        break;

                    case Keys.J:
                        if (collection.Count > 0)
                        {
                            if (((NavigationTreeNode)collection[0]).NodeContext.CanExpand)
                            {
                                collection[0].Expanded = true;
                            }
                            else
                            {
                                TryLaunchScenario(((NavigationTreeNode)collection[0]).NodeContext);
                            }
                        }
                        break;

                    case Keys.M:
                        if (sender.Name == ScenarioTreeName)
                        {
                            // Every selected node is offered; TryAddFavorite skips nodes that are
                            // already favourites.
                            foreach (UltraTreeNode node in collection)
                            {
                                TryAddFavorite(((NavigationTreeNode)node).NodeContext);
                            }
                        }
                        break;

                    case Keys.E:
                        if (sender.Name == FavoriteTreeName)
                        {
                            // A copy: removing a favourite removes its node from the selected nodes.
                            foreach (UltraTreeNode node in collection.Cast<UltraTreeNode>().ToList())
                            {
                                TryRemoveFavorite(((NavigationTreeNode)node).NodeContext, false);
                            }
                        }
                        break;

                    case Keys.Y:
                        if (sender.Name == FavoriteTreeName && collection.Count > 0)
                        {
                            SearchInTasks(((NavigationTreeNode)collection[0]).NodeContext);
                        }
                        break;

                    case Keys.H:
                        // Allowed in any tree with a selection, and it always opens FavoriteView's
                        // note panel.
                        if (collection.Count > 0)
                        {
                            FavoriteView.AddNotePanelPopup();
                        }
                        break;
                    case Keys.V:
                        if (collection.Count > 0)
                        {
                            RemoveNote(((NavigationTreeNode)collection[0]).NodeContext);
                        }
                        break;
                    case Keys.G:
                        Search();
                        break;
                }
            }
            _waitHotKeyMode = false;
        }


        /// <summary>
        /// Each value equals the Keys code that ProcessHotKey matches for that command;
        /// WaitHotKeyModeKey is pressed together with Alt, and CopyPathKey together with Control
        /// outside the command mode.
        /// </summary>
        internal enum HotKeys
        {
            WaitHotKeyModeKey   =   (int)Keys.L,
            SearchKey           =   (int)Keys.G,
            RefreshKey          =   (int)Keys.F5,
            OpenKey             =   (int)Keys.J,
            AddToFavoriteKey    =   (int)Keys.M,
            RemoveFromFavorite  =   (int)Keys.E,
            AddNoteKey          =   (int)Keys.H,
            RemoveNoteKey       =   (int)Keys.V,
            FindInTasksKey      =   (int)Keys.Y,
            CopyPathKey         =   (int)Keys.C
        }



        /// <summary>
        /// Set by the On*ViewReady methods and never reset; CheckBeginRefresh and
        /// BeginRefresh(fromParent) both require all three.
        /// </summary>
        bool _scenarioViewReady, _helpViewReady, _favoriteViewReady;
    }
}
