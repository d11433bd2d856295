/*
 * Sequence helpers: a lazy cast view over a non-generic IEnumerable, null-tolerant iteration
 * helpers, filtered projections and a depth-first search through nested items. The cast view wraps
 * the source and its enumerator without copying, and converts each item only when Current is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GARVANEX.Common.Extensions
{
    public static class IEnumerableExtensions
    {
        private class TypedEnumerable<T> : IEnumerable<T>
        {
            private IEnumerable _originalEnumerable;

            public TypedEnumerable(IEnumerable originalEnumerable)
            {
                _originalEnumerable = originalEnumerable;
            }

            #region IEnumerable<T> Members

            public IEnumerator<T> GetEnumerator()
            {
                return new TypedEnumerator(_originalEnumerable.GetEnumerator());
            }

            #endregion IEnumerable<T> Members

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                // The non-generic path returns the source enumerator directly, so items come back
                // uncast.
                return _originalEnumerable.GetEnumerator();
            }

            #endregion IEnumerable Members

            private class TypedEnumerator : IEnumerator<T>
            {
                private IEnumerator _originalEnumerator;

                #region IEnumerator<T> Members

                public TypedEnumerator(IEnumerator originalEnumerator)
                {
                    _originalEnumerator = originalEnumerator;
                }

                public T Current
                {
                    // The cast runs on every read of Current. An item that is not a T throws
                    // InvalidCastException at that read, not when As is called.
                    get { return (T)_originalEnumerator.Current; }
                }

                public void Dispose() { }

                #endregion IEnumerator<T> Members

                #region IEnumerator Members

                object IEnumerator.Current
                {
                    get { return _originalEnumerator.Current; }
                }

                public bool MoveNext()
                {
                    return _originalEnumerator.MoveNext();
                }

                public void Reset()
                {
                    _originalEnumerator.Reset();
                }

                #endregion IEnumerator Members
            }
        }

        /// Значение по умолчанию для типа элементов перечисления
        public static T Default<T>(this IEnumerable<T> collection)
        {
            // Returns default(T) without enumerating the collection, so null is accepted. T comes
            // from the collection's static type, for example null for strings and 0 for ints.
            return default(T);
        }

        /// Замена NULL-IEnumerable на пустой перечислив
        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> collection)
        {
            // A null input becomes a new empty List<T>. A non-null input is returned unchanged.
            return collection ?? new List<T>();
        }

        public static IEnumerable<T> ForAll<T>(this IEnumerable<T> collection, Action<T> action)
        {
            // A null collection is skipped and null is returned. Otherwise the action runs eagerly
            // on every item, and the same instance is returned so calls can be chained.
            if (collection != null)
            {
                foreach (T item in collection)
                {
                    action(item);
                }
            }
            return collection;
        }
        public static IEnumerable<T> ForAll<T>(this IEnumerable<T> collection, Action<T, int> action)
        {
            if (collection != null)
            {
                // The index counts items from 0, so a, b, c are passed with 0, 1, 2.
                int i = 0;
                foreach (T item in collection)
                {
                    action(item, i);
                    i++;
                }
            }
            return collection;
        }


        public static IEnumerable<T> As<T>(this IEnumerable enumerable)
        {
            // Wrapping null succeeds here. The failure comes later, when enumeration calls
            // GetEnumerator on the null source.
            return new TypedEnumerable<T>(enumerable);
        }

        public static IEnumerable<TResult> Select<TItem, TResult>(this IEnumerable<TItem> enumerable, Func<TItem, bool> predicate, Func<TItem, TResult> selector)
        {
            // This is an iterator, so nothing runs until the result is enumerated. The predicate
            // is called once per item, and the selector only for items that pass.
            foreach (var item in enumerable)
            {
                if (predicate(item))
                    yield return selector(item);
            }
        }

        public static IEnumerable<TResult> Select<TItem, TResult>(this IEnumerable<TItem> enumerable, Func<TItem, int, bool> predicate, Func<TItem, int, TResult> selector)
        {
            // i is the position in the source, not in the output. With items a, b, c and a
            // predicate that accepts only index 1, the selector receives (b, 1).
            int i = 0;
            foreach (var item in enumerable)
            {
                if (predicate(item, i))
                    yield return selector(item, i);
                i++;
            }
        }

        /// <summary>
        /// Рекурсивный поиск элемента в списке
        /// </summary>
        /// <param name="collection">Список элементов</param>
        /// <param name="predicate">Функция-предикат </param>
        /// <param name="getChildrenFunction">Функция извлечения дочерних элементов. Если null - поиск идёт только по первому уровню вложенности</param>
        /// <returns>Первый элемент, удовлетворяющий условиям поиска или null</returns>
        public static TItem RecursiveFind<TItem>(this IEnumerable<TItem> collection, Predicate<TItem> predicate, Func<TItem, IEnumerable<TItem>> getChildrenFunction)
            where TItem:class
        {
            // The search is depth-first and pre-order: each item is tested before its children,
            // and its whole subtree is searched before its next sibling. For [A with child B, C]
            // where only B and C match, B is returned.
            if(collection != null)
            {
                foreach (TItem item in collection)
                {
                    if (predicate(item))
                        return item;
                    if (getChildrenFunction != null)
                    {
                        // A null child sequence is fine, because the recursive call returns null
                        // for it.
                        IEnumerable<TItem> children = getChildrenFunction(item);
                        TItem childrenResult = RecursiveFind(children, predicate, getChildrenFunction);
                        if (childrenResult != null)
                            return childrenResult;
                    }
                }
            }
            return null;
        }
    }
}
