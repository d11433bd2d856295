/*
 * Gets a subsystem component's version by reflection: the configured type name is turned into a
 * Type, an instance is created and asked for its version through
 * ISubsystemComponentVersionProvider, and the result is padded to four parts. Control runs
 * GetComponentVersion → GetTypeByName → CreateInstanceOfTypeAndCallInterfaceMethodOnIt →
 * AddMissingVersionComponentsIfAny. Ordinary failures in the first two steps are rethrown as
 * FailedToResolveComponentVersionException with the cause kept as the inner exception. Exceptions
 * judged irrecoverable by ExceptionSeverityEvaluator pass through untouched. A null or empty type
 * name is rejected up front with a configuration exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using CommonComponents.VersionVerification;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification;
using MessageLiterals = GARVANEX.VersionVerification.Messages;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification.VersionResolving
{
    /// <summary>
    /// Class that helps obtain versions of subsystem components
    /// </summary>
    internal class VersionResolver
    {
        /// <summary>
        /// Gets component's version by the type name that is received and component initialization data
        /// </summary>
        /// <param name="fullNameOfTypeToInstantiate">
        /// The full name of the type of subsystem component version provider 
        /// (i.e. namespace qualified and without assembly information) to create an instance of and call the only interface method on
        /// </param>
        /// <param name="initializationData">Component initialization data</param>
        /// <returns>The version of the component that implements ISubsystemComponentVersionProvider</returns>
        public static Version GetComponentVersion(string fullNameOfTypeToInstantiate, object initializationData)
        {
            // An empty name is treated as bad configuration and never reaches Type.GetType.
            if (string.IsNullOrEmpty(fullNameOfTypeToInstantiate))
            {
                throw new VersionProviderConfigurationException(MessageLiterals.SubsystemComponentVersionProviderConfigurationExceptionConfigurationDataIsNotAString);
            }

            Type typeToCreateInstanceOf = GetTypeByName(fullNameOfTypeToInstantiate);
            Version componentVersion = CreateInstanceOfTypeAndCallInterfaceMethodOnIt(typeToCreateInstanceOf, initializationData);
            // Padding happens after the provider returns, so callers compare four-part versions
            // whatever the provider produced.
            return AddMissingVersionComponentsIfAny(componentVersion);
        }

        private static Version AddMissingVersionComponentsIfAny(Version componentVersion)
        {
            if (null != componentVersion)
            {
                // In System.Version an unset Build implies an unset Revision, so this branch fills
                // both parts.
                if (componentVersion.Build == -1)
                {
                    return new Version(componentVersion.Major, componentVersion.Minor, 0, 0);
                }
                else if (componentVersion.Revision == -1)
                {
                    return new Version(componentVersion.Major, componentVersion.Minor, componentVersion.Build, 0);
                }
            }
            return componentVersion;
        }

        private static Version CreateInstanceOfTypeAndCallInterfaceMethodOnIt(Type typeToCreateInstanceOf, object methodParameter)
        {
            try
            {
                // Needs a public parameterless constructor and the interface. A missing
                // constructor or a failed cast throws here and is wrapped below like any other
                // provider failure.
                var componentVersionProvider = (ISubsystemComponentVersionProvider)Activator.CreateInstance(typeToCreateInstanceOf);
                return componentVersionProvider.GetComponentVersion(methodParameter);
            }
            catch (Exception exception)
            {
                // `throw;` keeps the original stack for irrecoverable exceptions instead of hiding
                // them inside a wrapper.
                if (ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(exception))
                {
                    throw;
                }

                throw ConstructFailedToResolveComponentVersionException(typeToCreateInstanceOf.FullName, exception);
            }
        }

        /// <summary>
        /// Each load-related exception is caught separately and wrapped the same way, so callers
        /// only need to handle one exception type. A type that is simply not found returns null
        /// rather than throwing.
        /// </summary>
        private static Type GetTypeByName(string fullTypeName)
        {
            Type type = null;
            try
            {
                type = Type.GetType(fullTypeName);
            }
            catch (ArgumentException exception)
            {
                throw ConstructFailedToResolveComponentVersionException(fullTypeName, exception);
            }
            catch (TargetInvocationException exception)
            {
                throw ConstructFailedToResolveComponentVersionException(fullTypeName, exception);
            }
            catch (TypeLoadException exception)
            {
                throw ConstructFailedToResolveComponentVersionException(fullTypeName, exception);
            }
            catch (FileNotFoundException exception)
            {
                throw ConstructFailedToResolveComponentVersionException(fullTypeName, exception);
            }
            catch (FileLoadException exception)
            {
                throw ConstructFailedToResolveComponentVersionException(fullTypeName, exception);
            }
            catch (BadImageFormatException exception)
            {
                throw ConstructFailedToResolveComponentVersionException(fullTypeName, exception);
            }
            
            if (null == type)
            {
                // A synthetic InvalidOperationException stands in as the cause, so the not-found
                // case yields the same message shape as the thrown cases.
                throw ConstructFailedToResolveComponentVersionException(
                    fullTypeName,
                    new InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture, MessageLiterals.FailedToGetType, fullTypeName)));
            }

            return type;
        }

        private static FailedToResolveComponentVersionException ConstructFailedToResolveComponentVersionException(
            string nameOfTypeWeTriedToGetVersionFrom,
            Exception exceptionToWrap)
        {
            // The message combines the type name with the cause's message, and the cause is
            // attached as InnerException for diagnosis.
            return new FailedToResolveComponentVersionException(
                string.Format(
                    CultureInfo.CurrentCulture, 
                    MessageLiterals.FailedToResolveComponentVersionExceptionFailedToGetVersionFromType,
                    nameOfTypeWeTriedToGetVersionFrom,
                    exceptionToWrap.Message),
                exceptionToWrap);
        }
    }
}
