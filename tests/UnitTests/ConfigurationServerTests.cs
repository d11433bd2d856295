/*
 * Tests the configuration service end to end. A fixture starts a server host and a client host,
 * each in its own AppDomain. Each test runs a static method inside the client's domain through
 * DoCallBack. The role goes in and the outcome comes back as a string through that domain's data
 * slots. The expected string is built from the files in the Profiles folder beside the test
 * assembly, so profile names, hashes and bodies are checked in one comparison.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using CommonComponents.Communication;
using CommonComponents.Communication.Strategies;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using GARVANEX.Common.Communication;
using GARVANEX.Common.Hosting.Strategies;
using GARVANEX.Configuration.Server;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The configuration console host's chains over its own App.config and Profiles folder (its child host
	/// "ConfigurationService" serves on 127.0.0.1:42200), and a client host, each in its domain.
	/// </summary>
	public sealed class ConfigurationServerHosts : IDisposable
	{
		public readonly IHostEngineService Server, Client;

		public ConfigurationServerHosts()
		{
			Server = Start("ConfigurationServer", "ConsoleHost.config",
				new[] { typeof(GARVANEX.Configuration.Server.LoadHostConfigurationStrategy) }, new[] { typeof(LoadChildHostsStrategy) });
			Client = Start("ConfigurationClient", "Configuration/Client.config",
				new[] { typeof(CreateConfigurationSourceServiceStrategy), typeof(RegisterClientCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy) }, new Type[0]);
		}

		static IHostEngineService Start(string name, string config, Type[] initialize, Type[] activate)
		{
			return CommunicationHosts.Start(name, config, initialize, activate, typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy));
		}

		public void Dispose()
		{
			CommunicationHosts.Stop(Client, Server);
		}
	}

	[Collection("Console host ports")]
	public partial class ConfigurationServerTests : IClassFixture<ConfigurationServerHosts>
	{
		readonly AppDomain client;

		public ConfigurationServerTests(ConfigurationServerHosts hosts) { client = hosts.Client.EngineSetup.HostDomain; }

		static string Describe(RemoteConfigurationProfile profile)
		{
			// One profile as "name server-hash body-MD5", with "-" where the body is null, so a
			// missing body fails the comparison.
			return profile.ProfileName + " " + BitConverter.ToString(profile.Hash) + " " + (profile.Body == null ? "-" : BitConverter.ToString(MD5.Create().ComputeHash(profile.Body)));
		}

		static string Describe(string profileName)
		{
			// Builds the expected form from the file on disk: its MD5 stands for both the hash and
			// the body's digest. A match therefore means the server's hash equals the MD5 of the
			// body it sent, and both equal the MD5 of the file.
			string file = Path.Combine(Path.GetDirectoryName(typeof(ConfigurationServerHosts).Assembly.Location), "Profiles", profileName);
			string hash = BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(file)));
			return profileName + " " + hash + " " + hash;
		}

		/// <summary>
		/// Runs inside the client domain, so it is static and passes data only through that
		/// domain's slots: "role" goes in and "result" comes out, with a fault becoming "refused: "
		/// and its message.
		/// </summary>
		static void GetStaticConfiguration()
		{
			string role = (string)AppDomain.CurrentDomain.GetData("role");
			using (var agent = new CommunicationAgent<IRemoteConfigurationService>("Configuration_Service_"))
			{
				try
				{
					RemoteConfiguration configuration = agent.Proxy.GetStaticConfiguration(new RemoteConfigurationParameterList
						{ new RemoteConfigurationParameter("systemName", "GARVANEX"), new RemoteConfigurationParameter("applicationRole", role) });
					// The role profile comes first, then the static profiles in the order the
					// server gave them, joined by "; ".
					AppDomain.CurrentDomain.SetData("result", string.Join("; ", new[] { configuration.RoleProfile }.Concat(configuration.StaticProfiles).Select(Describe)));
				}
				catch (CommunicationFaultException fault)
				{
					AppDomain.CurrentDomain.SetData("result", "refused: " + fault.Message);
				}
			}
		}

		string Call(string role)
		{
			client.SetData("role", role);
			// DoCallBack runs synchronously, so "result" is already set when it is read below.
			client.DoCallBack(GetStaticConfiguration);
			return (string)client.GetData("result");
		}

		[Fact]
		public void ClientGetsRoleProfileAndItsHostProfilesWithHashesFromServerHost()
		{
			// The role profile must be followed by exactly these two static profiles in this
			// order; an extra, missing or reordered profile fails.
			Assert.Equal(Describe("UnifiedClient.config") + "; " + Describe("UcShell.config") + "; " + Describe("Versioning.config"), Call("UnifiedClient"));
		}

		[Fact]
		public void UnknownRoleIsRefusedWithServerError()
		{
			string result = Call("NoSuchRole");
			Assert.StartsWith("refused: ", result);
			// The fault's message must name the config file for the requested role.
			Assert.Contains("NoSuchRole.config", result);
		}
	}
}
