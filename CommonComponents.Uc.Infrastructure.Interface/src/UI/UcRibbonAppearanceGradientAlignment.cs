/*
 * Lists ribbon gradient alignment targets; Default is zero, the enum default.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    public enum UcRibbonAppearanceGradientAlignment
    {
        Default = 0,
        Element = 1,
        Form = 2,
        Container = 3,
        Client = 4
    }
}
