using System;
using System.Collections;
using System.Collections.Generic;
using GARVANEX.Common.Utils;
using Messages = GARVANEX.VersionVerification.Messages;

namespace GARVANEX.VersionVerification
{
    /// <summary>
    /// An enumerator that iterates over a constant-size set of distinct string values.
    /// After construction or reset it is already positioned on the first value.
    /// </summary>
    internal class ValueSetEnumerator : IEnumerator<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueSetEnumerator"/> class
        /// </summary>
        /// <param name="valueSet">The set of values to iterate over</param>
        /// <exception cref="ArgumentException">Thrown if the set of values is empty or contains null</exception>
        public ValueSetEnumerator(IEnumerable<string> valueSet)
        {
            ArgumentsChecker.ThrowIfIsNull(valueSet, "valueSet");
            
            // Copying into a HashSet removes duplicates and breaks the link to the caller's
            // sequence. The order in which values are enumerated is the order of the set, not the
            // order of the input.
            this.valueSet = new HashSet<string>(valueSet);

            if (this.valueSet.Contains(null))
            {
                throw new ArgumentException(Messages.ArgumentExceptionNullsInSetAreNotAllowed, "valueSet");
            }

            // This check runs after duplicates are removed, so an input that is empty has no
            // values to offer.
            if (this.valueSet.Count < 1)
            {
                throw new ArgumentException(Messages.ArgumentExceptionOneSetValueMinimum, "valueSet");
            }

            InitializeEnumerator();
        }

        /// <summary>
        /// Gets the current value
        /// </summary>
        public string Current
        {
            get 
            {
                EnsureTheObjectHasNotBeenDisposed();
                // This is valid right after construction or Reset, because InitializeEnumerator
                // has already moved to the first value.
                return enumerator.Current;
            }
        }

        /// <summary>
        /// Implements releasing of unmanaged resources
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                enumerator.Dispose();
                disposed = true;
                GC.SuppressFinalize(this);
            }
        }
        
        object IEnumerator.Current
        {
            get 
            {
                EnsureTheObjectHasNotBeenDisposed();
                return enumerator.Current; 
            }
        }

        /// <summary>
        /// Advances the enumerator to the next element.
        /// </summary>
        /// <returns>True if the next element is valid, False if the enumerator has passed the end of the collection.</returns>
        public bool MoveNext()
        {
            // The first MoveNext after construction or Reset goes to the second value, and the
            // first value is reached only through Current.
            EnsureTheObjectHasNotBeenDisposed();

            if (!enumerator.MoveNext())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the enumerator
        /// </summary>
        public void Reset()
        {
            EnsureTheObjectHasNotBeenDisposed();
            InitializeEnumerator();
        }

        /// <summary>
        /// A HashSet enumerator is a struct, so it is replaced here with a fresh copy rather than
        /// reset in place.
        /// </summary>
        private void InitializeEnumerator()
        {
            enumerator = valueSet.GetEnumerator();
            // The result is ignored; the constructor has already ensured that the set has at least
            // one value.
            enumerator.MoveNext();
        }

        private void EnsureTheObjectHasNotBeenDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(typeof(ValueSetEnumerator).FullName);
            }
        }

        private HashSet<string> valueSet;
        private HashSet<string>.Enumerator enumerator;
        private bool disposed;
    }
}
