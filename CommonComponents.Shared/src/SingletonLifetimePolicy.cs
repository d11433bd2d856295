using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Keeps one object for the lifetime of the container that holds the policy.
    /// </summary>
    [Serializable]
    public sealed class SingletonLifetimePolicy : ILifetimePolicy
    {
        private object value;

        public SingletonLifetimePolicy(object value)
        {
            this.value = value;
        }

        public TValue GetValue<TValue>()
        {
            return (TValue)value;
        }

        public object GetValue()
        {
            return value;
        }

        public void SetValue(object newValue)
        {
            value = newValue;
        }

        public void RemoveValue()
        {
            value = null;
        }
    }
}
