/*
 * When a module type is loaded, checks that type for a `HostProviderAttribute`. If one is found,
 * it resolves an instance of the type and adds it to the provider collection for the attribute's
 * contract, under the attribute's key. If the attribute sets `ByDefault`, that key becomes the
 * collection's default.
 */
using System;
using CommonComponents.Shared;
using CommonComponents.Shared.Utility;

namespace CommonComponents.GenericHost.Strategies
{
    public class HostProviderSupplyStrategy : StrategyBase
    {
        [PreHandler("ApplicationHost.ModuleTypeLoaded")]
        public void PreBuildUp(IStrategyContext context)
        {
            // The context's `Existing` object must be the loaded `Type`. Anything else, including
            // null, throws `InvalidOperationException`.
            Type type = context.Existing as Type;

            if (type == null)
            {
                throw new InvalidOperationException();
            }
            HostProviderAttribute providerAttr;

            if (TypeDiscover.TryGetFirstClassAttribute(type, true, out providerAttr))
            {
                IServiceCollection services = GetServiceCollection(context);
                IProviderService providerService = services.Resolve<IProviderService>();
                object instance = services.Resolve(type);

                // The `true` argument is passed to `GetCollection` together with the contract.
                IProviderCollection collection = providerService.GetCollection(providerAttr.Contract, true);
                collection.Add(providerAttr.Key, instance);
                if (providerAttr.ByDefault)
                {
                    // If several providers for one contract set `ByDefault`, each call replaces
                    // the default key, so the last one processed wins.
                    collection.SetDefaultKey(providerAttr.Key);
                }
            }
        }
    }
}
