/*
 * Turns the handler methods of a strategy class into a CompositeStrategy by reflection. Pre
 * handlers are collected first, one per event name. Post handlers then complete the pair with the
 * same name, or start a post-only pair. A second pre or post handler for the same name throws
 * HandlerOverrideStrategyException. Each pair becomes a DelegateStrategy filed under its event
 * name, and the pair with no name becomes the default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CommonComponents.Shared.Utility;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Builds the strategy of a class whose methods carry <see cref="PreHandlerAttribute"/> and
    /// <see cref="PostHandlerAttribute"/>: one <see cref="DelegateStrategy"/> per event name, the
    /// handlers without an event name as the default.
    /// </summary>
    public static class CompositeStrategyBuilder
    {
        public static IStrategy Build(string typeName)
        {
            // An empty name is also rejected with ArgumentNullException, and Type.GetType with
            // true throws when the type cannot be found.
            if (String.IsNullOrEmpty(typeName))
                throw new ArgumentNullException("typeName");
            return Build(Type.GetType(typeName, true));
        }

        private static IStrategy Build(Type strategyType)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            // The key "" stands for the handlers without an event name.
            Dictionary<string, DelegatePair> pairs = new Dictionary<string, DelegatePair>();
            foreach (MethodInfo method in TypeDiscover.GetMethodsByAttribute<PreHandlerAttribute>(strategyType, flags))
            {
                string eventName = GetEventName<PreHandlerAttribute>(method);
                if (pairs.ContainsKey(eventName))
                    throw new HandlerOverrideStrategyException(strategyType, eventName);
                pairs.Add(eventName, new DelegatePair(method));
            }
            // Example: Pre("Save") A, Post("Save") B and an unnamed Post C give "Save" → (A, B)
            // and "" → (null, C), so Save runs A and B and the default runs only C.
            foreach (MethodInfo method in TypeDiscover.GetMethodsByAttribute<PostHandlerAttribute>(strategyType, flags))
            {
                string eventName = GetEventName<PostHandlerAttribute>(method);
                DelegatePair pair;
                if (!pairs.TryGetValue(eventName, out pair))
                    pairs.Add(eventName, new DelegatePair(null, method));
                else if (pair.PostMethodInfo != null)
                    throw new HandlerOverrideStrategyException(strategyType, eventName);
                else
                    pair.PostMethodInfo = method;
            }

            CompositeStrategy composite = new CompositeStrategy(strategyType);
            foreach (KeyValuePair<string, DelegatePair> pair in pairs)
            {
                if (pair.Key.Length == 0)
                    composite.SetDefault(new DelegateStrategy(pair.Value));
                else
                    composite.Add(pair.Key, new DelegateStrategy(pair.Value));
            }
            return composite;
        }

        private static string GetEventName<TAttribute>(MethodInfo method) where TAttribute : StrategyHandlerBaseAttribute
        {
            TAttribute attribute;
            TypeDiscover.TryGetFirstAttributeInMethod(method, out attribute);
            // A null and an empty EventName both map to the empty key, so handlers of either kind
            // land in the default strategy.
            return attribute.EventName ?? String.Empty;
        }
    }
}
