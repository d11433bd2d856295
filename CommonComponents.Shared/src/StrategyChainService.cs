/*
 * Holds named strategy chains and executes them against a strategy context. The chains map is
 * copy-on-write, following the same pattern as the provider map: lock-free reads, and writes under
 * lockObject that copy and then swap. Execution takes a snapshot array of the chain in the
 * requested direction and runs each pre-handler in order until the context reports Complete. It
 * then runs the post-handlers in reverse. Each chain run and each handler call is wrapped in a
 * LogWriteScope, and a failure runs the context's recovery stack before it is rethrown wrapped in
 * StrategyChainExecuteException.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared.Services.Internal.Logging;
using CommonComponents.Shared.Instrumentation;
using System.Threading;

namespace CommonComponents.Shared
{
    /// <summary>
    /// 提供策略链Service的方法<see cref="IStrategyChainService"/>接口
    /// </summary>
    public sealed class StrategyChainService : IStrategyChainService
    {
        /// <summary>
        /// This container is handed to every PolicyContainer built by CreatePolicyContainer.
        /// </summary>
        private IPolicyContainer policyContainer;
        private ILogWriter logWriter;

        /// <summary>
        /// This dictionary is replaced wholesale by SwapStrategies and never changed in place, so
        /// TryGet, Get and Contains read it without locking.
        /// </summary>
        private Dictionary<string, IStrategyChain> chains
            = new Dictionary<string, IStrategyChain>();

        private object lockObject = new object();

        /// <summary>
        /// 初始化<see cref="StrategyChainService"/>类的新实例
        /// </summary>
        /// <param name="policyContainer">使用的<see cref="IPolicyContainer"/>接口</param>
        /// <param name="logWriter"></param>
        public StrategyChainService(IPolicyContainer policyContainer, ILogWriter logWriter)
        {
            this.policyContainer = policyContainer;
            this.logWriter= logWriter;
        }

        #region IPolicyContainerService Members

        /// <summary>
        /// 创建一个Policy容器
        /// </summary>
        /// <returns></returns>
        public IPolicyContainer CreatePolicyContainer()
        {
            // Each call returns a new container built from the one supplied at construction.
            return new PolicyContainer(policyContainer);
        }

        #endregion

        #region IStrategyChainService Members

        /// <summary>
        /// 尝试取得指点了名称的策略链实例, 如果不存在, 则返回false
        /// </summary>
        /// <param name="name">策略链名称</param>
        /// <param name="chain"></param>
        /// <returns></returns>
        public bool TryGet(string name, out IStrategyChain chain)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            return chains.TryGetValue(name, out chain);
        }

        /// <summary>
        /// 取得指定名称的策略链的实例, 如果不存在则抛出异常
        /// </summary>
        /// <param name="name">策略链名称</param>
        /// <returns></returns>
        public IStrategyChain Get(string name)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            // The dictionary indexer throws KeyNotFoundException for an unknown name. This is what
            // makes the string overload of ApplyStrategyChain fail for a missing chain.
            return chains[name];
        }

        /// <summary>
        /// 获取名称指定的<see cref="IStrategyChain"/>实例，
        /// 如果不存在则自动创建, 并加入<see cref="IStrategyChainService"/>.
        /// </summary>
        /// <param name="name">策略链名称.</param>
        /// <returns>指定名称的<see cref="IStrategyChain"/>实例</returns>
        public IStrategyChain Acquire(string name)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            IStrategyChain chain;
            // This is double-checked creation. The lock-free lookup serves existing chains, and
            // the second lookup under the lock stops two threads from both adding the same name.
            if (TryGet(name, out chain))
                return chain;
            lock (lockObject)
            {
                if (TryGet(name, out chain))
                    return chain;
                Dictionary<string, IStrategyChain> newChains
                    = CloneStrategies();
                chain = new StrategyChain(name);
                newChains.Add(chain.Name, chain);
                SwapStrategies(newChains);
                return chain;
            }
        }

        /// <summary>
        /// 判断是否存在指定名称的策略链
        /// </summary>
        /// <param name="name">策略链名称</param>
        /// <returns></returns>
        public bool Contains(string name)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            return chains.ContainsKey(name);
        }

        #endregion

        #region IStrategyChainExecuter Members

        /// <summary>
        /// 执行策略链的方法.
        /// 按指定的方向执行策略链中各个策略的方法.
        /// </summary>
        /// <param name="chain">要执行的策略链</param>
        /// <param name="direction">执行的方向</param>
        /// <param name="context">用为参数的上下文.</param>
        public void ApplyStrategyChain(IStrategyChain chain, ApplyDirection direction, IStrategyContext context)
        {
            if (chain == null)
                throw new ArgumentNullException("chain");
            if (context == null)
                throw new ArgumentNullException("context");

            IDictionary<string, object> items = null;
            // The log properties are only built when the logging level is enabled. Otherwise null
            // is passed to the scope.
            if (logWriter.ShouldWrite(LogWriteScopeInfos.ApplyStrategyChainScopeInfo.EventsLevel))
            {
                items = new Dictionary<string, object>(3)
                {
                    { "ChainName", chain.Name },
                    { "ApplyDirection", direction.ToString() },
                    { "EventName", context.EventName },
                };
            }

            using (LogWriteScope scope = new LogWriteScope(logWriter, LogWriteScopeInfos.ApplyStrategyChainScopeInfo, items))
            {
                // MakeStrategyList returns a copy, reversed for ApplyDirection.Reverse. Strategies
                // added to or removed from the chain during this run therefore do not affect it.
                ExecuteStrategies(chain.MakeStrategyList(direction), context);
                // Complete is reached only when no exception escaped the strategies.
                scope.Complete();
            }
        }

        /// <summary>
        /// 执行策略链的方法.
        /// 从容器里取得指定名称的策略链, 当指定名称的单子链不存在时将引发异常, 
        /// 然后按指定的方向执行各个策略的方法.
        /// </summary>
        /// <param name="direction">执行的方向</param>
        /// <param name="chainName">要执行的策略链</param>
        /// <param name="context">用为参数的上下文.</param>
        public void ApplyStrategyChain(string chainName, ApplyDirection direction, IStrategyContext context)
        {
            if (String.IsNullOrEmpty(chainName))
                throw new ArgumentNullException("chainName");

            ApplyStrategyChain(Get(chainName), direction, context);
        }

        /// <summary>
        /// Runs the two phases over one fixed list, and the index i is shared between the phases
        /// and the catch block. The post phase starts just before the last index whose pre-handler
        /// ran, so it skips the strategy whose pre-handler set Complete.
        /// </summary>
        private object ExecuteStrategies(IList<IStrategy> strategies, IStrategyContext context)
        {
            int i = 0;
            try
            {
                for (; i < strategies.Count; i++)
                {
                    // Complete is read before each strategy, so a context that is already complete
                    // at the start runs no pre-handlers and therefore no post-handlers.
                    if (context.Complete)
                        break;

                    IDictionary<string, object> items = null;
                    if (logWriter.ShouldWrite(LogWriteScopeInfos.ExecuteStrategyPreHandlerScopeInfo.EventsLevel))
                    {
                        items = new Dictionary<string, object>(2)
                        {
                            { "Strategy #", i },
                            { "InstanceType", strategies[i].InstanceType },
                        };
                    }
                    using (LogWriteScope scope = new LogWriteScope(logWriter, LogWriteScopeInfos.ExecuteStrategyPreHandlerScopeInfo, items))
                    {
                        strategies[i].ExecutePreHandler(context);
                        // Records whether this strategy's pre-handler ended the chain.
                        if (scope.ShouldWrite)
                            scope.CompleteLogEntry.Properties.Add("Complete", context.Complete);
                        scope.Complete();
                    }
                }
                // Example with three strategies: if none completes, i ends at 3 and the
                // post-handlers run for 2, 1 and 0. If strategy 1 sets Complete, the loop breaks
                // with i = 2, this line makes it 1, and only post-handler 0 runs.
                if (context.Complete)
                    i--;
                for (i--; i >= 0; i--)
                {
                    IDictionary<string, object> items = null;
                    if (logWriter.ShouldWrite(LogWriteScopeInfos.ExecuteStrategyPostHandlerScopeInfo.EventsLevel))
                    {
                        items = new Dictionary<string, object>(2)
                        {
                            { "Strategy #", i },
                            { "InstanceType", strategies[i].InstanceType },
                        };
                    }
                    using (LogWriteScope scope = new LogWriteScope(logWriter, LogWriteScopeInfos.ExecuteStrategyPostHandlerScopeInfo, items))
                    {
                        strategies[i].ExecutePostHandler(context);
                        scope.Complete();
                    }
                }

                // The caller in this class ignores this value, which is the context's Existing
                // object after all handlers have run.
                return context.Existing;
            }
            catch (Exception ex)
            {
                // Recovery actions registered on the context run before the failure is reported.
                // The wrapping exception carries the InstanceType and index of the strategy that
                // was running when the exception was thrown, in either phase.
                context.RecoveryStack.ExecuteRecovery();
                throw new StrategyChainExecuteException(strategies[i].InstanceType, i, ex);
            }
        }

        #endregion

        private Dictionary<string, IStrategyChain> CloneStrategies()
        {
            return new Dictionary<string, IStrategyChain>(chains);
        }

        private void SwapStrategies(Dictionary<string, IStrategyChain> newChains)
        {
            chains = newChains;
            // This fence follows the same publishing rule as the provider map. The new dictionary
            // reference is written and then fenced.
            Thread.MemoryBarrier();
        }
    }
}
