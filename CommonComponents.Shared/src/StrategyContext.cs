/*
 * Carries the state passed through one strategy chain run: the policy container, the object being
 * worked on (Existing), the Complete flag that stops the pre-handler phase, the event name that a
 * composite strategy switches on, and a recovery stack. Nothing is validated, so any argument may
 * be null.
 */
namespace CommonComponents.Shared
{
    /// <summary>
    /// <see cref="IStrategyContext"/>接口基础实现
    /// </summary>
    public sealed class StrategyContext : IStrategyContext
    {
        /// <summary>
        /// The two-argument constructor leaves this null, which suits only strategies that do not
        /// look up by event name.
        /// </summary>
        private readonly string eventName;

        /// <summary>
        /// 初始化<see cref="StrategyContext"/>类的新实例 
        /// </summary>
        public StrategyContext(IPolicyContainer policyContainer, object existing)
            : this(policyContainer, existing, null)
        { }

        /// <summary>
        /// 初始化<see cref="StrategyContext"/>类的新实例 
        /// </summary>
        public StrategyContext(IPolicyContainer policyContainer, object existing, string eventName)
        {
            this.policyContainer = policyContainer;
            this.existing = existing;
            this.eventName = eventName;
        }

        #region IStrategyContext Members

        private IPolicyContainer policyContainer;
        private object existing;
        private bool complete;

        /// <summary>
        /// Policy的容器.
        /// </summary>
        public IPolicyContainer Policies
        {
            get { return policyContainer; }
        }

        /// <summary>
        /// Each context gets its own recovery stack, so recovery actions from one chain run are
        /// never executed by another.
        /// </summary>
        private readonly IRecoveryStack recoveryStack
            = new RecoveryStack();

        /// <summary>
        /// 恢复操作的栈
        /// </summary>
        public IRecoveryStack RecoveryStack
        {
            get 
            { 
                return recoveryStack; 
            }
        }

        /// <summary>
        /// 已存在的对象. 
        /// </summary>
        public object Existing
        {
            get 
            {
                return existing;
            }
            // Strategies may replace the object. The chain executor returns whatever is stored
            // here after the post-handlers have run.
            set 
            {
                existing = value;
            }
        }

        /// <summary>
        /// 标识是否已完成
        /// </summary>
        public bool Complete
        {
            get 
            { 
                return complete;
            }
            // Setting this in a pre-handler stops later pre-handlers. It also skips that
            // strategy's own post-handler, while the earlier strategies' post-handlers still run.
            set 
            { 
                complete = value; 
            }
        }

        /// <summary>
        /// 事件名称
        /// </summary>
        public string EventName
        {
            get { return eventName; }
        }
        #endregion
    }
}
