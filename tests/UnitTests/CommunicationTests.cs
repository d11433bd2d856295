/*
 * Sets up two hosts that talk over remoting and tests calls between them. CommunicationHosts
 * starts a coordinator host and a client host, each in its own AppDomain created by Start; the
 * ConfigurationServerTests parts also use Start for their client host. Each test runs a static
 * method in the client domain with DoCallBack. That method calls the echo service or the
 * coordinator through a CommunicationAgent proxy and leaves its answer in the domain's "result"
 * slot, which the test reads back with GetData.
 */
using System;
using System.IO;
using CommonComponents.Communication;
using CommonComponents.Communication.Strategies;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using GARVANEX.Common.Communication;
using Xunit;

namespace UnitTests
{
	public interface IEchoService
	{
		/// <summary>
		/// The out parameter checks that values also flow back to the caller: Echo("hello") returns
		/// "hello!" with length 5, which the test joins into "hello!5".
		/// </summary>
		string Echo(string text, out int length);

		void Fail();

		[FaultDetail(typeof(EchoFault))]
		void Refuse(string reason);
	}

	/// <summary>
	/// Serializable so that the fault detail can be copied across a domain boundary, as the test
	/// that lets the fault escape the client's domain needs.
	/// </summary>
	[Serializable]
	public class EchoFault
	{
		public string Reason;
	}

	/// <summary>Published by the child host "ServiceHost" (Communication/Service.config) through its attributes.</summary>
	[CommunicationService(ServiceInstanceMode.PerCall)]
	[CommunicationContract(typeof(IEchoService))]
	public class EchoService : IEchoService
	{
		public string Echo(string text, out int length) { length = text.Length; return text + "!"; }

		public void Fail() { throw new InvalidOperationException("echo failed"); }

		public void Refuse(string reason) { throw new CommunicationFaultException<EchoFault>(new EchoFault { Reason = reason }, "refused: " + reason); }
	}

	/// <summary>The coordinator host and a client host, each in its domain, talking over remoting on 127.0.0.1.</summary>
	public sealed class CommunicationHosts : IDisposable
	{
		public readonly IHostEngineService Coordinator, Client;

		public CommunicationHosts()
		{
			Coordinator = Start("Coordinator", "Communication/Coordinator.config", new[]
				{ typeof(CreateConfigurationSourceServiceStrategy), typeof(RegisterAllCLServicesStrategy), typeof(AddCoordinatorServicesStrategy), typeof(ApplyStrategyConfigurationStrategy) },
				new[] { typeof(TryToOpenChannelHostsStrategy) });
			// Started after the coordinator and stopped before it in Dispose.
			Client = Start("Client", "Communication/Client.config", new[]
				{ typeof(CreateConfigurationSourceServiceStrategy), typeof(RegisterClientCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy) }, new Type[0]);
		}

		public AppDomain ClientDomain { get { return Client.EngineSetup.HostDomain; } }

