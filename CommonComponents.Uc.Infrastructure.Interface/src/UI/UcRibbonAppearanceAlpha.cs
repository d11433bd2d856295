/*
 * Lists ribbon alpha modes; Default is zero, the enum default.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    public enum UcRibbonAppearanceAlpha
    {
        Default = 0,
        UseAlphaLevel = 1,
        Opaque = 2,
        Transparent = 3
    }
}
