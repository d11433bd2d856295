using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;

using GARVANEX.Common.Utils;

using GARVANEX.VersionVerification.BuildingRegistry;
using GARVANEX.VersionVerification.VersionValidation;

namespace GARVANEX.VersionVerification
{
  /// <summary>
  /// Incapsulates some logic allowing to deal with version templates.
  /// </summary>
  internal static class VersionTemplatesInspector
  {
    #region Versions and templates syntax related constants.

    /// <summary>
    /// A version template has four parts separated by the character defined below.
    /// </summary>
    private const char VersionComponentsSeparator = '.';

    /// <summary>
    /// Number of components in a version template.
    /// </summary>
    private const int NumberOfVersionComponents = 4;

    /// <summary>
    /// One says this wildcard makes everything possible and futher inspection useless.
    /// </summary>
    private const string Star = "*";

    /// <summary>
    /// A provided alternatives set is cut onto elements by the character defined below.
    /// </summary>
    private const char BracketedAlternativesDelimiter = ',';

    /// <summary>
    /// The opening bracket specifying beginning of a bracketed alternatives set.
    /// </summary>
    private const char OpeningSquareBracket = '[';

    /// <summary>
    /// The closing bracket specifying end of a bracketed alternatives set.
    /// </summary>
    private const char ClosingSquareBracket = ']';

    /// <summary>
    /// The opening bracket for formatted representation of iterator and expression.
    /// </summary>
    private const char OpeningCurlyBracket = '{';

    /// <summary>
    /// The closing bracket for formatted representation of iterator and expression.
    /// </summary>
    private const char ClosingCurlyBracket = '}';

    /// <summary>
    /// Used in TrimStartZero.
    /// </summary>
    private const char Zero = '0';

    #endregion
    

