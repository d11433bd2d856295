#region


#endregion

namespace CommonComponents.Authorization
{
    /// <summary>
    /// Base Permission 
    /// </summary>
    public abstract class PermissionObject
    {
        /// <summary>
        /// Gets or sets the Subsystem.
        /// </summary>
        /// <value>The Subsystem.</value>
        public string Subsystem { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }
    }
}
