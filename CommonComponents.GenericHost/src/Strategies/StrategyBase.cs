/*
 * Base for host strategies, giving them access to four host objects stored in the strategy
 * context. Each getter acquires the context's lifetime policies and looks up the policy registered
 * under the wanted interface type. It returns that policy's value. A missing entry throws
 * `InvalidOperationException`, so every getter requires the engine to have placed the object into
 * the context before the strategy runs.
 */
using System;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.Strategies
{
    public abstract class StrategyBase
    {
        /// <summary>
        /// Keyed by `typeof(IHostEngineService)`. The lookup does not search for other types that
        /// implement the interface.
        /// </summary>
        protected virtual IHostEngineService GetHostEngine(IStrategyContext context)
        {
            var lifetimePolicies = context.Policies.Acquire<ILifetimePolicy>();
            ILifetimePolicy lifetimePolicy;

            if (!lifetimePolicies.TryGet(typeof(IHostEngineService), out lifetimePolicy))
            {
                throw new InvalidOperationException();
            }

            return lifetimePolicy.GetValue<IHostEngineService>();
        }

        protected virtual ILogWriter GetLogWriter(IStrategyContext context)
        {
            var lifetimePolicies = context.Policies.Acquire<ILifetimePolicy>();
            ILifetimePolicy lifetimePolicy;

            if (!lifetimePolicies.TryGet(typeof(ILogWriter), out lifetimePolicy))
            {
                throw new InvalidOperationException();
            }

            return lifetimePolicy.GetValue<ILogWriter>();
        }

        protected virtual ILoggerService GetLoggerService(IStrategyContext context)
        {
            var lifetimePolicies = context.Policies.Acquire<ILifetimePolicy>();
            ILifetimePolicy lifetimePolicy;

            if (!lifetimePolicies.TryGet(typeof(ILoggerService), out lifetimePolicy))
            {
                throw new InvalidOperationException();
            }

            return lifetimePolicy.GetValue<ILoggerService>();
        }

        /// <summary>
        /// Most strategies in this namespace start here. `ConfigurationStrategyBase` also uses this
        /// getter to reach the configuration source.
        /// </summary>
        protected virtual IServiceCollection GetServiceCollection(IStrategyContext context)
        {
            var lifetimePolicies = context.Policies.Acquire<ILifetimePolicy>();
            ILifetimePolicy lifetimePolicy;

            if (!lifetimePolicies.TryGet(typeof(IServiceCollection), out lifetimePolicy))
            {
                throw new InvalidOperationException();
            }

            return lifetimePolicy.GetValue<IServiceCollection>();
        }
    }
}
