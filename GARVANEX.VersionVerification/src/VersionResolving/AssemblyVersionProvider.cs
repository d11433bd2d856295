using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification.VersionResolving
{
  /// <summary>
  /// Allows to retrieve version of an assembly defined by its (obligatory) fully qualified name.
  /// </summary>
  public class AssemblyVersionProvider : CommonComponents.VersionVerification.ISubsystemComponentVersionProvider
  {
    /// <summary>
    /// Gets and returns the information about the version of this component.
    /// </summary>
    /// <param name="versionProviderInitializationData">
    /// Must be a non-empty string representing a valid fully qualified name of an assembly.
    /// </param>
    /// <returns>Resolved version</returns>
    /// <exception cref="FailedToResolveComponentVersionException">
    /// Is thrown if we have failed to find out the version of the component specified.
    /// </exception>
    /// <exception cref="VersionProviderConfigurationException">
    /// Is thrown if the configuration data provided was null or not a string.
    /// </exception>
    [CLSCompliant(false)]
    public Version GetComponentVersion(object versionProviderInitializationData)
    {
      // Null is reported separately from a value of the wrong type.
      if (versionProviderInitializationData == null)
      {
        throw new VersionProviderConfigurationException(Messages.SubsystemComponentVersionProviderConfigurationExceptionConfigurationDataIsNull);
      }

      string fullyQualifiedNameOfAssemblyToResolveVersionFor = versionProviderInitializationData as string;

      if (fullyQualifiedNameOfAssemblyToResolveVersionFor == null)
      {
        throw new VersionProviderConfigurationException(
          Messages.SubsystemComponentVersionProviderConfigurationExceptionConfigurationDataIsNotAString);        
      }

      try
      {
        // Assembly.Load loads the assembly into the current domain, and the version comes from its
        // name.
        AssemblyName assemblyName = Assembly.Load(fullyQualifiedNameOfAssemblyToResolveVersionFor).GetName();
        return assemblyName.Version;
      }
      catch (ArgumentException exception)
      {
        // Each load failure is wrapped in the same exception type, which keeps the assembly name
        // and the original error.
        throw ConstructFailedToResolveComponentVersionException(
          fullyQualifiedNameOfAssemblyToResolveVersionFor, exception
        );
      }
      catch (FileNotFoundException exception)
      {
        throw ConstructFailedToResolveComponentVersionException(
          fullyQualifiedNameOfAssemblyToResolveVersionFor, exception
        );
      }
      catch (BadImageFormatException exception)
      {
        throw ConstructFailedToResolveComponentVersionException(
          fullyQualifiedNameOfAssemblyToResolveVersionFor, exception
        );
      }
      catch (FileLoadException exception)
      {
        throw ConstructFailedToResolveComponentVersionException(
          fullyQualifiedNameOfAssemblyToResolveVersionFor, exception
        );
      }
    }

    private static FailedToResolveComponentVersionException ConstructFailedToResolveComponentVersionException(
      string nameOfAssemblyWeFailedToResolveVersionFor, Exception exceptionToWrap)
    {
      return new FailedToResolveComponentVersionException(
        string.Format(
          CultureInfo.CurrentCulture, Messages.FailedToResolveComponentVersionExceptionFailedToGetAssemblyVersion,
          nameOfAssemblyWeFailedToResolveVersionFor, exceptionToWrap.Message), exceptionToWrap
      );
    }
  }
}
