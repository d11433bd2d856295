/*
 * Runs before "ApplicationHost.ModuleTypeLoaded". For a loaded type carrying HostServiceAttribute
 * (inherited lookup enabled), it registers that type in the host's service collection under the
 * attribute's RegisterAs type. Types without the attribute are left untouched.
 */
using System;
using CommonComponents.Shared;
using CommonComponents.Shared.Utility;

namespace CommonComponents.GenericHost.Strategies
{
    public class HostServicesSupplyStrategy : StrategyBase
    {
        [PreHandler("ApplicationHost.ModuleTypeLoaded")]
        public void PreBuildUp(IStrategyContext context)
        {
            Type anonymousType = context.Existing as Type;
            // The context's Existing must be the loaded Type. Anything else, including null,
            // throws InvalidOperationException.
            if (anonymousType == null)
            {
                throw new InvalidOperationException();
            }

            HostServiceAttribute attribute;
            if (TypeDiscover.TryGetFirstClassAttribute(anonymousType, true, out attribute))
            {
                IServiceCollection serviceCollection = GetServiceCollection(context);
                // The attribute's AddOnDemand flag selects between on-demand registration and
                // AddNew.
                if (attribute.AddOnDemand)
                {
                    serviceCollection.AddOnDemand(anonymousType, attribute.RegisterAs);
                }
                else
                {
                    serviceCollection.AddNew(anonymousType, attribute.RegisterAs);
                }
            }
        }
    }
}
