/*
 * Contract that supplies a profile's raw data as a Stream.
 */
namespace CommonComponents.Configuration
{
	using System.IO;

	public interface IProfileDataService
	{
		Stream GetProfileData(ProfileInfo profileInfo);
	}
}
