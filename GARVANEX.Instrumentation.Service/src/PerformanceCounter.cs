/*
 * Wraps a System.Diagnostics performance counter whose category and counter names come from the
 * PerformanceCounterAttribute on T. Static fields belong to each closed generic type, so every T
 * keeps its own attribute, its own shared unnamed counter and its own cache of counters per
 * instance name. Both constructors ask GetCounter for a shared writable counter and keep a flag
 * telling whether that call created it. All creation runs under one per-type lock and resets
 * RawValue to 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CommonComponents.Instrumentation;

namespace GARVANEX.Instrumentation.Service
{
    /// <summary>
    /// Производительный счетчик.
    /// </summary>
    internal sealed class PerformanceCounter<T> : PerformanceCounterBase
    {
        private static PerformanceCounterAttribute _attribute = null;
        private static object _counter_lock = new object();
        private static System.Diagnostics.PerformanceCounter _unnamed_counter = null;
        private static Dictionary<string, System.Diagnostics.PerformanceCounter> _named_counters = 
            new Dictionary<string, System.Diagnostics.PerformanceCounter>();

        #region Constructors
        /// <summary>
        /// Runs once per T before first use. The attribute must be declared on T itself; without it
        /// this throws, and the runtime surfaces that as a TypeInitializationException on every
        /// later use of the type.
        /// </summary>
        static PerformanceCounter()
        {
            // Пытаемся достать атрибут.
            Object[] attributes = typeof(T).GetCustomAttributes(typeof(CommonComponents.Instrumentation.PerformanceCounterAttribute), false);
            if ((attributes == null) || ( attributes.Length == 0))
                throw new InvalidOperationException("Для класса " + typeof(T).FullName + " не указан атрибут GARVANEXPerformanceCounterAttribute");

            PerformanceCounter<T>._attribute = (CommonComponents.Instrumentation.PerformanceCounterAttribute)attributes[0];
        }

        internal PerformanceCounter() : base()
        {
            _counter = GetCounter(out _createdNew);
        }

        internal PerformanceCounter(string instanceName) : base()
        {
            _counter = GetCounter(instanceName, out _createdNew);
        }
        #endregion

        internal static PerformanceCounterAttribute GetAttribute()
        {
            return PerformanceCounter<T>._attribute;
        }

        internal static System.Diagnostics.PerformanceCounter GetCounter(out bool createdNew)
        {
            createdNew = false;
            // The unlocked check lets later calls skip the lock. The re-check under the lock
            // ensures only one thread creates the counter, and only that thread sees createdNew as
            // true.
            if (PerformanceCounter<T>._unnamed_counter == null)
            {
                PerformanceCounterAttribute attribute = PerformanceCounter<T>.GetAttribute();
                lock (PerformanceCounter<T>._counter_lock)
                {
                    if (PerformanceCounter<T>._unnamed_counter == null)
                    {
                        // The false argument opens the counter for writing; its raw value starts
                        // at 0 on creation.
                        PerformanceCounter<T>._unnamed_counter = new System.Diagnostics.PerformanceCounter(attribute.CategoryName, attribute.CounterName, false);
                        PerformanceCounter<T>._unnamed_counter.RawValue = 0;
                        createdNew = true;
                    }
                }
            }

            return PerformanceCounter<T>._unnamed_counter;
        }

        internal static System.Diagnostics.PerformanceCounter GetCounter(string instanceName, out bool createdNew)
        {
            createdNew = false;
            System.Diagnostics.PerformanceCounter counter = null;
            PerformanceCounterAttribute attribute = PerformanceCounter<T>.GetAttribute();
            lock (PerformanceCounter<T>._counter_lock)
            {
                // Lookup and insertion share the lock, so each instance name maps to a single
                // counter. A null instanceName makes the Dictionary throw ArgumentNullException.
                if (!PerformanceCounter<T>._named_counters.TryGetValue(instanceName, out counter))
                {
                    counter = new System.Diagnostics.PerformanceCounter(attribute.CategoryName, attribute.CounterName, instanceName, false);
                    counter.RawValue = 0;
                    PerformanceCounter<T>._named_counters.Add(instanceName, counter);
                    createdNew = true;
                }
            }

            return counter;
        }

    }
}
