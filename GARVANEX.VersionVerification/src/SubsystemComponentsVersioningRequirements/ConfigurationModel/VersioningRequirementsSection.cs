/*
 * Turns the versioning-requirements configuration section into a RequirementsAwareSubsystemsInfo
 * object. The explicit operator walks each configured subsystem and builds two lists for it:
 * requirements it places on components of other subsystems, each tagged with that other
 * subsystem's name, and requirements on its own components. Each subsystem's name and both lists
 * become one RequirementsAwareSubsystemInfo. The finished list is passed to the
 * RequirementsAwareSubsystemsInfo constructor, and any inconsistency it reports is rethrown as an
 * InvalidCastException, so callers of the conversion see only a cast failure.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;

using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.Services;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
  /// <summary>
  /// Definition of this section of the versioning requirements configuration file.
  /// </summary>
  [CLSCompliant(false)]
  public class VersioningRequirementsSection : ConfigurationSection
  {
    ///<summary>
    /// The collection of subsystems we have meta information on.
    ///</summary>
    [ConfigurationProperty("", IsDefaultCollection=true)]
    public AllRequirementsAwareSubsystemCollection Subsystems
    {
      get
      {
        // The property is registered with an empty name and IsDefaultCollection, so subsystem
        // elements sit directly inside the section; the indexer must use the same empty key to
        // reach that collection.
        return (AllRequirementsAwareSubsystemCollection)this[string.Empty];
      }
    }

    /// <summary>
    /// Converts the object to RequirementsAwareSubsystemsInfo instance.
    /// </summary>
    /// <returns>The resulting RequirementsAwareSubsystemsInfo instance.</returns>
    public RequirementsAwareSubsystemsInfo ToRequirementsAwareSubsystemsInfo()
    {
      return (RequirementsAwareSubsystemsInfo)this;
    }

    /// <summary>
    /// Converts an instance of VersioningRequirementsSection to RequirementsAwareSubsystemsInfo.
    /// </summary>
    /// <param name="subsystemsConfigurationSection">VersioningRequirementsSection instance.</param>
    /// <returns>RequirementsAwareSubsystemsInfo instance retrieved.</returns>
    /// <exception cref="InvalidCastException">Is thrown if the result class is inconsistent.</exception>
    public static explicit operator RequirementsAwareSubsystemsInfo(
      VersioningRequirementsSection subsystemsConfigurationSection)
    {
      ArgumentsChecker.ThrowIfIsNull(subsystemsConfigurationSection, "subsystemsConfigurationSection");

      // When the collection is unavailable, the result is an info object with no subsystems rather
      // than an exception.
      if (subsystemsConfigurationSection.Subsystems == null)
      {
        return new RequirementsAwareSubsystemsInfo(new List<RequirementsAwareSubsystemInfo>());
      }

      List<RequirementsAwareSubsystemInfo> infoForSubsystems = new List<RequirementsAwareSubsystemInfo>();
      foreach (AllRequirementsAwareSubsystem subsystem in subsystemsConfigurationSection.Subsystems)
      {
        List<RequirementsAwareSubsystemComponentInfo> subsystemComponents =
          new List<RequirementsAwareSubsystemComponentInfo>();

        List<UntiedComponentVersionRequirement> requirementsForOtherSubsystems =
          new List<UntiedComponentVersionRequirement>();

        // The two helpers write to separate lists, so the order of these calls does not affect the
        // result.
        FillTheListWithComponentRequirementsForOtherSubsystems(subsystem, requirementsForOtherSubsystems);
        FillTheListWithComponentRequirementsForSelf(subsystem, subsystemComponents);

        infoForSubsystems.Add(
          new RequirementsAwareSubsystemInfo(subsystem.Name, subsystemComponents, requirementsForOtherSubsystems)
        );
      }
      
      try
      {
        // The base constructor copies the list into a read-only collection and runs the
        // consistency check over all subsystems at once.
        return new RequirementsAwareSubsystemsInfo(infoForSubsystems);
      }
      catch (SubsystemInfoIsInconsistentException exception)
      {
        // The original exception is kept as the inner exception and its message is embedded, so
        // the cause of the inconsistency is not lost.
        throw new InvalidCastException(
          string.Format(
            CultureInfo.CurrentCulture, Messages.InvalidCastExceptionInconsistentObjectModelCannotBeCreated, 
            exception.Message
          ), 
          exception
        );
      }
    }

    private static void FillTheListWithComponentRequirementsForOtherSubsystems(
      AllRequirementsAwareSubsystem subsystem, 
      List<UntiedComponentVersionRequirement> requirementsForOtherSubsystems)
    {
      // A missing nested collection is skipped, which leaves the list empty instead of null.
      if (subsystem.RequirementsForOtherSubsystems != null)
      {
        foreach (RequirementsToSelfAwareSubsystem externalSubsystemRequirement in subsystem.RequirementsForOtherSubsystems)
        {
          foreach (RequirementsAwareComponent foreignComponent in externalSubsystemRequirement.Components)
          {
            // For example, a requirement block named "Db" containing one component yields one
            // entry that carries "Db", that component's type, and the component's validation type
            // and value.
            requirementsForOtherSubsystems.Add(
              new UntiedComponentVersionRequirement(
                foreignComponent.VersionRequirement.ValidationType, 
                foreignComponent.VersionRequirement.ValidateAgainst, 
                externalSubsystemRequirement.Name, 
                foreignComponent.ComponentType
              )
            );
          }
        }
      }
    }

    private static void FillTheListWithComponentRequirementsForSelf(
      AllRequirementsAwareSubsystem subsystem, List<RequirementsAwareSubsystemComponentInfo> subsystemComponents)
    {
      if (subsystem.Components != null)
      {
        foreach (RequirementsAwareComponent component in subsystem.Components)
        {
          // No subsystem name is attached here, because these requirements apply to the
          // subsystem's own components, which are grouped under that subsystem.
          SubsystemComponentVersionRequirement subsystemComponentVersionRequirement =
            new SubsystemComponentVersionRequirement(
              component.VersionRequirement.ValidationType, component.VersionRequirement.ValidateAgainst);

          subsystemComponents.Add(
            new RequirementsAwareSubsystemComponentInfo(
              component.ComponentType, subsystemComponentVersionRequirement)
          );
        }
      }
    }
  }
}
