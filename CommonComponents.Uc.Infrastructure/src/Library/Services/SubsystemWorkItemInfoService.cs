/*
 * Exposes one subsystem instance's private info: the public SubsystemInstance property hands out
 * only its Provider, while the internal PrivateInfo property gives code in this assembly the whole
 * object.
 */
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	internal class SubsystemWorkItemInfoService : ISubsystemWorkItemInfoService
	{
		private PrivateSubsystemInstanceInfo privateInfo;

		public SubsystemWorkItemInfoService(PrivateSubsystemInstanceInfo privateInfo)
		{
			this.privateInfo = privateInfo;
		}

		internal PrivateSubsystemInstanceInfo PrivateInfo
		{
			get { return this.privateInfo; }
		}

		public ISubsystemInstanceProvider SubsystemInstance
		{
			get { return privateInfo.Provider; }
		}
	}
}
