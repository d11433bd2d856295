using System;
using System.Collections.Generic;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Provides information about the integration level between subsystems.
    /// </summary>
    [Serializable]
    public class SubsystemIntegration
    {
        private List<SubsystemReference> subsystems;

        /// <summary>
        /// Intializes a new instance of <see cref="SubsystemIntegration"/>.
        /// </summary>
        /// <param name="subsystems">List of <see cref="SubsystemReference"/> objects.</param>
        public SubsystemIntegration(IEnumerable<SubsystemReference> subsystems)
        {

            if (subsystems == null) { throw new ArgumentNullException("subsystems"); }
            // The input is copied, so later changes to the caller's sequence have no effect here.
            this.subsystems = new List<SubsystemReference>(subsystems);
        }

        /// <summary>
        /// Adds a new subsystem reference to the collection.
        /// </summary>
        /// <param name="subsystem"><see cref="SubsystemReference"/> object to be added.</param>
        public void AddSubsystem(SubsystemReference subsystem)
        {

            if (subsystem == null) { throw new ArgumentNullException("subsystem"); }
            subsystems.Add(subsystem);
        }

        /// <summary>
        /// Gets the list of <see cref="SubsystemReference"/> objects.
        /// </summary>
        public ICollection<SubsystemReference> SubsystemReferenceCollection
        {
            // A read-only wrapper over the live list is returned, so later AddSubsystem calls show
            // up in it, but callers cannot change it.
            get { return subsystems.AsReadOnly(); }
        }
    }
}
