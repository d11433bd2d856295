using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.VersionValidation;
using System;

namespace GARVANEX.VersionVerification.BuildingRegistry
{
    /// <summary>
    /// Represents a simple wildcard expression 
    /// that defines matching conditions for a version to pass.
    /// </summary>
    /// <threadsafety instance="true" />
    public class VersionWildcardExpression
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionWildcardExpression" /> class.
        /// </summary>
        /// <param name="versionWildcard">The wildcard-like string 
        /// describing the version validity conditions.</param>
        /// <exception cref="ValidationException">
        ///     Unable to parse version wildcard.
        /// </exception>
        public VersionWildcardExpression(string versionWildcard)
        {
            // With no type given, the string is read as a wildcard expression.
            Initialize(VersionValidationType.WildcardExpression, versionWildcard);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionWildcardExpression" /> class.
        /// </summary>
        /// <param name="versionWildcard">The wildcard-like string 
        /// describing the version validity conditions.</param>
        /// <param name="versionValidationType">What <see cref="VersionWildcardExpression" />
        /// to interpret <paramref name="versionWildcard"/> as.</param>
        /// <exception cref="ValidationException">
        ///     Unable to parse version wildcard.
        /// </exception>
        public VersionWildcardExpression(string versionWildcard, VersionValidationType versionValidationType)
        {
            Initialize(versionValidationType, versionWildcard);
        }

        private void Initialize(VersionValidationType versionValidationType, string versionWildcard)
        {
            // Null or empty strings are rejected before they reach the validator.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(versionWildcard, "versionWildcard");
            // Validation runs before any state is set, so a string that fails leaves no partly
            // built object behind.
            VersionWildcardExpressionValidator.Validate(versionWildcard, versionValidationType);
            Expression = versionWildcard;

            // The white list is built from the same string after validation, so Expression and
            // VersionWhiteList always describe the same text.
            VersionWhiteList = new VersionWhiteList(versionWildcard);
        }

        /// <summary>
        /// Gets the wildcard-like string describing the version validity conditions.
        /// </summary>
        public String Expression
        {
            get; 
            private set;
        }

        /// <summary>
        /// Gets the white list of versions as initialized with wildcard expression.
        /// </summary>
        public VersionWhiteList VersionWhiteList 
        { 
            get; 
            private set; 
        }
    }
}
