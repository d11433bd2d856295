/*
 * Wraps a pre-handler method and a post-handler method, described by a DelegatePair, as an
 * IStrategy. The constructor creates one instance of the declaring type and binds both methods to
 * it as StrategyEventHandler delegates. Execution then just invokes whichever delegates exist.
 */
using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// 通过Delegate调用指定方法的策略
    /// </summary>
    public sealed class DelegateStrategy : IStrategy
    {
        private DelegatePair    delegatePair;
        private StrategyEventHandler preMethod;
        private StrategyEventHandler postMethod;

        /// <summary>
        /// 初始化<see cref="DelegateStrategy"/>类的新实例
        /// </summary>
        /// <param name="delegatePair">方法索引的信息</param>
        public DelegateStrategy(DelegatePair delegatePair)
        {
            this.delegatePair = delegatePair;
            // Binding happens once, here, so a missing constructor or a signature mismatch fails
            // when the strategy is built rather than when it runs.
            BuildDelegates();
        }

        #region IStrategy Members

        private void BuildDelegates()
        {
            // Activator.CreateInstance(Type) needs a public parameterless constructor. Both
            // delegates share this one target object, so any state it holds is shared between the
            // pre and post calls.
            object target = Activator.CreateInstance(delegatePair.DeclaringType);
            if (delegatePair.PreMethodInfo != null)
            {
                // With throwOnBindFailure set to true, a method whose signature does not fit
                // StrategyEventHandler throws here instead of producing a null delegate.
                preMethod = (StrategyEventHandler)Delegate.CreateDelegate(
                    typeof(StrategyEventHandler), target, this.delegatePair.PreMethodInfo, true);
            }
            if(delegatePair.PostMethodInfo != null)
            {
                postMethod = (StrategyEventHandler)Delegate.CreateDelegate(
                    typeof(StrategyEventHandler), target, this.delegatePair.PostMethodInfo, true);
            }
        }

        /// <summary>
        /// 策略类型
        /// </summary>
        public string InstanceType
        {
            get 
            { 
                return delegatePair.DeclaringType.FullName;
            }
        }

        /// <summary>
        /// 执行之前的方法
        /// </summary>
        /// <param name="context"></param>
        public void ExecutePreHandler(IStrategyContext context)
        {
            // A pair without a pre method makes this call a no-op, and the same holds for the post
            // method below.
            if (preMethod == null)
                return;
            preMethod(context);
        }

        /// <summary>
        /// 调用之后的方法
        /// </summary>
        /// <param name="context"></param>
        public void ExecutePostHandler(IStrategyContext context)
        {
            if (postMethod == null)
                return;
            postMethod(context);
        }

        #endregion
    }
}
