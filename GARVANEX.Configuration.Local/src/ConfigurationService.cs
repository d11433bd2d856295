/*
 * Hands out configuration profiles: one lazily created default profile, plus named profiles cached
 * by name only when they are static. Any other named lookup builds a fresh ConfigurationProfile,
 * so non-static profiles are re-read from their file on each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Remoting;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.AppHost;
using CommonComponents.Shared;
using GARVANEX.Common.Configuration;
using GARVANEX.Configuration.Local.Properties;
using GARVANEX.Configuration.Server.Contract.Metadata;
using System.Runtime.Remoting.Messaging;
using GARVANEX.Configuration.Sections.ClientSide;
using GARVANEX.Common;
using GARVANEX.Common.Utils;

namespace GARVANEX.Configuration.Local
{
  public class ConfigurationService : IConfigurationService
  {
    private ConfigurationProfile _defaultProfile;
    private Dictionary<string, ProfileData> _staticProfiles;
    private object _defaultProfile_lock = new object();
    private object _staticProfiles_lock = new object();

    public ConfigurationService()
    {
      // Case-insensitive keys, so names differing only in case share one entry.
      _staticProfiles = new Dictionary<string, ProfileData>(StringComparer.InvariantCultureIgnoreCase);
    }
        
    IConfigurationProfile IConfigurationService.GetProfile()
    {
      if (_defaultProfile == null)
      {
        lock (_defaultProfile_lock)
        {
          if (_defaultProfile == null)
          {
            _defaultProfile = new ConfigurationProfile();
          }
        }
      }

      return _defaultProfile;
    }

    IConfigurationProfile IConfigurationService.GetProfile(string profileName)
    {
      // A null or empty name throws here before any lock is taken.
      ArgumentsChecker.ThrowIfStringIsNullOrEmpty(profileName, "profileName");
      ProfileData profileData;
      ConfigurationProfile profile;

      // Only the entry is created under the dictionary lock; building the profile happens outside
      // it.
      lock (_staticProfiles_lock)
      {
        if (!_staticProfiles.TryGetValue(profileName, out profileData))
        {
          profileData = new ProfileData();
          _staticProfiles.Add(profileName, profileData);
        }
      }

      profile = profileData._profile;
      if (profile != null)
      {
        return profile;
      }

      // Built outside every lock, so concurrent callers for the same name may each build a
      // profile.
      profile = new ConfigurationProfile(profileName);

      if (profile.IsStatic)
      {
        lock (profileData._lock)
        {
          // The first thread to store a static profile wins, and later calls return it; a thread
          // that lost the race still returns its own instance this time.
          if (profileData._profile == null)
          {
            profileData._profile = profile;
          }
        }
      }

      return profile;
    }

    /// <summary>
    /// Per-name slot holding a cached static profile and a lock used only to store it.
    /// </summary>
    private class ProfileData
    {
      public ConfigurationProfile _profile;
      public object _lock = new object();
    }
  }
}
