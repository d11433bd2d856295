using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost
{

    /// <summary>
    /// Service collection factory.
    /// </summary>
    class ServiceCollectionFactoryService : IServiceCollectionFactoryService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceCollectionFactoryService"/> class.
        /// </summary>
        /// <param name="logWriter">The log writer.</param>
        public ServiceCollectionFactoryService(ILogWriter logWriter)
        {
            LogWriter = logWriter;
        }

        /// <summary>
        /// Gets the log writer.
        /// </summary>
        /// <value>The log writer.</value>
        public ILogWriter LogWriter { get; private set; }

        #region IServiceCollectionFactoryService Members

        /// <summary>
        /// Creates the services collection.
        /// </summary>
        /// <returns></returns>
        public IServiceCollection CreateServiceCollection()
        {
            // Each call creates a new Unity container, so every service collection has its own
            // registrations and none are shared between collections.
            return new ServiceCollection(new Microsoft.Practices.Unity.UnityContainer(), LogWriter);
        }

        #endregion
    }
}
