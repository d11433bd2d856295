using System;

namespace CommonComponents.Uc.Cab.Extension
{
    /// <summary>
    /// Marks a provider class that WorkItem.Providers holds by a weak reference only, so that the provider
    /// leaves the collection once nothing else keeps it (the view that created it, for example).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CabWeakReferenceProviderAttribute : Attribute
    {
    }
}
