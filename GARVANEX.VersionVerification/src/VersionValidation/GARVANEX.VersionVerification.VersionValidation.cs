using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Contracts;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification;

namespace GARVANEX.VersionVerification.VersionValidation
{
    /// <summary>
    /// Controller of version conformity to wildcard expression. Validates provided version using validator-initialized
    /// wildcard expression.
    /// </summary>
    /// <remarks>
    /// Wildcards use square brackets to denote lists:
    /// 1.*.*.1 (any)
    /// 1.[1,2,3].1.1 (list):
    /// </remarks>
    public class ControllerOfVersionConformityToWildcardExpression : IVersionValidator 
    {
        /// <summary>
        /// Checks versions using IsVersionValid method from ControllerOfVersionConformityToRegularExpression.
        /// </summary>
        /// <param name="versionToValidate">Version of Subsystem component obtained from IModuleInfo or IFileVersionProvider</param>
        /// <param name="validatorInitializationData">Expected version wildcard</param>
        /// <returns>
        /// True if provided version is conformed by wildcard, false otherwise.
        /// </returns>
        /// <exception cref="VersionControllerConfigurationException">Thrown if validatorInitializationData is not a string or is not a valid wildcard</exception>
        public bool IsVersionValid(Version versionToValidate, object validatorInitializationData)
        {
            ArgumentsChecker.ThrowIfIsNull(versionToValidate, "versionToValidate");
            
            // The "as" cast makes a non-string and a null both fall through to the same
            // configuration error.
            string wildcardMask = validatorInitializationData as string;
            if (null == wildcardMask)
            {
                throw new VersionControllerConfigurationException(Messages.VersionControllerConfigurationExceptionConfigurationDataIsNotAString); 
            }

            string versionWildcardRegExpression;
            try
            {
                // The mask is checked against the four-part template before it is converted, so
                // the regular expression is always built from a validated wildcard.
                VersionWildcardExpressionValidator.ValidateVersionWildcard(wildcardMask);
            }
            catch (ValidationException exception)
            {
                throw new VersionControllerConfigurationException(
                    string.Format(CultureInfo.CurrentCulture, 
                        Messages.VersionControllerConfigurationExceptionControllerValidationFailed, wildcardMask, exception.Message));
            }

            // Example: "1.[1,2].*.1" becomes "1.(1|2)..*.1". The dots are left unescaped, so each
            // dot matches any character.
            versionWildcardRegExpression = ConvertWildcardToReqularExpression(wildcardMask);
            return regularExpressionVersionsValidator.IsVersionValid(versionToValidate, versionWildcardRegExpression);
        }

        /// <summary>
        /// Nothing here checks the wildcard against the template first, so the caller must pass a
        /// well-formed expression.
        /// </summary>
        internal static bool UnsafeMatchWildcardWithString(string wildcardExpression, string text)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(wildcardExpression, "wildcardExpression");
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(text, "text");

            string versionWildcardRegExpression = ConvertWildcardToReqularExpression(wildcardExpression);
            
            var regEx = new Regex(@"\A(?:" + versionWildcardRegExpression + @")\z");
            // The pattern is anchored and the match must equal the whole text, so a partial match
            // counts as a failure, and of two alternatives the one that spans the text is taken.
            return (regEx.Match(text).Value.Equals(text, StringComparison.Ordinal));
        }

        private static string ConvertWildcardToReqularExpression(string wildcardExpression)
        {
            var regularExpressionBuilder = new StringBuilder(wildcardExpression);
            // "*" must be replaced first, before any other rewriting brings new characters into
            // the string.
            regularExpressionBuilder.Replace("*", ".*");
            regularExpressionBuilder.Replace('[', '(');
            regularExpressionBuilder.Replace(']', ')');
            regularExpressionBuilder.Replace(',', '|');

            return regularExpressionBuilder.ToString();
        }

        private ControllerOfVersionConformityToRegularExpression regularExpressionVersionsValidator = 
            new ControllerOfVersionConformityToRegularExpression();
    }
}
