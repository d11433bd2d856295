using System;
using System.Xml;
using System.Configuration;
using System.Globalization;
using System.IO;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel;

namespace GARVANEX.VersionVerification.BuildingRegistry
{
    /// <summary>
    /// Exports methods responsible for high-level validation of subsystem dependencies configuration files.
    /// </summary>
    internal static class RequirementsDefinitionValidator
    {
        #region Public methods

        /// <summary>
        /// Validates the subsystem dependencies configuration file
        /// <para>(that must already be preprocessed with <see cref="ConcatenatingRegistryBuilder" />)</para>
        /// with constraints applicable to it before concatenation.
        /// </summary>
        /// <param name="fileName">Name of the file to validate.</param>
        /// <param name="logger">Place to log all the messages to.</param>
        /// <returns>
        /// Whether or not the file passed validation.
        /// </returns>
        /// <exception cref="ValidationException">
        ///     Something went wrong so that the file couldn't be validated.
        /// </exception>
        /// <exception cref="ConfigurationErrorsException">
        ///     File doesn't conform to configuration section format.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        ///     File to validate does not exist.
        /// </exception>
        /// <exception cref="XmlException">
        ///     Wrong XML structure in the file being validated.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     File being validated is a wrong configuration file type.
        /// </exception>
        public static bool ValidateConfigurationFileBeforeConcatenation(string fileName, IValidationMessagesLogger logger)
        {
            // Only the logger is checked here; a bad file name is caught by the existence check
            // inside the try block and logged.
            ArgumentsChecker.ThrowIfIsNull(logger, "logger");
            // The start message is logged outside the try block, so every run that gets past the
            // logger check is framed by one start message and one end message.
            LogValidationStartedMessage(fileName, logger);
            
            // The flag stays false unless every step completes, and the finally block reports
            // whatever value it has.
            bool validationSucceeded = false;
            try
            {
                Configuration requirementsDefinitionFileConfiguration = GetConfigurationFromFile(fileName);
                VersioningRequirementsSection configurationSection = 
                    ConfigurationSectionsProvider.GetConfigurationSectionByType<VersioningRequirementsSection>(
                        requirementsDefinitionFileConfiguration);
                RequirementsAwareSubsystemsInfo requirements = configurationSection.ToRequirementsAwareSubsystemsInfo();
                // This throws ValidationException on the first bad definition, so validation stops
                // at the first problem and reports only that one.
                ValidateBeforeConcatenation(requirements);
                validationSucceeded = true;
            }
            catch (FileNotFoundException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (XmlException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (InvalidOperationException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (ValidationException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (InvalidCastException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (ConfigurationErrorsException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (Exception exception)
            {
                logger.LogMessage(
                    new ValidationMessage(
                        String.Format(
                            System.Globalization.CultureInfo.CurrentCulture, 
                            Messages.CrashedWhileValidatingFileGenericMessage, 
                            fileName, exception.ToString()), 
                        ValidationMessageKind.Error));
                throw;
            }
            finally
            {
                LogValidationEndedMessage(logger, validationSucceeded);
            }

            return validationSucceeded;
        }

        /// <summary>
        /// Returns configuration loaded from the file specified by <paramref name="fileName"/>.
        /// </summary>
        /// <param name="fileName">Name of the file to obtain configuration from.</param>
        /// <returns>
        /// Configuration from the given file.
        /// </returns>
        /// <exception cref="FileNotFoundException">
        ///     File with the specified name does not exist.
        /// </exception>
        private static Configuration GetConfigurationFromFile(string fileName)
        {
            // The check comes first because OpenMappedExeConfiguration does not fail on a missing
            // file; without it a missing file would look like an empty configuration.
            if(!File.Exists(fileName))
            {
                throw new FileNotFoundException(
                    String.Format(CultureInfo.CurrentCulture, Messages.FileNotFoundExceptionGenericMessage, fileName));
            }

            // Mapping the file as an exe configuration lets any file path be loaded as a
            // configuration file.
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = fileName;
            
            System.Configuration.Configuration configuration = 
                ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            return configuration;
        }

        /// <summary>
        /// Validates the subsystem dependencies configuration file
        /// <para>(that must already be preprocessed with <see cref="ConcatenatingRegistryBuilder" />)</para>
        /// with constraints applicable to it after concatenation.
        /// </summary>
        /// <param name="fileName">Name of the file to validate.</param>
        /// <param name="logger">Place to log all the messages to.</param>
        /// <returns>
        /// Whether or not the file passed validation.
        /// </returns>
        /// <exception cref="ValidationException">
        ///     Something went wrong so that the file couldn't be validated.
        /// </exception>
        /// <exception cref="ConfigurationErrorsException">
        ///     File doesn't conform to configuration section format.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        ///     File to validate does not exist.
        /// </exception>
        /// <exception cref="XmlException">
        ///     Wrong XML structure in the file being validated.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     File being validated is a wrong configuration file type.
        /// </exception>
        public static bool ValidateConfigurationFileAfterConcatenation(string fileName, IValidationMessagesLogger logger)
        {
            ArgumentsChecker.ThrowIfIsNull(logger, "logger");
            LogValidationStartedMessage(fileName, logger);

            bool validationSucceeded = false;
            try
            {
                // The flag is combined with &= so that further checks can be added without hiding
                // an earlier failure.
                bool successfulValidationMadeIt = true;
                Configuration requirementsDefinitionFileConfiguration = GetConfigurationFromFile(fileName);
                VersioningRequirementsSection configurationSection = 
                    ConfigurationSectionsProvider.GetConfigurationSectionByType<VersioningRequirementsSection>(
                        requirementsDefinitionFileConfiguration);
                RequirementsAwareSubsystemsInfo versioningRequirements = configurationSection.ToRequirementsAwareSubsystemsInfo();
                // Unlike the before-concatenation check, this one logs each problem and goes on,
                // so one run can report many unmet requirements.
                successfulValidationMadeIt &= ValidateAfterConcatenation(versioningRequirements, logger);
                validationSucceeded = successfulValidationMadeIt;
            }
            catch (FileNotFoundException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (XmlException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (InvalidOperationException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (ValidationException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (InvalidCastException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (ConfigurationErrorsException exception)
            {
                LogFatalErrorMessage(exception, logger);
            }
            catch (Exception exception)
            {
                logger.LogMessage(
                    new ValidationMessage(
                        String.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            Messages.CrashedWhileValidatingFileGenericMessage,
                            fileName, exception.ToString()),
                        ValidationMessageKind.Error));
                throw;
            }
            finally
            {
                LogValidationEndedMessage(logger, validationSucceeded);
            }

            return validationSucceeded;
        }

        /// <summary>
        /// Validates the given subsystem dependencies configuration as obtained from prepared configuration file
        /// with constraints applicable to it after concatenation.
        /// </summary>
        /// <param name="requirements">The requirements to validate.</param>
        /// <param name="logger">Place to log all the messages to.</param>
        /// <returns>
        /// Whether or not the requirements passed validation.
        /// </returns>
        /// <exception cref="ValidationException">Something went wrong while validating the requirements.</exception>
        private static bool ValidateAfterConcatenation(
            RequirementsAwareSubsystemsInfo requirements, 
            IValidationMessagesLogger logger)
        {
            // An empty registry counts as a failure, because after concatenation there must be at
            // least one subsystem.
            if (requirements.Subsystems.Count == 0)
            {
                logger.LogMessage(new ValidationMessage(Messages.RegistryMustBeNotEmpty, ValidationMessageKind.Error));
                return false;
            }

            // The loop keeps going after a failure so that every problem is logged; the result is
            // the AND of all checks.
            bool validationResult = true;
            foreach (RequirementsAwareSubsystemInfo subsystem in requirements.Subsystems)
            {
                if(subsystem.RequirementsForOtherSubsystems != null)
                {
                    // Otherwise we've got no requirements for other subsystems.
                    foreach (UntiedComponentVersionRequirement untiedRequirement in subsystem.RequirementsForOtherSubsystems)
                    {
                        RequirementsAwareSubsystemComponentInfo requirementFulfillingComponent = null;
                        try
                        {
                            // The lookup uses the name of the subsystem the requirement points at,
                            // not the subsystem that states it.
                            requirementFulfillingComponent =
                                (RequirementsAwareSubsystemComponentInfo)requirements.GetComponent(
                                    untiedRequirement.NameOfOwningSubsystem,
                                    untiedRequirement.OwningComponentType);
                            validationResult &= 
                                EnsureVersioningRequirementsAreMetLoggingErrors(
                                    logger, 
                                    untiedRequirement, 
                                    requirementFulfillingComponent,
                                    subsystem.Name);
                        }
                        catch (SubsystemNotFoundException)
                        {
                            logger.LogMessage(new ValidationMessage(
                                String.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    Messages.NoSubsystemWithGivenName,
                                    untiedRequirement.NameOfOwningSubsystem),
                                ValidationMessageKind.Error));
                            validationResult = false;
                        }
                        catch(ComponentNotFoundException)
                        {
                            logger.LogMessage(new ValidationMessage(
                                String.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    Messages.ComponentRequirementsMissing,
                                    untiedRequirement.OwningComponentType,
                                    untiedRequirement.NameOfOwningSubsystem),
                                ValidationMessageKind.Error));
                            validationResult = false;
                        }
                    }
                }
            }
            
            return validationResult;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Uses the file name as given, which may be null, because the logger is checked before
        /// this call and the name is checked later.
        /// </summary>
        private static void LogValidationStartedMessage(string nameOfFileBeingValidated, IValidationMessagesLogger logger)
        {
            logger.LogMessage(
                new ValidationMessage(
                    String.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        Messages.ValidationCommenced, 
                        nameOfFileBeingValidated), 
                    ValidationMessageKind.Information));
        }

        /// <summary>
        /// Both outcomes are logged as Information; the errors themselves have already been logged
        /// with Error kind.
        /// </summary>
        private static void LogValidationEndedMessage(IValidationMessagesLogger logger, bool succeeded)
        {
            string messageToLog;
            if (succeeded)
            {
                messageToLog = Messages.SuccessfullyValidatedTheFile;
            }
            else
            {
                messageToLog = Messages.FileFailedValidation;
            }
            logger.LogMessage(new ValidationMessage(messageToLog, ValidationMessageKind.Information));
        }

        private static void LogFatalErrorMessage(Exception error, IValidationMessagesLogger logger)
        {
            logger.LogMessage(new ValidationMessage(error.Message, ValidationMessageKind.Error));
        }

        /// <exception cref="ValidationException">
        ///     A definition of the requirement is wrong.
        /// </exception>
        private static void ValidateBeforeConcatenation(RequirementsAwareSubsystemsInfo requirements)
        {
            // This throws on the first problem instead of logging, so the caller turns a bad
            // definition into a single fatal message.
            foreach (RequirementsAwareSubsystemInfo subsystem in requirements.Subsystems)
            {
                if(subsystem.RequirementsForOtherSubsystems != null)
                {
                    foreach (UntiedComponentVersionRequirement untiedSubsystemVersionRequirement in 
                             subsystem.RequirementsForOtherSubsystems)
                    {
                        // A subsystem may not state requirements on itself; the names are compared
                        // ordinally, so the match is case-sensitive.
                        if(untiedSubsystemVersionRequirement.NameOfOwningSubsystem.Equals(subsystem.Name, StringComparison.Ordinal))
                        {
                            throw new ValidationException(
                                string.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    Messages.MisplacedRequirementsToSelf,
                                    subsystem.Name));

                        }
                        ValidateVersionRequirementDefinition(untiedSubsystemVersionRequirement);
                    }
                }

                // The subsystem's own component definitions are checked too, not only its
                // requirements on other subsystems.
                foreach (RequirementsAwareSubsystemComponentInfo componentInfo in subsystem.ComponentsInfo)
                {
                    ValidateVersionRequirementDefinition(componentInfo.SubsystemComponentVersionRequirement);
                }
            }
        }

        private static void ValidateVersionRequirementDefinition(
            SubsystemComponentVersionRequirement versionRequirement)
        {
            VersionWildcardExpressionValidator.Validate(
                versionRequirement.ValidateVersionAgainst, versionRequirement.VersionValidationType);
        }

        private static bool EnsureVersioningRequirementsAreMetLoggingErrors(
            IValidationMessagesLogger logger, 
            UntiedComponentVersionRequirement requirement,
            RequirementsAwareSubsystemComponentInfo component, 
            string nameOfSubsystemThatDefinesTheRequirement)
        {
            // The component's own declared requirement comes first and the other subsystem's
            // requirement second; the order may matter to the consistency check.
            bool validationResult = VersionTemplatesInspector.CheckRequirementsСonsistency(
                new VersionWildcardExpression(
                    component.SubsystemComponentVersionRequirement.ValidateVersionAgainst, 
                    component.SubsystemComponentVersionRequirement.VersionValidationType), 
                new VersionWildcardExpression(
                    requirement.ValidateVersionAgainst, 
                    requirement.VersionValidationType));
            if(!validationResult)
            {
                // The message arguments are, in order: the requiring subsystem, the component
                // type, the owning subsystem, the required template and the declared template.
                string messageToLog = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    Messages.RequirementsNotMet,
                    nameOfSubsystemThatDefinesTheRequirement,
                    requirement.OwningComponentType,
                    requirement.NameOfOwningSubsystem,
                    requirement.ValidateVersionAgainst,
                    component.SubsystemComponentVersionRequirement.ValidateVersionAgainst
                    );
                logger.LogMessage(new ValidationMessage(messageToLog, ValidationMessageKind.Error));
            }
            return validationResult;
        }
        #endregion
    }
}
