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
        LastAwayFrom = 4,
        // Other names the callers use; an alias has the value of the member it names.
        Previous = Previos,
        Forward = Previos,
        NavigationForward = Previos,
        Back = Next,
        NavigationBack = Next,
        Up = Parent,
        NavigationUp = Parent,
        Owner = Parent,
        Top = Last,
        CurrentWindow = Last,
        History = LastAwayFrom
    }
}
