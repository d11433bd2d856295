/*
 * Builds a ProfileData for a profile from its data file.
 */
namespace CommonComponents.Configuration
{
	using System.IO;

	public interface IProfileDataProvider
	{
		ProfileData CreateProfileData(ProfileInfo profileInfo, FileInfo dataFile);
	}
}
