/*
 * Factory that passes the instance info to its base and, on each CreateProvider call, builds a new
 * FakeSubsystemInstanceProvider around that same info.
 */
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Library.Fake {
    public class FakeSubsystemProviderFactory : SubsystemProviderFactoryBase {
        /// <summary>
        /// The factory keeps its own reference as well as passing it to the base, so CreateProvider
        /// can hand it on.
        /// </summary>
        private SubsystemInstanceInfoContext instanceInfo;

        public FakeSubsystemProviderFactory(SubsystemInstanceInfoContext instanceInfo) : base(instanceInfo) {
            this.instanceInfo = instanceInfo;
        }

        #region ISubsystemProviderFactory Members
        public override ISubsystemInstanceProvider CreateProvider() {
            // Each call gives a separate provider object; all of them share one info object.
            return (new FakeSubsystemInstanceProvider(this.instanceInfo));
        }
        #endregion
    }
}
