/*
 * Turns a ServerModuleItemSettings read from configuration into a ServerModuleInfo keyed by
 * assembly name. It copies DiscoverTypes and splits the semicolon-separated list of module type
 * names.
 */
using System;
using System.Reflection;
using CommonComponents.GenericHost.ModuleInfrastructure;

namespace CommonComponents.GenericHost.Configuration
{
    public static class ModuleConfigToSetupConverters
    {
        private static readonly char[] separator = new char[] { ';' };

        public static ServerModuleInfo ConvertModuleItemSettings(ServerModuleItemSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            ServerModuleInfo moduleInfo = new ServerModuleInfo(new AssemblyName(settings.AssemblyName));
            moduleInfo.DiscoverTypes = settings.DiscoverTypes;

            // ModuleTypes stays null when the setting is null or empty, and the module loader then
            // scans the assembly for module types itself. For example, "A.B;;C.D" yields the two
            // names A.B and C.D, because empty entries are dropped.
            if (!String.IsNullOrEmpty(settings.ModuleTypes))
            {
                moduleInfo.ModuleTypes = new System.Collections.ObjectModel.ReadOnlyCollection<string>(settings.ModuleTypes.Split(separator, StringSplitOptions.RemoveEmptyEntries));
            }
            
            return moduleInfo;
        }
    }
}
