// Stand-in for the configuration server's profile store: role profiles ("<role>.config") and profiles
// (by their names) are files in the folder that the appSetting "ConfigurationServer.ProfilesFolder" names,
// relative to the domain's base directory.
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using CommonComponents.Communication;

namespace GARVANEX.Configuration.Server
{
	internal static class ProfilesFolder
	{
		internal static string Folder
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ConfigurationServer.ProfilesFolder"]); }
		}

		internal static string GetFileName(string profileName)
		{
			string fileName = Path.Combine(Folder, profileName);
			if (!File.Exists(fileName))
			{
				// A communication fault carries its message to the client.
				throw new CommunicationFaultException(string.Format("Профиль \"{0}\" не найден на сервере конфигурации.", profileName), null);
			}
			return fileName;
		}

		internal static string GetRoleProfileName(string applicationRole)
		{
			return applicationRole + ".config";
		}

		/// <summary>
		/// The profile with the MD5 hash of its file; the body only when it is asked for.
		/// </summary>
		internal static RemoteConfigurationProfile Read(string profileName, bool withBody)
		{
			byte[] body = File.ReadAllBytes(GetFileName(profileName));
			using (var md5 = MD5.Create())
			{
				return new RemoteConfigurationProfile { ProfileName = profileName, Hash = md5.ComputeHash(body), Body = withBody ? body : null };
			}
		}
	}
}
