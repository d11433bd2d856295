// Stand-in for the configuration server's IRemoteConfigurationService: answers from the profile files of
// ProfilesFolder, published through the Communication layer by the host that loads this assembly's types.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.Communication;
using CommonComponents.GenericHost.Configuration;
using GARVANEX.Common.Configuration;
using GARVANEX.Configuration.Sections;

namespace GARVANEX.Configuration.Server
{
	[CommunicationService(ServiceInstanceMode.Singleton)]
	[CommunicationContract(typeof(IRemoteConfigurationService))]
	public class RemoteConfigurationService : IRemoteConfigurationService
	{
		/// <summary>
		/// The role profile of "applicationRole" and the profiles its hosts name, directly or through their
		/// profiles section; "hashOnly" leaves out every body, "profiles" sends only the bodies it names.
		/// </summary>
		public RemoteConfiguration GetStaticConfiguration(RemoteConfigurationParameterList parameters)
		{
			bool hashOnly = true.Equals(GetValue(parameters, "hashOnly"));
			var requested = new HashSet<string>((string[])GetValue(parameters, "profiles") ?? new string[0], StringComparer.InvariantCultureIgnoreCase);
			Func<string, bool> withBody = name => !hashOnly && (requested.Count == 0 || requested.Contains(name));

			string roleProfileName = ProfilesFolder.GetRoleProfileName((string)GetValue(parameters, "applicationRole"));
			var names = new List<string>();
			foreach (HostItemSettings host in new ConfigurationWrapper(ProfilesFolder.GetFileName(roleProfileName)).GetSection<HostsConfigurationSection>().HostSettings)
			{
				names.Add(host.HostConfiguration);
				ProfilesSection profiles;
				if (new ConfigurationWrapper(ProfilesFolder.GetFileName(host.HostConfiguration)).TryGetSection(out profiles))
				{
					names.AddRange(profiles.Profiles.Cast<ProfileElement>().Select(p => p.Name));
				}
			}

			return new RemoteConfiguration
			{
				RoleProfile = ProfilesFolder.Read(roleProfileName, withBody(roleProfileName)),
				StaticProfiles = names.Distinct(StringComparer.InvariantCultureIgnoreCase).Select(name => ProfilesFolder.Read(name, withBody(name))).ToList()
			};
		}

		/// <summary>
		/// The profile by name; its body only when the caller's "hash" differs from the file's.
		/// </summary>
		public RemoteConfigurationProfile GetDynamicProfile(string profileName, RemoteConfigurationParameterList parameters)
		{
			RemoteConfigurationProfile profile = ProfilesFolder.Read(profileName, true);
			var hash = (byte[])GetValue(parameters, "hash");
			if (hash != null && hash.SequenceEqual(profile.Hash))
			{
				profile.Body = null;
			}
			return profile;
		}

		private static object GetValue(RemoteConfigurationParameterList parameters, string name)
		{
			RemoteConfigurationParameter parameter = parameters.Find(p => p.Name == name);
			return parameter == null ? null : parameter.Value;
		}
	}
}
