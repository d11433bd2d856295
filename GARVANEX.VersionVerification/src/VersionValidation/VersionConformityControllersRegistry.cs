using System;
using System.Globalization;
using System.Collections.Generic;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.VersionValidation;
using GARVANEX.VersionVerification;
using GARVANEX.VersionVerification.Contracts;
using Messages = GARVANEX.VersionVerification.Messages;

namespace GARVANEX.VersionVerification.VersionValidation
{
    /// <summary>
    /// Registry of all known version conformity controllers
    /// </summary>
    public class VersionConformityControllersRegistry
    {
        /// <summary>
        /// A single shared instance built when the type is initialized, with the two built-in
        /// validators already registered.
        /// </summary>
        private static VersionConformityControllersRegistry soleInstance = new VersionConformityControllersRegistry();
        
        /// <summary>
        /// An instance of the version conformity controllers registry.
        /// </summary>
        public static VersionConformityControllersRegistry Instance { get { return VersionConformityControllersRegistry.soleInstance; } }

        /// <summary>
        /// This is a plain Dictionary with no locking, so adding validators while other threads
        /// read it is not coordinated.
        /// </summary>
        private Dictionary<VersionValidationType, IVersionValidator> validatorsRegistry = new Dictionary<VersionValidationType, IVersionValidator>();

        private VersionConformityControllersRegistry()
        {
            AddVersionValidator(VersionValidationType.WildcardExpression, new ControllerOfVersionConformityToWildcardExpression());
            AddVersionValidator(VersionValidationType.AllowedVersionsList, new ControllerOfVersionConformityToWhiteList());
        }

        /// <summary>
        /// Adds another version validator to the registry
        /// </summary>
        /// <param name="versionValidationType">The type of validator to add
        /// </param>
        /// <param name="validator">The validator instance
        /// </param>
        /// <exception cref="InvalidOperationException">If validator of the given type already exists</exception>
        public void AddVersionValidator(VersionValidationType versionValidationType, IVersionValidator validator)
        {
            ArgumentsChecker.ThrowIfIsNull(validator, "validator");

            // Registration is one-time per type. A second validator for the same type throws
            // instead of replacing the first.
            if (validatorsRegistry.ContainsKey(versionValidationType))
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, Messages.InvalidOperationExceptionValidatorAlreadyRegistered, versionValidationType.ToString()));
            }
            validatorsRegistry[versionValidationType] = validator;
        }

        /// <summary>
        /// Checks whether given version conforms to given wildcard or whitelist 
        /// </summary>
        /// <param name="versionValidationType">Indicates type of version conformance validator to use</param>
        /// <param name="versionValidatorInitializationData">Wildcard or whitelist represented as string</param>
        /// <param name="versionToCheck">The version to check against given version validation data</param>
        /// <returns>True if version conforms</returns>
        /// <exception cref="InvalidOperationException">If validator does not exist</exception>
        public bool IsVersionValid(
            VersionValidationType versionValidationType, 
            object versionValidatorInitializationData,
            Version versionToCheck)
        {
            try
            {
                // A missing type shows up as KeyNotFoundException and is turned into
                // InvalidOperationException. The validator itself can throw a KeyNotFoundException
                // as well, and it would be converted the same way.
                IVersionValidator validator = this.validatorsRegistry[versionValidationType];
                return validator.IsVersionValid(versionToCheck, versionValidatorInitializationData);
            }
            catch (KeyNotFoundException)
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, 
                    Messages.InvalidOperationExceptionNoValidatorRegistered, 
                    versionValidationType));
            }
        }
    }
}
