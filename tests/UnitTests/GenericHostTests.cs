/*
 * Checks the generic host engine's lifecycle with a module that records each call in a journal
 * service. Activation builds a new domain from the given config file and runs the build-up,
 * initialize and activate chains. Deactivation then stops the module. The journal derives from
 * MarshalByRefObject, so the test in its own domain reads the entries of the single instance
 * living in the host domain. A second test swaps the module type for one that is not a module and
 * expects activation to fail.
 */
using System;
using System.IO;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using Xunit;

namespace UnitTests
{
	/// <summary>A published service that the config file registers and the module writes to.</summary>
	public interface IHostJournal : IPublishedService
	{
		string Entries { get; }
		void Add(string entry);
	}

	public class HostJournal : MarshalByRefObject, IHostJournal
	{
		string entries = "";
		public string Entries { get { return entries; } }
		/// <summary>
		/// Each entry ends with ";", so the string shows both the calls and their order, as in
		/// "AddServices;Load True;".
		/// </summary>
		public void Add(string entry) { entries += entry + ";"; }
	}

	/// <summary>Implements only IServerModuleLauncher, as GARVANEX.Common.Hosting's and GARVANEX.EventNotifications's modules do; the journal comes by constructor injection.</summary>
	public class JournalModule : IServerModuleLauncher
	{
		readonly IHostJournal journal;
		public JournalModule(IHostJournal journal) { this.journal = journal; }
		public void AddServices(IApplicationHost host) { journal.Add("AddServices"); }
		/// <summary>
		/// "Load True" proves that the service found in the host's collection is the same instance
		/// that was injected into the constructor.
		/// </summary>
		public void Load(IApplicationHost host) { journal.Add("Load " + (host.Services.Get<IHostJournal>() == journal)); }
		public void Start() { journal.Add("Start"); }
		public void Stop() { journal.Add("Stop"); }
	}

	public class GenericHostTests
	{
		/// <summary>
		/// The test assembly's own config file, which registers the journal service and the module.
		/// </summary>
		static readonly string TestsConfig = typeof(GenericHostTests).Assembly.Location + ".config";

		/// <summary>The engine chains of a server host (as GARVANEX.Common.Hosting sets them), in a new domain that reads the given config file.</summary>
		static HostEngineSetup Setup(string configFile)
		{
			var setup = new HostEngineSetup();
			setup.ConfigureHost("UnitTestsHost", typeof(ApplicationHost));
			// The new domain reads the given config file and resolves types from the test folder.
			setup.ConfigureDomain(new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(TestsConfig), ConfigurationFile = configFile });
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.BuildUpChain, new[]
				{ typeof(CreateServiceCollectionStrategy), typeof(CreateApplicationHostStrategy), typeof(CommonComponents.GenericHost.Strategies.Internal.CreateLoggingServiceStrategy) });
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.InitializeChain, new[]
				{ typeof(AddApplicationHostRunServiceStrategy), typeof(CreateConfigurationSourceServiceStrategy), typeof(ApplyStrategyConfigurationStrategy),
				  typeof(ApplyProvidersConfigurationStrategy), typeof(ApplyServicesConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy) });
			// The activate chain launches the modules, which is where Start is called.
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.ActivateChain, new[] { typeof(ModulesLauncherStrategy) });
			return setup;
		}

		[Fact]
		public void EngineLoadsConfiguredServicesAndModuleThenDeactivates()
		{
			var setup = Setup(TestsConfig);
			IHostEngineService engine = HostEngineActivator.ActivateHostEngine(setup);
			try
			{
				// After activation the engine reports Initialized, with Start already written to
				// the journal.
				Assert.Equal(HostEngineServiceStage.Initialized, engine.CurrentStage);
				var journal = engine.HostPublishedServices.GetService<IHostJournal>();
				Assert.Equal("AddServices;Load True;Start;", journal.Entries);
				Assert.NotNull(engine.HostPublishedServices.GetService<IApplicationHostRunService>());

				// Deactivation must call Stop on the module and leave the engine Unloaded.
				HostEngineActivator.DeactivateHostEngine(engine, false);
				Assert.Equal(HostEngineServiceStage.Unloaded, engine.CurrentStage);
				Assert.Equal("AddServices;Load True;Start;Stop;", journal.Entries);
			}
			finally
			{
				// Unloading the domain in finally keeps a failed assertion from leaving the host
				// domain alive.
				AppDomain.Unload(setup.HostDomain);
			}
		}

		[Fact]
		public void ModuleTypeThatIsNoServerModuleFailsTheActivation()
		{
			string config = Path.GetTempFileName();
			// Registers the journal class as the module type; it does not implement IServerModule.
			File.WriteAllText(config, File.ReadAllText(TestsConfig).Replace("UnitTests.JournalModule", "UnitTests.HostJournal"));
			try
			{
				var ex = Assert.Throws<CreateHostEngineFaultException>(() => HostEngineActivator.ActivateHostEngine(Setup(config)));
				// ToString is used because it covers the whole exception text, inner exceptions
				// included.
				Assert.Contains("does not implement IServerModule", ex.ToString());
			}
			finally
			{
				File.Delete(config);
			}
		}
	}
}
