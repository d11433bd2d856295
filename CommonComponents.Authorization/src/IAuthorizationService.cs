#region

using System.Collections.Generic;
using System.Security.Principal;

#endregion

namespace CommonComponents.Authorization
{
    /// <summary>
    /// Permission Service
    /// </summary>
    public interface IAuthorizationService
    {
        /// <summary>
        /// Gets a value indicating if user has permission on the context.
        /// </summary>
        /// <param name="context">The context path.</param>
        bool Authorize(string context);

        /// <summary>
        /// Gets a values indicating if user has permission on the contexts.
        /// </summary>
        /// <param name="contexts">The context path collection.</param>
        bool[] Authorize(IList<string> contexts);

        /// <summary>
        /// Gets a value indicating if user has permission on the context.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="context">The context.</param>
        bool Authorize(IIdentity identity, string context);

        /// <summary>
        /// Gets a values indicating if user has permission on the contexts.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="contexts">The context path collection.</param>
        bool[] Authorize(IIdentity identity, IList<string> contexts);

        /// <summary>
        /// Gets user permissions.
        /// </summary>
        /// <param name="subsystemName">Name of the subsystem.</param>
        /// <param name="permissionTypes">The permission types</param>
        IList<PermissionObject> GetUserPermissions(string subsystemName, PermissionType permissionTypes);

        /// <summary>
        /// Gets user permissions.
        /// </summary>
        /// <param name="identity">The user identity.</param>
        /// <param name="subsystemName">Name of the subsystem.</param>
        /// <param name="permissionTypes">The permission types</param>
        IList<PermissionObject> GetUserPermissions(IIdentity identity, string subsystemName,
                                                   PermissionType permissionTypes);

        /// <summary>
        /// Gets system permissions.
        /// </summary>
        /// <param name="subsystemName">Name of the subsystem.</param>
        /// <param name="permissionTypes">The permission types</param>
        IList<PermissionObject> GetPermissions(string subsystemName, PermissionType permissionTypes);

        /// <summary>
        /// Gets object assignments.
        /// </summary>
        /// <param name="context">The context.</param>
        IList<string> GetAssignments(string context);
    }

    /// <summary>
    /// PermissionType
    /// </summary>
    [System.Flags]
    public enum PermissionType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Role
        /// </summary>
        Role = 0x1,

        /// <summary>
        /// Task
        /// </summary>
        Task = 0x02,

        /// <summary>
        /// Operation
        /// </summary>
        Operation = 0x04,
    }
}
