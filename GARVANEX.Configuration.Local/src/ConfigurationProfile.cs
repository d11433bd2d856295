/*
 * Wraps one configuration file in a ConfigurationWrapper and passes section lookups straight
 * through to it. The parameterless constructor uses the app domain's own configuration file and
 * marks it static. The named constructor asks the host's configuration loader for both the file
 * and the static flag.
 */
using System;
using System.Configuration;
using System.IO;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.AppHost;
using GARVANEX.Common.Configuration;

namespace GARVANEX.Configuration.Local
{
  internal class ConfigurationProfile : IConfigurationProfile
  {
    private string _profileName;
    private string _configFileName;
    private ConfigurationWrapper _config;
    private bool _isStatic;

    public ConfigurationProfile()
    {
      // The profile name is just the file part of the config path, e.g. "bin\Svc.exe.config" gives
      // "Svc.exe.config".
      _profileName = Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
      _configFileName = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
      _config = new ConfigurationWrapper(_configFileName);
      _isStatic = true;
    }

    public ConfigurationProfile(string profileName)
    {
      IConfigurationLoader loader;

      // When this host runs under a parent host engine, the parent's published loader is used
      // instead of this host's own.
      if (Host.HostEngineService.ParentHostEngine != null)
      {
        loader = Host.HostEngineService.ParentHostEngine.HostPublishedServices.GetService<IConfigurationLoader>();
      }
      else
      {
        loader = Host.HostEngineService.HostPublishedServices.GetService<IConfigurationLoader>();
      }

      _profileName = profileName;
      // The cast throws InvalidCastException unless the loader also implements
      // ILocalConfigurationLoader; the call returns the file path and sets _isStatic through its
      // out parameter.
      _configFileName = ((ILocalConfigurationLoader)loader).GetProfileFileName(Host.Current.CurrentStatusInfo.HostName, profileName, out _isStatic);
      _config = new ConfigurationWrapper(_configFileName);
    }

    public bool IsStatic
    {
      get
      {
        return _isStatic;
      }
    }

    public TSection GetSection<TSection>() where TSection : ConfigurationSection
    {
      return _config.GetSection<TSection>();
    }

    public TSection GetSection<TSection>(Predicate<TSection> predicate) where TSection : ConfigurationSection
    {
      return _config.GetSection<TSection>(predicate);
    }

    public bool TryGetSection<TSection>(out TSection section) where TSection : ConfigurationSection
    {
      return _config.TryGetSection<TSection>(out section);
    }

    public bool TryGetSection<TSection>(Predicate<TSection> predicate, out TSection section) where TSection : ConfigurationSection
    {
      return _config.TryGetSection<TSection>(predicate, out section);
    }
  }
}
