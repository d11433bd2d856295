/*
 * A lookup-only Unity build strategy. If the build key's lifetime policy holds a value, that value
 * fills an empty context.Existing. The build is then marked complete, so later strategies never
 * construct an object.
 */
using System;
using Microsoft.Practices.ObjectBuilder2;

namespace CommonComponents.GenericHost.UnityExtension
{
	internal class SoftLifetimeStrategy : BuilderStrategy
	{
		public override void PreBuildUp(IBuilderContext context)
		{
			Guard.ArgumentNotNull(context, "context");


			if (context.Existing == null)
			{
				ILifetimePolicy lifetimePolicy = GetLifetimePolicy(context);
				if (lifetimePolicy != null)
				{
					object target = lifetimePolicy.GetValue();
					if (target != null)
					{
						// Only a non-null policy value replaces an empty Existing; a
						// caller-supplied Existing is kept.
						context.Existing = target;
					}
				}
			}
			// Set even on a miss, so an unknown key ends with whatever Existing holds, possibly
			// null, instead of construction.
			context.BuildComplete = true;
		}

		private static ILifetimePolicy GetLifetimePolicy(IBuilderContext context)
		{
			ILifetimePolicy lifetimePolicy = context.Policies.GetNoDefault<ILifetimePolicy>(context.BuildKey, false);
			// A closed generic type without its own policy falls back to the generic definition.
			if (lifetimePolicy == null && BuildKey.GetType(context.BuildKey).IsGenericType)
			{
				lifetimePolicy = GetLifetimePolicyForGenericType(context);
			}
			return lifetimePolicy;
		}

		private static ILifetimePolicy GetLifetimePolicyForGenericType(IBuilderContext context)
		{
			System.Type type = BuildKey.GetType(context.BuildKey);
			// For example, a build key for List<int> becomes one for List<>, whose factory then
			// creates a fresh policy.
			object genericTypeDefinitionKey = BuildKey.ReplaceType(context.BuildKey, type.GetGenericTypeDefinition());
			ILifetimeFactoryPolicy factory = context.Policies.Get<ILifetimeFactoryPolicy>(genericTypeDefinitionKey);
			if (factory != null)
			{
				ILifetimePolicy lifetimePolicy = factory.CreateLifetimePolicy();
				return lifetimePolicy;
			}
			return null;
		}
	}
}
