/*
 * Hooks host startup and shutdown. Before ApplicationHost.Initialize it registers one
 * ConfigurationLoader under both loader interfaces; before Deinitialize it fetches that loader
 * back and stops it.
 */
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;
using GARVANEX.Configuration.Sections.ClientSide;

namespace GARVANEX.Configuration.Local
{
  public class LoadHostConfigurationStrategy
  {
    [PreHandler("ApplicationHost.Initialize")]
    public void LoadConfigurationManager(IStrategyContext context)
    {
      ConfigurationLoader loader = new ConfigurationLoader();
      // Registering the same instance under both interfaces means lookups through either one reach
      // the loader that unloading later stops.
      Host.Services.Add<ILocalConfigurationLoader>(loader);
      Host.Services.Add<IConfigurationLoader>(loader);
    }

    [PreHandler("ApplicationHost.Deinitialize")]
    public void UnloadConfigurationManager(IStrategyContext context)
    {
      // The cast to the concrete type is needed to reach Stop, and it throws if another
      // implementation was registered.
      ConfigurationLoader loader = (ConfigurationLoader)Host.Services.Get<IConfigurationLoader>();
      loader.Stop();
    }
  }
}
