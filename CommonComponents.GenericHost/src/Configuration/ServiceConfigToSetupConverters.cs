/*
 * Copies the four fields of a ServiceItemSettings into a new ServiceSetup value, and throws
 * ArgumentNullException for a null settings object.
 */
using System;
using CommonComponents.GenericHost;

namespace CommonComponents.GenericHost.Configuration
{
    public static class ServiceConfigToSetupConverters
    {
        public static ServiceSetup ConvertServiceItemSettings(ServiceItemSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            // ServiceSetup is a struct, so the caller gets its own copy.
            return new ServiceSetup
            {
                Name = settings.Name,
                AddOnDemand = settings.AddOnDemand,
                InstanceTypeName = settings.InstanceTypeName,
                RegisterAsTypeName = settings.RegisterAsTypeName
            };
        }
    }
}
