using System;
using System.Configuration;
using System.Globalization;
using GARVANEX.VersionVerification;
using Messages = GARVANEX.VersionVerification.Messages;

namespace GARVANEX.VersionVerification.BuildingRegistry
{
    /// <summary>
    /// A utility class that helps retrieve particular configuration sections
    /// </summary>
    internal static class ConfigurationSectionsProvider
    {
        /// <summary>
        /// Retrieves particular configuration section ensuring that there is
        /// only one such section in application configuration file
        /// </summary>
        /// <param name="configuration">Application configuration</param>
        /// <returns>Section of the required type</returns>
        /// <exception cref="InvalidOperationException">
        /// Thrown in case either no section of required type 
        /// is defined or multiple sections of 'T' type are defined in configuration.
        /// </exception>
        public static T GetConfigurationSectionByType<T>(System.Configuration.Configuration configuration) where T : class
        {
            T resultingSection = default(T);
            foreach (ConfigurationSection section in configuration.Sections)
            {
                // Types are compared by full name only, so a type with the same name from a
                // different assembly also matches.
                if(section.GetType().FullName.Equals(typeof(T).FullName))
                {
                    // A second match throws, so exactly one section of the type must exist.
                    if(resultingSection != default(T))
                    {
                        throw new InvalidOperationException(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Messages.ValidationExceptionStrictlyOneSectionOfGivenType,
                                typeof(T).FullName));
                    }
                    // The "as" cast gives null when the matching type comes from another assembly.
                    // The section is then reported as not found.
                    resultingSection = section as T;
                }
            }

            if (resultingSection == default(T))
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Messages.ValidationExceptionFailedToGetSectionOfGivenType,
                        typeof(T).FullName));
            }
            return resultingSection;
        }
    }
}
