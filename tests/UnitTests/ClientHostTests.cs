/*
 * Starts and stops the client host that the other parts of ConfigurationServerTests use, and tests
 * how that host fetches and caches its profiles. StartClient activates the host through
 * CommunicationHosts.Start with the client's initialize and activate chains and its own logging
 * strategy. StopClient deactivates the host and unloads its domain, so each test gets a fresh
 * host. The cache test tells a rewritten cached file from a kept one by its last write time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CommonComponents.Communication.Strategies;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.GenericHost.Strategies;
using GARVANEX.Common.Hosting;
using GARVANEX.Common.Hosting.Strategies;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The client host as PhysicalHostStarter(Client) chains it, over the UcHost's App.config, against the server host
	/// of the fixture; its profile cache (development mode) is ConfigurationCache beside the tests. Its child host is
	/// loaded but not run: running it opens the shell (UcShellTests).
	/// </summary>
	public partial class ConfigurationServerTests
	{
		/// <summary>
		/// The test assembly's folder, which holds the Profiles, Data and ConfigurationCache
		/// folders used by this part and by the authorization tests.
		/// </summary>
		static readonly string dir = Path.GetDirectoryName(typeof(ConfigurationServerTests).Assembly.Location);

		static IHostEngineService StartClient()
		{
			return CommunicationHosts.Start("UcHost", "UcHost.config", new[]
				{
					typeof(DelayCmdLineArgumentStrategy), typeof(DomainUnhandledExceptionLoggingHandlerStrategy), typeof(AddApplicationHostRunServiceStrategy),
					typeof(CreateConfigurationSourceServiceStrategy), typeof(RegisterClientCLServicesStrategy), typeof(ClientHostsManagementStrategy),
					typeof(ApplyStrategyConfigurationStrategy), typeof(ApplyProvidersConfigurationStrategy), typeof(ApplyServicesConfigurationStrategy),
					typeof(ApplyModulesConfigurationStrategy), typeof(GARVANEX.Configuration.Local.LoadHostConfigurationStrategy)
				}, new[] { typeof(ModulesLauncherStrategy), typeof(LoadChildHostsStrategy) }, typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy));
		}

		static void StopClient(IHostEngineService client)
		{
			CommunicationHosts.Stop(client);
		}

		[Fact]
		public void ClientHostCachesItsProfilesAndFetchesOnlyAChangedOneAgain()
		{
			// The cache is removed so that the first start must fetch every profile from the
			// server.
			string cache = Path.Combine(dir, "ConfigurationCache");
			if (Directory.Exists(cache))
				Directory.Delete(cache, true);
			string shell = Path.Combine(dir, "Profiles", "UcShell.config");
			byte[] original = File.ReadAllBytes(shell);
			var old = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			try
			{
				StopClient(StartClient());
				// Single fails unless exactly one folder under GARVANEX matches *_*.
				string folder = Directory.GetDirectories(Path.Combine(cache, "GARVANEX"), "*_*").Single();
				string role = Path.Combine(folder, "UnifiedClient.config"), cachedShell = Path.Combine(folder, "UcShell.config");
				Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "Profiles", "UnifiedClient.config")), File.ReadAllBytes(role));
				Assert.Equal(original, File.ReadAllBytes(cachedShell));
				// Both cached files are set back to a fixed past time. A start that rewrites a
				// file moves its time off that value, and the asserts below detect that.
				File.SetLastWriteTimeUtc(role, old);
				File.SetLastWriteTimeUtc(cachedShell, old);

				StopClient(StartClient());
				Assert.Equal(old, File.GetLastWriteTimeUtc(role));
				Assert.Equal(old, File.GetLastWriteTimeUtc(cachedShell));

				// The appended XML comment changes the bytes but leaves the profile valid XML. The
				// third start must therefore fetch UcShell.config again, while the unchanged
				// UnifiedClient.config keeps its old time.
				File.WriteAllBytes(shell, original.Concat(Encoding.UTF8.GetBytes("<!-- changed -->")).ToArray());
				StopClient(StartClient());
				Assert.Equal(old, File.GetLastWriteTimeUtc(role));
				Assert.Equal(File.ReadAllBytes(shell), File.ReadAllBytes(cachedShell));
			}
			finally
			{
				File.WriteAllBytes(shell, original);
			}
		}

		/// <summary>Runs in the child host's domain, through the GARVANEX.Configuration.Local services its profile registers.</summary>
		static void ReadProfiles()
		{
			// The three values come from three different services, so the test covers each of the
			// profile, section and raw-data paths.
			var services = Host.Services.Get<IConfigurationService>().GetProfile("UcShell.config").GetSection<ServicesConfigurationSection>();
			var hosts = Host.Services.Get<IConfigurationDataService>().GetSection<HostsConfigurationSection>(new ProfileInfo("UnifiedClient.config"));
			using (var stream = Host.Services.Get<IProfileDataService>().GetProfileData(new ProfileInfo("UcShell.config")))
			using (var reader = new StreamReader(stream))
			{
				// Four strings: the domain's friendly name, the service names of UcShell.config,
				// the host names in UnifiedClient.config's hosts section, and the raw text of
				// UcShell.config.
				AppDomain.CurrentDomain.SetData("result", new[]
				{
					AppDomain.CurrentDomain.FriendlyName,
					string.Join(",", services.ServicesSettings.Cast<ServiceItemSettings>().Select(s => s.Name)),
					string.Join(",", hosts.HostSettings.Cast<HostItemSettings>().Select(h => h.Name)),
					reader.ReadToEnd()
				});
			}
		}

		[Fact]
		public void ChildHostInItsOwnDomainReadsWhatTheProfileFilesHoldThroughTheConfigurationServices()
		{
			IHostEngineService client = StartClient();
			try
			{
				AppDomain child = client.GetChildHostEngines().Single().EngineSetup.HostDomain;
				child.DoCallBack(ReadProfiles);
				var result = (string[])child.GetData("result");
				string shell = Path.Combine(dir, "Profiles", "UcShell.config");
				Assert.Equal("UcShell", result[0]);
				// The expected list is read straight from the hostServices add elements, so the
				// services must come back in the file's order.
				Assert.Equal(string.Join(",", XDocument.Load(shell).Descendants("hostServices").Elements("add").Select(e => (string)e.Attribute("name"))), result[1]);
				Assert.Equal("UcShell", result[2]);
				Assert.Equal(File.ReadAllText(shell), result[3]);
			}
			finally
			{
				StopClient(client);
			}
		}
	}
}
