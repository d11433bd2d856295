namespace GARVANEX.Configuration.Local
{
	/// <summary>
	/// Gives the host its role profile and the profile files of its child hosts.
	/// </summary>
	public interface ILocalConfigurationLoader
	{
		void LoadStaticConfiguration();

		System.Configuration.Configuration GetRoleProfileConfiguration();

		string GetProfileFileName(string hostName, string profileName, out bool profileIsStatic);
	}
}