		/// <summary>A host in its own domain over the tests' folder and the given config file, with the given chains.</summary>
		internal static IHostEngineService Start(string name, string config, Type[] initialize, Type[] activate, Type logging = null)
		{
			string dir = Path.GetDirectoryName(typeof(CommunicationHosts).Assembly.Location);
			var setup = new HostEngineSetup();
			setup.ConfigureHost(name, typeof(ApplicationHost));
			setup.ConfigureDomain(new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = Path.Combine(dir, config) });
			// Every host gets the same build-up chain. The logging strategy is the caller's when
			// one is given, and the generic host's own otherwise.
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.BuildUpChain, new[]
				{ typeof(CreateServiceCollectionStrategy), typeof(CreateApplicationHostStrategy), logging ?? typeof(CommonComponents.GenericHost.Strategies.Internal.CreateLoggingServiceStrategy) });
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.InitializeChain, initialize);
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.ActivateChain, activate);
			return HostEngineActivator.ActivateHostEngine(setup);
		}

		internal static void Stop(params IHostEngineService[] engines)
		{
			foreach (IHostEngineService engine in engines)
			{
				// The domain is read before deactivation and unloaded after it.
				AppDomain domain = engine.EngineSetup.HostDomain;
				HostEngineActivator.DeactivateHostEngine(engine, false);
				AppDomain.Unload(domain);
			}
		}

		public void Dispose()
		{
			Stop(Client, Coordinator);
		}
	}

	/// <summary>Each call runs in the client host's domain, as the client's own code would.</summary>
	public class CommunicationTests : IClassFixture<CommunicationHosts>
	{
		/// <summary>
		/// xUnit creates one CommunicationHosts for all the tests of this class and disposes it
		/// after the last one, so the tests share the two running hosts.
		/// </summary>
		readonly AppDomain client;

		public CommunicationTests(CommunicationHosts hosts) { client = hosts.ClientDomain; }

		static void Result(object value) { AppDomain.CurrentDomain.SetData("result", value); }

		static void EchoThroughRemoteContext()
		{
			using (var agent = new CommunicationAgent<IEchoService>("Remote"))
			{
				int length;
				string text = agent.Proxy.Echo("hello", out length);
				Result(text + length);
			}
		}

		[Fact]
		public void RemoteContextProxyCallsServiceInChildServerHost()
		{
			client.DoCallBack(EchoThroughRemoteContext);
			Assert.Equal("hello!5", client.GetData("result"));
		}

		static void FailThroughRemoteContext()
		{
			using (var agent = new CommunicationAgent<IEchoService>("Remote"))
			{
				// Name is the exact runtime type, so a generic fault type would not match the
				// assert. The suffix is added only if the server's text came through. The expected
				// value has no suffix, so the test requires that the client never sees "echo
				// failed".
				try { agent.Proxy.Fail(); }
				catch (CommunicationFaultException fault) { Result(fault.GetType().Name + (fault.Message.Contains("echo failed") ? " with the server's text" : "")); }
			}
		}

		[Fact]
		public void ServiceExceptionReachesClientAsCommunicationFault()
		{
			client.DoCallBack(FailThroughRemoteContext);
			Assert.Equal("CommunicationFaultException", client.GetData("result"));
		}

		static void RefuseThroughRemoteContext()
		{
			using (var agent = new CommunicationAgent<IEchoService>("Remote"))
			{
				try { agent.Proxy.Refuse("no"); }
				catch (CommunicationFaultException<EchoFault> fault) { Result(fault.Detail.Reason); }
			}
		}

		[Fact]
		public void DeclaredFaultDetailReachesClient()
		{
			client.DoCallBack(RefuseThroughRemoteContext);
			Assert.Equal("no", client.GetData("result"));
		}

		static void RefuseUncaught()
		{
			// Nothing catches the fault here, so it leaves DoCallBack and is rethrown in the
			// test's domain.
			using (var agent = new CommunicationAgent<IEchoService>("Remote"))
				agent.Proxy.Refuse("no");
		}

		/// <summary>The fault keeps the service's message, and its detail when it leaves the client's domain, serialized.</summary>
		[Fact]
		public void DeclaredFaultKeepsItsMessageAndDetailOutsideTheClientsDomain()
		{
			var fault = Assert.Throws<CommunicationFaultException<EchoFault>>(() => client.DoCallBack(RefuseUncaught));
			Assert.Equal("refused: no|no", fault.Message + "|" + fault.Detail.Reason);
		}

		static void AskCoordinatorThroughLocalContext()
		{
			using (var agent = new CommunicationAgent<IContextCoordinator>("Local"))
			{
				// Takes the first host context that the coordinator reports for the "Remote"
				// context. The test expects it to be ServiceHost, the child host that publishes
				// EchoService.
				Result(agent.Proxy.GetAvailableHostContext("Remote")[0].InstanceName);
			}
		}

		[Fact]
		public void LocalContextTakesItsChannelsFromTheClientConfig()
		{
			client.DoCallBack(AskCoordinatorThroughLocalContext);
			Assert.Equal("ServiceHost", client.GetData("result"));
		}
	}
}
