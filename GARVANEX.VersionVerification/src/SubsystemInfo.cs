using System.Collections.Generic;
using System.Collections.ObjectModel;
using GARVANEX.Common.Utils;

namespace GARVANEX.VersionVerification
{
    /// <summary>
    /// Represents logical subsystem.
    /// Consists of several assemblies that provide versions.
    /// </summary>
    public class SubsystemInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubsystemInfo" /> class.
        /// </summary>
        /// <param name="name">Exact subsystem name.</param>
        /// <param name="componentsInfo">Component versions info for specified subsystem.</param>
        public SubsystemInfo(string name, IEnumerable<SubsystemComponentInfo> componentsInfo)
        {
            // An empty name is rejected, so every subsystem can be looked up by a non-empty name.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(name, "name");
            ArgumentsChecker.ThrowIfIsNull(componentsInfo, "componentsInfo");

            Name = name;
            // The input is copied into a new list and wrapped read-only, so later changes to the
            // caller's sequence do not affect this object.
            List<SubsystemComponentInfo> componentsList = new List<SubsystemComponentInfo>(componentsInfo);
            ComponentsInfo = componentsList.AsReadOnly();
        }

        /// <summary>
        /// Gets the name of the subsystem.
        /// </summary>
        public string Name
        {
            get; 
            private set;
        }

        /// <summary>
        /// Gets all subsystem components info.
        /// </summary>
        public ReadOnlyCollection<SubsystemComponentInfo> ComponentsInfo
        {
            get;
            protected set;
        }

        /// <summary>
        /// Determines whether the subsystem has any components defined.
        /// </summary>
        /// <returns>
        /// True if subsystem component info is set.
        /// </returns>
        public bool GotComponentsDefined()
        {
            // Returns false for an empty list; ComponentsInfo is never null here because the
            // constructor rejects a null sequence.
            if (ComponentsInfo.Count == 0)
            {
                return false;
            }

            return true;
        }
    }
}
