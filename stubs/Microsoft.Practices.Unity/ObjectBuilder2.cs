// Stand-in for Microsoft.Practices.ObjectBuilder2 (Unity 1.2): the build keys, policies, strategies and the
// builder that runs a strategy chain, with only the members that CommonComponents.GenericHost and this stand-in's container call.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null) throw new ArgumentNullException(argumentName);
        }
    }

    public struct NamedTypeBuildKey
    {
        public NamedTypeBuildKey(Type type, string name)
        {
            Type = type;
            Name = string.IsNullOrEmpty(name) ? null : name;
        }

        public Type Type { get; }
        public string Name { get; }

        public override bool Equals(object obj)
        {
            return obj is NamedTypeBuildKey other && other.Type == Type && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return (Type == null ? 0 : Type.GetHashCode()) ^ (Name == null ? 0 : Name.GetHashCode());
        }

        public override string ToString()
        {
            return string.Format("Build Key[{0}, {1}]", Type, Name ?? "null");
        }
    }

    public static class BuildKey
    {
        public static Type GetType(object buildKey)
        {
            if (buildKey is Type type) return type;
            if (buildKey is NamedTypeBuildKey key) return key.Type;
            throw new ArgumentException("Build key does not hold a type.", "buildKey");
        }

        public static object ReplaceType(object buildKey, Type newType)
        {
            if (buildKey is Type) return newType;
            if (buildKey is NamedTypeBuildKey key) return new NamedTypeBuildKey(newType, key.Name);
            throw new ArgumentException("Build key does not hold a type.", "buildKey");
        }
    }

    public interface ILifetimePolicy
    {
        object GetValue();
        void SetValue(object newValue);
    }

    public interface ILifetimeFactoryPolicy
    {
        ILifetimePolicy CreateLifetimePolicy();
    }

    public interface IBuildKeyMappingPolicy
    {
        object Map(object buildKey);
    }

    public class BuildKeyMappingPolicy : IBuildKeyMappingPolicy
    {
        private readonly object newBuildKey;

        public BuildKeyMappingPolicy(object newBuildKey)
        {
            this.newBuildKey = newBuildKey;
        }

        public object Map(object buildKey)
        {
            return newBuildKey;
        }
    }

    public interface IPolicyList
    {
        T Get<T>(object buildKey);
        T GetNoDefault<T>(object buildKey, bool localOnly);
        void Set<T>(T policy, object buildKey);
    }

    /// <summary>Policies by (policy type, build key); a child list falls back to its parent's.</summary>
    public class PolicyList : IPolicyList
    {
        private readonly IPolicyList innerPolicies;
        private readonly Dictionary<KeyValuePair<Type, object>, object> policies = new Dictionary<KeyValuePair<Type, object>, object>();

        public PolicyList(IPolicyList innerPolicies = null)
        {
            this.innerPolicies = innerPolicies;
        }

        /// <summary>
        /// In this stub, Get checks only the exact policy type and build key, then the parent list.
        /// ObjectBuilder2's PolicyList.Get also retries with the key's type replaced by its generic
        /// type definition, and then falls back to the default policy set by SetDefault.
        /// </summary>
        public T Get<T>(object buildKey)
        {
            return GetNoDefault<T>(buildKey, false);
        }

        public T GetNoDefault<T>(object buildKey, bool localOnly)
        {
            object policy;
            lock (policies)
            {
                if (policies.TryGetValue(new KeyValuePair<Type, object>(typeof(T), buildKey), out policy)) return (T)policy;
            }
            return localOnly || innerPolicies == null ? default(T) : innerPolicies.GetNoDefault<T>(buildKey, false);
        }

        public void Set<T>(T policy, object buildKey)
        {
            lock (policies)
            {
                policies[new KeyValuePair<Type, object>(typeof(T), buildKey)] = policy;
            }
        }
    }

    /// <summary>Where a container keeps what it finds by key; the builder hands it to each strategy.</summary>
    public interface IReadWriteLocator
    {
    }

    /// <summary>The objects whose lifetime a container controls; the builder hands it to each strategy.</summary>
    public interface ILifetimeContainer
    {
    }

    public interface IBuilderContext
    {
        IReadWriteLocator Locator { get; }
        ILifetimeContainer Lifetime { get; }
        IPolicyList Policies { get; }
        IStrategyChain Strategies { get; }
        object BuildKey { get; set; }
        object Existing { get; set; }
        bool BuildComplete { get; set; }
    }

    internal class BuilderContext : IBuilderContext
    {
        public IReadWriteLocator Locator { get; set; }
        public ILifetimeContainer Lifetime { get; set; }
        public IPolicyList Policies { get; set; }
        public IStrategyChain Strategies { get; set; }
        public object BuildKey { get; set; }
        public object Existing { get; set; }
        public bool BuildComplete { get; set; }
    }

    public interface IBuilderStrategy
    {
        void PreBuildUp(IBuilderContext context);
        void PostBuildUp(IBuilderContext context);
        void PreTearDown(IBuilderContext context);
    }

    public abstract class BuilderStrategy : IBuilderStrategy
    {
        public virtual void PreBuildUp(IBuilderContext context)
        {
        }

        public virtual void PostBuildUp(IBuilderContext context)
        {
        }

        public virtual void PreTearDown(IBuilderContext context)
        {
        }
    }

    public interface IStrategyChain : IEnumerable<IBuilderStrategy>
    {
    }

    internal class StrategyChain : List<IBuilderStrategy>, IStrategyChain
    {
    }

    /// <summary>Strategies grouped by stage; the chain it makes runs the stages in the enum's order.</summary>
    public class StagedStrategyChain<TStageEnum>
    {
        private readonly SortedDictionary<TStageEnum, List<IBuilderStrategy>> stages = new SortedDictionary<TStageEnum, List<IBuilderStrategy>>();

        public void Add(IBuilderStrategy strategy, TStageEnum stage)
        {
            lock (stages)
            {
                List<IBuilderStrategy> list;
                if (!stages.TryGetValue(stage, out list)) stages.Add(stage, list = new List<IBuilderStrategy>());
                list.Add(strategy);
            }
        }

        public void AddNew<TStrategy>(TStageEnum stage) where TStrategy : IBuilderStrategy, new()
        {
            Add(new TStrategy(), stage);
        }

        public IStrategyChain MakeStrategyChain()
        {
            var chain = new StrategyChain();
            lock (stages)
            {
                foreach (var list in stages.Values) chain.AddRange(list);
            }
            return chain;
        }
    }

    [Serializable]
    public class BuildFailedException : Exception
    {
        public BuildFailedException(object buildKey, Exception innerException)
            : base(string.Format("The build of {0} failed: {1}", buildKey, innerException.Message), innerException)
        {
        }

        protected BuildFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    public interface IBuilder
    {
        object BuildUp(IReadWriteLocator locator, ILifetimeContainer lifetime, IPolicyList policies, IStrategyChain strategies, object buildKey, object existing);
    }

    /// <summary>
    /// Runs PreBuildUp down the chain until a strategy marks the build complete, then PostBuildUp back up
    /// from there; a strategy's failure comes out as a <see cref="BuildFailedException"/>.
    /// </summary>
    public class Builder : IBuilder
    {
        public object BuildUp(IReadWriteLocator locator, ILifetimeContainer lifetime, IPolicyList policies, IStrategyChain strategies, object buildKey, object existing)
        {
            var context = new BuilderContext { Locator = locator, Lifetime = lifetime, Policies = policies, Strategies = strategies, BuildKey = buildKey, Existing = existing };
            var chain = new List<IBuilderStrategy>(strategies);
            int i = 0;
            try
            {
                for (; i < chain.Count; i++)
                {
                    chain[i].PreBuildUp(context);
                    if (context.BuildComplete) break;
                }
                for (i = Math.Min(i, chain.Count - 1); i >= 0; i--) chain[i].PostBuildUp(context);
            }
            catch (BuildFailedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BuildFailedException(buildKey, ex);
            }
            return context.Existing;
        }

        internal void TearDown(IReadWriteLocator locator, ILifetimeContainer lifetime, IPolicyList policies, IStrategyChain strategies, object item)
        {
            var context = new BuilderContext { Locator = locator, Lifetime = lifetime, Policies = policies, Strategies = strategies, BuildKey = item.GetType(), Existing = item };
            var chain = new List<IBuilderStrategy>(strategies);
            for (int i = chain.Count - 1; i >= 0; i--) chain[i].PreTearDown(context);
        }
    }

    /// <summary>Rewrites the build key through the <see cref="IBuildKeyMappingPolicy"/> registered for it.</summary>
    public class BuildKeyMappingStrategy : BuilderStrategy
    {
        public override void PreBuildUp(IBuilderContext context)
        {
            IBuildKeyMappingPolicy policy = context.Policies.Get<IBuildKeyMappingPolicy>(context.BuildKey);
            if (policy != null) context.BuildKey = policy.Map(context.BuildKey);
        }
    }

    /// <summary>Hands back the instance a lifetime policy holds, and stores a new build in it.</summary>
    public class LifetimeStrategy : BuilderStrategy
    {
        public override void PreBuildUp(IBuilderContext context)
        {
            if (context.Existing != null) return;
            // In this stub, a key with no lifetime policy of its own is rebuilt every time.
            // ObjectBuilder2's LifetimeStrategy, for a closed generic type without its own policy,
            // asks the ILifetimeFactoryPolicy of the open generic type for a new lifetime policy
            // and stores it.
            ILifetimePolicy policy = context.Policies.GetNoDefault<ILifetimePolicy>(context.BuildKey, false);
            object value = policy == null ? null : policy.GetValue();
            if (value != null)
            {
                context.Existing = value;
                context.BuildComplete = true;
            }
        }

        public override void PostBuildUp(IBuilderContext context)
        {
            ILifetimePolicy policy = context.Policies.GetNoDefault<ILifetimePolicy>(context.BuildKey, false);
            if (policy != null && policy.GetValue() == null) policy.SetValue(context.Existing);
        }
    }

    /// <summary>
    /// Constructor injection: builds the type with its longest public constructor, each argument built
    /// through the same chain (so registered services and singletons are handed in).
    /// </summary>
    public class ConstructorStrategy : BuilderStrategy
    {
        public override void PreBuildUp(IBuilderContext context)
        {
            if (context.Existing != null) return;
            Type type = BuildKey.GetType(context.BuildKey);
            if (type.IsInterface || type.IsAbstract || type.ContainsGenericParameters)
                throw new InvalidOperationException(string.Format("The type {0} cannot be constructed: it is not registered.", type));
            System.Reflection.ConstructorInfo ctor = null;
            // When two constructors tie for the most parameters, this stub keeps the first one
            // found and ignores InjectionConstructor attributes. Unity uses a constructor marked
            // InjectionConstructor first, and throws when two of the longest constructors have the
            // same number of parameters.
            foreach (var candidate in type.GetConstructors())
            {
                if (ctor == null || candidate.GetParameters().Length > ctor.GetParameters().Length) ctor = candidate;
            }
            if (ctor == null)
            {
                if (!type.IsValueType) throw new InvalidOperationException(string.Format("The type {0} has no public constructor.", type));
                context.Existing = Activator.CreateInstance(type);
                return;
            }
            var parameters = ctor.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = new Builder().BuildUp(context.Locator, context.Lifetime, context.Policies, context.Strategies,
                    new NamedTypeBuildKey(parameters[i].ParameterType, null), null);
            }
            context.Existing = ctor.Invoke(args);
        }
    }
}
