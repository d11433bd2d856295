// Stand-in for Microsoft.Practices.Unity 1.2 (the Unity container) and its Microsoft.Practices.Unity.ObjectBuilder
// stages, with only the members that CommonComponents.GenericHost calls: constructor injection, container-controlled singletons, type
// mappings, child containers and extensions, all run through the ObjectBuilder2 stand-in's strategy chain.
using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity.ObjectBuilder;

namespace Microsoft.Practices.Unity.ObjectBuilder
{
    public enum UnityBuildStage
    {
        TypeMapping,
        Lifetime,
        Creation
    }
}

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer
    {
        IUnityContainer RegisterType(Type t, LifetimeManager lifetimeManager);
        IUnityContainer RegisterType(Type from, Type to, LifetimeManager lifetimeManager);
        IUnityContainer RegisterInstance(Type t, object instance);
        object Resolve(Type t);
        object Resolve(Type t, string name);
        T Resolve<T>();
        object BuildUp(Type t, object existing, string name);
        T BuildUp<T>(T existing, string name);
        void Teardown(object o);
        IUnityContainer CreateChildContainer();
        IUnityContainer AddNewExtension<TExtension>() where TExtension : UnityContainerExtension, new();
        TConfigurator Configure<TConfigurator>() where TConfigurator : IUnityContainerExtensionConfigurator;
    }

    public abstract class LifetimeManager : ILifetimePolicy
    {
        public abstract object GetValue();
        public abstract void SetValue(object newValue);
    }

    /// <summary>One instance per container that registered it (and its children): a singleton.</summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        /// <summary>
        /// Just holds the value, with no lock around the first build and nothing disposed, unlike
        /// Unity's ContainerControlledLifetimeManager, which synchronizes getting and setting its
        /// value and disposes the value along with itself.
        /// </summary>
        private object value;

        public override object GetValue()
        {
            return value;
        }

        public override void SetValue(object newValue)
        {
            value = newValue;
        }
    }

    public interface IUnityContainerExtensionConfigurator
    {
    }

    public class ExtensionContext
    {
        internal ExtensionContext(IReadWriteLocator locator, ILifetimeContainer lifetime, IPolicyList policies)
        {
            Locator = locator;
            Lifetime = lifetime;
            Policies = policies;
        }

        public IReadWriteLocator Locator { get; }
        public ILifetimeContainer Lifetime { get; }
        public IPolicyList Policies { get; }
    }

    public abstract class UnityContainerExtension : IUnityContainerExtensionConfigurator
    {
        protected ExtensionContext Context { get; private set; }

        internal void InitializeExtension(ExtensionContext context)
        {
            Context = context;
            Initialize();
        }

        protected abstract void Initialize();
    }

    [Serializable]
    public class ResolutionFailedException : Exception
    {
        public ResolutionFailedException(Type typeRequested, string nameRequested, Exception innerException)
            : base(string.Format("Resolution of {0} (name {1}) failed.", typeRequested, nameRequested ?? "null"), innerException)
        {
        }

        protected ResolutionFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The container: registrations are policies (a type mapping, a lifetime manager) in its policy list; a child
    /// container's list falls back to its parent's, so the child sees the parent's registrations, not the reverse.
    /// </summary>
    public class UnityContainer : IUnityContainer
    {
        private sealed class Locator : IReadWriteLocator
        {
        }

        private sealed class LifetimeContainer : ILifetimeContainer
        {
        }

        private readonly PolicyList policies;
        private readonly Locator locator = new Locator();
        private readonly LifetimeContainer lifetime = new LifetimeContainer();
        private readonly StagedStrategyChain<UnityBuildStage> strategies = new StagedStrategyChain<UnityBuildStage>();
        private readonly List<UnityContainerExtension> extensions = new List<UnityContainerExtension>();

        public UnityContainer()
            : this(null)
        {
        }

        private UnityContainer(UnityContainer parent)
        {
            // Only the policy list falls back to the parent's. Every container, child or not, gets
            // a fresh chain of the three strategies below, unlike Unity, where a child's strategy
            // chain falls back to its parent's.
            policies = new PolicyList(parent == null ? null : parent.policies);
            // Only type mapping, lifetime and constructor strategies run, so dependencies are
            // injected through constructors alone, whereas Unity's default chain also sets
            // [Dependency] properties and calls [InjectionMethod] methods.
            strategies.AddNew<BuildKeyMappingStrategy>(UnityBuildStage.TypeMapping);
            strategies.AddNew<LifetimeStrategy>(UnityBuildStage.Lifetime);
            strategies.AddNew<ConstructorStrategy>(UnityBuildStage.Creation);
        }

        public IUnityContainer RegisterType(Type t, LifetimeManager lifetimeManager)
        {
            return RegisterType(t, t, lifetimeManager);
        }

        public IUnityContainer RegisterType(Type from, Type to, LifetimeManager lifetimeManager)
        {
            var toKey = new NamedTypeBuildKey(to, null);
            if (from != to) policies.Set<IBuildKeyMappingPolicy>(new BuildKeyMappingPolicy(toKey), new NamedTypeBuildKey(from, null));
            if (lifetimeManager != null) policies.Set<ILifetimePolicy>(lifetimeManager, toKey);
            return this;
        }

        public IUnityContainer RegisterInstance(Type t, object instance)
        {
            var lifetimeManager = new ContainerControlledLifetimeManager();
            lifetimeManager.SetValue(instance);
            return RegisterType(t, lifetimeManager);
        }

        public object Resolve(Type t)
        {
            return Resolve(t, null);
        }

        public object Resolve(Type t, string name)
        {
            return BuildUp(t, null, name);
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null);
        }

        public object BuildUp(Type t, object existing, string name)
        {
            try
            {
                return new Builder().BuildUp(locator, lifetime, policies, strategies.MakeStrategyChain(), new NamedTypeBuildKey(t, name), existing);
            }
            catch (BuildFailedException ex)
            {
                throw new ResolutionFailedException(t, name, ex);
            }
        }

        public T BuildUp<T>(T existing, string name)
        {
            return (T)BuildUp(typeof(T), existing, name);
        }

        public void Teardown(object o)
        {
            Guard.ArgumentNotNull(o, "o");
            new Builder().TearDown(locator, lifetime, policies, strategies.MakeStrategyChain(), o);
        }

        public IUnityContainer CreateChildContainer()
        {
            return new UnityContainer(this);
        }

        public IUnityContainer AddNewExtension<TExtension>() where TExtension : UnityContainerExtension, new()
        {
            var extension = new TExtension();
            extensions.Add(extension);
            extension.InitializeExtension(new ExtensionContext(locator, lifetime, policies));
            return this;
        }

        /// <summary>The first of this container's own extensions that is a <typeparamref name="TConfigurator"/>, or null.</summary>
        public TConfigurator Configure<TConfigurator>() where TConfigurator : IUnityContainerExtensionConfigurator
        {
            foreach (var extension in extensions)
            {
                if (extension is TConfigurator configurator) return configurator;
            }
            return default(TConfigurator);
        }
    }
}
