/*
 * Lists ribbon group layout alignments; Default is zero, the enum default.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    public enum UcRibbonGroupLayoutAlignment
    {
        Default = 0,
        Near = 1,
        Center = 2,
        Far = 3
    }
}
