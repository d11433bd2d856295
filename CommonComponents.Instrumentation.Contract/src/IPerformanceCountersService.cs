/*
 * Looks up a counter by a type argument, with or without an instance name.
 */
namespace CommonComponents.Instrumentation {
    public interface IPerformanceCountersService {
        IPerformanceCounter Get<T>();
        IPerformanceCounter Get<T>(string instanceName);
    }
}
