#region

using System.Collections.Generic;

#endregion

namespace CommonComponents.Authorization
{
    /// <summary>
    /// Permission Object Task
    /// </summary>
    public class Task : PermissionObject
    {
        /// <summary>
        /// Gets or sets the Operations.
        /// </summary>
        /// <value>The Operations.</value>
        public List<Operation> Operations { get; set; }

        /// <summary>
        /// Gets or sets the child tasks.
        /// </summary>
        /// <value>The child tasks.</value>
        public List<Task> ChildTasks { get; set; }

        /// <summary>
        /// Gets or sets the parent tasks.
        /// </summary>
        /// <value>The parent tasks.</value>
        public List<Task> ParentTasks { get; set; }
    }
}
