using System;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.BuildingRegistry;
using GARVANEX.VersionVerification.Contracts;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification.VersionValidation
{
    /// <summary>
    /// Used to verify that a version conforms to a white list.
    /// </summary>
    /// <threadsafety instance="false" />
    public class ControllerOfVersionConformityToWhiteList : IVersionValidator
    {
        /// <summary>
        /// Determines whether the specified version to validate is valid.
        /// </summary>
        /// <param name="versionToValidate">The version to validate.</param>
        /// <param name="validatorInitializationData">A data used to initialize a validator.</param>
        /// <returns>
        ///   <c>true</c> if the specified version to validate is valid; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="VersionControllerConfigurationException">
        ///     Wrong inner or outer validation template.
        /// </exception>
        public bool IsVersionValid(Version versionToValidate, object validatorInitializationData)
        {
            ArgumentsChecker.ThrowIfIsNull(versionToValidate, "versionToValidate");

            // The initialization data must be a string holding the white list; any other type is a
            // configuration error.
            string validatorInitializationDataAsString = validatorInitializationData as string;
            if(validatorInitializationDataAsString == null)
            {
                throw new VersionControllerConfigurationException(
                    Messages.VersionControllerConfigurationExceptionConfigurationDataIsNotAString);
            }

            var versionWhiteList = new VersionWhiteList(validatorInitializationDataAsString);
            
            // The versions are tried in list order, and the first wildcard that matches gives
            // true; if none match the result is false.
            try
            {
                foreach (string version in versionWhiteList.Versions)
                {
                    if (_wildcardValidator.IsVersionValid(versionToValidate, version))
                    {
                        return true;
                    }
                }
            }
            catch(VersionControllerConfigurationException exception)
            {
                // The rethrown exception carries only the inner exception's message (or the caught
                // exception's own message when it has no inner one), and the caught exception
                // itself is not kept.
                throw new VersionControllerConfigurationException(
                    String.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        Messages.VersionControllerConfigurationExceptionControllerValidationFailed, validatorInitializationDataAsString,
                        exception.InnerException != null ? exception.InnerException.Message : exception.Message));
            }
            return false;
        }

        #region Internal data and properties

        /// <summary>
        /// This one validator instance is shared by every call on this object, which is why
        /// instances are marked as not thread-safe.
        /// </summary>
        private ControllerOfVersionConformityToWildcardExpression _wildcardValidator = 
            new ControllerOfVersionConformityToWildcardExpression();

        #endregion
    }
}
