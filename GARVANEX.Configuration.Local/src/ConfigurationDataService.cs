/*
 * Resolves a ConfigurationWrapper for each profile and forwards every section lookup to it. An
 * empty profile name gets one lazily created default wrapper that is not built from a profile
 * file. Other profiles reuse a wrapper already attached to their LocalProfileData. Failing that,
 * the profile service downloads the profile through the nested provider, which attaches a
 * LocalProfileData holding the file path, and a wrapper is built from that file. Only profiles the
 * profile service reports as static are kept in the name-keyed cache, and each cache entry has its
 * own lock so builds for different names do not block each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using GARVANEX.Common;
using GARVANEX.Configuration.Sections;
using GARVANEX.Configuration.Sections.ClientSide;
using CommonComponents.GenericHost;
using GARVANEX.Common.Configuration;
using CommonComponents.Configuration;
using System.ComponentModel.Design;
using GARVANEX.Common.Utils;

namespace GARVANEX.Configuration.Local
{
  public sealed class ConfigurationDataService : IConfigurationDataService
  {
    private IProfileService _profileService;
    private ConfigurationDataProvider _configurationDataProvider;
    private CachedProfileData _defaultProfileData;
    private Dictionary<string, CachedProfileData> _profiles;
    private object _defaultProfileData_lock = new object();
    private object _profiles_lock = new object();

    public ConfigurationDataService()
    {
      _profileService = Host.Services.Get<IProfileService>();
      _configurationDataProvider = new ConfigurationDataProvider();
      // Keys are case-insensitive, so "Prod" and "prod" share one cache entry.
      _profiles = new Dictionary<string, CachedProfileData>(StringComparer.InvariantCultureIgnoreCase);
    }

    private ConfigurationWrapper GetConfigurationWrapper(ProfileInfo profileInfo)
    {
      CachedProfileData cachedProfileData;
      LocalProfileData localProfileData;

      if(profileInfo.Name.Length == 0)
      {
        if (_defaultProfileData == null)
        {
          // The outer null check skips the lock once the default exists, and the inner check stops
          // two racing threads from each creating one.
          lock (_defaultProfileData_lock)
          {
            if (_defaultProfileData == null)
            {
              cachedProfileData = new CachedProfileData();
              // The default wrapper uses the parameterless constructor, not a downloaded profile
              // file.
              cachedProfileData._config = new ConfigurationWrapper();
              _defaultProfileData = cachedProfileData;
            }
          }
        }

        return _defaultProfileData._config;
      }

      // A wrapper built by an earlier call is stored on this ProfileInfo, so the same object
      // returns it here without touching the name cache.
      if(profileInfo.TryGetData<LocalProfileData>(out localProfileData) 
          && localProfileData.Config != null)
      {
        return localProfileData.Config;
      }

      // The entry is created under the dictionary-wide lock; its _config stays null until a static
      // profile is built into it.
      lock(_profiles_lock)
      {
        if (!_profiles.TryGetValue(profileInfo.Name, out cachedProfileData))
        {
          cachedProfileData = new CachedProfileData();
          cachedProfileData._config = null;
          _profiles.Add(profileInfo.Name, cachedProfileData);
        }
      }

      // Fast path for a static profile already cached under this name, even when it arrives on a
      // different ProfileInfo object.
      if (cachedProfileData._config != null)
      {
        return cachedProfileData._config;
      }

      // The per-entry lock serializes downloading and building for one profile name only.
      lock (cachedProfileData._lock)
      {
        // A null here means TryGetData found no data, so the profile is downloaded and the
        // provider attaches a LocalProfileData; otherwise the existing file path is reused without
        // downloading.
        if (localProfileData == null)
        {
          _profileService.Download(profileInfo, _configurationDataProvider);
          localProfileData = profileInfo.GetData<LocalProfileData>();
        }

        // The wrapper is stored on the profile data even for non-static profiles, so it is reused
        // only through this same ProfileInfo.
        localProfileData.Config = new ConfigurationWrapper(localProfileData.FullFileName);

        // Only static profiles go into the shared name cache; non-static ones are rebuilt for each
        // new ProfileInfo.
        if (_profileService.IsStatic(profileInfo))
        {
          cachedProfileData._config = localProfileData.Config;
        }
      }

      return localProfileData.Config;
    }

    bool IConfigurationDataService.HasProfile(ProfileInfo profileInfo)
    {
      throw new NotImplementedException();
    }

    TSection IConfigurationDataService.GetSection<TSection>(ProfileInfo profileInfo)
    {
      return GetConfigurationWrapper(profileInfo).GetSection<TSection>();
    }

    TSection IConfigurationDataService.GetSection<TSection>(ProfileInfo profileInfo, Predicate<TSection> predicate)
    {
      return GetConfigurationWrapper(profileInfo).GetSection<TSection>(predicate);
    }

    IList<TSection> IConfigurationDataService.GetSectionList<TSection>(ProfileInfo profileInfo)
    {
      return GetConfigurationWrapper(profileInfo).GetSectionList<TSection>();
    }

    IList<TSection> IConfigurationDataService.GetSectionList<TSection>(ProfileInfo profileInfo, Predicate<TSection> predicate)
    {
      return GetConfigurationWrapper(profileInfo).GetSectionList<TSection>(predicate);
    }

    bool IConfigurationDataService.TryGetSection<TSection>(ProfileInfo profileInfo, out TSection section)
    {
      return GetConfigurationWrapper(profileInfo).TryGetSection<TSection>(out section);
    }

    bool IConfigurationDataService.TryGetSection<TSection>(ProfileInfo profileInfo, Predicate<TSection> predicate, out TSection section)
    {
      return GetConfigurationWrapper(profileInfo).TryGetSection<TSection>(predicate, out section);
    }

    /// <summary>
    /// Passed to Download, this provider turns the downloaded file into a LocalProfileData with its
    /// full path and a null Config, which GetConfigurationWrapper then fills in.
    /// </summary>
    private sealed class ConfigurationDataProvider : IProfileDataProvider
    {
      ProfileData IProfileDataProvider.CreateProfileData(ProfileInfo profileInfo, FileInfo dataFile)
      {
        return new LocalProfileData() 
        { 
          FullFileName = dataFile.FullName,
          Config = null 
        };
      }
    }

    private sealed class LocalProfileData : ProfileData
    {
      public string FullFileName { get; set; }
      public ConfigurationWrapper Config { get; set; }
      public override bool Validate(out Exception ex)
      {
        throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Cache entry for one profile name; _config is set only for static profiles.
    /// </summary>
    private sealed class CachedProfileData
    {
      public ConfigurationWrapper _config;
      public object _lock = new object();
    }
  }
}
