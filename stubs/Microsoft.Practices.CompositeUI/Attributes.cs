// Stand-in for CAB's attributes (Microsoft.Practices.CompositeUI): [ServiceDependency], [SmartPart],
// [assembly: Module("name")] and [assembly: ModuleDependency("name")], written from this code's callers.
using System;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>The property or parameter gets the service of its type (or the containing WorkItem); missing means an error.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ModuleAttribute : Attribute
    {
        private readonly string name;

        public ModuleAttribute(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        private readonly string name;

        public ModuleDependencyAttribute(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }
}

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>A control so marked is added to the WorkItem (and built up) when a control holding it is.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmartPartAttribute : Attribute
    {
    }
}
