using System;
using System.Collections.Generic;

namespace GARVANEX.VersionVerification
{
    /// <summary>
    /// Converts collections between types.
    /// </summary>
    internal static class CollectionsConverter
    {
        /// <summary>
        /// Converts the collection to collection of its elements of the type <typeparamref name="TargetType" />.
        /// </summary>
        /// <typeparam name="TypeDerivedFromTarget">Type that derives from <typeparamref name="TargetType" />.</typeparam>
        /// <typeparam name="TargetType">Target type.</typeparam>
        /// <param name="collectionToConvertElementsOf">The collection to convert elements of.</param>
        /// <returns>
        /// The collection of elements of the type <typeparamref name="TargetType"/> or null if 
        /// <paramref name="collectionToConvertElementsOf"/> is null.
        /// </returns>
        public static IEnumerable<TargetType> ConvertCollection<TypeDerivedFromTarget, TargetType>(
            IEnumerable<TypeDerivedFromTarget> collectionToConvertElementsOf)
            where TypeDerivedFromTarget : TargetType
            where TargetType : class
        {
            // Null gives null instead of an empty list, so callers must decide what a null source
            // means.
            if(collectionToConvertElementsOf == null)
            {
                return null;
            }

            // Builds a new list, so the result does not change when the source sequence changes
            // later.
            List<TargetType> list = new List<TargetType>();
            foreach (TypeDerivedFromTarget item in collectionToConvertElementsOf)
            {
                list.Add(item);
            }
            return list;
        }
    }
}
