// Stand-in for CAB's application class (Microsoft.Practices.CompositeUI.CabApplication<TWorkItem>), with the
// hook this code's fork added (BeforeInitializeRootWorkItem). Run: the builder and AddBuilderStrategies; the root
// WorkItem, BeforeInitializeRootWorkItem, its default services and build-up; AddServices; the shell (WinForms
// part); the modules of the root's IModuleEnumerator through its IModuleLoaderService; Start.
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public abstract class CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
    {
        private TWorkItem rootWorkItem;

        public TWorkItem RootWorkItem
        {
            get { return rootWorkItem; }
        }

        public void Run()
        {
            Builder builder = WorkItem.CreateBuilder();
            AddBuilderStrategies(builder);
            rootWorkItem = new TWorkItem();
            BeforeInitializeRootWorkItem(rootWorkItem);
            rootWorkItem.InitializeAsRoot(builder);
            AddServices();
            OnRootWorkItemInitialized();
            IModuleEnumerator enumerator = rootWorkItem.Services.Get<IModuleEnumerator>(true);
            rootWorkItem.Services.Get<IModuleLoaderService>(true).Load(rootWorkItem, enumerator.EnumerateModules());
            Start();
        }

        protected virtual void AddBuilderStrategies(Builder builder)
        {
        }

        protected virtual void BeforeInitializeRootWorkItem(WorkItem rootWorkItem)
        {
        }

        protected virtual void AddServices()
        {
        }

        /// <summary>Runs before the modules load (the WinForms part creates the shell here).</summary>
        protected virtual void OnRootWorkItemInitialized()
        {
        }

        protected abstract void Start();
    }
}
