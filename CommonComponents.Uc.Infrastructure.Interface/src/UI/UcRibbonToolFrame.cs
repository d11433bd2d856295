namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// Frame colour for a ribbon tool. NoFrame is -1, so the zero value is Blue.
    /// </summary>
    public enum UcRibbonToolFrame
    {
        NoFrame = -1,
        Blue = 0,
        DarkBlue = 1,
        Green = 2,
        Red = 3,
        Yellow = 4,
        // Other names the callers use; an alias has the value of the member it names.
        NoImage = NoFrame,
        NormalBlue = Blue,
        NormalDarkBlue = DarkBlue,
        NormalGreen = Green,
        NormalRed = Red,
        NormalYellow = Yellow
    }
}
