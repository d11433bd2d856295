namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// Drop-down arrow style for ribbon tools. Default keeps the inherited setting.
    /// </summary>
    public enum UcRibbonDropDownArrowStyle
    {
        Default = 0,
        None = 1,
        Standard = 2,
        Segmented = 3,
        SegmentedStateButton = 4,
        // Other names the callers use; an alias has the value of the member it names.
        DropDown = Standard,
        SplitButton = Segmented
    }
}
