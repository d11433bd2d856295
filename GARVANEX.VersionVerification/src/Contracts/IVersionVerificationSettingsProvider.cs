/*
 * Declares an internal contract with one method returning VersionVerificationSettings.
 */
using GARVANEX.VersionVerification.BuildingRegistry;

namespace GARVANEX.VersionVerification.Contracts {
	internal interface IVersionVerificationSettingsProvider {
		VersionVerificationSettings GetVersionVerificationSettings();
	}
}
