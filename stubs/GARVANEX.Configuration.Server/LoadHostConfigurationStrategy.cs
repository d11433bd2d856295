// Stand-in for the configuration server's LoadHostConfigurationStrategy, which GARVANEX.Common.Hosting loads by name for the
// server host types: the server host takes its role profile (the role of its HostParametersSection) and the
// profiles of its child hosts straight from ProfilesFolder.
using System;
using System.Configuration;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using CommonComponents.GenericHost;
using CommonComponents.Shared;
using GARVANEX.Common.Configuration;
using GARVANEX.Configuration.Local;
using GARVANEX.Configuration.Sections;

namespace GARVANEX.Configuration.Server
{
	public class LoadHostConfigurationStrategy
	{
		[PreHandler("ApplicationHost.Initialize")]
		public void LoadConfigurationManager(IStrategyContext context)
		{
			var loader = new ServerConfigurationLoader();
			Host.Services.Add<ILocalConfigurationLoader>(loader);
			Host.Services.Add<IConfigurationLoader>(loader);
		}
	}

	internal sealed class ServerConfigurationLoader : MarshalByRefObject, IConfigurationLoader, ILocalConfigurationLoader
	{
		private readonly string _roleProfileName = ProfilesFolder.GetRoleProfileName(new ConfigurationWrapper().GetSection<HostParametersSection>().ApplicationRole);

		public void LoadStaticConfiguration()
		{
			ProfilesFolder.GetFileName(_roleProfileName);
		}

		public System.Configuration.Configuration GetRoleProfileConfiguration()
		{
			return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = ProfilesFolder.GetFileName(_roleProfileName) }, ConfigurationUserLevel.None);
		}

		public string GetProfileFileName(string hostName, string profileName, out bool profileIsStatic)
		{
			profileIsStatic = true;
			return ProfilesFolder.GetFileName(profileName);
		}
	}
}
