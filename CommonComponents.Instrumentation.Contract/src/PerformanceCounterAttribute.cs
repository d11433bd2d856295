/*
 * Describes a performance counter and its category as attribute data on a class. It records the
 * instrumentation level, the category's name, help text and type, and the counter's name, help
 * text and type. The second constructor also records a base counter type, and the first one leaves
 * it null. Every field is fixed at construction except BaseCounterTypeAttr, which no constructor
 * sets.
 */
using System;
using System.Diagnostics;

namespace CommonComponents.Instrumentation {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=false)]
    public sealed class PerformanceCounterAttribute : Attribute {
        public readonly InstrumentationLevel Level;
        public readonly string CategoryName;
        public readonly string CategoryHelp;
        public readonly PerformanceCounterCategoryType CategoryType;
        public readonly string CounterName;
        public readonly string CounterHelp;
        public readonly PerformanceCounterType CounterType;
        public readonly Type BaseCounterType;
        /// <summary>
        /// Not readonly and never set by either constructor, so it is null until other code assigns
        /// it.
        /// </summary>
        public PerformanceCounterAttribute BaseCounterTypeAttr;

        public PerformanceCounterAttribute(
            InstrumentationLevel level,
            string categoryName,
            string categoryHelp,
            PerformanceCounterCategoryType categoryType,
            string counterName,
            string counterHelp,
            PerformanceCounterType counterType) {
            Level = level;
            CategoryName = categoryName;
            CategoryHelp = categoryHelp;
            CategoryType = categoryType;
            CounterName = counterName;
            CounterHelp = counterHelp;
            CounterType = counterType;
            BaseCounterType = null;
        }

        /// <summary>
        /// Windows counter types such as AverageTimer32 or RawFraction need a companion base
        /// counter; this overload stores a Type for that purpose as given, without checking it.
        /// </summary>
        public PerformanceCounterAttribute(
            InstrumentationLevel level,
            string categoryName,
            string categoryHelp,
            PerformanceCounterCategoryType categoryType,
            string counterName,
            string counterHelp,
            PerformanceCounterType counterType,
            Type baseCounterType) {
            Level = level;
            CategoryName = categoryName;
            CategoryHelp = categoryHelp;
            CategoryType = categoryType;
            CounterName = counterName;
            CounterHelp = counterHelp;
            CounterType = counterType;
            BaseCounterType = baseCounterType;
        }
    }
}
