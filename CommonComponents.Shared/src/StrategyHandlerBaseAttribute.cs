using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Marks a method as handler of a strategy, there should be only one method handling a strategy event
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class StrategyHandlerBaseAttribute : Attribute
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so readers of EventName must
        /// handle a missing event name.
        /// </summary>
        private string eventName;

        public StrategyHandlerBaseAttribute()
        { }

        public StrategyHandlerBaseAttribute(string eventName)
        {
            this.eventName = eventName;
        }

        /// <summary>
        /// Read-only, so the name can be set only through the constructor.
        /// </summary>
        public string EventName
        {
            get { return this.eventName; }
        }
    }
}
