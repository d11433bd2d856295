/*
 * Obsolete entry point that hands out IConfigurationProfile objects, default or by name.
 */
namespace CommonComponents.Configuration
{
	using System;

	[Obsolete]
	public interface IConfigurationService
	{
		[Obsolete]
		IConfigurationProfile GetProfile();

		[Obsolete]
		IConfigurationProfile GetProfile(String profileName);
	}
}
