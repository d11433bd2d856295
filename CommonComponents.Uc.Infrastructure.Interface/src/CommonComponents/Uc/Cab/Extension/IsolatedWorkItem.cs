using System;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Cab.Extension
{
    /// <summary>
    /// A WorkItem that is the root of its own subtree (RootWorkItem stops here). When it is built, the
    /// parent's <see cref="IIsolatedWorkItemControllerService"/> gives it its own services; when that controller
    /// hides the parent, <see cref="LocalOnlyAttribute"/> services above this WorkItem are not visible from it.
    /// </summary>
    public class IsolatedWorkItem : WorkItem
    {
        private bool hideParent;

        public IsolatedWorkItem()
        {
            Services.ParentLookup = LookUpParent;
        }

        public override WorkItem RootWorkItem
        {
            get { return this; }
        }

        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);

            InitializeServices();
        }

        protected virtual void InitializeServices()
        {
            if (Parent == null)
                return;

            IIsolatedWorkItemControllerService controller = Parent.Services.Get<IIsolatedWorkItemControllerService>();
            if (controller != null)
            {
                hideParent = controller.HideParent;
                controller.InitializeServices(this);
            }
        }

        private object LookUpParent(Type serviceType)
        {
            if (Parent == null || (hideParent && serviceType.IsDefined(typeof(LocalOnlyAttribute), false)))
                return null;

            return Parent.Services.Get(serviceType);
        }
    }
}
