using CommonComponents.GenericHost;

namespace GARVANEX.Configuration.Local
{
	/// <summary>
	/// The host's configuration loader as published to its child hosts.
	/// </summary>
	public interface IConfigurationLoader : IPublishedService
	{
	}
}
