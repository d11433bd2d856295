/*
 * Lists ribbon tool sizes from ImageOnly to Large; Default is zero.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    public enum UcRibbonToolSize
    {
        Default = 0,
        ImageOnly = 1,
        Normal = 2,
        Large = 3
    }
}
