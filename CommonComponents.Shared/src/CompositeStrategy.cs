/*
 * Runs a set of strategies as one IStrategy and picks among them by the context's EventName. An
 * optional default strategy runs first for every event. The strategy registered under the current
 * EventName, if any, runs after it. Strategies are registered through Add and SetDefault before
 * the composite is executed, and the stored type only supplies the InstanceType name.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared.Properties;
using System.Globalization;

namespace CommonComponents.Shared
{
    /// <summary>
    /// 复合策略
    /// </summary>
    /// <remarks>
    /// 当该策略被使用的时候, 会以当前策略上下文的EventName, 
    /// 查找并调用指定EventName的策略.
    /// <para>如果即指定了默认策略, 又指定了指定EventName的策略，
    /// 则调用顺序为默认策略的方法, 然后是指定了EventName的策略的方法.</para>
    /// </remarks>
    public sealed class CompositeStrategy : IStrategy
    {
        /// <summary>
        /// Only this type's Name is used, by InstanceType and by the duplicate-name message in Add.
        /// </summary>
        private Type strategyType;
        /// <summary>
        /// Stays null until SetDefault is called. Once set, it runs before the event-specific
        /// strategy in both the pre and post handlers.
        /// </summary>
        private IStrategy defaultStrategy;

        /// <summary>
        /// Holds one strategy per event name, and names are compared case-sensitively and
        /// ordinally. An event with no entry here gets only the default strategy.
        /// </summary>
        private Dictionary<string, IStrategy> strategies
            = new Dictionary<string, IStrategy>();

        /// <summary>
        /// 初始化<see cref="CompositeStrategy"/>类的新实例
        /// </summary>
        /// <param name="strategyType">策略类型</param>
        public CompositeStrategy(Type strategyType)
        {
            this.strategyType = strategyType;
        }

        /// <summary>
        /// 添加策略
        /// </summary>
        /// <param name="eventName">事件名称</param>
        /// <param name="strategy">策略</param>
        public void Add(string eventName, IStrategy strategy)
        {
            if (String.IsNullOrEmpty(eventName))
                throw new ArgumentNullException("eventName");
            if (strategy == null)
                throw new ArgumentNullException("strategy");
            // A second strategy for the same event name is rejected instead of replacing the
            // first.
            if (strategies.ContainsKey(eventName))
                throw new ArgumentException(
                    String.Format(CultureInfo.CurrentCulture,
                        Resources.CompositeStategyEventNameAlreadyAdd,
                        InstanceType, eventName));
            strategies.Add(eventName, strategy);
        }

        /// <summary>
        /// 设定默认策略
        /// </summary>
        /// <param name="strategy"></param>
        public void SetDefault(IStrategy strategy)
        {
            if (strategy == null)
                throw new ArgumentNullException("strategy");
            // The default can be set only once, and a second call throws even if it passes the
            // same strategy.
            if (this.defaultStrategy != null)
                throw new InvalidOperationException();
            this.defaultStrategy = strategy;
        }

        #region IStrategy Members

        /// <summary>
        /// 策略类型
        /// </summary>
        public string InstanceType
        {
            get { return this.strategyType.Name; }
        }

        /// <summary>
        /// 执行之前的方法
        /// </summary>
        /// <param name="context"></param>
        public void ExecutePreHandler(IStrategyContext context)
        {
            if (defaultStrategy!=null)
                defaultStrategy.ExecutePreHandler(context);

            IStrategy strategy;
            // EventName must not be null, because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key, and by then the default strategy has already
            // run.
            if (!strategies.TryGetValue(context.EventName, out strategy))
                return;
            strategy.ExecutePreHandler(context);
        }

        /// <summary>
        /// 调用之后的方法
        /// </summary>
        /// <param name="context"></param>
        public void ExecutePostHandler(IStrategyContext context)
        {
            if (defaultStrategy != null)
                defaultStrategy.ExecutePostHandler(context);

            IStrategy strategy;
            if (!strategies.TryGetValue(context.EventName, out strategy))
                return;
            strategy.ExecutePostHandler(context);
        }

        #endregion
    }
}
