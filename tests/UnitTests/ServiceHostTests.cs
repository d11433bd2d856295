using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using CommonComponents.GenericHost;
using GARVANEX.Common.Hosting;
using GARVANEX.Configuration.Local;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The notifications subsystem service, over its host program's App.config, started and stopped through
	/// PhysicalHostStarter in its own domain against the server host of the fixture; its role profile runs the child host
	/// NotificationsService.
	/// </summary>
	public partial class ConfigurationServerTests
	{
		static void StartAndStopSubsystemService()
		{
			var starter = new PhysicalHostStarter(PhysicalHostType.SubsystemService);
			starter.Start(new string[0], new ServiceBase());
			string started = Path.GetFileName(Host.Services.Get<ILocalConfigurationLoader>().GetRoleProfileConfiguration().FilePath) + " " + Host.HostEngineService.CurrentStage
				+ " " + string.Join(",", Host.HostEngineService.GetChildHostEngines().Select(child => child.EngineSetup.HostName));
			starter.Stop();
			AppDomain.CurrentDomain.SetData("result", started + " " + Host.HostEngineService.CurrentStage);
		}

		[Fact]
		public void ServiceHostStartsWithRoleProfileFromServerAndStops()
		{
			AppDomain domain = AppDomain.CreateDomain("EventNotificationsService", null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = Path.Combine(dir, "EventNotificationsHost.config") });
			try
			{
				domain.DoCallBack(StartAndStopSubsystemService);
				Assert.Equal("EventNotifications.config " + HostEngineServiceStage.ApplicationHostReady + " NotificationsService " + HostEngineServiceStage.DeActivated, domain.GetData("result"));
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}
	}
}
