using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using GARVANEX.Common.Utils;



namespace GARVANEX.VersionVerification
{
  ///<summary>
  /// Designed to iterate through a collection of sets.
  /// An example of result: {A, B} and {1, 2} and {x;y;z} result in
  /// {"A1x","A1y","A1z","A2x","A2y","A2z","B1x","B1y","B1z","B2x","B2y","B2z"}.
  ///</summary>
  [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes",
    Justification="Yes, I know there's no sense to use ForEach over ValueSetCollectionIterator")]
  internal class ValueSetCollectionIterator
  {
    ///<summary>
    /// Initializes an instance of this class.
    ///</summary>
    ///<remarks>
    /// There's a limitation: the objects in valueSets must not be the same, otherwise valueSets will be Reset()
    /// while we are NotEmpty() on another object. The requirement, oversimplified: 
    /// all objects in the valueSets collection must implement different _data sets_. 
    /// So calling this constructor with two distinct ValueSetEnumerator instances, created for the same string[] array,
    /// will lead to an ArgumentException being thrown.
    ///</remarks>
    ///<param name="valueSets">
    /// Collection of independent ValueSetEnumerator objects.
    /// Think of it as a set of sets (a collection of collections).
    ///</param>
    ///<exception cref="ArgumentException">
    /// If the valueSets parameter contains two same objects (in the sense that op ReferenceEquals() 
    /// applied to them succeeds).
    ///</exception>
    ///<param name="formatString">
    /// String that will be used as the argument when calling string.Format() to retrieve the formatted value.
    /// Placeholders inside this string must have the following format: {0}, {1}, e.t.c. Naturally, the
    /// index must be between 0 and the number of sequences determined by valueSets, reduced by 1.
    /// If not specified and an attempt is made to read the formatted value, the
    /// <see cref="InvalidOperationException"/> will be thrown.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInUnexpectedLocations",
      Justification="ApplicationLogicException thrown in this case indicates a serious structural problem and " +
                    "cannot be retrieved.")]
    public ValueSetCollectionIterator(IEnumerable<ValueSetEnumerator> valueSets, string formatString)
    {
      // A null collection is rejected before it is copied, so the copy below never sees null.
      ArgumentsChecker.ThrowIfIsNull(valueSets, "valueSets");
      // The sets are copied into a private list, so changes the caller makes to its own collection
      // later do not affect the iteration order.
      this.valueSets = new List<ValueSetEnumerator>(valueSets);

      // With no sets there is nothing to combine: NextCombination returns false at once, and the
      // format string is the only value the iterator can give, so it must not be null or empty.
      if (this.valueSets.Count == 0)
      {
        enumeratedAllValues = true;

        ArgumentsChecker.ThrowIfStringIsNullOrEmpty(formatString, "formatString");
      }

      // Two identical entries would share one position, so advancing one would reset the other and
      // the combinations would never finish properly.
      EnsureIteratorDidNotGetTwoSameObjects(this.valueSets);

      this.formatString = formatString;
      // A null format string is allowed only when there is at least one set; GetFormattedValue
      // then throws instead of formatting.
      supportsFormattedValues = (this.formatString != null);
    }

    ///<summary>
    /// Initializes an instance of this class.
    ///</summary>
    ///<remarks>
    /// There's a limitation: the objects in valueSets must not be the same, otherwise valueSets will be Reset()
    /// while we are NotEmpty() on another object. The requirement, oversimplified: 
    /// all objects in the valueSets collection must implement different _data sets_. 
    /// So calling this constructor with two distinct ValueSetEnumerator instances, created for the same string[] array,
    /// will lead to an ArgumentException being thrown.
    ///</remarks>
    ///<param name="valueSets">
    /// Collection of independent ValueSetEnumerator objects.
    /// Think of it as a set of sets (a collection of collections).
    ///</param>
    ///<exception cref="ArgumentException">
    /// If the valueSets parameter contains two same objects (in the sense that op ReferenceEquals() 
    /// applied to them succeeds).
    ///</exception>
    public ValueSetCollectionIterator(IEnumerable<ValueSetEnumerator> valueSets) :
      this(valueSets, formatString: null)
    {
    }

    /// <summary>
    /// Throws an <see cref="ArgumentException"/> in case valueSets contains the same object twice.
    /// </summary>
    /// <param name="valueSets">ValueSetEnumerator objects to check for "not same objects" requirement.</param>
    private static void EnsureIteratorDidNotGetTwoSameObjects(IList<ValueSetEnumerator> valueSets)
    {
      // Pairwise check by reference, quadratic in the number of sets, which stays small here.
      for (int i = 0; i < valueSets.Count; i++)
      {
        ValueSetEnumerator potentialDuplicateElement = valueSets[i];
        for (int j = i + 1; j < valueSets.Count; j++)
        {
          if (object.ReferenceEquals(potentialDuplicateElement, valueSets[j]))
          {
            throw new ArgumentException(Messages.ArgumentExceptionIteratorValueSetsMustBeIndependent, "valueSets");
          }
        }
      }
    }

    ///<summary>
    /// Returns the <see cref="ValueSetEnumerator.Current"/> value
    /// of the ValueSetEnumerator object, contained in the valueSets collection at the specified index. 
    /// An ArgumentOutOfRangeException is thrown if the index is out of bounds; an InvalidOperationException
    /// may be thrown by the read methods of the ValueSetEnumerator object being retrieved.
    ///</summary>
    ///<remarks>
    /// Enumeration over any of the sets may throw an exception. Read the ValueSetEnumerator.Current description
    /// for info. 
    ///</remarks>
    ///<returns>
    /// ValueSetEnumerator.Current value of the ValueSetEnumerator object, contained in the valueSets collection
    /// at the specified index.
    ///</returns>
    public string Value(int index)
    {
      // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
      return valueSets[index].Current;
    }

    ///<summary>
    /// True in case the iterator got the format string specified within the constructor. 
    ///</summary>
    public bool SupportsFormattedValues
    {
      get
      {
        return supportsFormattedValues;
      }
    }

    /// <summary>
    /// Provides the formatted value of the current set. Called right after the construction, will return the value
    /// of the first set.
    /// Strictly speaking, there is an upper limit on the combinations number the iterator could provide. 
    /// When exceeded, further iteration is impossible.
    /// </summary>
    /// <returns>Formatted value of the current set.</returns>
    /// <exception cref="InvalidOperationException">
    /// If this instance has no format string specified or the value could not be parsed due to incorrect
    /// format string specification (some placeholders where not provided, exceeded the sets number, e.t.c).
    /// </exception>
    [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInUnexpectedLocations", 
      Justification="Desired. Clients should rather check the SupportsFormattedValues property than retrieve the " +
                    "specified format string (it's a private member).")]
    public string GetFormattedValue()
    {
      if (!supportsFormattedValues)
      {
        throw new InvalidOperationException(Messages.InvalidOperationExceptionFormatStringNotSpecified);
      }

      // Placeholder {i} takes the current value of set i, so the format string's indexes must stay
      // below the number of sets.
      object[] valuesToSubstitute = new object[valueSets.Count];
      for (int i = 0; i < valueSets.Count; i++)
      {
        valuesToSubstitute[i] = valueSets[i].Current;
      }

      // The invariant culture keeps the result the same whatever the thread culture is.
      return string.Format(CultureInfo.InvariantCulture, formatString, valuesToSubstitute);
    }

    ///<summary>
    /// Moves forwards through all combinations of sets values as if incrementing or adding one digit in a number.
    /// For example, consider two sets {A, B} and {1, 2}. That, when moving forwards, will result in:
    /// {A, 1} -> {A, 2} -> {B, 1} -> {B, 2}.
    ///</summary>
    ///<returns>
    /// True if moved forward successfully, false if all combinations were retrieved. 
    /// Once all combinations are retrieved, further calls return false until <see cref="Reset"/> is called.
    ///</returns>
    public bool NextCombination()
    {
      // Once exhausted, or with no sets at all, the iterator stays at false until Reset is called.
      if (!enumeratedAllValues && valueSets.Count > 0)
      {
        // The last set changes fastest, like the lowest digit of a number: {A,B} x {1,2} gives A1,
        // A2, B1, B2.
        int i = valueSets.Count - 1;

        ValueSetEnumerator enumeratorToUse = valueSets[i];
        while (!enumeratorToUse.MoveNext())
        {
          // The set that ran out is rewound and the carry moves to the set on its left.
          enumeratorToUse.Reset();
          i--;

          // A carry past the first set means every combination has been produced.
          if (i < 0)
          {
            enumeratedAllValues = true;
            return false;
          }

          enumeratorToUse = valueSets[i];          
        }

        return true;
      }

      // Also reached with zero sets, so an empty iterator reports no further combinations.
      enumeratedAllValues = true;
      return false;
    }

    ///<summary>
    /// Resets the state of the ValueSetCollectionIterator for repeated enumeration over all its element-sets.
    /// In case there's a need to restart (for instance an empty iterator is created) - be sure to provide new
    /// enumerator objects.
    ///</summary>
    public void Reset()
    {
      foreach (ValueSetEnumerator valueSet in valueSets)
      {
        valueSet.Reset();
      }

      // Callers read the first combination right after Reset, before the first NextCombination, so
      // this assumes ValueSetEnumerator.Reset leaves Current on the first value.
      enumeratedAllValues = false;
    }

    /// <summary>
    /// Collection of our value sets.
    /// </summary>
    private List<ValueSetEnumerator> valueSets;

    /// <summary>
    /// Will be set to True when all combinations are retrieved. 
    /// </summary>
    private bool enumeratedAllValues;

    /// <summary>
    /// Format string provided to usa via constructor.
    /// </summary>
    private string formatString;

    /// <summary>
    /// Whether we support formatted values or not. In case formatString is null, it will be set to false.
    /// </summary>
    private bool supportsFormattedValues;
  }
}
