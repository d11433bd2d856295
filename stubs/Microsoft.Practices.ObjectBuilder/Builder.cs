// Stand-in for the builder of ObjectBuilder v1 (Microsoft.Practices.ObjectBuilder): a chain of strategies
// ordered by stage, each handing on to the next, and a locator the caller fills (the CAB stand-in puts the
// building WorkItem there under DependencyResolutionLocatorKey(typeof(WorkItem), null)).
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>
    /// Unlike SQL Server, which sends date, time and datetime2 columns in their own types, every
    /// date or time column goes out here as an 8-byte datetime.
    /// </summary>
    public enum BuilderStage
    {
        PreCreation,
        Creation,
        Initialization,
        PostInitialization
    }

    public interface IReadWriteLocator
    {
        TItem Get<TItem>(object key);
        void Add(object key, object value);
    }

    public class Locator : IReadWriteLocator
    {
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();

        public TItem Get<TItem>(object key)
        {
            object value;
            return items.TryGetValue(key, out value) ? (TItem)value : default(TItem);
        }

        public void Add(object key, object value)
        {
            items[key] = value;
        }
    }

    public sealed class DependencyResolutionLocatorKey
    {
        private readonly Type type;
        private readonly string id;

        public DependencyResolutionLocatorKey(Type type, string id)
        {
            this.type = type;
            this.id = id;
        }

        public override bool Equals(object obj)
        {
            DependencyResolutionLocatorKey other = obj as DependencyResolutionLocatorKey;
            return other != null && other.type == type && other.id == id;
        }

        public override int GetHashCode()
        {
            return (type == null ? 0 : type.GetHashCode()) ^ (id == null ? 0 : id.GetHashCode());
        }
    }

    public interface IBuilderContext
    {
        IReadWriteLocator Locator { get; }
        BuilderStrategy GetNextInChain(BuilderStrategy current);
    }

    public abstract class BuilderStrategy
    {
        /// <summary>Hands the object on to the next strategy of the chain; the last one returns it.</summary>
        public virtual object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            BuilderStrategy next = context.GetNextInChain(this);
            return next == null ? existing : next.BuildUp(context, typeToBuild, existing, idToBuild);
        }
    }

    public class StrategyList
    {
        private readonly List<KeyValuePair<BuilderStage, BuilderStrategy>> strategies = new List<KeyValuePair<BuilderStage, BuilderStrategy>>();

        public void Add(BuilderStrategy strategy, BuilderStage stage)
        {
            strategies.Add(new KeyValuePair<BuilderStage, BuilderStrategy>(stage, strategy));
        }

        public void AddNew<TStrategy>(BuilderStage stage) where TStrategy : BuilderStrategy, new()
        {
            Add(new TStrategy(), stage);
        }

        /// <summary>The strategies by stage; within a stage in the order they were added.</summary>
        internal List<BuilderStrategy> MakeChain()
        {
            List<BuilderStrategy> chain = new List<BuilderStrategy>();
            foreach (BuilderStage stage in Enum.GetValues(typeof(BuilderStage)))
                foreach (KeyValuePair<BuilderStage, BuilderStrategy> pair in strategies)
                    if (pair.Key == stage)
                        chain.Add(pair.Value);
            return chain;
        }
    }

    public class Builder
    {
        private readonly StrategyList strategies = new StrategyList();

        public StrategyList Strategies
        {
            get { return strategies; }
        }

        public object BuildUp(IReadWriteLocator locator, Type typeToBuild, object existing, string idToBuild)
        {
            Context context = new Context(locator, strategies.MakeChain());
            BuilderStrategy first = context.GetNextInChain(null);
            return first == null ? existing : first.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        private sealed class Context : IBuilderContext
        {
            private readonly IReadWriteLocator locator;
            private readonly List<BuilderStrategy> chain;

            public Context(IReadWriteLocator locator, List<BuilderStrategy> chain)
            {
                this.locator = locator;
                this.chain = chain;
            }

            public IReadWriteLocator Locator
            {
                get { return locator; }
            }

            public BuilderStrategy GetNextInChain(BuilderStrategy current)
            {
                int index = current == null ? 0 : chain.IndexOf(current) + 1;
                return index < chain.Count ? chain[index] : null;
            }
        }
    }
}
