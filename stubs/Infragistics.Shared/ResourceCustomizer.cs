// Stand-in for Infragistics.Shared.ResourceCustomizer: the table of replaced resource strings that
// each control assembly exposes through a static Customizer property (read by CommonComponents.Uc.Infrastructure.Layout Module.LocalizeAssembly).
using System.Collections.Generic;

namespace Infragistics.Shared
{
    public class ResourceCustomizer
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public void SetCustomizedString(string name, string value)
        {
            strings[name] = value;
        }
    }

    // The customizer of this assembly, found by reflection through its static Customizer property.
    public static class Resources
    {
        public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
    }
}
