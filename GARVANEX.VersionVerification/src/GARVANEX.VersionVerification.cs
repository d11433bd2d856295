using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification
{
    /// <summary>
    /// This class is used to check consistency of configuration info of a controller, i.e. inner server
    /// subsystems as well as configuration of their components. 
    /// Throws <see cref="SubsystemInfoIsInconsistentException"/> if a subsystem is unnamed, if several subsystems
    /// share a name or if a <see cref="GARVANEX.VersionVerification.SubsystemInfo"/>
    /// contains more than one component of the same type.
    /// </summary>
    public static class ControllerOfSubsystemsInfoConsistency
    {
        /// <summary>
        /// Performs semantic verification of the given subsystems, i.e. checks that every subsystem is named,
        /// that names are unique and that no components of the same type are included.
        /// Throws <see cref="SubsystemInfoIsInconsistentException"/> if one or more subsystems within the 
        /// <paramref name="subsystemsInfo"/> collection are unnamed, share a name or contain more than one component of the same type.
        /// </summary>
        /// <param name="subsystemsInfo">An information object to check</param>
        public static void EnsureSubsystemsInfoIsConsistent(SubsystemsInfo subsystemsInfo)
        {
            ArgumentsChecker.ThrowIfIsNull(subsystemsInfo, "subsystemsInfo");

            // Every problem found is gathered here so that one exception reports all of them
            // together instead of stopping at the first.
            var errorsDetected = new List<string>();
            // Only the keys are used; the values are placeholders, so this acts as a set of names
            // already seen.
            var namesOfProcessedSubsystems = new Dictionary<string, int>();

            foreach (SubsystemInfo subsystem in subsystemsInfo.Subsystems)
            {
                if (string.IsNullOrEmpty(subsystem.Name))
                {
                    // The unnamed-subsystem message is added at most once, however many unnamed
                    // subsystems exist.
                    if (!errorsDetected.Contains(Messages.ValidationErrorUnnamedSystemFound))
                    {
                        errorsDetected.Add(Messages.ValidationErrorUnnamedSystemFound);
                    }

                    // Unnamed subsystems are skipped entirely, so their components are never
                    // checked for duplicate types.
                    continue;
                }

                if (namesOfProcessedSubsystems.ContainsKey(subsystem.Name))
                {
                    errorsDetected.Add(string.Format(CultureInfo.CurrentCulture, Messages.ValidationErrorSubsystemsWithSameNamesDetected, subsystem.Name));
                    // Components of a repeated name are not checked again; only the first
                    // subsystem with that name has its components checked.
                    continue;
                }

                namesOfProcessedSubsystems.Add(subsystem.Name, 0);

                // A null or empty component list is valid and produces no error.
                if (null != subsystem.ComponentsInfo && subsystem.ComponentsInfo.Count > 0)
                {
                   CheckComponentsForDuplicatingTypes(errorsDetected, subsystem);
                }
            }

            // Nothing is thrown when the list is empty, so an empty subsystem collection counts as
            // consistent.
            if (errorsDetected.Count > 0)
            {
                string errorMessage = CreateErrorMessageFromTheListOfErrors(errorsDetected);
                throw new SubsystemInfoIsInconsistentException(errorMessage);
            }
        }

        private static string CreateErrorMessageFromTheListOfErrors(IEnumerable<string> validationErrorsList)
        {
            // The message starts with the prefix and then has one formatted entry per error, in
            // the order the errors were found.
            var errorMsgBuilder = new StringBuilder(Messages.ValidationFailedPrefix);
            foreach (string validationError in validationErrorsList)
            {
                errorMsgBuilder.AppendFormat(Messages.ValidationErrorFormattingTemplate, validationError);
            }

            return errorMsgBuilder.ToString();
        }

        private static void CheckComponentsForDuplicatingTypes(List<string> validationErrors, SubsystemInfo subsystem)
        {
            // Every repeat of a type adds its own error, so three components of one type give two
            // errors.
            var componentKindsReported = new Dictionary<TypeOfSubsystemComponent, int>();

            foreach (SubsystemComponentInfo componentInfo in subsystem.ComponentsInfo)
            {
                if (componentKindsReported.ContainsKey(componentInfo.SubsystemComponentType))
                {
                    validationErrors.Add(string.Format(
                        CultureInfo.CurrentCulture,
                        Messages.ValidationErrorMoreThanOneComponentOfGivenTypeInSubsystem,
                        componentInfo.SubsystemComponentType.ToString(), subsystem.Name));
                    continue;
                }

                componentKindsReported.Add(componentInfo.SubsystemComponentType, 0);
            }
        }
    }
}
