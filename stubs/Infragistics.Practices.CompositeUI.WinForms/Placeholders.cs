// Stand-in namespaces of the Infragistics CAB kit that this code imports but takes no type from
// (Infragistics.Practices.CompositeUI, .SmartParts, .UIElements, Infragistics.Workspaces); each holds one
// internal placeholder so that the using directives resolve.
namespace Infragistics.Practices.CompositeUI
{
    internal static class Placeholder
    {
    }
}

namespace Infragistics.Practices.CompositeUI.SmartParts
{
    internal static class Placeholder
    {
    }
}

namespace Infragistics.Practices.CompositeUI.UIElements
{
    internal static class Placeholder
    {
    }
}

namespace Infragistics.Workspaces
{
    internal static class Placeholder
    {
    }
}