    /// <summary>
    /// Checks whether the template defining superset includes the template defining our subset.
    /// </summary>
    /// <param name="subsetToBe">The minimal set.</param>
    /// <param name="supersetToBe">The maximal set.</param>
    /// <exception cref="ArgumentException">Is thrown if the expressions are invalid.</exception>
    /// <returns>True if the superset-subset relation holds, false otherwise.</returns>
    public static bool DoExpressionsDefineASupersetAndASubset(
      VersionWildcardExpression subsetToBe, VersionWildcardExpression supersetToBe)
    {
      ArgumentsChecker.ThrowIfIsNull(subsetToBe, "subsetToBe");
      ArgumentsChecker.ThrowIfIsNull(supersetToBe, "supersetToBe");
    
      return DoExpressionsDefineASupersetAndASubset(subsetToBe.Expression, supersetToBe.Expression);
    }

    
    /// <summary>
    /// Checks whether the template defining superset includes the template defining our subset.
    /// Only wildcards accepted as arguments.
    /// </summary>
    /// <param name="subsetToBe">The minimal set (wildcard).</param>
    /// <param name="supersetToBe">The maximal set (wildcard).</param>
    /// <exception cref="ArgumentException">Is thrown if the expressions are invalid.</exception>
    /// <returns>True if the superset-subset relation holds, false otherwise.</returns>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", 
      Justification= "I don't think this method can easily be split onto smaller ones - not many benefits though.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", 
      Justification= "Arguments checked. Apparently Microsoft's analysis tool didn't understand "+
                     "the .Split() thing return should be checked for nulls.")]
    private static bool DoExpressionsDefineASupersetAndASubset(string subsetToBe, string supersetToBe)
    {
      // Both templates must split into exactly four dot-separated parts, for example "4.3.*.1";
      // any other count throws.
      string[] componentsOfSuperset = supersetToBe.Split(VersionComponentsSeparator);
      string[] componentsOfSubset = subsetToBe.Split(VersionComponentsSeparator);
      if (componentsOfSubset.Length != NumberOfVersionComponents ||
          componentsOfSuperset.Length != NumberOfVersionComponents)
      {
        throw new ArgumentException(Messages.ArgumentExceptionBothTemplatesMustHaveFourVersionComponents);
      }

      // Parts are compared position by position, and the first part that is not covered makes the
      // whole template fail.
      for (int i = 0; i < NumberOfVersionComponents; i++)
      {
        if (!DoWeHaveASupersetAndASubset(componentsOfSubset[i], componentsOfSuperset[i]))
        {
          return false;
        }
      }

      return true;
    }

    #region Requirements consistency checking stuff

    /// <summary>
    /// Checks whether our version requirement on assembly conflicts with the version requirement for the superset.
    /// A simple example (comparing an assembly vs an SQL Server database):
    /// if <paramref name="subsetToBe"/> requires majors 4.3.2.1 and minors 5.10, when providing "4.3" as 
    /// <paramref name="supersetToBe"/> compatibility will be retrieved (so the inspector will return true).
    /// But, when providing "4.2" as <paramref name="supersetToBe"/>, incompatibility will be detected and the 
    /// inspector will return false.
    /// </summary>
    /// <param name="subsetToBe">Our assembly version conformity template.</param>
    /// <param name="supersetToBe">Database template.</param>
    /// <returns>True if compatibility is retrieved, false otherwise.</returns>
    /// <exception cref="ArgumentException">Is thrown if the expressions are invalid.</exception>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
      Justification = "To be fixed. http://tickets.example/proj/VERSIONING/issues/VERSIONING-287")]
    public static bool CheckRequirementsСonsistency(
      VersionWildcardExpression subsetToBe, VersionWildcardExpression supersetToBe)
    {
      ArgumentsChecker.ThrowIfIsNull(subsetToBe, "subsetToBe");
      ArgumentsChecker.ThrowIfIsNull(supersetToBe, "supersetToBe");

      // Every version in the subset's white list must be covered by at least one version in the
      // superset's white list. An empty subset list passes.
      foreach (string requirementFromComponentWhiteList in subsetToBe.VersionWhiteList.Versions)
      {
        if (!IsSubset(requirementFromComponentWhiteList, supersetToBe.VersionWhiteList.Versions))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Checks whether the superset is a superset of the subset. Both are represented by expressions.
    /// </summary>
    /// <param name="subsetToBe">The minimal set.</param>
    /// <param name="supersetsToBe">The collection of templates (supersets). One of them should be a superset for our subset.</param>
    /// <exception cref="ArgumentException">Is thrown if a regular expression provided is invalid.</exception>
    /// <returns>
    /// True if the subset is found in the superset collection, false otherwise (which means a failure).
    /// </returns>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
      Justification = "To be fixed. http://tickets.example/proj/VERSIONING/issues/VERSIONING-287")]
    private static bool IsSubset(string subsetToBe, ReadOnlyCollection<string> supersetsToBe)
    {
      ArgumentsChecker.ThrowIfIsNull(subsetToBe, "subsetToBe");
      // An empty superset white list throws instead of returning false.
      ArgumentsChecker.ThrowIfCollectionIsNullOrEmpty(supersetsToBe, "supersetsToBe");

      foreach (string supersetToBe in supersetsToBe)
      {
        if (DoExpressionsDefineASupersetAndASubset(subsetToBe, supersetToBe))
          return true;
      }

      return false;
    }

    /// <summary>
    /// Trims zeroes from the start of the <paramref name="versionNumber"/> string.
    /// </summary>
    /// <param name="versionNumber">The string to trip.</param>
    /// <returns>
    /// The string, containing stripped zeroes in case at least one non-zero is found; null, empty or whitespace
    /// if provided <paramref name="versionNumber"/> was of the same kind; "0" in case the string contained
    /// zeroes only; the string itself if the input was neither of the cases above.
    /// </returns>
    private static string TrimStartZero(string versionNumber)
    {
      // Null and empty strings are returned unchanged.
      if (string.IsNullOrEmpty(versionNumber)) return versionNumber;

      string result = versionNumber.Trim();
      // Whitespace-only input is returned as it was, untrimmed.
      if (string.IsNullOrEmpty(result)) return versionNumber;

      result = result.TrimStart(Zero);
      // A string made only of zeros, such as "000", becomes "0" so that it still equals a plain
      // "0".
      if (string.IsNullOrEmpty(result)) return Zero.ToString();

      return result;
    }

    ///<summary>
    /// Checks if our subset-to-be-doctrine indeed boils down to being a doctrin on a subset given there's a 
    /// superset-to-be doctrine to mitigate with. 
    ///</summary>
    /// <remarks>
    /// This is one of the "squares" of the task to check the subset-to-be and superset-to-be rules consistency. 
    /// Both parameters, here, are treated as just expressions, representing a requirement. It's recommended not
    /// to use expressions like "[0-9]*[0-9]*[0-9]*[0-9]*" - every combination of the bracketed alternatives of
    /// the subset is compared against the superset.
    ///</remarks>
    ///<example>
    /// The following uses might be regarded as meaningful and supported:
    /// - A*B* in relation to *
    /// - A*B* in relation to A[X,Y]B[0-9]
    /// - A*B*C* in relation to A*A*[X,Y]*B[1,2,3]*C*
    /// Some, on the contrary, will cause unwanted behaviour:
    /// - [0-9]*[0-9]*[0-9]*[0-9]* in relation to [0-9][9]*[0-9]*[0-9]*
    /// - [0-9] in relation to [0-9]*.
    /// And they might be regarded as nonsense:
    /// - [0-9]* in relation to [0-9]
    /// - [0-9]*[0-9]*[0-9]*[0-9]*[0-9]* in relation to [0-9].
    ///</example>
    /// <param name="subsetToBe">
    /// This one should be the minimal set the superset should provide us with.
    /// </param>
    /// <param name="supersetToBe">
    /// This one should be the maximal set. 
    /// </param>
    /// <returns>
    /// True if the subset rule derived from subsetToBe definition is consistent with the maximal set defined by
    /// the supersetToBe.
    /// </returns>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", 
      Justification="Nothing I could do with that.")]
    private static bool DoWeHaveASupersetAndASubset(string subsetToBe, string supersetToBe)
    {
      // The ordinal equality check runs before zeros are trimmed, so "01" and "1" are told apart
      // only by the number comparison further down.
      if (subsetToBe.Equals(supersetToBe, StringComparison.Ordinal))
      {
        return true;
      }

      if (supersetToBe.Equals(Star, StringComparison.Ordinal))
      {
        return true;
      }

      // Apart from the cases above, let's assume this is not a subset.
      if (subsetToBe.Equals(Star, StringComparison.Ordinal))
      {
        return false;
      }

      // With leading zeros removed, "007" and "7" compare as the same number.
      subsetToBe = TrimStartZero(subsetToBe);
      supersetToBe = TrimStartZero(supersetToBe);

      bool subsetIsANumber = IsANumber(subsetToBe);
      bool supersetIsANumber = IsANumber(supersetToBe);

      // Two plain numbers match only when their trimmed text is identical.
      if (subsetIsANumber && supersetIsANumber)
      {
        return subsetToBe.Equals(supersetToBe, StringComparison.Ordinal);
      }

      if (subsetIsANumber)
      {
        // A concrete number is matched directly against the superset wildcard.
        return ControllerOfVersionConformityToWildcardExpression.UnsafeMatchWildcardWithString(
          supersetToBe, subsetToBe
        );
      }

      // A pattern can never fit inside a single fixed number, so this is treated as not a subset.
      if (supersetIsANumber)
      {
        return false;
      }

      // Every expansion of the subset's bracketed alternatives has to match the superset. For
      // example, "1[2,3]" expands to "12" and "13".
      ValueSetCollectionIterator setCollectionIteratorForSubset = 
        CreateSetCollectionIteratorFromWildcardExpression(subsetToBe);
      bool conformityResult = true;
      // Reset puts the iterator on its first combination, which the do-loop checks before
      // advancing.
      setCollectionIteratorForSubset.Reset();

      do
      {
        // Stars left in the expanded subset text are passed to the matcher as literal characters
        // of the string being tested.
        conformityResult &= ControllerOfVersionConformityToWildcardExpression.UnsafeMatchWildcardWithString(
          supersetToBe, setCollectionIteratorForSubset.GetFormattedValue() 
        );
      }
      while (setCollectionIteratorForSubset.NextCombination() && conformityResult != false);

      return conformityResult;
    }

    /// <summary>
    /// Returns a ValueSetCollectionIterator object initialized so as to render a set of strings conforming to the 
    /// provided version expression.
    /// </summary>
    /// <param name="wildcardExpression">The version wildcard expression to create the iterator from.</param>
    /// <returns>The initialized iterator.</returns>
    /// <remarks>
    /// If the expression contained no "character sets" (enclosed in squared brackets), the iterator may be said
    /// empty. It does support formatted value.
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
      Justification = "To be fixed. http://tickets.example/proj/VERSIONING/issues/VERSIONING-287")]
    private static ValueSetCollectionIterator CreateSetCollectionIteratorFromWildcardExpression(string wildcardExpression)
    {
      // We will scan the expression with help of this one.
      Regex filter = new Regex("\\[[^\\[\\]]*\\]");

      // For the formatted string purpose.
      int numberOfValueSetEnumerators = 0;
      // lastMatchEnd marks where the literal text not yet copied into the format string begins.
      int lastMatchEnd = 0;

      // The regex finds innermost "[...]" groups with no nested brackets. "1[2,3]*" gives the
      // format string "1{0}*" and one set {2,3}.
      MatchCollection matches = filter.Matches(wildcardExpression);
      StringBuilder formatString = new StringBuilder(wildcardExpression.Length);
      List<ValueSetEnumerator> valueSets = new List<ValueSetEnumerator>();

      foreach (Match match in matches)
      {
        // Alternatives are split on commas only, so a range such as "0-9" stays a single literal
        // alternative.
        string[] alternatives = match.Value.Trim(OpeningSquareBracket, ClosingSquareBracket)
          .Split(BracketedAlternativesDelimiter);

        valueSets.Add(new ValueSetEnumerator(alternatives));

        // Fill the format string now.
        // Append chars from the last end and up to the start of a match just found.
        formatString.Append(wildcardExpression.Substring(lastMatchEnd, match.Index - lastMatchEnd));

        // _Append(current number of the value set)
        formatString.Append(OpeningCurlyBracket);
        // Each bracket group becomes placeholder {n}, numbered in the order the groups appear,
        // which matches the order of the sets.
        formatString.Append(numberOfValueSetEnumerators);
        formatString.Append(ClosingCurlyBracket);

        // Raise the value set enumerators number and advance the next match start pointer.
        numberOfValueSetEnumerators++;
        // Moves the copy position past the bracket group, so the literal text after it is copied
        // on the next match or by the tail step.
        lastMatchEnd = match.Index + match.Length;
      }

      // Add the rest of the expression contents to our format string.
      if (lastMatchEnd < wildcardExpression.Length)
      {
        formatString.Append(wildcardExpression.Substring(lastMatchEnd, wildcardExpression.Length - lastMatchEnd));
      }

      // Literal braces in the expression are not escaped, so an expression containing { or } can
      // make string.Format throw.
      return new ValueSetCollectionIterator(valueSets, formatString.ToString());
    }

    /// <summary>
    /// Checks if the provided string represents a number.
    /// </summary>
    /// <param name="text">String to check.</param>
    /// <returns>True if the provided value is a number, false otherwise.</returns>
    private static bool IsANumber(string text)
    {
      long parsedResult;

      // Int64.TryParse accepts a leading sign and surrounding whitespace, and values too large for
      // Int64 are not treated as numbers.
      return Int64.TryParse(text, out parsedResult);
    }

    #endregion
  }
}
