using System;
using System.Configuration;

using GARVANEX.Common.Utils;

namespace GARVANEX.VersionVerification.Settings.ConfigurationModel
{
  /// <summary>
  /// Configuration section holding the settings needed to run versioning verification.
  /// </summary>
  [CLSCompliant(false)]
  public class VersionVerificationSettingsSection : ConfigurationSection
  {
    /// <summary>
    /// Name of the "versioningProfileName" attribute.
    /// </summary>
    private const string VersioningProfileNameAttributeName = "versioningProfileName";

    ///<summary>
    /// Name of a versioning section in the global GARVANEX profile.
    ///</summary>
    [ConfigurationProperty(VersioningProfileNameAttributeName, IsRequired = true)]
    public string VersioningProfileName
    {
      get
      {
        // The attribute is required, so loading fails before this getter can return null.
        return (string)this[VersioningProfileNameAttributeName];
      }
    }

    /// <summary>
    /// Converts the object to VersionVerificationSettings instance.
    /// </summary>
    /// <returns>The resulting VersionVerificationSettings instance.</returns>
    public VersionVerificationSettings ToVersionVerificationSettings()
    {
      return (VersionVerificationSettings)this;
    }

    /// <summary>
    /// Converts an instance of VersionVerificationSettingsSection to VersionVerificationSettings.
    /// </summary>
    /// <param name="verificationSettingsSection">VersionVerificationSettingsSection instance.</param>
    /// <returns>VersionVerificationSettings instance retrieved.</returns>
    public static explicit operator VersionVerificationSettings(
      VersionVerificationSettingsSection verificationSettingsSection)
    {
      ArgumentsChecker.ThrowIfIsNull(verificationSettingsSection, "verificationSettingsSection");

      // Only the profile name is carried over into the settings object.
      return new VersionVerificationSettings(verificationSettingsSection.VersioningProfileName);
    }
  }
}
