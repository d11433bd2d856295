/*
 * A Unity container extension that looks up a type and name without constructing anything. It
 * returns the object held by a lifetime policy, or the existing object passed in. Its private
 * chain holds only build-key mapping and SoftLifetimeStrategy, run by its own Builder against the
 * container's locator, lifetime and policies. The chain is built on first lookup and cached.
 */
using System;
using Microsoft.Practices.Unity;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity.ObjectBuilder;
using CommonComponents.Shared;
using IStrategyChain = Microsoft.Practices.ObjectBuilder2.IStrategyChain;

namespace CommonComponents.GenericHost.UnityExtension
{
    internal sealed class UnityLookupStrategiesExtension : UnityContainerExtension, IUnityLookupStrategiesExtension
	{
        private StagedStrategyChain<UnityBuildStage> lookupOnlyStrategies;
        private IStrategyChain cachedLookupOnlyStrategies;
        private object cachedStrategiesLock;
        private IBuilder builder;

        public UnityLookupStrategiesExtension()
        {
            builder = new Builder();
            cachedStrategiesLock = new object();
            lookupOnlyStrategies = new StagedStrategyChain<UnityBuildStage>();
        }

        /// <summary>
        /// Runs when the extension is added to a container. Both strategies must be added before
        /// the first DoLookUp, since the chain is cached after it is built and later additions
        /// would not appear.
        /// </summary>
        protected override void Initialize()
        {
            lookupOnlyStrategies.AddNew<BuildKeyMappingStrategy>(UnityBuildStage.TypeMapping);
            lookupOnlyStrategies.AddNew<SoftLifetimeStrategy>(UnityBuildStage.Lifetime);
        }

        public bool DoLookUp(Type t, object existing, string name, out object result)
        {
            result = null;
            try
            {
                // Context comes from UnityContainerExtension and is only available after the
                // extension is added to a container.
                var value = builder.BuildUp(Context.Locator, Context.Lifetime, Context.Policies, GetLookupStrategies(), new NamedTypeBuildKey(t, name), existing);
                // No lifetime value and no existing object gives null, reported as false rather
                // than thrown.
                if (value == null) return false;
                result = value;
                return true;
            }
            catch (BuildFailedException ex)
            {
                // Build failures and invalid casts are both rethrown as ResolutionFailedException
                // for the requested type and name.
                throw new ResolutionFailedException(t, name, ex);
            }
            catch (InvalidCastException ex)
            {
                throw new ResolutionFailedException(t, name, ex);
            }
        }

        private IStrategyChain GetLookupStrategies()
        {
            // The cached field is read without the lock first, then rechecked under the lock, so
            // only one thread builds the chain and every caller gets the same instance.
            IStrategyChain lookupStrategies = cachedLookupOnlyStrategies;
            if (lookupStrategies == null)
            {
                lock (cachedStrategiesLock)
                {
                    if (cachedLookupOnlyStrategies == null)
                    {
                        lookupStrategies = lookupOnlyStrategies.MakeStrategyChain();
                        cachedLookupOnlyStrategies = lookupStrategies;
                    }
                    else
                    {
                        lookupStrategies = cachedLookupOnlyStrategies;
                    }
                }
            }
            return lookupStrategies;
        }
	}
}
