using CommonComponents.Instrumentation;
using System.Diagnostics;
using CommonComponents.Configuration;

namespace CommonComponents.Dal
{
    #region Performance Counters

    /// <summary>
    /// A 64-bit item count for processed commands, grouped in the CommonComponents.Dal category.
    /// </summary>
    [PerformanceCounter(InstrumentationLevel.Normal, "CommonComponents.Dal", "",
                        PerformanceCounterCategoryType.SingleInstance,
                        "Processed", "",
                        PerformanceCounterType.NumberOfItems64)]
    class DalEngineProcessedPerformanceCounter
    {

    }

    /// <summary>
    /// The error count is a 32-bit counter, unlike the processed count.
    /// </summary>
    [PerformanceCounter(InstrumentationLevel.Normal, "CommonComponents.Dal", "",
                        PerformanceCounterCategoryType.SingleInstance,
                        "DalEngineErrors", "",
                        PerformanceCounterType.NumberOfItems32)]
    class DalEngineErrorsPerformanceCounter
    {

    }

    #endregion
}
