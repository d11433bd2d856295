using System;
using System.Collections.Generic;

namespace GARVANEX.Configuration.Server
{
	/// <summary>
	/// The configuration server's contract: the role profile and the static profiles of a role, and dynamic profiles by name.
	/// </summary>
	public interface IRemoteConfigurationService
	{
		RemoteConfiguration GetStaticConfiguration(RemoteConfigurationParameterList parameters);

		RemoteConfigurationProfile GetDynamicProfile(string profileName, RemoteConfigurationParameterList parameters);
	}

	[Serializable]
	public class RemoteConfiguration
	{
		public RemoteConfigurationProfile RoleProfile { get; set; }

		public List<RemoteConfigurationProfile> StaticProfiles { get; set; }
	}

	/// <summary>
	/// A profile file: its name, the MD5 hash of its body and the body (null in hash-only answers).
	/// </summary>
	[Serializable]
	public class RemoteConfigurationProfile
	{
		public string ProfileName { get; set; }

		public byte[] Hash { get; set; }

		public byte[] Body { get; set; }
	}

	[Serializable]
	public class RemoteConfigurationParameter
	{
		public RemoteConfigurationParameter(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }

		public object Value { get; private set; }
	}

	[Serializable]
	public class RemoteConfigurationParameterList : List<RemoteConfigurationParameter>
	{
	}
}
