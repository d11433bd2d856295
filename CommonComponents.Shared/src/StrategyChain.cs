using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace CommonComponents.Shared
{
    /// <summary>
    /// 策略链, 包含策略(<see cref="IStrategy"/>)的列表。
    /// 该类为线程安全的
    /// </summary>
    public sealed class StrategyChain : IStrategyChain
    {
        private string chainName;
        /// <summary>
        /// A published list is never changed in place. Every edit clones it, edits the copy under
        /// lockObject and swaps the reference, so readers and enumerators work on a stable snapshot
        /// without locking.
        /// </summary>
        private List<IStrategy> strategies;

        /// <summary>
        /// 初始化<see cref="StrategyChain"/>类的新实例
        /// </summary>
        /// <param name="chainName">策略链名称</param>
        public StrategyChain(string chainName)
            : this(chainName, null)
        { }

        /// <summary>
        /// 初始化<see cref="StrategyChain"/>类的新实例
        /// </summary>
        /// <param name="chainName">链名称</param>
        /// <param name="strategies">所包含策略的列表</param>
        public StrategyChain(string chainName, IEnumerable<IStrategy> strategies)
        {
            if(String.IsNullOrEmpty(chainName))
                throw new ArgumentNullException("chianName");
            this.chainName = chainName;
            // The passed sequence is copied, so later changes to it do not reach the chain.
            this.strategies = (strategies == null) ? 
                new List<IStrategy>() : new List<IStrategy>(strategies);
        }

        #region IStrategyChain Members

        /// <summary>
        /// 策略链的名称
        /// </summary>
        public string Name
        {
            get 
            {
                return chainName;
            }
        }

        /// <summary>
        /// 从指定的<see cref="System.Type"/>创建一个策略添加到链的最后
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// 指定的参数为null时抛出
        /// </exception>
        /// <exception cref="ArgumentException">
        /// 当参数指定的类型没有实现<see cref="IStrategy"/>接口时抛出
        /// </exception>
        /// <param name="strategyType">要添加的策略类型</param>
        public void Add(Type strategyType)
        {
            Add(CreateStrategy(strategyType));
        }

        /// <summary>
        /// 从指定的<see cref="System.Type"/>创建一个策略插入到链的指定位置
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// 指定的参数为null时抛出
        /// </exception>
        /// <exception cref="ArgumentException">
        /// 当参数指定的类型没有实现<see cref="IStrategy"/>接口时抛出
        /// </exception>
        /// <param name="strategyType">要添加的策略类型</param>
        /// <param name="index">插入的位置</param>
        public void Insert(int index, Type strategyType)
        {
            Insert(index, CreateStrategy(strategyType));
        }

        /// <summary>
        /// 创建一个<see cref="IStrategy"/>的实例
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// 指定的参数为null时抛出
        /// </exception>
        /// <exception cref="ArgumentException">
        /// 当指定的类型没有实现<see cref="IStrategy"/>接口时抛出
        /// </exception>
        /// <param name="strategyType">要创建的<see cref="IStrategy"/>的类型</param>
        private IStrategy CreateStrategy(Type strategyType)
        {
            if (strategyType == null)
                throw new ArgumentNullException("strategyType");
            if (!typeof(IStrategy).IsAssignableFrom(strategyType))
                throw new ArgumentException("strategyType");
            // The type needs a public parameterless constructor; otherwise Activator throws
            // MissingMethodException.
            return (IStrategy)Activator.CreateInstance(strategyType);
        }

        /// <summary>
        /// 产生一个<see cref="IStrategy"/>的数组
        /// </summary>
        /// <param name="direction"><see cref="ApplyDirection"/>的值,
        /// 如果为Reverse则将<see cref="IStrategy"/>倒序</param>
        /// <remarks>这个方法会返回当时链中<see cref="IStrategy"/>的列表
        /// 返回的列表是一个克隆的列表</remarks>
        /// <returns></returns>
        public IStrategy[] MakeStrategyList(ApplyDirection direction)
        {
            // Cloned first, because Reverse works in place and would otherwise reorder the shared
            // list.
            List<IStrategy> strategies = CloneStrategies();
            if (direction == ApplyDirection.Reverse)
                strategies.Reverse();
            return strategies.ToArray();
        }

        #endregion

        #region IList<IStrategy> Members

        /// <summary>
        /// Determines the index of a specific item in the <see cref="StrategyChain"/>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="StrategyChain"/>. Cannot
        /// be null.</param>
        /// <returns>
        /// The index of <paramref name="item"/> if found in the list; otherwise, -1.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The value of 'item' is null.
        /// </exception>
        public int IndexOf(IStrategy item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            return strategies.IndexOf(item);
        }

        /// <summary>
        /// Inserts an strategy to the <see cref="StrategyChain"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The strategy to insert into the <see cref="StrategyChain"/>. Cannot be null.</param>
        /// <exception cref="ArgumentNullException">
        /// The value of 'item' is null.
        /// </exception>
        public void Insert(int index, IStrategy item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            lock (lockObject)
            {
                List<IStrategy> newStrategies = CloneStrategies();
                // An out-of-range index throws here, before the swap, leaving the chain unchanged.
                newStrategies.Insert(index, item);
                SwapStrategies(newStrategies);
            }
        }

        /// <summary>
        /// Removes the <see cref="StrategyChain"/> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        public void RemoveAt(int index)
        {
            lock (lockObject)
            {
                List<IStrategy> newStrategies = CloneStrategies();
                newStrategies.RemoveAt(index);
                SwapStrategies(newStrategies);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CommonComponents.Shared.IStrategy"/> at the specified index.
        /// </summary>
        /// <value></value>
        public IStrategy this[int index]
        {
            get
            {
                // Reads the current list without the lock, so an index valid a moment ago may be
                // out of range after a concurrent removal.
                return strategies[index];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                lock (lockObject)
                {
                    List<IStrategy> newStrategies = CloneStrategies();
                    newStrategies[index] = value;
                    SwapStrategies(newStrategies);
                }
            }
        }

        #endregion

        #region ICollection<IStrategy> Members

        /// <summary>
        /// Adds a strategy to the end of the <see cref="StrategyChain"/>.
        /// </summary>
        /// <param name="item">The strategy to add to the end of the <see cref="StrategyChain"/>. Cannot be null.</param>
        /// <exception cref="ArgumentNullException">
        /// The value of 'item' is null
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The 'item' already existed. 
        /// </exception>
        public void Add(IStrategy item)
        {
            // Adding an instance already in the chain throws ArgumentException. Membership uses
            // the list's default equality.
            if (Contains(item))
                throw new ArgumentException("item");
            if (item == null)
                throw new ArgumentNullException("item");
            lock (lockObject)
            {
                List<IStrategy> newStrategies = CloneStrategies();
                newStrategies.Add(item);
                SwapStrategies(newStrategies);
            }
        }

        /// <summary>
        /// Removes all items from the <see cref="StrategyChain"/>.
        /// </summary>
        public void Clear()
        {
            // Swaps in a fresh empty list; lists already handed to enumerators or snapshots keep
            // their contents.
            lock (lockObject)
            {
                SwapStrategies(new List<IStrategy>());
            }
        }

        /// <summary>
        /// Determines whether the <see cref="StrategyChain"/> contains a specific strategy.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="StrategyChain"/>.</param>
        /// <returns>
        /// <code>true</code> if <paramref name="item"/> is found in the list; otherwise, <code>false</code>.
        /// </returns>
        public bool Contains(IStrategy item)
        {
            return strategies.Contains(item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="arrayIndex">Index of the target array.</param>
        public void CopyTo(IStrategy[] array, int arrayIndex)
        {
            // Read into a local once, so the count and the items come from the same snapshot even
            // if a swap happens mid-copy. The target needs room for Count items from arrayIndex.
            List<IStrategy> current = this.strategies;
            for (int i = 0; i < current.Count; i++)
            {
                array[arrayIndex + i] = current[i];
            }
        }

        /// <summary>
        /// Gets the number of items contained in the <see cref="StrategyChain"/>.
        /// </summary>
        /// <value></value>
        public int Count
        {
            get
            {
                return strategies.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="StrategyChain"/> is read-only.
        /// </summary>
        /// <value></value>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the first strategy that matches the specified strategy from the <see cref="StrategyChain"/>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="StrategyChain"/>.</param>
        /// <returns>
        /// <code>true</code> if <paramref name="item"/> was successfully removed;
        /// otherwise, <code>false</code>. This method also returns <code>false</code> if <paramref name="item"/>
        /// was not found in the <see cref="StrategyChain"/>.
        /// </returns>
        public bool Remove(IStrategy item)
        {
            lock (lockObject)
            {
                List<IStrategy> newStrategies = CloneStrategies();
                bool removed = newStrategies.Remove(item);
                // Swapped even when nothing matched; the copy then holds the same contents as
                // before.
                SwapStrategies(newStrategies);
                return removed;
            }
        }

        #endregion

        #region IEnumerable<IStrategy> Members

        /// <summary>
        ///  Returns an enumerator that can iterate through the <see cref="StrategyChain"/> 
        /// </summary>
        /// <returns>
        ///  A <see cref="IEnumerator{IStrategy}"/> for the <see cref="StrategyChain"/>.
        /// </returns>
        public IEnumerator<IStrategy> GetEnumerator()
        {
            // Enumerates the list current at this call. Later edits go to new lists and do not
            // invalidate this enumerator.
            return strategies.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return strategies.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Returns an read-only wrapper for the current <see cref="StrategyChain"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="ReadOnlyCollection{IStrategy}"/> that acts as a read-only wrapper around the current <see cref="StrategyChain"/>.
        /// </returns>
        public ReadOnlyCollection<IStrategy> AsReadOnly()
        {
            // The wrapper sits over a copy, so it does not follow later edits to the chain.
            List<IStrategy> strategies = CloneStrategies();
            return strategies.AsReadOnly();
        }

        private List<IStrategy> CloneStrategies()
        {
            return new List<IStrategy>(strategies);
        }

        private void SwapStrategies(List<IStrategy> newStrategies)
        {
            this.strategies = newStrategies;
            // Publishes the new reference to readers that do not take the lock.
            Thread.MemoryBarrier();
        }

        private object lockObject = new object();
    }
}
