/*
 * Starts a server host, whose activation opens channel hosts, and a client host, each in its own
 * domain over its Wcf configuration file, then runs each test body in the client domain. A
 * CommunicationAgent for the "Wcf" context gives a proxy to IEchoService. One test checks a call's
 * return value together with its out parameter; the other checks that a service exception reaches
 * the client as a CommunicationFaultException. The agent is disposed after each call.
 */
using System;
using CommonComponents.Communication;
using CommonComponents.Communication.Strategies;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using GARVANEX.Common.Communication;
using Xunit;

namespace UnitTests
{
	/// <summary>A server host serving EchoService on the WCF channel and a client host, each in its domain (Wcf/*.config).</summary>
	public sealed class WcfHosts : IDisposable
	{
		public readonly IHostEngineService Server, Client;

		public WcfHosts()
		{
			Server = CommunicationHosts.Start("WcfServer", "Wcf/Server.config", new[]
				{
					typeof(CreateConfigurationSourceServiceStrategy), typeof(RegisterAllCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy),
					typeof(ApplyProvidersConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy)
				}, new[] { typeof(TryToOpenChannelHostsStrategy) });
			Client = CommunicationHosts.Start("WcfClient", "Wcf/Client.config", new[]
				{ typeof(CreateConfigurationSourceServiceStrategy), typeof(RegisterClientCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy) },
				new Type[0]);
		}

		public void Dispose()
		{
			// The client stops before the server.
			CommunicationHosts.Stop(Client, Server);
		}
	}

	public class WcfTransportTests : IClassFixture<WcfHosts>
	{
		readonly AppDomain client;

		public WcfTransportTests(WcfHosts hosts) { client = hosts.Client.EngineSetup.HostDomain; }

		/// <summary>
		/// Stores the outcome in the current domain's "result" slot, where the test reads it after
		/// DoCallBack.
		/// </summary>
		static void Result(object value) { AppDomain.CurrentDomain.SetData("result", value); }

		static void EchoOverWcf()
		{
			using (var agent = new CommunicationAgent<IEchoService>("Wcf"))
			{
				int length;
				string text = agent.Proxy.Echo("hello", out length);
				// Joins Echo's return value with its out length; "hello" comes back as "hello!"
				// with a length of 5, giving "hello!5".
				Result(text + length);
			}
		}

		[Fact]
		public void CallOverWcfChannelReturnsServiceResult()
		{
			client.DoCallBack(EchoOverWcf);
			Assert.Equal("hello!5", client.GetData("result"));
		}

		static void FailOverWcf()
		{
			using (var agent = new CommunicationAgent<IEchoService>("Wcf"))
			{
				// Only the caught exception's type name is recorded as the result.
				try { agent.Proxy.Fail(); }
				catch (CommunicationFaultException fault) { Result(fault.GetType().Name); }
			}
		}

		[Fact]
		public void ServiceExceptionOverWcfReachesClientAsCommunicationFault()
		{
			client.DoCallBack(FailOverWcf);
			Assert.Equal("CommunicationFaultException", client.GetData("result"));
		}
	}
}
