using System;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements
{
    /// <summary>
    /// Provides version versioning functionality for the subsystem components, but not only for one, but for several.
    /// </summary>
    public class UntiedComponentVersionRequirement : SubsystemComponentVersionRequirement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UntiedComponentVersionRequirement"/> class.
        /// </summary>
        /// <param name="versionValidationType">Type of the version validation.</param>
        /// <param name="validateVersionAgainst">The validate version against.</param>
        /// <param name="nameOfOwningSubsystem">The name of owning subsystem.</param>
        /// <param name="owningComponentType">Type of the owning subsystem component.</param>
        public UntiedComponentVersionRequirement(VersionValidationType versionValidationType, string validateVersionAgainst, string nameOfOwningSubsystem, TypeOfSubsystemComponent owningComponentType)
            : base(versionValidationType, validateVersionAgainst)
        {
            // The owner values are stored as given and not checked here. They tie the requirement
            // to one subsystem and component type, while the base class holds the rule itself.
            NameOfOwningSubsystem = nameOfOwningSubsystem;
            OwningComponentType = owningComponentType;
        }
        /// <summary>
        /// Gets the name of the owning subsystem.
        /// </summary>
        /// <value>
        /// The name of the owning subsystem.
        /// </value>
        public string NameOfOwningSubsystem { get; private set; }
        /// <summary>
        /// Gets the type of the owning subsystem component.
        /// </summary>
        /// <value>
        /// The type of the owning subsystem component.
        /// </value>
        public TypeOfSubsystemComponent OwningComponentType { get; private set; }
    }
}
