/*
 * Lists ribbon group tool layout directions; Vertical, zero, is default.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    public enum UcRibbonGroupToolLayoutDirection
    {
        Vertical = 0,
        Horizontal = 1
    }
}
