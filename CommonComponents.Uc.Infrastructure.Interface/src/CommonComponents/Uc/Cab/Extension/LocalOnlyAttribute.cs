using System;

namespace CommonComponents.Uc.Cab.Extension
{
    /// <summary>
    /// Marks a service contract that stays inside the isolation boundary where it is registered: an
    /// <see cref="IsolatedWorkItem"/> whose controller hides the parent does not see such services of the
    /// WorkItems above it. Below the boundary, and for unmarked contracts, look-ups go up as usual.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
    public sealed class LocalOnlyAttribute : Attribute
    {
    }
}
