/*
 * Defines an empty marker attribute that can be put at most once on a class and is not inherited
 * by subclasses.
 */
using System;

namespace CommonComponents.Instrumentation {

    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=false)]
    public sealed class EventSourcesAttribute : Attribute {
        public EventSourcesAttribute() { }
    }
}
