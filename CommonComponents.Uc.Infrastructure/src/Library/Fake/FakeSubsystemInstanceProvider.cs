/*
 * Minimal subsystem provider: it keeps the instance info it is given, names SubsystemWorkItem as
 * the root work item type, and on Initialize loads the modules of the DemoModule assembly into the
 * subsystem work item. Every connection, user-info, tree and provider member throws
 * NotSupportedException, so only callers that use just InstanceInfo, RootWorkItemType and
 * Initialize can work with it.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface;

namespace CommonComponents.Uc.Infrastructure.Library.Fake {
    public class FakeSubsystemInstanceProvider : ISubsystemInstanceProvider {
        private SubsystemInstanceInfoContext instanceInfo;
        public FakeSubsystemInstanceProvider(SubsystemInstanceInfoContext instanceInfo) {
            // A null info is refused here, so InstanceInfo never returns null.
            if (instanceInfo == null)
                throw new ArgumentNullException("instanceInfo");

            this.instanceInfo = instanceInfo;
        }

        public SubsystemInstanceInfoContext InstanceInfo {
            get { return this.instanceInfo; }
        }

        public Type RootWorkItemType {
            get { return typeof(SubsystemWorkItem); }
        }

        public void Initialize(WorkItem subsystemWorkItem) {
            // Get with true throws if the work item has no IModuleLoaderService.
            var moduleLoaderService =
                subsystemWorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleLoaderService>(true);

            // Assembly.Load resolves the display name DemoModule by normal probing and throws
            // FileNotFoundException if no such assembly is found.
            moduleLoaderService.Load(subsystemWorkItem,
                System.Reflection.Assembly.Load("DemoModule"));
        }

        public bool TryConnect(IDataContext loginContext, out IDataContext connectionContext) {
            throw new NotSupportedException();
        }

        public void Disconnect(IDataContext connectionContext) {
            throw new NotSupportedException();
        }

        public bool IsConnected {
            get { throw new NotSupportedException(); }
        }

        public SubsystemUserInfoContext GetUserInfo(IDataContext connectionContext) {
            throw new NotSupportedException();
        }

        public Interface.Providers.ISubsystemNavigationNodesProvider TaskTreeProvider {
            get { throw new NotSupportedException(); }
        }

        public Interface.Providers.ISubsystemFavoriteTreeProvider FavoriteTreeProvider {
            get { throw new NotSupportedException(); }
        }

        public bool TryGetSubsystemProvider<TProvider>(out TProvider provider) where TProvider : class
        {
            throw new NotSupportedException();
        }
    }
}
