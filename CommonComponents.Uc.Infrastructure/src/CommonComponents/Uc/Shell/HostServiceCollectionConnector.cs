/*
 * Forwards each service lookup to Host.Services: TryGet passes the requested type straight on and
 * returns that collection's found flag and instance as they are, with no lookup of its own.
 */
using System;

using CommonComponents.GenericHost;
using CommonComponents.GenericHost.AppHost.Contract;
using CommonComponents.ExceptionHandling.Contract;
using CommonComponents.Instrumentation.Contract;

using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Shell
{
    /// <summary>
    /// Connects cab service collection to host.
    /// </summary>
    internal class HostServiceCollectionConnector: IParentServiceCollectionConnector
    {
        public HostServiceCollectionConnector()
        { }

        public bool TryGet(Type serviceType, out object instance)
        {
            return Host.Services.TryGet(serviceType, out instance);
        }
    }
}
