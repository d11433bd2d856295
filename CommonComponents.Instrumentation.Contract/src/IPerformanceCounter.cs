/*
 * Declares a counter abstraction with the read and update members of a Windows performance
 * counter, plus a Disposed flag. Only InstanceLifetime, InstanceName and RawValue can be set;
 * everything else is read-only.
 */
using System.Diagnostics;

namespace CommonComponents.Instrumentation {
    public interface IPerformanceCounter {
        string CategoryName { get; }
        string CounterHelp { get; }
        string CounterName { get; }
        PerformanceCounterType CounterType { get; }
        PerformanceCounterInstanceLifetime InstanceLifetime { get; set; }
        string InstanceName { get; set; }
        string MachineName { get; }
        long RawValue { get; set; }
        bool ReadOnly { get; }
        bool Disposed { get; }

        long Decrement();
        long Increment();
        long IncrementBy(long value);
        CounterSample NextSample();
        float NextValue();
    }
}
