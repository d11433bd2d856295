using System;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.VersionValidation;
using GARVANEX.Common.Utils;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements
{
    /// <summary>
    /// Represents a version requirement for a single version
    /// that can be verified for conformance.
    /// </summary>
    /// <threadsafety instance="true" />
    public class SubsystemComponentVersionRequirement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubsystemComponentVersionRequirement" /> class
        /// for requirements on version of a concrete component.
        /// </summary>
        /// <param name="validateVersionAgainst">The version validation template.</param>
        /// <param name="versionValidationType">Type of validation to perform.</param>
        public SubsystemComponentVersionRequirement(
            VersionValidationType versionValidationType,
            string validateVersionAgainst)
        {
            // The arguments are stored without checks; a bad template shows up only when it is
            // validated or used.
            VersionValidationType = versionValidationType;
            ValidateVersionAgainst = validateVersionAgainst;
        }

        /// <summary>
        /// Gets the version validation template.
        /// </summary>
        public string ValidateVersionAgainst
        {
            get; 
            private set; 
        }

        /// <summary>
        /// Determines whether the specified version conforms to requirements.
        /// </summary>
        /// <param name="versionToCheck">The version to check.</param>
        /// <returns>
        ///   <c>true</c> if version conforms to requirements; otherwise, <c>false</c>.
        /// </returns>
        public bool IsVersionValid(Version versionToCheck)
        {
            ArgumentsChecker.ThrowIfIsNull(versionToCheck, "versionToCheck");
            // The check is handed to the shared controller registry according to the validation
            // type.
            return VersionConformityControllersRegistry.Instance.IsVersionValid(
                VersionValidationType,
                ValidateVersionAgainst,
                versionToCheck);
        }

        /// <summary>
        /// Gets the type of version validation.
        /// </summary>
        public VersionValidationType VersionValidationType
        {
            get;
            private set;
        }
    }
}
