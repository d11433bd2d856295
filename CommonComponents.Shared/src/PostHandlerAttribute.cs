using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Marks the method run on the way back out of a chain; without an event name it runs for every event.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PostHandlerAttribute : StrategyHandlerBaseAttribute
    {
        public PostHandlerAttribute()
        { }

        public PostHandlerAttribute(string eventName)
            : base(eventName)
        { }
    }
}
