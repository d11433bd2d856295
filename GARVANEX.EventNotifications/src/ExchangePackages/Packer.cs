/*
 * Splits a sequence into consecutive packages of at most maxPackageCount items, keeping the input
 * order. currentIndex is the position inside the open package: a package is opened at index 0 and
 * closed at index maxPackageCount - 1. Example: 5 items with a maximum of 2 give packages of 2, 2
 * and 1 items. An empty sequence gives an empty list.
 */
using System;
using System.Collections.Generic;
using GARVANEX.Common.Utils;
using GARVANEX.EventNotifications.ExchangePackages;

namespace GARVANEX.EventNotifications.ExchangePackages
{
    static class Packer 
    {
        internal static IEnumerable<Package<T>> CreatePackages<T>(IEnumerable<T> items, int maxPackageCount)
        {
            ArgumentsChecker.ThrowIfIsNull(items, "items");

            // With zero or a negative size no package could ever close, so such values are
            // rejected before any item is read.
            if (maxPackageCount <= 0)
            {
                throw new ArgumentException("Аргумент maxPackageCount содержит некорректное значение. Максимальное количество элементов пакета должно быть больше нуля. ");
            }

            List<Package<T>> result = new List<Package<T>>(); 
            int currentIndex = 0;
            Package<T> currentPackage = null;
            foreach(var item in items)
            {
                if(currentIndex == 0)
                {
                    currentPackage = new Package<T>();
                }

                currentPackage.Add(item);        
            
                // With maxPackageCount = 1 this is true on every item, so each item becomes its
                // own package.
                if(currentIndex == maxPackageCount - 1)
                {
                    result.Add(currentPackage);
                    currentPackage = null;
                    currentIndex = 0;
                }
                else
                {
                    currentIndex++;
                }
            }

            // A non-null package here is the final partial one; a package closed inside the loop
            // was already set to null.
            if(currentPackage != null)
            {   
                result.Add(currentPackage);
            }

            return result;
        }
    }

    /// <summary>
    /// Mutable list wrapper; Items exposes the backing list itself, typed only as IEnumerable.
    /// </summary>
    class Package<T> 
    {
        List<T> _items = new List<T>();
        internal IEnumerable<T> Items
        {
            get { return _items; }
        }

        internal void Add(T item)
        {
            _items.Add(item); 
        }

        internal int ItemsCount
        {
            get { return _items.Count; }
        }
    }
}
