using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Marks the method run on the way into a chain; without an event name it runs for every event.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PreHandlerAttribute : StrategyHandlerBaseAttribute
    {
        public PreHandlerAttribute()
        { }

        public PreHandlerAttribute(string eventName)
            : base(eventName)
        { }
    }
}
