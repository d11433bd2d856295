namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Values are stored as integers, so renumbering breaks persisted or mapped values.
    /// </summary>
    public enum NavigationDirection
    {
        Previos = 0,
        Next = 1,
        Parent = 2,
        Last = 3,
        LastAwayFrom = 4
    }
}
