#region

using System.Collections.Generic;

#endregion

namespace CommonComponents.Authorization
{
    /// <summary>
    /// Permission Object Operation
    /// </summary>
    public class Operation : PermissionObject
    {
        /// <summary>
        /// Gets or sets the Tasks.
        /// </summary>
        /// <value>The Tasks.</value>
        public List<Task> Tasks { get; set; }
    }
}
