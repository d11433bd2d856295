using System;

namespace GARVANEX.VersionVerification
{
  /// <summary>
  /// Incapsulates all information we need from IoC to run verification properly.
  /// </summary>
  [CLSCompliant(false)]
  public class VersionVerificationSettings
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="versioningProfileName">
    /// Name of a versioning section in the global GARVANEX profile call VersioningProfileName.
    /// </param>
    public VersionVerificationSettings(string versioningProfileName)
    {
      // The value is stored as given, with no null or empty check.
      VersioningProfileName = versioningProfileName;
    }

    /// <summary>
    /// Name of a versioning section in the global GARVANEX profile. Will be set from this object's constructor.
    /// </summary>
    public string VersioningProfileName { get; private set; }
  }
}
