/*
 * Brings up one server host per test class from a config file that supplies the logging and
 * exception policy services. Two tests run code inside the host's domain through DoCallBack. The
 * first writes log entries, then reads the event log back to check that only the entry at the
 * allowed level arrived, both as XML and as text. The second queries the exception policy and
 * returns its answers through domain data slots. DomainConfigurationService answers every profile
 * request with itself and reads sections straight from the host domain's config file.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CommonComponents.Configuration;
using CommonComponents.ExceptionHandling;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Instrumentation;
using Xunit;

namespace UnitTests
{
	/// <summary>The host's configuration service: its one profile is the config file of the host's domain.</summary>
	public class DomainConfigurationService : IConfigurationService, IConfigurationProfile
	{
		/// <summary>
		/// Every profile name resolves to this same object, so all profiles are the domain's config
		/// file.
		/// </summary>
		public IConfigurationProfile GetProfile() { return this; }
		public IConfigurationProfile GetProfile(string profileName) { return this; }
		public bool IsStatic { get { return true; } }
		public TSection GetSection<TSection>() where TSection : ConfigurationSection { return GetSection<TSection>(s => true); }
		public TSection GetSection<TSection>(Predicate<TSection> predicate) where TSection : ConfigurationSection
		{
			// Opens the current domain's config file on every call, so nothing is cached between
			// calls.
			var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
			var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
			// The first section of the requested type that passes the predicate, or null when
			// there is none.
			return config.Sections.OfType<TSection>().FirstOrDefault(s => predicate(s));
		}
		/// <summary>
		/// True only when a section was found; section is null otherwise.
		/// </summary>
		public bool TryGetSection<TSection>(out TSection section) where TSection : ConfigurationSection { return (section = GetSection<TSection>()) != null; }
		public bool TryGetSection<TSection>(Predicate<TSection> predicate, out TSection section) where TSection : ConfigurationSection { return (section = GetSection(predicate)) != null; }
	}

	/// <summary>A server host with GARVANEX.Instrumentation.Service's logging strategy and the services and providers of ServicesHost/ServicesHost.config.</summary>
	public sealed class ServicesHostFixture : IDisposable
	{
		public readonly HostEngineSetup Setup = new HostEngineSetup();
		readonly IHostEngineService engine;

		public ServicesHostFixture()
		{
			string dir = Path.GetDirectoryName(typeof(ServicesHostFixture).Assembly.Location);
			// An existing setting is left alone; otherwise the event log is kept in the eventlog
			// folder beside the tests.
			if (Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE") == null)
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(dir, "eventlog"));
			Setup.ConfigureHost("ServicesHost", typeof(ApplicationHost));
			Setup.ConfigureDomain(new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = Path.Combine(dir, "ServicesHost/ServicesHost.config") });
			Setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.BuildUpChain, new[]
				{ typeof(CreateServiceCollectionStrategy), typeof(CreateApplicationHostStrategy), typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy) });
			Setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.InitializeChain, new[]
				{ typeof(AddApplicationHostRunServiceStrategy), typeof(CreateConfigurationSourceServiceStrategy), typeof(ApplyProvidersConfigurationStrategy), typeof(ApplyServicesConfigurationStrategy) });
			// Activated once and shared by every test in the class through IClassFixture.
			engine = HostEngineActivator.ActivateHostEngine(Setup);
		}

		public void Dispose()
		{
			// Deactivates the engine first and only then unloads the domain it runs in.
			HostEngineActivator.DeactivateHostEngine(engine, false);
			AppDomain.Unload(Setup.HostDomain);
		}
	}

	public class ServicesHostTests : IClassFixture<ServicesHostFixture>
	{
		readonly AppDomain host;

		public ServicesHostTests(ServicesHostFixture fixture) { host = fixture.Setup.HostDomain; }

		/// <summary>Runs in the host's domain: writes one entry at LoggingLevel 2 and one at level 3.</summary>
		static void WriteEntries()
		{
			// The marker comes in through a data slot, because the callback takes no arguments.
			string marker = (string)AppDomain.CurrentDomain.GetData("marker");
			var logger = Host.Services.Resolve<ILoggerService>();
			var important = new LogEntry(new LogEntryTemplate(7, 101, TraceEventType.Warning, InstrumentationLevel._2_Important, "Title", marker + " important"));
			// This extended property should show up as one p element in the XML entry.
			important.ExtendedProperties.Add("Caller", "test");
			logger.Write(important);
			logger.Write(new LogEntry(new LogEntryTemplate(7, 102, TraceEventType.Information, InstrumentationLevel._3_Information, "Title", marker + " information")));
		}

		[Fact]
		public void LoggerFromConfiguredLevelWritesXmlAndTextEntriesThroughTheEventLogListener()
		{
			// A fresh marker per run, so entries left in the log by earlier runs are not counted.
			string marker = Guid.NewGuid().ToString("N");
			host.SetData("marker", marker);
			host.DoCallBack(WriteEntries);

			var entries = new EventLog("Application").Entries.Cast<EventLogEntry>().Where(e => e.Message.Contains(marker)).ToList();
			// Two entries with only the level 2 message, one per listener, show that the
			// configured level lets level 2 through and filters out level 3.
			Assert.Equal(2, entries.Count);
			Assert.DoesNotContain(entries, e => e.Message.Contains(marker + " information"));

			// The entry written by the UnitTestsXml source carries the whole log entry as XML in
			// its message.
			var xml = entries.Single(e => e.Source == "UnitTestsXml");
			// Event id 101 and subsystem 7 from the template become the entry's instance id and
			// category.
			Assert.Equal(101, xml.InstanceId);
			Assert.Equal(EventLogEntryType.Warning, xml.EntryType);
			Assert.Equal(7, xml.CategoryNumber);
			var entry = XElement.Parse(xml.Message);
			Assert.Equal("Entry", entry.Name.LocalName);
			Assert.Equal(marker + " important", (string)entry.Attribute("message"));
			Assert.Equal("101", (string)entry.Attribute("eventID"));
			Assert.Equal("7", (string)entry.Attribute("subsystemID"));
			Assert.Equal("2", (string)entry.Attribute("level"));
			Assert.Equal("ServicesHost", (string)entry.Attribute("hostName"));
			var property = entry.Element("properties").Elements("p").Single();
			Assert.Equal("Caller", (string)property.Attribute("name"));
			Assert.Equal("test", (string)property.Attribute("value"));

			// The text entry's format is "title: message (host name)".
			Assert.Equal("Title: " + marker + " important (ServicesHost)", entries.Single(e => e.Source == "UnitTestsText").Message);
		}

		/// <summary>Runs in the host's domain: the host's IExceptionPolicy on a configured, a thrown-anew and an unknown exception type.</summary>
		static void HandleExceptions()
		{
			var policy = Host.Services.Get<IExceptionPolicy>();
			var domain = AppDomain.CurrentDomain;
			// The configured policy says not to rethrow ArgumentException, so false is expected.
			domain.SetData("argument", policy.HandleException(new ArgumentException("a"), "UnitTests.Policy"));
			// FormatException has no configured policy, and the answer expected for it is true.
			domain.SetData("unknown", policy.HandleException(new FormatException("f"), "UnitTests.Policy"));
			var invalid = new InvalidOperationException("i");
			Exception toThrow;
			domain.SetData("invalid", policy.HandleException(invalid, "UnitTests.Policy", out toThrow));
			// The out parameter must return the very same exception instance, not a wrapper.
			domain.SetData("invalidThrown", ReferenceEquals(invalid, toThrow));
		}

		[Fact]
		public void HostExceptionPolicyAnswersRethrowAsTheConfiguredPolicySays()
		{
			host.DoCallBack(HandleExceptions);
			Assert.False((bool)host.GetData("argument"));
			Assert.True((bool)host.GetData("unknown"));
			Assert.True((bool)host.GetData("invalid"));
			Assert.True((bool)host.GetData("invalidThrown"));
		}
	}
}
