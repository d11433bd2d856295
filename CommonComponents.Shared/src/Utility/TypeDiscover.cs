using System;
using System.Collections.Generic;
using System.Reflection;

namespace CommonComponents.Shared.Utility
{
    /// <summary>
    /// Utility for attribute discovery and invocation.
    /// </summary>
    public static class TypeDiscover
    {
        /// <summary>
        /// Gets the first class attribute.
        /// </summary>
        /// <typeparam name="TAttribute">Attribute type to search</typeparam>
        /// <param name="classType">Class type.</param>
        /// <param name="inherit">
        /// <code>true</code> to search this member's inheritance chain to find the attributes. 
        /// <code>false</code> to check only the specified member.
        /// </param>
        /// <param name="attribute">The first class attribute found.</param>
        /// <returns></returns>
        public static bool TryGetFirstClassAttribute<TAttribute>(Type classType, bool inherit, out TAttribute attribute)
            where TAttribute : Attribute
        {
            attribute = default(TAttribute);
            // Returns the first element GetCustomAttributes yields; reflection does not guarantee
            // the order of several matching attributes.
            foreach (TAttribute item in classType.GetCustomAttributes(typeof(TAttribute), inherit))
            {
                attribute = item;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Invokes the first method with a specified attribute in an instance.
        /// </summary>
        /// <typeparam name="TAttribute">Attribute type to search</typeparam>
        /// <param name="value">Instance to be invoked.</param>
        public static void InvokeByAttribute<TAttribute>(Object value)
            where TAttribute : Attribute
        {
            // Only a method with no parameters can be invoked through this overload; one with
            // parameters throws TargetParameterCountException.
            InvokeByAttribute<TAttribute>(value, new Object[0]);
        }

        /// <summary>
        /// Invokes the first method with a specified attribute in an instance.
        /// </summary>
        /// <typeparam name="TAttribute">Attribute type to search</typeparam>
        /// <param name="value">Instance to be invoked.</param>
        /// <param name="parameters">An argument list for the invoked method or constructor. 
        /// This is an array of objects with the same number, order, and type as the parameters of the 
        /// method or constructor to be invoked. If there are no parameters this should be <code>null</code></param>
        public static void InvokeByAttribute<TAttribute>(Object value, Object[] parameters)
            where TAttribute : Attribute
        {
            // A null value throws NullReferenceException here.
            Type type = value.GetType();
            MethodInfo method = GetFirstMethodByAttribute<TAttribute>(type);
            // When no method carries the attribute, nothing is invoked. The method's return value
            // is discarded, and its exceptions arrive wrapped in TargetInvocationException.
            if (method != null)
            {
                method.Invoke(value, parameters);
            }
        }

        /// <summary>
        /// Gets the first method with a specified attribute in an instance.
        /// </summary>
        /// <typeparam name="TAttribute">The type of the attribute.</typeparam>
        /// <param name="type">Instance to be searched.</param>
        /// <returns></returns>
        public static MethodInfo GetFirstMethodByAttribute<TAttribute>(Type type)
            where TAttribute : Attribute
        {
            // Searches public and non-public instance methods; static methods are never found by
            // this overload.
            return GetFirstMethodByAttribute<TAttribute>(type,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// Gets the first method with a specified attribute in an instance.
        /// </summary>
        /// <typeparam name="TAttribute">The type of the attribute.</typeparam>
        /// <param name="type">Class type.</param>
        /// <param name="bindingFlag">The binding flag.</param>
        /// <returns></returns>
        public static MethodInfo GetFirstMethodByAttribute<TAttribute>(Type type, BindingFlags bindingFlag)
            where TAttribute : Attribute
        {
            // Returns the first match in FindMembers order, which reflection does not guarantee,
            // so with several marked methods the choice is not stable.
            foreach (MethodInfo method in type.FindMembers(
                MemberTypes.Method, bindingFlag, AttributeTypeSearchCriteria, typeof(TAttribute)))
            {
                return method;
            }
            return null;
        }

        /// <summary>
        /// Gets all methods in an instance with a specified attribute.
        /// </summary>
        /// <typeparam name="TAttribute">The type of the attribute.</typeparam>
        /// <param name="type">instance to be searched.</param>
        /// <param name="bindingFlag">The binding flag.</param>
        /// <returns></returns>
        public static ICollection<MethodInfo> GetMethodsByAttribute<TAttribute>(Type type, BindingFlags bindingFlag)
            where TAttribute : Attribute
        {
            ICollection<MethodInfo> methods = new List<MethodInfo>();
            foreach (MemberInfo member in type.FindMembers(
                MemberTypes.Method, bindingFlag, AttributeTypeSearchCriteria, typeof(TAttribute)))
            {
                // The cast holds because FindMembers is limited to MemberTypes.Method.
                MethodInfo method = (MethodInfo)member;
                methods.Add(method);
            }
            return methods;
        }

        /// <summary>
        /// Try to get first attribute in a method.
        /// </summary>
        /// <typeparam name="TAttribute">Attribute type to search</typeparam>
        /// <param name="method">The method.</param>
        /// <param name="firstAttribute">The first attribute found in the method, 
        /// otherwise <code>default(TAttribute)</code>.</param>
        /// <returns><code>true</code> if attribute is found, otherwise <code>false</code></returns>
        public static bool TryGetFirstAttributeInMethod<TAttribute>
            (MethodInfo method, out TAttribute firstAttribute)
        {
            // Unlike the search criteria, this lookup also follows the method's inheritance chain.
            foreach(TAttribute attribute in 
                method.GetCustomAttributes(typeof(TAttribute), true))
            {
                firstAttribute = attribute;
                return true;
            }
            firstAttribute = default(TAttribute);
            return false;
        }

        /// <summary>
        /// Attribute search criteria.
        /// </summary>
        /// <param name="objMemberInfo">The member info to match.</param>
        /// <param name="objSearch">An Object or Type to be used in determining the result.</param>
        /// <returns></returns>
        public static bool AttributeTypeSearchCriteria(MemberInfo objMemberInfo, Object objSearch)
        {
            // inherit is false, so a method matches only if the attribute is declared on it; an
            // override that does not repeat the attribute is not found.
            return !(objMemberInfo.GetCustomAttributes(
                (Type)objSearch, false).Length == 0);
        }

        /// <summary>
        /// Gets the first attribute in an assembly
        /// </summary>
        /// <typeparam name="TAttribute">Attribute type to search</typeparam>
        /// <param name="assembly">The assembly.</param>
        public static TAttribute GetAssemblyFirstAttribute<TAttribute>(Assembly assembly)
            where TAttribute : Attribute
        {
            foreach (TAttribute attribute in
                assembly.GetCustomAttributes(typeof(TAttribute), true))
            {
                return attribute;
            }
            // Null when the assembly has no such attribute.
            return default(TAttribute);
        }
    }
}
