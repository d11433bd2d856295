using System;
using System.Configuration;
using System.Collections.Generic;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel
{
    /// <summary>
    /// Defines a configuration section of subsystems versioning info.
    /// </summary>
    public class SubsystemsVersioningInfoSection : ConfigurationSection
    {
        /// <summary>
        /// Сonfigures subsystems.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public VersioningAwareSubsystemCollection Subsystems
        {
            // The empty name together with IsDefaultCollection lets subsystem elements sit
            // directly under the section, with no wrapping collection element.
            get { return (VersioningAwareSubsystemCollection)this[string.Empty]; }
        }

        /// <summary>
        /// Creates a <see cref="VersioningAwareSubsystemsInfo" /> from the current configuration section.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="VersioningAwareSubsystemsInfo" /> representing this configuration section.
        /// </returns> 
        /// <exception cref="InvalidCastException">
        ///     The instance cannot be created because the configuration is inconsistent.
        /// </exception>
        public VersioningAwareSubsystemsInfo ToVersioningAwareSubsystemsInfo()
        {
            // This goes through the explicit operator, so it throws InvalidCastException on an
            // inconsistent configuration just as the operator does.
            return (VersioningAwareSubsystemsInfo)this;
        }

        /// <summary>
        /// Creates a <see cref="VersioningAwareSubsystemsInfo" /> from the given configuration section.
        /// </summary>
        /// <param name="subsystemsConfigurationSection">The configuration section to convert from.</param>
        /// <returns>
        /// An instance of <see cref="VersioningAwareSubsystemsInfo" /> that represents the given configuration section.
        /// </returns> 
        /// <exception cref="InvalidCastException">
        ///     The instance cannot be created because the configuration is inconsistent.
        /// </exception>
        public static explicit operator VersioningAwareSubsystemsInfo(SubsystemsVersioningInfoSection subsystemsConfigurationSection)
        {
            ArgumentsChecker.ThrowIfIsNull(subsystemsConfigurationSection, "subsystemsConfigurationSection");

            // A null collection yields an empty info object rather than an exception.
            if(subsystemsConfigurationSection.Subsystems == null)
            {
                return new VersioningAwareSubsystemsInfo(new List<VersioningAwareSubsystemInfo>());
            }

            List<VersioningAwareSubsystemInfo> subsystems = new List<VersioningAwareSubsystemInfo>();
            foreach (VersioningAwareSubsystem subsystem in subsystemsConfigurationSection.Subsystems)
            {
                List<VersioningAwareSubsystemComponentInfo> subsystemComponents =
                    new List<VersioningAwareSubsystemComponentInfo>();
                // A subsystem with no components still gets an entry, with an empty component
                // list.
                if(subsystem.Components != null)
                {
                    foreach (VersioningAwareComponent component in subsystem.Components)
                    {
                        // The provider is only recorded here and is not run; component versions
                        // are resolved later, through ResolveVersionsOfAllComponents.
                        SubsystemComponentVersionInfo componentVersion = 
                            new SubsystemComponentVersionInfo(
                                component.ComponentVersion.ProviderType,
                                component.ComponentVersion.InitializeProviderWith);
                        subsystemComponents.Add(
                            new VersioningAwareSubsystemComponentInfo(component.ComponentType, componentVersion));
                    }
                }
                // Subsystems are added in configuration order, and each one is added even when it
                // has no components.
                subsystems.Add(new VersioningAwareSubsystemInfo(subsystem.Name, subsystemComponents));
            }

            VersioningAwareSubsystemsInfo convertedSubsystemsInfo = null;
            // Consistency is checked only when the whole set is assembled, so the per-subsystem
            // loop above does not throw for inconsistency.
            try
            {
                convertedSubsystemsInfo = new VersioningAwareSubsystemsInfo(subsystems);
            }
            catch(SubsystemInfoIsInconsistentException exception)
            {
                // The consistency exception is turned into InvalidCastException to match the cast
                // contract, keeping the original as the inner exception and its message in the
                // text.
                throw new InvalidCastException(
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        Messages.InvalidCastExceptionInconsistentObjectModelCannotBeCreated, 
                        exception.Message), 
                    exception);
            }

            return convertedSubsystemsInfo;
        }
    }
}
