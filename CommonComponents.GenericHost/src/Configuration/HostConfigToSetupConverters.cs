/*
 * Translates one HostItemSettings element into a HostEngineSetup. It sets the host identity first,
 * then an AppDomainSetup for the host's domain, then one strategy chain per configured chain, and
 * finally one event binding per configured event. A null settings argument is rejected before
 * anything is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.GenericHost;
using System.IO;

namespace CommonComponents.GenericHost.Configuration
{
    public static class HostConfigToSetupConverters
    {
        public static HostEngineSetup ConvertHostItemSettings(HostItemSettings settings)
        {
			if (settings == null)
                throw new ArgumentNullException("settings");

            HostEngineSetup setup = new HostEngineSetup();
            setup.ConfigureHost(settings.Name, settings.HostType, settings.HostTypeAssembly);
            AppDomainSetup domainSetup = new AppDomainSetup();
            string dataDir;
            // A rooted BasePath is used as is, a relative one is combined with the current
            // domain's base directory, and an empty one falls back to that directory. For example,
            // base "C:\Host\" with BasePath "..\Data" becomes "C:\Data" once GetFullPath
            // normalizes the "..".
            if (!string.IsNullOrEmpty(settings.BasePath))
            {
                if(Path.IsPathRooted(settings.BasePath))
                    dataDir = settings.BasePath;
                else
                    dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.BasePath);

                dataDir = Path.GetFullPath(dataDir);
            }
            else
                dataDir = AppDomain.CurrentDomain.BaseDirectory;
            domainSetup.ApplicationBase = dataDir;
            // The host's configuration file name is passed to the domain unchanged.
            domainSetup.ConfigurationFile = settings.HostConfiguration;
            setup.ConfigureDomain(domainSetup);
            StrategyGroupItemSettings group = settings.StrategyGroup;
            foreach (ChainItemSettings chain in group.Chains)
            {
                // The strategies' instance type names are collected in configuration order and
                // handed over as one array under the chain's name.
                List<string> list = new List<string>();
                foreach (StrategyItemSettings strategy in chain.Strategies)
                {
                    list.Add(strategy.InstanceType);
                }
                setup.ConfigureChains(chain.Name, list.ToArray());
            }
            foreach (EventItemSettings events in group.Events)
            {
                // Each event binds its name to a chain name in the given direction.
                setup.ConfigureEventBind(events.Name, events.ChainName, events.Direction);
            }
            return setup;
        }
    }
}
