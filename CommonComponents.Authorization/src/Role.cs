#region

using System;

#endregion

namespace CommonComponents.Authorization
{
    /// <summary>
    /// Permission Object - Role
    /// </summary>
    public class Role : Task
    {
    }
}
