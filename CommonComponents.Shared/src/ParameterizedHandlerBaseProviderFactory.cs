namespace CommonComponents.Shared
{
    /// <summary>
    /// A <see cref="IProviderFactory"/> that delegates creation to a <see cref="ParameterizedFactoryHandler&lt;TProvider, TData&gt;"/>.
    /// </summary>
    public sealed class ParameterizedHandlerBaseProviderFactory<TProvider, TData> : IProviderFactory
    {
        ParameterizedFactoryHandler<TProvider, TData> factoryHandler;
        TData data;

        /// <summary>
        /// Initializes a <see cref="ParameterizedHandlerBaseProviderFactory&lt;TProvider, TData&gt;"/> with a 
        /// factory handler and configuration data.
        /// </summary>
        /// <param name="factoryHandler">Factory handler to use for creation.</param>
        /// <param name="data">Configuration data.</param>
        public ParameterizedHandlerBaseProviderFactory(ParameterizedFactoryHandler<TProvider, TData> factoryHandler, TData data)
        {
            this.factoryHandler = factoryHandler;
            this.data = data;
        }

        /// <summary>
        /// Invokes the handler to do the work of the create method.
        /// </summary>
        /// <param name="key">Configured key.</param>
        /// <returns>Instance to return from the Create method.</returns>
        object IProviderFactory.CreateInstance(string key)
        {
            // The key is ignored. Every call hands the same data object to the handler.
            return factoryHandler(this.data);
        }
    }
}
