/*
 * Hands out performance counters for a type T. A real counter is returned only when the logger
 * service reports instrumentation enabled and the level from T's attribute does not exceed the
 * logger's current level; otherwise an empty counter is returned.
 */
using CommonComponents.Instrumentation;
using CommonComponents.GenericHost;

namespace GARVANEX.Instrumentation.Service
{
  class PerformanceCountersService : IPerformanceCountersService
  {

    private ILoggerService LoggerService
    {
      // The logger service is resolved from the host on every access, so each Get call checks the
      // level in force at that moment.
      get { return Host.Services.Resolve<ILoggerService>(); }
    }
    #region IPerformanceCountersService Members

    public IPerformanceCounter Get<T>()
    {
      var pca = PerformanceCounter<T>.GetAttribute();
      if (LoggerService.InstrumentationEnabled && pca.Level <= LoggerService.Level)
        return new PerformanceCounter<T>();
      return new PerformanceCounterEmpty();
    }
    public IPerformanceCounter Get<T>(string instanceName)
    {
      var pca = PerformanceCounter<T>.GetAttribute();
      if (LoggerService.InstrumentationEnabled && pca.Level <= LoggerService.Level)
        return new PerformanceCounter<T>(instanceName);
      return new PerformanceCounterEmpty();
    }

    #endregion
  }
}
