using System;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Binds each event name to one chain of an <see cref="IStrategyChainService"/> and runs that
    /// chain when the event is raised.
    /// </summary>
    public sealed class StrategyEventService : IStrategyEventService
    {
        private readonly IStrategyChainService chainService;
        private readonly Dictionary<string, EventBind> binds = new Dictionary<string, EventBind>();

        public StrategyEventService(IStrategyChainService chainService)
        {
            if (chainService == null)
                throw new ArgumentNullException("chainService");
            this.chainService = chainService;
        }

        public IPolicyContainer CreatePolicyContainer()
        {
            return chainService.CreatePolicyContainer();
        }

        public void AddBind(string eventName, string chainName, ApplyDirection direction)
        {
            AddBind(new EventBind(eventName, chainName, direction));
        }

        /// <summary>
        /// An event takes one bind; binding it again throws ArgumentException.
        /// </summary>
        public void AddBind(EventBind eventBind)
        {
            if (eventBind == null)
                throw new ArgumentNullException("eventBind");
            lock (binds)
            {
                binds.Add(eventBind.EventName, eventBind);
            }
        }

        /// <summary>
        /// Without a chain name the chain is named after the event.
        /// </summary>
        public EventBind AcquireBind(string eventName, ApplyDirection direction)
        {
            return AcquireBind(eventName, eventName, direction);
        }

        public EventBind AcquireBind(string eventName, string chainName, ApplyDirection direction)
        {
            lock (binds)
            {
                EventBind bind;
                if (!binds.TryGetValue(eventName, out bind))
                {
                    bind = new EventBind(eventName, chainName, direction);
                    binds.Add(eventName, bind);
                }
                return bind;
            }
        }

        public EventBind GetBind(string eventName)
        {
            EventBind bind;
            if (!TryGetBind(eventName, out bind))
                throw new KeyNotFoundException(eventName);
            return bind;
        }

        public bool TryGetBind(string eventName, out EventBind bind)
        {
            if (String.IsNullOrEmpty(eventName))
                throw new ArgumentNullException("eventName");
            lock (binds)
            {
                return binds.TryGetValue(eventName, out bind);
            }
        }

        /// <summary>
        /// An event with no bind runs nothing and gives back <paramref name="existing"/>.
        /// </summary>
        public object ApplyStrategyEvent(string eventName, IPolicyContainer policyContainer, object existing)
        {
            EventBind bind;
            if (!TryGetBind(eventName, out bind))
                return existing;
            StrategyContext context = new StrategyContext(policyContainer, existing, eventName);
            chainService.ApplyStrategyChain(bind.ChainName, bind.Direction, context);
            return context.Existing;
        }
    }
}
