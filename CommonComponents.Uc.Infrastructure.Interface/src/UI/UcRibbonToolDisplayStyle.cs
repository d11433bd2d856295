namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// How ribbon tools show their image and text. Default keeps the inherited setting.
    /// </summary>
    public enum UcRibbonToolDisplayStyle
    {
        Default = 0,
        DefaultForToolType = 1,
        TextOnlyAlways = 2,
        TextOnlyInMenus = 3,
        ImageAndText = 4,
        ImageOnlyOnToolbars = 5,
        // Other names the callers use; an alias has the value of the member it names.
        TextOnly = TextOnlyAlways
    }
}
