/*
 * Declares an internal service that registers a factory type per subsystem instance and builds a
 * subsystem provider collection.
 */
using System;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    [LocalOnly]
    internal interface ISubsystemFactoryService
    {
        void AddProviderFactory(
            SubsystemInstanceInfoContext instanceInfo,
            Type factory);

        SubsystemProviderCollection CreateSubsystemProviderCollection();
    }
}
