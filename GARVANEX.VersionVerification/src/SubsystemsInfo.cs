using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification
{
  ///<summary>
  /// That one's responsible for gathering, keeping and providing the information about subsystems and components 
  /// we need to know for versioning verification.
  ///</summary>
  [CLSCompliant(false)]
  public class SubsystemsInfo
  {
    ///<summary>
    /// Constructor accepting an enumerable collection of <see cref="SubsystemInfo"/> objects.
    ///</summary>
    ///<param name="infoForSubsystems">
    /// Enumerable collection of <see cref="SubsystemInfo"/> objects.
    ///</param>
    public SubsystemsInfo(IEnumerable<SubsystemInfo> infoForSubsystems)
    {
      ArgumentsChecker.ThrowIfIsNull(infoForSubsystems, "infoForSubsystems");

      // The input is copied first, so later changes by the caller cannot bypass the consistency
      // check.
      List<SubsystemInfo> enumerableToCopy = new List<SubsystemInfo>(infoForSubsystems);
      Subsystems = enumerableToCopy.AsReadOnly();

      // The check runs during construction, so an inconsistent set of subsystems never produces an
      // instance.
      ControllerOfSubsystemsInfoConsistency.EnsureSubsystemsInfoIsConsistent(this);
    }

    ///<summary>
    /// Returns information of a desired subsystem.
    ///</summary>
    /// <exception cref="SubsystemNotFoundException">
    /// Is thrown if a subsystem with the provided name was not found in this object's <see cref="Subsystems"/>
    /// collection.
    /// </exception>
    public SubsystemInfo GetSubsystem(string subsystemName)
    {
      ArgumentsChecker.ThrowIfStringIsNullOrEmpty(subsystemName, "subsystemName");

      SubsystemInfo subsystem = null;
      // Names are compared ordinally and case-sensitively, and the first match wins when names
      // repeat.
      foreach (SubsystemInfo someSubsystemInfo in Subsystems)
      {
        if (someSubsystemInfo.Name.Equals(subsystemName, StringComparison.Ordinal))
        {
          subsystem = someSubsystemInfo;
          break;
        }
      }

      if (subsystem == null)
      {
        throw new SubsystemNotFoundException(
          string.Format(CultureInfo.CurrentCulture, Messages.SubsystemNotFoundExceptionNoSubsystemByThatName, subsystemName)
        );
      }

      return subsystem;
    }

    ///<summary>
    /// Returns the requested component.
    ///</summary>
    /// <exception cref="SubsystemNotFoundException">
    /// Is thrown if a subsystem with the name provided was not found. See <see cref="GetSubsystem"/>.
    /// </exception>
    /// <exception cref="ComponentNotFoundException">
    /// Is thrown if a component of the type specified was not found inside the specified subsystem.
    /// </exception>
    public SubsystemComponentInfo GetComponent(
      string nameOfSubsystemContainingTheComponent, TypeOfSubsystemComponent typeOfComponentToLocate)
    {      
      SubsystemInfo subsystem = GetSubsystem(nameOfSubsystemContainingTheComponent);

      SubsystemComponentInfo result = null;

      // A subsystem without components falls through to ComponentNotFoundException.
      if (subsystem.GotComponentsDefined())
      {
        foreach (SubsystemComponentInfo component in subsystem.ComponentsInfo)
        {
          // The first component of the requested type is returned.
          if (component.SubsystemComponentType == typeOfComponentToLocate)
          {
            result = component;
            break;
          }
        }
      }

      if (result == null)
      {
        throw new ComponentNotFoundException(
          string.Format(
            CultureInfo.CurrentCulture, Messages.ComponentNotFoundExceptionNoComponentByThatName, 
            typeOfComponentToLocate.ToString(), nameOfSubsystemContainingTheComponent
          )
        );
      }

      return result;
    }

    ///<summary>
    /// True if the info is not empty - in other words, 
    /// at least one subsystem is present (and can thus be inspected - toilet paper not included).
    ///</summary>
    public bool GotSubsystemsDefined()
    {
      // An empty collection is valid here and simply reports false.
      return Subsystems.Count != 0;
    }

    /// <summary>
    /// Represents a read-only collection of subsystems' info objects. Set from this object's constructor.
    /// </summary>
    public ReadOnlyCollection<SubsystemInfo> Subsystems { get; protected set; }
  }
}
