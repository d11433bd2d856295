using System;
using System.Globalization;
using System.Text.RegularExpressions;

using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.Contracts;

namespace GARVANEX.VersionVerification.VersionValidation
{
  /// <summary>
  /// An implementation of IVersionValidator capable of acquiring the regular expression from the
  /// initialization data and performing the verification-related actions using this expression.
  /// </summary>
  public class ControllerOfVersionConformityToRegularExpression : IVersionValidator
  {
    /// <summary>
    /// Checks whether the whole string representation of the version matches the regular expression
    /// provided as the initialization data.
    /// </summary>
    /// <returns>True if the version matches the regular expression, false otherwise.</returns>
    /// <exception cref="VersionControllerConfigurationException">
    /// Is thrown in case the wrong type of validatorInitializationData is provided (should be a string casted to object)
    /// or the regular expression is invalid.
    /// </exception>
    public bool IsVersionValid(Version versionToValidate, object validatorInitializationData)
    {
      ArgumentsChecker.ThrowIfIsNull(versionToValidate, "versionToValidate");

      // Only a string can serve as the pattern; other types and null are rejected the same way.
      string controllerInitializer = validatorInitializationData as string;
      if (controllerInitializer == null)
      {
        throw new VersionControllerConfigurationException(Messages.VersionControllerConfigurationExceptionConfigurationDataIsNotAString);
      }

      try
      {
        // The Regex constructor throws ArgumentException for an invalid pattern, and the catch
        // below turns it into a configuration error.
        Regex versionConformityRegex = new Regex(@"\A(?:" + controllerInitializer + @")\z");

        string debuggedVersionString = versionToValidate.ToString();

        return versionConformityRegex.Match(debuggedVersionString).Value.Equals(debuggedVersionString, StringComparison.Ordinal);
      }
      catch (ArgumentException)
      {
        throw new VersionControllerConfigurationException(
          string.Format(CultureInfo.CurrentCulture, Messages.VersionControllerConfigurationExceptionBadRegexTemplate, controllerInitializer)
        );
      }
    }
  }
}
