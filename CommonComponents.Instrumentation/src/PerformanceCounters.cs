using CommonComponents.GenericHost;
using CommonComponents.Instrumentation.Contract;

namespace CommonComponents.Instrumentation
{    
    /// <summary>
    /// Provides static methods for retrieving performance counters.
    /// </summary>
    public static class PerformanceCounters
    {
        /// <summary>
        /// The static constructor resolves the service once, before the first member use; every
        /// method below reads the cached instance.
        /// </summary>
        static PerformanceCounters()
        {
            ResetService();
        }

        /// <summary>
        /// Re-resolves the service from the host so a replacement registered later takes effect;
        /// calls already in progress keep the old instance.
        /// </summary>
        internal static void ResetService()
        {
            _service = Host.Services.Resolve<IPerformanceCountersService>();
        }

        #region Constants Fields

        public const string Total = "_Total";

        #endregion Constants Fields

        #region Fields

        private static IPerformanceCountersService _service;

        #endregion Fields
        
        /// <summary>
        /// A helper method for accessing performance counters typed to an object.
        /// </summary>
        public static IPerformanceCounter Get<T>()
        {
            return _service.Get<T>();
        }

        /// <summary>
        /// A helper method for accessing performance counters typed to an object using the Total instance.
        /// </summary>
        public static IPerformanceCounter GetTotal<T>()
        {
            // The Total constant names the aggregate instance of a counter category.
            return _service.Get<T>( Total );
        }

        /// <summary>
        /// A helper method for accessing performance counters typed to an object supplying the instance name directly.
        /// </summary>
        public static IPerformanceCounter GetNamed<T>( string instanceName )
        {
            return _service.Get<T>( instanceName );
        }
    }
}
