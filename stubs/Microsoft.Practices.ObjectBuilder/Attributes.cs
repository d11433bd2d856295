// Stand-in for the injection attributes of ObjectBuilder v1 (Microsoft.Practices.ObjectBuilder).
// Written from this code's callers; the CAB stand-in's builder strategies act on them.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>Marks the constructor the builder uses; unmarked parameters are resolved by type.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>Marks a method the builder calls after the properties are set; parameters are resolved by type.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InjectionMethodAttribute : Attribute
    {
    }

    /// <summary>The property or parameter gets a new object built in the same WorkItem.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class CreateNewAttribute : Attribute
    {
    }

    /// <summary>How far a look-up goes: the WorkItem itself, or it and its parents.</summary>
    public enum SearchMode
    {
        Local,
        Up
    }
}
