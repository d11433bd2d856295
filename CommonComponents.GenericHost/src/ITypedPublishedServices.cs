/*
 * Looks up published services by runtime Type, with a bool-returning Try form.
 */
using System;
namespace CommonComponents.GenericHost
{
    public interface ITypedPublishedServices
    {
        object GetService(Type serviceType);
        bool TryGetService(Type serviceType, out object service);
    }
}
