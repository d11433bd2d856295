/*
 * Binds an event name to a named strategy chain and the direction in which that chain is applied.
 * Instances are immutable after construction and compare by value, so they can serve as dictionary
 * or set keys.
 */
using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// 事件绑定的信息
    /// </summary>
    [Serializable]
    public sealed class EventBind
    {
        /// <summary>
        /// 初始化<see cref="EventBind"/>类的新实例
        /// </summary>
        /// <param name="eventName">事件名称</param>
        /// <param name="chainName">策略链名称</param>
        /// <param name="direction">策略链的方向</param>
        public EventBind(string eventName, string chainName, ApplyDirection direction)
        {
            // Both names must be non-empty, while the direction is stored without any check.
            if (String.IsNullOrEmpty(eventName))
                throw new ArgumentNullException("eventName");
            if (String.IsNullOrEmpty(chainName))
                throw new ArgumentNullException("chainName");
            this.EventName = eventName;
            this.ChainName = chainName;
            this.Direction = direction;
        }

        /// <summary>
        /// 事件名称
        /// </summary>
        public string EventName
        {
            get;
            private set;
        }

        /// <summary>
        /// 策略链名称
        /// </summary>
        public string ChainName
        {
            get;
            private set;
        }

        /// <summary>
        /// 调用策略链的方向
        /// </summary>
        public ApplyDirection Direction
        {
            get;
            private set;
        }

        /// <summary>
        /// 判断两个对象是否相等的方法, 
        /// 比较<see cref="EventName"/>, <see cref="ChainName"/>, <see cref="Direction"/>
        /// 的值.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            EventBind entity = obj as EventBind;

            // For null or any non-EventBind object, this falls back to reference equality, which
            // gives false.
            if (entity == null)
                return base.Equals(obj);

            // String.Equals(string, string) is ordinal, so names that differ only in case are
            // unequal.
            return String.Equals(EventName, entity.EventName)
                && String.Equals(ChainName, entity.ChainName)
                && Direction == entity.Direction;
        }

        /// <summary>
        /// 获取哈希代码
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is h(EventName)·31² + h(ChainName)·31 + h(Direction) and wraps on overflow.
            // For example, with component hashes 1, 2 and 3 it gives (1·31 + 2)·31 + 3 = 1026.
            // Equal binds always produce equal hashes.
            int hash = EventName == null ? 0 : EventName.GetHashCode();
            hash = hash * 31 + (ChainName == null ? 0 : ChainName.GetHashCode());
            return hash * 31 + Direction.GetHashCode();
        }
    }
}
