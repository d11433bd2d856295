namespace CommonComponents.Uc.Infrastructure.Interface.Services
{

    /// <summary>
    /// Standard delegate type for use by ActionManagerService
    /// </summary>
    /// <param name="caller">The object which submitted generic action for execution.</param>
    /// <param name="target">The target object to which action/command was applied.</param>
    public delegate void ActionDelegate(object caller, object target);
}
