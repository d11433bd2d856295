// Stand-in for Infragistics.Win.UltraWinGrid.Resources: the grid assembly's resource customizer,
// read through its static Customizer property (directly and by CommonComponents.Uc.Infrastructure.Layout Module.LocalizeAssembly).
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public static class Resources
    {
        public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
    }
}
