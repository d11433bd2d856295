using System;
using System.Collections.Generic;

namespace GARVANEX.Common.Extensions
{
    /// <summary>
    /// Содержит методы расширения, используемые в приложениях.
    /// </summary>
    public static class CommonExtensions
    {
        /// <summary>
        /// Вызывает заданный делегат для указанного объекта.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="obj">Объект, для которого вызывается заданный делегат.</param>
        /// <param name="action">Делегат, который вызывается для объекта.</param>
        /// <exception cref="NullReferenceException"><paramref name="action"/> is null.</exception>
        public static void Do<T>(this T obj, Action<T> action)
        {
            // A null action causes a NullReferenceException at this call.
            action(obj);
        }

        /// <summary>
        /// Вызывает заданный делегат для указанного объекта.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="obj">Объект, для которого вызывается заданный делегат.</param>
        /// <param name="action">Делегат, который вызывается для объекта.</param>
        /// <exception cref="NullReferenceException"><paramref name="action"/> is null.</exception>
        public static void Do<T>(this T obj, Action action)
        {
            // The object itself is ignored; it only provides the fluent call syntax.
            action();
        }

        /// <summary>
        /// Вызывает заданный делегат для указанного объекта, если объект не равен ссылке <c>null</c>.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="obj">Объект для проверки.</param>
        /// <param name="action">Делегат, который вызывается для объекта.</param>
        public static void IfNotNull<T>(this T obj, Action<T> action)
        {
            // For value types this test is always true, except for a nullable that holds no value.
            if (obj != null)
                action(obj);
        }

        /// <summary>
        /// Вызывает заданный делегат для указанного объекта, если объект не равен ссылке <c>null</c>.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="obj">Объект для проверки.</param>
        /// <param name="action">Делегат, который вызывается для объекта.</param>
        public static void IfNotNull<T>(this T obj, Action action)
        {
            if (obj != null)
                action();
        }

        /// <summary>
        /// Проверяет, равен ли объект <c>null</c>, а если нет, то вызывает заданный делегат.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <typeparam name="R">Тип результата.</typeparam>
        /// <param name="obj">Объект для проверки.</param>
        /// <param name="notNullFunction">Делегат, который вызывается для объекта, не равного <c>null</c>.</param>
        /// <returns>Результат делегата или значение по умолчанию, если объект равен <c>null</c>.</returns>
        public static R IfNotNull<T, R>(this T obj, Func<T, R> notNullFunction) where T : class
        {
            // Returns default(R) on null, so the caller cannot tell a null object from a function
            // that returned the default.
            if (obj == null)
                return default(R);

            return notNullFunction(obj);
        }

        /// <summary>
        /// Проверяет, равен ли объект <c>null</c>, а если нет, то вызывает подходящий делегат.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <typeparam name="R">Тип результата.</typeparam>
        /// <param name="obj">Объект для проверки.</param>
        /// <param name="notNullFunction">Делегат, который вызывается для объекта, не равного <c>null</c>.</param>
        /// <param name="nullFunction">Делегат, который вызывается, если объект равен <c>null</c>.</param>
        /// <returns>Результат вызванного делегата.</returns>
        public static R IfNotNull<T, R>(this T obj, Func<T, R> notNullFunction, Func<R> nullFunction) where T : class
        {
            // Exactly one of the two delegates runs, and the one that is not needed is never
            // called.
            if (obj == null)
                return nullFunction();

            return notNullFunction(obj);
        }

        /// <summary>
        /// Converts a missing value to DBNull.Value, the form database parameters expect; a present
        /// value is returned boxed.
        /// </summary>
        public static object GetValueOrDBNull<T>(this Nullable<T> nullableValue) where T : struct
        {
            if (nullableValue.HasValue)
                return nullableValue.Value;
            else
                return DBNull.Value;
        }

        /// <summary>
        /// Returns a <see cref="System.Collections.Generic.List{T}"/>, 
        /// containing the elements of type T passed in elementsToAdd.
        /// The sample object has no influence on content of the returned List collection.
        /// It is used for the sake of convenient syntax.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sample">The sample object used for typing</param>
        /// <returns>
        /// A List{T}, containing only elementsToAdd.
        /// </returns>
        /// <example>
        /// var query = from item in itemCollection
        ///         where item.Name == "Name"
        ///         select (new {
        ///             item.Property,
        ///             FirstSet = item.Set.Item,
        ///             SecondSet = new int[0].MakeListOfThisType()
        ///         });
        ///foreach(var item in query)
        ///{
        ///    item.SecondSet.Add(item.FirstSet.Item);
        ///    item.SecondSet.Add(item.FirstSet.Value);
        ///}
        /// </example>
        public static List<T> MakeListOfThisType<T>(this T sample, params T[] elementsToAdd)
        {
            // The sample is ignored and only fixes T; a null elementsToAdd makes the List
            // constructor throw.
            List<T> result = new List<T>(elementsToAdd);
            return result;
        }

        /// <summary>
        /// Copies the sequence into a new list, so later changes to the source do not affect the
        /// result.
        /// </summary>
        public static List<T> MakeListOfThisType<T>(this T sample, IEnumerable<T> elementsToAdd)
        {
            List<T> result = new List<T>(elementsToAdd);
            return result;
        }

        /// <summary>
        /// Returns an <see cref="System.Collections.Generic.List{T}"/>, 
        /// containing items of the same type T as source element type.
        /// The source collection object has no influence on content of the returned List collection.
        /// It is used for the sake of convenient syntax.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sampleCollection">The source collection object to be used for typing</param>
        /// <returns>
        /// An <see cref="System.Collections.Generic.List{T}"/>, 
        /// containing only elementsToAdd.
        /// </returns>
        /// <example>
        /// Take a look at this example: it's very similar to IList sample but here typing 
        /// is taken from LINQ query itself. It also creates a list from passed values.
        /// 
        /// var query = from item in itemCollection
        ///         where item.Name == "Name"
        ///         select (new {
        ///             item.Property,
        ///             FirstSet = item.Set.Item,
        ///             SecondSet = item.Set.MakeListOfThisType(item.Set.Item.Item, item.Set.Item.Value)
        ///         });
        ///foreach(var item in query)
        ///{
        ///    item.SecondSet.Add(10); // but preffer to know something about being of List&lt;object&gt; :)
        /// }
        /// </example>
        public static List<T> MakeListOfThisType<T>(this IEnumerable<T> sampleCollection, params T[] elementsToAdd)
        {
            // Only the element type of sampleCollection is used, and the collection itself is
            // never enumerated.
            List<T> result = new List<T>(elementsToAdd);
            return result;
        }

        /// <summary>
        /// The sequence is enumerated once here, at construction, and not later.
        /// </summary>
        public static List<T> MakeListOfThisType<T>(this IEnumerable<T> sampleCollection,
                                                    IEnumerable<T> elementsToAdd)
        {
            List<T> result = new List<T>(elementsToAdd);
            return result;
        }
    }
}
