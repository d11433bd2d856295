using System;

namespace CommonComponents.Uc.Cab.Extension
{
    /// <summary>
    /// A service source outside CAB (the host's services) that a root WorkItem falls back to.
    /// </summary>
    public interface IParentServiceCollectionConnector
    {
        bool TryGet(Type serviceType, out object instance);
    }
}
