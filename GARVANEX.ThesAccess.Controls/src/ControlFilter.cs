/*
 * Generic filter type for the controls that adds nothing to Filter<T>: both constructors pass
 * straight through to it, and the class is marked serializable.
 */
using System;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls
{
    /// <summary>
    /// Реализует интерфейс IFilter
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class ControlFilter<T>: Filter<T>
    {
        public ControlFilter()
        {
        }

        public ControlFilter(string propertyName, ConditionType condtion, T value) : base (propertyName, condtion, value)
        {
        }
    }
}
